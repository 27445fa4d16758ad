/*
 * Switches the store between its coins and no-ads pages. Either call shows the store and the
 * chosen page and hides the other, and Awake publishes the last-awoken instance as Instance.
 */
using UnityEngine;

public class IAPController : MonoBehaviour
{
    public static IAPController Instance;
    public GameObject _storePanel, _coinsPanel, _noAdsPanel;

    void Awake()
    {
        Instance = this;
    }

    public void CoinsPanel()
    {
        _storePanel.SetActive(true);
        _coinsPanel.SetActive(true);
        _noAdsPanel.SetActive(false);
    }

    public void NoAdsPanel()
    {
        _storePanel.SetActive(true);
        _noAdsPanel.SetActive(true);
        _coinsPanel.SetActive(false);
    }
}
