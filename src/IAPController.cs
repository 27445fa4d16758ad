using UnityEngine;

public class IAPController : MonoBehaviour
{
    public static IAPController Instance;
    public GameObject _coinsPanel, _noAdsPanel;

    void Awake()
    {
        Instance = this;
    }

    public void CoinsPanel()
    {
        _coinsPanel.SetActive(true);
        _noAdsPanel.SetActive(false);
    }

    public void NoAdsPanel()
    {
        _noAdsPanel.SetActive(true);
        _coinsPanel.SetActive(false);
    }
}
