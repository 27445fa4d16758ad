/*
 * Runs a prize wheel. SpinWheel disables the button and starts a coroutine that turns the wheel in
 * 22.5° steps with lengthening pauses. It snaps the wheel to a multiple of 45° and pays that
 * angle's prize into MenuManager as coins, gems or XP. It then notifies the luck-wheel timer and
 * clears the ad manager's spin flag. Half a second later it hides the panel and shows a message
 * naming the prize. EnableButton, called from elsewhere, re-arms the button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WheelSpin : MonoBehaviour
{
    private int randomValue;
    private float timeInterval;
    private bool cAllowed;
    private int finalAngle;

    public GameObject _spinPanel;
    public Button _spin;
    [SerializeField]
    Text winText;

    void Start()
    {
        cAllowed = true;
    }

    public void EnableButton()
    {
        _spin.interactable = true;
    }

    public void SpinWheel()
    {
        _spin.interactable = false;
        StartCoroutine(Spin());
    }

    IEnumerator Spin()
    {
        cAllowed = false;
        // Random.Range with ints excludes the upper bound, so the wheel takes 20 to 29 steps.
        randomValue = Random.Range(20, 30);
        timeInterval = 0.1f;
        for (int i = 0; i < randomValue; i++)
        {
            transform.Rotate(0, 0, 22.5f);
            // Pauses lengthen near the end: with 20 steps, steps after index 10 wait 0.2 s and
            // steps after index 17 wait 0.4 s.
            if (i > Mathf.RoundToInt(randomValue * 0.5f))
            {
                timeInterval = 0.2f;
            }
            if (i > Mathf.RoundToInt(randomValue * 0.85f))
            {
                timeInterval = 0.4f;
            }
            yield return new WaitForSeconds(timeInterval);
        }
        // An odd step count leaves the wheel between slots; e.g. 21 steps is 472.5°, shown as
        // 112.5°, which rounds to 112, so one more step lands on 135° (100 XP).
        if (Mathf.RoundToInt(transform.eulerAngles.z) % 45 != 0)
        {
            transform.Rotate(0, 0, 22.5f);
        }

        // An angle just under 360 rounds to 360, and % 360 folds it onto the 0° prize. An angle
        // matching no case pays nothing and leaves winText unchanged.
        finalAngle = Mathf.RoundToInt(transform.eulerAngles.z) % 360;
        switch (finalAngle)
        {
            case 0:
                winText.text = "100个金币";
                MenuManager.Instance._totalCoin += 100;
                MenuManager.Instance.SetTotalCoin();
                break;
            case 45:
                winText.text = "150个金币";
                MenuManager.Instance._totalCoin += 150;
                MenuManager.Instance.SetTotalCoin();
                break;
            case 90:
                winText.text = "200个金币";
                MenuManager.Instance._totalCoin += 200;
                MenuManager.Instance.SetTotalCoin();
                break;
            case 135:
                winText.text = "100点经验值";
                MenuManager.Instance.AddXp(100);
                break;
            case 180:
                winText.text = "15个绿宝石";
                MenuManager.Instance._totalGems += 15;
                MenuManager.Instance.SetTotalGems();
                break;
            case 225:
                winText.text = "300点经验值";
                MenuManager.Instance.AddXp(300);
                break;
            case 270:
                winText.text = "10个绿宝石";
                MenuManager.Instance._totalGems += 10;
                MenuManager.Instance.SetTotalGems();
                break;
            case 315:
                winText.text = "5个绿宝石";
                MenuManager.Instance._totalGems += 5;
                MenuManager.Instance.SetTotalGems();
                break;
        }
        cAllowed = true;

        LuckWheelTimer.Instance.rewardClicked();

        UnityAdsManager.instance._spinWheel = false;

        Invoke("Disable", 0.5f);
    }

    IEnumerator Closed()
    {
        yield return new WaitForSeconds(2f);
        _spinPanel.GetComponent<Animator>().SetBool("Closed", true);
        Invoke("Disable", 0.5f);
    }

    void Disable()
    {
        _spinPanel.SetActive(false);
        PanelReward.Instance.SetMsgInfo("恭喜", "您赚了" + winText.text, "", null);
    }
}
