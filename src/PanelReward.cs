/*
 * Singleton popup that shows a title, a body text and a button caption, then runs an optional
 * callback when it is closed. The panel is shown and hidden by scaling _panelReward between one
 * and zero rather than by deactivating it, so its GameObject stays active. Callers fill it through
 * SetMsgInfo, and the button calls Btn_Close.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PanelReward : MonoBehaviour
{

    #region SINGLETON INSTANCE
    /// <summary>
    /// Set by the first instance that wakes. Any later instance destroys its own GameObject, so
    /// Instance keeps pointing at the first panel across scene loads.
    /// </summary>
    public static PanelReward Instance;
    #endregion

    #region PUBLIC VARIABLES

    public Text txt_title;//标题
    public Text txt_com;//两行文本内容
    public Text txt_btnTxt;//按钮显示的文本

    public GameObject _panelReward;

    UnityAction closeMeth;//接收一个关闭时的方法

    #endregion

    #region UNITY CALL BACKS
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }

    private void OnEnable()
    {
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
    #endregion

    #region PUBLIC METHODS

    public void SetMsgInfo(string title, string com, string btntxt = "", UnityAction callBack = null)
    {
        // Scaling back to one is what makes the panel visible again after Btn_Close shrank it to
        // zero.
        _panelReward.transform.localScale = Vector3.one;
        txt_title.text = title;
        txt_com.text = com;
        // An empty caption (the default) is replaced with a fixed default label.
        txt_btnTxt.text = btntxt == "" ? "领取" : btntxt;
        // Each call replaces the stored callback; passing none clears it, so closing then runs
        // nothing.
        closeMeth = callBack;
    }

    //关闭窗口
    public void Btn_Close()
    {
        _panelReward.transform.localScale = Vector3.zero;
        // The callback is not cleared after it runs, so closing again without a new SetMsgInfo
        // call runs it again.
        if (closeMeth != null)
            closeMeth();
    }
    #endregion
}
