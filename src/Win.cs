/*
 * Handles winning a level. The first time a collider tagged "Team01" enters this trigger, it swaps
 * the gameplay music for the win sound and freezes time. It then computes coin and XP rewards and
 * opens the settlement panel with the XP. The UI references are fetched from LevelManager two
 * seconds after Start, so the settlement panel is unset before then. A rewarded ad can flag the
 * reward as doubled unless no-ads was bought. LevelComplete records scene and level unlocks in
 * PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class Win : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently awakened Win; other scripts reach it through this.
    /// </summary>
    public static Win Instance;

    public GameObject _winUI;
    GameObject _settlementUI;

    public int _sceneIndex;

    /// <summary>
    /// Guards OnTriggerEnter2D so the win sequence runs only once per instance.
    /// </summary>
    bool _won;

    public int _rewardCoin;

    bool _noAdsPurchased;

    int tempXp;

    public bool isDoubleReward;

    private void Awake()
    {
        Instance = this;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Team01")
        {
            if (!_won)
            {
                Debug.Log("YouWin");
                GameManager.Instance._gameplayMusic.Stop();
                GameManager.Instance._winningSound.Play();

                GameWon();
                // GameWon must fill tempXp before the panel receives it, and the double flag is
                // reset before the panel opens.
                isDoubleReward = false;
                _settlementUI.SetActive(true);
                _settlementUI.GetComponent<PanelSettlement>().SetXPTextInfo(tempXp);
                _won = true;
            }
        }
    }

    private void Start()
    {
        _sceneIndex = LevelManager.Instance._sceneIndex;
        
        Invoke("SetUp", 2f);

        GetNoAds();
    }

    public void GetNoAds()
    {
        // Only a stored value of 1 sets the flag, and nothing in this class clears it.
        if (PlayerPrefs.HasKey("NoAds"))
        {
            if (PlayerPrefs.GetInt("NoAds") == 1)
            {
                _noAdsPurchased = true;
            }
        }
    }

    void SetUp()
    {
        _winUI = LevelManager.Instance.WinUI;
        _settlementUI = LevelManager.Instance.SettlementUI;
    }

    void GameWon()
    {
        // With time scale 0, physics and scaled timers stop while the settlement panel is up.
        Time.timeScale = 0f;

        // The coin reward is the level's reward plus a flat 200; e.g. 150 becomes 350.
        _rewardCoin = LevelManager.Instance._coinReward + 200;
        tempXp = LevelManager.Instance.RewardXP();
    }

    private void Update()
    {
        
    }

    public void Btn_GetDoubleReward(Button btn)
    {
        // With no-ads bought the button does nothing. Otherwise the ad's success callback sets the
        // double flag and disables the button so it can't be used twice. It then asks the
        // settlement panel to recompute its numbers.
        if (!_noAdsPurchased)
        {
            UnityAdsManager.instance.ShowRewardedVideo(() => {
                isDoubleReward = true;
                btn.interactable = false;
                _settlementUI.GetComponent<PanelSettlement>().ResetDoubleCoinXPNum();
            }, null);
        }
    }

    public void LevelComplete()
    {
        // Level 10 ends a scene: SceneUnlocked is set to the value mapped from the current scene
        // index. Indices without a branch write nothing, but the log still prints the stored
        // value.
        if (LevelManager.Instance._levelIndex == 10)
        {
            if (_sceneIndex == 1)
            {
                PlayerPrefs.SetInt("SceneUnlocked", 2);
            }
            else if (_sceneIndex == 2)
            {
                PlayerPrefs.SetInt("SceneUnlocked", 3);
            }
            else if (_sceneIndex == 3)
            {
                PlayerPrefs.SetInt("SceneUnlocked", 5);
            }
            else if (_sceneIndex == 4)
            {
                PlayerPrefs.SetInt("SceneUnlocked", 6);
            }
            else if (_sceneIndex == 5)
            {
                PlayerPrefs.SetInt("SceneUnlocked", 7);
            }
            else if (_sceneIndex == 6)
            {
                PlayerPrefs.SetInt("SceneUnlocked", 8);
            }
            else if (_sceneIndex == 7)
            {
                PlayerPrefs.SetInt("SceneUnlocked", 9);
            }
            else if (_sceneIndex == 8)
            {
                PlayerPrefs.SetInt("SceneUnlocked", 10);
            }
            Debug.LogError("Scene Unlocked " + PlayerPrefs.GetInt("SceneUnlocked"));
        }
        else if (LevelManager.Instance._levelIndex == 9)
        {
            // Levels 1 to 9 unlock and select the next level under a key suffixed with the scene
            // index; e.g. scene 2, level 4 writes LevelUnlocked2 = 5 and LevelSelected = 5. Other
            // level indices write nothing.
            PlayerPrefs.SetInt("LevelUnlocked" + _sceneIndex, 10);
            PlayerPrefs.SetInt("LevelSelected", 10);
            Debug.Log("Level Unlocked " + PlayerPrefs.GetInt("LevelUnlocked"));
        }
        else if (LevelManager.Instance._levelIndex == 8)
        {
            PlayerPrefs.SetInt("LevelUnlocked" + _sceneIndex, 9);
            PlayerPrefs.SetInt("LevelSelected", 9);
            Debug.Log("Level Unlocked " + PlayerPrefs.GetInt("LevelUnlocked"));
        }
        else if (LevelManager.Instance._levelIndex == 7)
        {
            PlayerPrefs.SetInt("LevelUnlocked" + _sceneIndex, 8);
            PlayerPrefs.SetInt("LevelSelected", 8);
            Debug.Log("Level Unlocked " + PlayerPrefs.GetInt("LevelUnlocked"));
        }
        else if (LevelManager.Instance._levelIndex == 6)
        {
            PlayerPrefs.SetInt("LevelUnlocked" + _sceneIndex, 7);
            PlayerPrefs.SetInt("LevelSelected", 7);
            Debug.Log("Level Unlocked " + PlayerPrefs.GetInt("LevelUnlocked"));
        }
        else if (LevelManager.Instance._levelIndex == 5)
        {
            PlayerPrefs.SetInt("LevelUnlocked" + _sceneIndex, 6);
            PlayerPrefs.SetInt("LevelSelected", 6);
            Debug.Log("Level Unlocked " + PlayerPrefs.GetInt("LevelUnlocked"));
        }
        else if (LevelManager.Instance._levelIndex == 4)
        {
            PlayerPrefs.SetInt("LevelUnlocked" + _sceneIndex, 5);
            PlayerPrefs.SetInt("LevelSelected", 5);
            Debug.Log("Level Unlocked " + PlayerPrefs.GetInt("LevelUnlocked"));
        }
        else if (LevelManager.Instance._levelIndex == 3)
        {
            PlayerPrefs.SetInt("LevelUnlocked" + _sceneIndex, 4);
            PlayerPrefs.SetInt("LevelSelected", 4);
            Debug.Log("Level Unlocked " + PlayerPrefs.GetInt("LevelUnlocked"));
        }
        else if (LevelManager.Instance._levelIndex == 2)
        {
            PlayerPrefs.SetInt("LevelUnlocked" + _sceneIndex, 3);
            PlayerPrefs.SetInt("LevelSelected", 3);
            Debug.Log("Level Unlocked " + PlayerPrefs.GetInt("LevelUnlocked"));
        }
        else if (LevelManager.Instance._levelIndex == 1)
        {
            PlayerPrefs.SetInt("LevelUnlocked" + _sceneIndex, 2);
            PlayerPrefs.SetInt("LevelSelected", 2);
            Debug.LogWarning("Level Unlocked " + PlayerPrefs.GetInt("LevelUnlocked" + _sceneIndex));
            Debug.Log("Scene " + _sceneIndex);
        }
    }
}
