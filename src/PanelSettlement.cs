/*
 * Results panel that refreshes its coin and XP readouts every time it is enabled, taking its
 * values from GameManager, LevelManager and PlayerPrefs. SetXPTextInfo stores the XP reward that
 * ResetDoubleCoinXPNum later doubles, so it has to be called before the doubling.
 */
using UnityEngine;
using UnityEngine.UI;
public class PanelSettlement : MonoBehaviour
{

    public Text _CurrCoinNum;
    public Text _DoubleCoinNum;
    public Text _XPLevel;
    public Text _CurrXPNum;
    public Text _DoubelXPNum;
    public Image _XpImg;

    public Button btn_GetDouble;

    private int MaxXp;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnEnable()
    {

        MaxXp = PlayerPrefs.GetInt("TargetXp");
        
        _CurrCoinNum.text = GameManager.Instance.GetTotalCoin().ToString();

        _DoubleCoinNum.text = "+" + LevelManager.Instance._coinReward.ToString();

        _CurrXPNum.text = PlayerPrefs.GetInt("CurrentXp").ToString();

        _XPLevel.text = PlayerPrefs.GetInt("Level").ToString();

        // Bar fill is CurrentXp / TargetXp; for example, 30 out of 120 gives 1/120 * 30 = 0.25.
        _XpImg.fillAmount = 1f / MaxXp * PlayerPrefs.GetInt("CurrentXp");

        // Re-enabled on every opening, so the double-reward button is offered again each time the
        // panel is shown.
        btn_GetDouble.interactable = true;

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ResetDoubleCoinXPNum()
    {
        _DoubleCoinNum.text = "+" + (LevelManager.Instance._coinReward * 2).ToString();
        // Uses tXP from the last SetXPTextInfo call; if that was never called, this shows +0.
        _DoubelXPNum.text = "+" + (tXP * 2).ToString();
    }

    int tXP;
    public void SetXPTextInfo(int tempXp)
    {
        tXP = tempXp;
        _DoubelXPNum.text = "+" + tempXp.ToString();
    }
}
