/*
 * Passes ad requests to receiveObj and routes the results back. Each Show call stores its
 * callbacks, and OnKJADCallBack runs the matching one once. Awake keeps the first instance as
 * instance.
 */
using UnityEngine;

public class UnityAdsManager : MonoBehaviour
{
    public static UnityAdsManager instance;
    public bool _spinWheel;

    private System.Action _onReward;
    private System.Action _onFail;
    private System.Action _onClose;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }

    public void ShowRewardedVideo(System.Action onReward, System.Action onFail)
    {
        // A second request before a result replaces the earlier callbacks, which then never run.
        _onReward = onReward;
        _onFail = onFail;
        receiveObj.Instance.ShowRewardVideoAd();
    }

    public void ShowInterstitialAd(System.Action onClose)
    {
        _onClose = onClose;
        receiveObj.Instance.showInterstitialAd();
    }

    /// <summary>
    /// Ad results passed on by receiveObj.WHADCallBack. A Close after a completed video comes as
    /// "Close" and is ignored, since the reward already ran on "VideoComplete".
    /// </summary>
    public void OnKJADCallBack(string type, string result)
    {
        if (type == "Reward" && (result == "VideoComplete" || result == "Skipped" || result == "Failed"))
        {
            // The callbacks are cleared before the chosen one runs, so a repeated result does
            // nothing, and a new request made inside the callback keeps its own callbacks.
            System.Action _done = result == "VideoComplete" ? _onReward : _onFail;
            _onReward = null;
            _onFail = null;
            if (_done != null)
            {
                _done();
            }
        }
        else if (type == "Interstitial" && (result == "Close" || result == "Skipped" || result == "Failed"))
        {
            System.Action _close = _onClose;
            _onClose = null;
            if (_close != null)
            {
                _close();
            }
        }
    }
}
