/*
 * Runs the main menu of a Unity game. Start loads saved progress from PlayerPrefs, creating
 * defaults on first launch: coins, gems, XP and level, unlocked mission scenes, the selected troop
 * deck, throwable counts and audio volumes. Button handlers open panels and set a group of boolean
 * flags that record which top-level panel is showing. BtnQuit, which Escape also triggers from
 * Update, reads those flags to decide what to close. Each close sets an Animator "Closed" bool and
 * deactivates the panel about a second later through Invoke or a coroutine. Mission, mode and
 * tutorial choices are written to PlayerPrefs keys such as "SceneSelected" and "InfiniteMode"
 * before fading to "GameScene", so that scene can read what the player chose.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Single scene component that owns the menu's persisted economy and progress values and the UI
/// references that display them. Other scripts reach it through Instance, and it calls into other
/// singletons (TroopsUpdate, TroopsSpecs, Fader, PanelReward, receiveObj, IAPController, Test)
/// through their static Instance fields.
/// </summary>
public class MenuManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake with no duplicate check, so if two MenuManagers exist, the one that wakes
    /// last is the one kept.
    /// </summary>
    public static MenuManager Instance;

    public List<Sprite> _btnMissionLocked;
    /// <summary>
    /// Parallel to _sceneImage: when scene i counts as unlocked, GetScene gives _sceneImage[i] the
    /// sprite at index i of this list.
    /// </summary>
    public List<Sprite> _btnMissionUnlocked;
    /// <summary>
    /// Indexed 0 to 8 in the same order as the unlock tiers in NewTroopUnlock, so index 0 is the
    /// level-2 unlock and index 8 the level-25 unlock.
    /// </summary>
    public List<Sprite> _TroopSprite;

    /// <summary>
    /// The Btn* methods set exactly one of the first six flags to true. BtnQuit tests them in a
    /// fixed order, so if several are true at once, the earliest in its chain decides what closes.
    /// </summary>
    public bool _mainOpen;
    public bool _troopsOpen;
    public bool _missionsOpen;
    public bool _storeOpen;
    public bool _settingsOpen;
    public bool _languagesOpen;
    public bool _missionDetailOpen;
    public bool _deckOpen;
    /// <summary>
    /// True when the stored age is below 13; SetAgeRestriction recomputes it from PlayerPrefs.
    /// </summary>
    public bool _ageRestriction;
    /// <summary>
    /// Copied from _checkAgreed every frame by CheckAgreed. SetSubmitBtn reads it to gate the
    /// submit button.
    /// </summary>
    public bool _agreedToTermCondition;
    /// <summary>
    /// Only used by China() to pick the language on the first launch.
    /// </summary>
    public bool _isChina;

    public Image _main;
    public Image _troops;
    public Image _mission;
    public Image _store;
    public Image _settings;
    public Image _Language;
    public Image _troopUnlockedImage;

    /// <summary>
    /// Must hold at least as many entries as GetScene unlocks, up to nine, with the same indexing
    /// as _sceneButtons and _btnMissionUnlocked.
    /// </summary>
    public List<Image> _sceneImage;

    public GameObject _mainPanel;
    public GameObject _troopsPanel;
    public GameObject _missionsPanel;
    public GameObject _InfiniteMissionMapPanel;

    public GameObject _storePanel;
    public GameObject _settingsPanel;
    public GameObject _LanguagesPanel;
    public GameObject _tutorialPanel;
    public GameObject _DeckPanel;
    public GameObject _exitPanel;
    public GameObject _noCoinsPopup;
    public GameObject _setNamePanel;
    public GameObject _VehiclePanel;
    public GameObject _termsPanel;
    public GameObject _conditionsPanel;
    public GameObject _purchaseFailedPanel;

    public GameObject _troopUnlockedPanel;

    /// <summary>
    /// Nine panels. OpenMissionSceneNN opens index NN-1, and BtnQuit animates all nine closed.
    /// </summary>
    public List<GameObject> _missionDetailPanels;

    /// <summary>
    /// In-memory balance. Persisted under "Coins" only when SetTotalCoin runs, so code that changes
    /// it must call SetTotalCoin afterwards.
    /// </summary>
    public int _totalCoin;
    public int _totalGems;
    /// <summary>
    /// The XP fields together with _level are persisted as "CurrentXp", "TargetXp" and "Level" by
    /// SetXp and AddXp.
    /// </summary>
    public int _currentXp;
    public int _targetXp;
    public int _level;
    /// <summary>
    /// Number of unlocked mission scenes, read from "SceneUnlocked". It defaults to 4 on the first
    /// launch.
    /// </summary>
    public int _sceneIndex;
    /// <summary>
    /// Throwable stock is persisted under "GrenadeBomb" and "GasBomb". Purchases stop at the
    /// matching max count.
    /// </summary>
    public int _grenadeCount;
    public int _maxGrenadeCount;
    public int _gasCount;
    public int _maxGasCount;
    public int _gasPurchaseAmmount;
    public int _grenadePurchaseAmmount;
    /// <summary>
    /// Parsed from _setAge; 0 when the text is not a number.
    /// </summary>
    public int _age;

    public Text _totalCoinTxt;
    public Text _totalGemsTxt;
    public Text _currentXpLevel;
    public Text _targetLevel;
    public Text _levelText;
    public Text _gasBombCountTxt;
    public Text _grenadeCountTxt;
    public Text _grenadePurchaseAmmountTxt;
    public Text _gasPurchaseAmmountTxt;
    public Text _playerName;
    public Text _setName;
    public Text _setAge;
    public string _ageString;
    public Text _unlockedTroopDescription;


    public Slider _xpSlider;
    public Slider _musicSlider;
    public Slider _sFXSlider;

    public Button _submitButton;

    public Toggle _checkAgreed;

    public AudioSource _music;
    public AudioSource _sFX;


    /// <summary>
    /// Filled by appending in GetSelectedTroops, so callers must Clear it first to avoid
    /// duplicates, as CloseDeck does.
    /// </summary>
    public List<int> _selectedTroopsID;

    public List<Button> _sceneButtons;
    /// <summary>
    /// Publishes the singleton before any Start runs in the scene, so other objects can use
    /// Instance from their own Start.
    /// </summary>
    private void Awake()
    {
       Instance = this;
    }

    /// <summary>
    /// Picks the first-launch language once. The "LanguageSetted" key is written on either path, so
    /// later launches skip both branches and keep whatever language Start already set. Only the
    /// key's presence is tested; the stored 1 or 0 is not read here.
    /// </summary>
    public void China()
    {
        if (_isChina)
        {
            if (!PlayerPrefs.HasKey("LanguageSetted"))
            {
                I2.Loc.LocalizationManager.CurrentLanguage = "Chinese";
                PlayerPrefs.SetInt("LanguageSetted", 1);

            }
        }
        else
        {
            if (!PlayerPrefs.HasKey("LanguageSetted"))
            {
                I2.Loc.LocalizationManager.CurrentLanguage = "English";
                PlayerPrefs.SetInt("LanguageSetted", 0);
            }
        }
    }
    /// <summary>
    /// The game scene learns its mode from "InfiniteMode". This class writes 0 for missions, 1 for
    /// infinite mode, 2 for multiplayer and 3 for the tutorial.
    /// </summary>
    public void PlayTutorial()
    {
        PlayerPrefs.SetInt("InfiniteMode", 3);
        Fader.Instance.FadeOut("GameScene");

    }

    /// <summary>
    /// Shows the tutorial panel once. The "FirstLogIn" key then stays set, so later calls do
    /// nothing.
    /// </summary>
    public void CheckTutorial()
    {
        if (!PlayerPrefs.HasKey("FirstLogIn"))
        {
            _tutorialPanel.SetActive(true);
            PlayerPrefs.SetInt("FirstLogIn", 1);
        }
    }

    /// <summary>
    /// Unlocks at most one troop per call. It walks the level thresholds 2, 4, 7, 10, 12, 15, 20,
    /// 23 and 25 in order and acts on the first one the player's level has reached that is above
    /// the stored "RankProgressed". For example, a level 5 player with progressed 0 unlocks only
    /// the level-2 troop and records 2; the level-4 troop waits for the next call, which Start
    /// makes once per menu load.
    /// </summary>
    public void NewTroopUnlock()
    {
        // GetInt returns 0 when the key is absent, so a first launch counts as nothing unlocked
        // yet.
        int progressed= PlayerPrefs.GetInt("RankProgressed");
        // Suffix appended to every troop name shown in the unlock panel.
        string unlocked="\n解锁";   
        if (_level >= 2 && progressed < 2)
        {
            if (progressed!=2)
            {
                // Mathf.Max keeps any level the troop already has above 1, so the unlock never
                // downgrades an upgraded troop.
                TroopsSpecs.Instance._ShotGunLevel = Mathf.Max(TroopsSpecs.Instance._ShotGunLevel, 1);
                PlayerPrefs.SetInt("ShotGunLevel", TroopsSpecs.Instance._ShotGunLevel);
                _troopUnlockedPanel.SetActive(true);
                _unlockedTroopDescription.text = "猎枪兵"+ unlocked;
                _troopUnlockedImage.sprite = _TroopSprite[0];
                // Recording the threshold rather than a count means this tier cannot fire again
                // once a call has passed it.
                PlayerPrefs.SetInt("RankProgressed", 2);
            }
        }
        else if (_level >= 4 && progressed < 4)
        {
            if (progressed != 4)
            {
                TroopsSpecs.Instance._sMGLevel = Mathf.Max(TroopsSpecs.Instance._sMGLevel, 1);
                PlayerPrefs.SetInt("SMGLevel", TroopsSpecs.Instance._sMGLevel);
                _troopUnlockedPanel.SetActive(true);
                _unlockedTroopDescription.text = "冲锋兵"+ unlocked;
                _troopUnlockedImage.sprite = _TroopSprite[1];
                PlayerPrefs.SetInt("RankProgressed", 4);
            }
        }
        else if (_level >= 7 && progressed < 7)
        {
            if (progressed != 7)
            {
                TroopsSpecs.Instance._crossbowLevel = Mathf.Max(TroopsSpecs.Instance._crossbowLevel, 1);
                PlayerPrefs.SetInt("CrossbowLevel", TroopsSpecs.Instance._crossbowLevel);
                _troopUnlockedPanel.SetActive(true);
                _unlockedTroopDescription.text = "弩手"+ unlocked;
                _troopUnlockedImage.sprite = _TroopSprite[2];
                PlayerPrefs.SetInt("RankProgressed", 7);
            }
        }
        else if (_level >= 10 && progressed < 10)
        {
            if (progressed != 10)
            {
                TroopsSpecs.Instance._bazookaLevel = Mathf.Max(TroopsSpecs.Instance._bazookaLevel, 1);
                PlayerPrefs.SetInt("BazookaLevel", TroopsSpecs.Instance._bazookaLevel);
                _troopUnlockedPanel.SetActive(true);
                _unlockedTroopDescription.text = "火箭筒兵"+ unlocked;
                _troopUnlockedImage.sprite = _TroopSprite[3];
                PlayerPrefs.SetInt("RankProgressed", 10);
            }
        }
        else if (_level >= 12 && progressed < 12)
        {
            if (progressed != 12)
            {
                TroopsSpecs.Instance._sniperLevel = Mathf.Max(TroopsSpecs.Instance._sniperLevel, 1);
                PlayerPrefs.SetInt("SniperSoldier", TroopsSpecs.Instance._sniperLevel);
                _troopUnlockedPanel.SetActive(true);
                _unlockedTroopDescription.text = "狙击手"+ unlocked;
                _troopUnlockedImage.sprite = _TroopSprite[4];
                PlayerPrefs.SetInt("RankProgressed", 12);
            }
        }
        else if (_level >= 15 && progressed < 15)
        {
            if (progressed != 15)
            {
                TroopsSpecs.Instance._taserLevel = Mathf.Max(TroopsSpecs.Instance._taserLevel, 1);
                PlayerPrefs.SetInt("TaserSoldier", TroopsSpecs.Instance._taserLevel);
                _troopUnlockedPanel.SetActive(true);
                _unlockedTroopDescription.text = "泰瑟枪兵"+ unlocked;
                _troopUnlockedImage.sprite = _TroopSprite[5];
                PlayerPrefs.SetInt("RankProgressed", 15);
            }
        }
        else if (_level >= 20 && progressed < 20)
        {
            if (progressed != 20)
            {
                TroopsSpecs.Instance._flameLevel = Mathf.Max(TroopsSpecs.Instance._flameLevel, 1);
                PlayerPrefs.SetInt("FlameSoldier", TroopsSpecs.Instance._flameLevel);
                _troopUnlockedPanel.SetActive(true);
                _unlockedTroopDescription.text = "喷火兵"+ unlocked;
                _troopUnlockedImage.sprite = _TroopSprite[6];
                PlayerPrefs.SetInt("RankProgressed", 20);
            }
        }
        else if (_level >= 23 && progressed < 23)
        {
            if (progressed != 23)
            {
                TroopsSpecs.Instance._jetLevel = Mathf.Max(TroopsSpecs.Instance._jetLevel, 1);
                PlayerPrefs.SetInt("JetPlane", TroopsSpecs.Instance._jetLevel);
                _troopUnlockedPanel.SetActive(true);
                _unlockedTroopDescription.text = "轰炸机"+ unlocked;
                _troopUnlockedImage.sprite = _TroopSprite[7];
                PlayerPrefs.SetInt("RankProgressed", 23);
            }
        }
        else if (_level >= 25 && progressed < 25)
        {
            if (progressed != 25)
            {
                TroopsSpecs.Instance._jetShooterLevel = Mathf.Max(TroopsSpecs.Instance._jetShooterLevel, 1);
                PlayerPrefs.SetInt("JetShooter", TroopsSpecs.Instance._jetShooterLevel);
                _troopUnlockedPanel.SetActive(true);
                _unlockedTroopDescription.text = "喷气机"+ unlocked;
                _troopUnlockedImage.sprite = _TroopSprite[8];
                PlayerPrefs.SetInt("RankProgressed", 25);
            }
        }
    }

    /// <summary>
    /// Polled every frame from Update. The button is enabled only when the name and age fields are
    /// non-empty and the agreement toggle is on. Each failed check returns early with the button
    /// disabled.
    /// </summary>
    public void SetSubmitBtn()
    {

        if (_setName.text == "")
        {
            _submitButton.interactable = false;
            return;
        }
        if (_setAge.text == "")
        {
            _submitButton.interactable = false;
            return;
        }
        if (_agreedToTermCondition == false)
        {
            _submitButton.interactable = false;
            return;
        }
        _submitButton.interactable = true;
    }

    /// <summary>
    /// A non-numeric or empty age makes TryParse leave _age at 0, so 0 is stored. SetAgeRestriction
    /// then reads back 0 and sets _ageRestriction true, because 0 &lt; 13.
    /// </summary>
    public void SetAge()
    {
        _ageString = _setAge.text;
        // The TryParse result is not checked; the 0 fallback described above is what gets saved.
        int.TryParse(_ageString, out _age);
        PlayerPrefs.SetInt("AGE", _age);
        SetAgeRestriction();
        I2.Loc.LocalizationManager.CurrentLanguage = "Chinese";
        receiveObj.Instance.InitWHSDK();
    }
    /// <summary>
    /// Reads the age from PlayerPrefs rather than the field, so it reflects the saved value. A
    /// missing "AGE" key reads as 0 and counts as restricted.
    /// </summary>
    public void SetAgeRestriction()
    {
        _age = PlayerPrefs.GetInt("AGE");

        if (_age < 13)
        {
            _ageRestriction = true;

        }
        else
        {
           _ageRestriction = false;
        } 
    }
    
    /// <summary>
    /// Mode 2 is written before the fade so the game scene finds it on load.
    /// </summary>
    public void MultiplayerMode()
    {
        PlayerPrefs.SetInt("InfiniteMode", 2);
        Fader.Instance.FadeOut("GameScene");
    }

    /// <summary>
    /// Returning players with a stored "NAME" skip the name panel and initialise the SDK here.
    /// Players without a name get the panel instead, and the SDK call happens in SetAge.
    /// </summary>
    private void SetName()
    {
        if (PlayerPrefs.HasKey("NAME"))
        {
            _playerName.text = PlayerPrefs.GetString("NAME");
            _setNamePanel.SetActive(false);
            receiveObj.Instance.InitWHSDK();
        }
        else
        {
            _setNamePanel.SetActive(true);
        }
    }

    /// <summary>
    /// First launch seeds 100 coins and saves them. Later launches load the saved balance through
    /// GetTotalCoin.
    /// </summary>
    public void SetCoin()
    {
        if (PlayerPrefs.HasKey("Coins"))
        {
            GetTotalCoin();
            return;
        }
        _totalCoin = 100;
        SetTotalCoin();
    }

    /// <summary>
    /// First launch seeds 5 gems and saves them; otherwise the saved count is loaded.
    /// </summary>
    public void SetGems()
    {
        if (PlayerPrefs.HasKey("Gems"))
        {
            GetTotalGems();
            return;
        }
        _totalGems = 5;
        SetTotalGems();
    }

    /// <summary>
    /// Overwrites the in-memory count with the saved one, so unsaved changes to _totalGems are
    /// lost.
    /// </summary>
    public int GetTotalGems()
    {
        _totalGems = PlayerPrefs.GetInt("Gems");
        UpdateGemText();
        Debug.Log("GOT " + _totalGems.ToString());

        return _totalGems;
    }

    /// <summary>
    /// Saves whatever _totalGems currently holds. Callers adjust the field first, then call this to
    /// persist it and refresh the label.
    /// </summary>
    public int SetTotalGems()
    {
        PlayerPrefs.SetInt("Gems", _totalGems);
        UpdateGemText();
        Debug.Log("SET" + _totalGems.ToString());
        return _totalGems;
    }

    /// <summary>
    /// Same close pattern as the other panels: start the Animator's "Closed" transition, then
    /// deactivate after 1 s. Deactivating at once would cut the animation short.
    /// </summary>
    public void CloseConditions()
    {
        _conditionsPanel.GetComponent<Animator>().SetBool("Closed", true);
        Invoke("CloseConditionsS", 1f);
    }
    void CloseConditionsS()
    {
        _conditionsPanel.SetActive(false);
    }

    public void CloseTerms()
    {
        _termsPanel.GetComponent<Animator>().SetBool("Closed", true);
        Invoke("CloseTermsS", 1f);
    }
    void CloseTermsS()
    {
        _termsPanel.SetActive(false);
    }

    /// <summary>
    /// First launch starts at 0 of 100 XP on level 1 and saves those values immediately, so the
    /// HasKey branch is taken on every later launch.
    /// </summary>
    public void SetXp()
    {
        if (PlayerPrefs.HasKey("CurrentXp"))
        {
            _currentXp = PlayerPrefs.GetInt("CurrentXp");
            _targetXp = PlayerPrefs.GetInt("TargetXp");
            _level = PlayerPrefs.GetInt("Level");
        }
        else
        {
            _currentXp = 0;
            _targetXp = 100;
            _level = 1;

            PlayerPrefs.SetInt("CurrentXp", _currentXp);
            PlayerPrefs.SetInt("TargetXp", _targetXp);
            PlayerPrefs.SetInt("Level", _level);
        }
        UpdateXpSlider();
    }

    /// <summary>
    /// A maximum of 1 matches the 0 to 1 range of AudioSource.volume, which Update copies from
    /// these sliders. Saved values are restored only if "Music" exists; it is saved together with
    /// "SFX".
    /// </summary>
    public void SetSound()
    {
        _musicSlider.maxValue = 1f;
        _sFXSlider.maxValue = 1f;
        if (PlayerPrefs.HasKey("Music"))
        {
            _sFXSlider.value = PlayerPrefs.GetFloat("SFX");
            _musicSlider.value = PlayerPrefs.GetFloat("Music");
        }

    }

    /// <summary>
    /// Order matters. TroopsUpdate first saves the deck selection. The list is then cleared and
    /// rebuilt from PlayerPrefs, because GetSelectedTroops appends. TroopsUpdate's spawned content
    /// is destroyed only after the 1 s close animation.
    /// </summary>
    public void CloseDeck()
    {
        TroopsUpdate.Instance.SaveSelectedTroops();
        TroopsUpdate.Instance.SetPlayerPref();
        _DeckPanel.GetComponent<Animator>().SetBool("Closed", true);
        _selectedTroopsID.Clear();
        GetSelectedTroops();
        Invoke("CloseDeckS", 1f);
    }

    void CloseDeckS()
    {
        TroopsUpdate.Instance.DestroyAll();
        _DeckPanel.SetActive(false);
    }

    /// <summary>
    /// Unlocks the first _sceneIndex mission buttons, capped at nine. For example, _sceneIndex 6
    /// gives buttons 0 to 5 the unlocked sprite and makes them interactable. Any value of 9 or more
    /// unlocks all nine, and 0 or less changes nothing. Buttons beyond the count keep their editor
    /// setup.
    /// </summary>
    public void GetScene()
    {
        if (PlayerPrefs.HasKey("SceneUnlocked"))
        {
            _sceneIndex = PlayerPrefs.GetInt("SceneUnlocked");
        }
        else
        {
            // New players start with four scenes open.
            _sceneIndex = 4;
            PlayerPrefs.SetInt("SceneUnlocked", _sceneIndex);
        }

        if (_sceneIndex >= 9)
        {
            _sceneImage[0].sprite = _btnMissionUnlocked[0];
            _sceneImage[1].sprite = _btnMissionUnlocked[1];
            _sceneImage[2].sprite = _btnMissionUnlocked[2];
            _sceneImage[3].sprite = _btnMissionUnlocked[3];
            _sceneImage[4].sprite = _btnMissionUnlocked[4];
            _sceneImage[5].sprite = _btnMissionUnlocked[5];
            _sceneImage[6].sprite = _btnMissionUnlocked[6];
            _sceneImage[7].sprite = _btnMissionUnlocked[7];
            _sceneImage[8].sprite = _btnMissionUnlocked[8];

            _sceneButtons[0].interactable = true;
            _sceneButtons[1].interactable = true;
            _sceneButtons[2].interactable = true;
            _sceneButtons[3].interactable = true;
            _sceneButtons[4].interactable = true;
            _sceneButtons[5].interactable = true;
            _sceneButtons[6].interactable = true;
            _sceneButtons[7].interactable = true;
            _sceneButtons[8].interactable = true;
        }
        else if (_sceneIndex >= 8)
        {
            _sceneImage[0].sprite = _btnMissionUnlocked[0];
            _sceneImage[1].sprite = _btnMissionUnlocked[1];
            _sceneImage[2].sprite = _btnMissionUnlocked[2];
            _sceneImage[3].sprite = _btnMissionUnlocked[3];
            _sceneImage[4].sprite = _btnMissionUnlocked[4];
            _sceneImage[5].sprite = _btnMissionUnlocked[5];
            _sceneImage[6].sprite = _btnMissionUnlocked[6];
            _sceneImage[7].sprite = _btnMissionUnlocked[7];

            _sceneButtons[0].interactable = true;
            _sceneButtons[1].interactable = true;
            _sceneButtons[2].interactable = true;
            _sceneButtons[3].interactable = true;
            _sceneButtons[4].interactable = true;
            _sceneButtons[5].interactable = true;
            _sceneButtons[6].interactable = true;
            _sceneButtons[7].interactable = true;
        }
        else if (_sceneIndex >= 7)
        {
            _sceneImage[0].sprite = _btnMissionUnlocked[0];
            _sceneImage[1].sprite = _btnMissionUnlocked[1];
            _sceneImage[2].sprite = _btnMissionUnlocked[2];
            _sceneImage[3].sprite = _btnMissionUnlocked[3];
            _sceneImage[4].sprite = _btnMissionUnlocked[4];
            _sceneImage[5].sprite = _btnMissionUnlocked[5];
            _sceneImage[6].sprite = _btnMissionUnlocked[6];

            _sceneButtons[0].interactable = true;
            _sceneButtons[1].interactable = true;
            _sceneButtons[2].interactable = true;
            _sceneButtons[3].interactable = true;
            _sceneButtons[4].interactable = true;
            _sceneButtons[5].interactable = true;
            _sceneButtons[6].interactable = true;
        }
        else if (_sceneIndex >= 6)
        {
            _sceneImage[0].sprite = _btnMissionUnlocked[0];
            _sceneImage[1].sprite = _btnMissionUnlocked[1];
            _sceneImage[2].sprite = _btnMissionUnlocked[2];
            _sceneImage[3].sprite = _btnMissionUnlocked[3];
            _sceneImage[4].sprite = _btnMissionUnlocked[4];
            _sceneImage[5].sprite = _btnMissionUnlocked[5];

            _sceneButtons[0].interactable = true;
            _sceneButtons[1].interactable = true;
            _sceneButtons[2].interactable = true;
            _sceneButtons[3].interactable = true;
            _sceneButtons[4].interactable = true;
            _sceneButtons[5].interactable = true;
        }
        else if (_sceneIndex >= 5)
        {
            _sceneImage[0].sprite = _btnMissionUnlocked[0];
            _sceneImage[1].sprite = _btnMissionUnlocked[1];
            _sceneImage[2].sprite = _btnMissionUnlocked[2];
            _sceneImage[3].sprite = _btnMissionUnlocked[3];
            _sceneImage[4].sprite = _btnMissionUnlocked[4];

            _sceneButtons[0].interactable = true;
            _sceneButtons[1].interactable = true;
            _sceneButtons[2].interactable = true;
            _sceneButtons[3].interactable = true;
            _sceneButtons[4].interactable = true;
        }
        else if (_sceneIndex >= 4)
        {
            _sceneImage[0].sprite = _btnMissionUnlocked[0];
            _sceneImage[1].sprite = _btnMissionUnlocked[1];
            _sceneImage[2].sprite = _btnMissionUnlocked[2];
            _sceneImage[3].sprite = _btnMissionUnlocked[3];

            _sceneButtons[0].interactable = true;
            _sceneButtons[1].interactable = true;
            _sceneButtons[2].interactable = true;
            _sceneButtons[3].interactable = true;
        }
        else if (_sceneIndex >= 3)
        {
            _sceneImage[0].sprite = _btnMissionUnlocked[0];
            _sceneImage[1].sprite = _btnMissionUnlocked[1];
            _sceneImage[2].sprite = _btnMissionUnlocked[2];

            _sceneButtons[0].interactable = true;
            _sceneButtons[1].interactable = true;
            _sceneButtons[2].interactable = true;
        }
        else if (_sceneIndex >= 2)
        {
            _sceneImage[0].sprite = _btnMissionUnlocked[0];
            _sceneImage[1].sprite = _btnMissionUnlocked[1];

            _sceneButtons[0].interactable = true;
            _sceneButtons[1].interactable = true;
        }
        else if (_sceneIndex >= 1)
        {
            _sceneImage[0].sprite = _btnMissionUnlocked[0];

            _sceneButtons[0].interactable = true;
        }
    }
    /// <summary>
    /// Test.Instance.CheckName returning true rejects the name. A message is shown and the name
    /// panel stays open so the player can retry. Otherwise the name is saved under "NAME", the
    /// panel is hidden and the first-launch tutorial check runs.
    /// </summary>
    public void SetProfileName()
    {
        string name = _setName.text;


        if (Test.Instance.CheckName(name))
        {
            PanelReward.Instance.SetMsgInfo("温馨提示", "昵称包含敏感词，请重新填写", "确定", null);
            return;
        }
        _playerName.text = name;
        PlayerPrefs.SetString("NAME", name);
        Debug.Log(name);
        Debug.Log(PlayerPrefs.GetString("NAME"));
        _setNamePanel.SetActive(false);
        CheckTutorial();
        I2.Loc.LocalizationManager.CurrentLanguage = "Chinese";

    }

    /// <summary>
    /// Initialisation order matters. SetXp must run before NewTroopUnlock because that method
    /// compares _level. SetCoin and SetGems load the balances that later label updates display.
    /// GetSelectedTroops appends to a list that is expected to start empty here.
    /// </summary>
    void Start()
    {
        // Forced on every menu load. China() then overrides it only on the first launch.
        I2.Loc.LocalizationManager.CurrentLanguage = "Chinese";
        // Reset to 1 on every entry to the menu.
        PlayerPrefs.SetInt("LevelSelected", 1);
        China();
        SetName();
        SetAgeRestriction();
        UpdateCoinText();
        SetUpThrowable();
        SetCoin();
        SetGems();
        SetXp();
        SetSound();
        GetScene();
        BtnMain();
        GetSelectedTroops();
        NewTroopUnlock();
        SetRankProgress();
    }

    /// <summary>
    /// Only creates the key with 0 when it is absent. NewTroopUnlock already treats a missing key
    /// as 0, so running after it changes no result.
    /// </summary>
    void SetRankProgress()
    {
        if (!PlayerPrefs.HasKey("RankProgressed"))
        {
            PlayerPrefs.SetInt("RankProgressed", 0);
        }
    }


    /// <summary>
    /// Persists the in-memory balance and refreshes the label. Purchase and reward code changes
    /// _totalCoin first, then calls this.
    /// </summary>
    public int SetTotalCoin()
    {
        PlayerPrefs.SetInt("Coins", _totalCoin);
        UpdateCoinText();
        Debug.Log("SET" + _totalCoin.ToString());
        return _totalCoin;
    }

    /// <summary>
    /// Reloads the balance from "Coins", discarding any unsaved in-memory change.
    /// </summary>
    public int GetTotalCoin()
    {
        _totalCoin = PlayerPrefs.GetInt("Coins");
        UpdateCoinText();
        Debug.Log("GOT " + _totalCoin.ToString());

        return _totalCoin;
    }

    /// <summary>
    /// Per-frame polling. While TroopsUpdate reports a grenade or gas behaviour, the matching setup
    /// re-reads stock and may disable TroopsUpdate's select button. Agreement and submit state are
    /// refreshed each frame, and volumes follow the sliders live. Slider values are saved only when
    /// settings close.
    /// </summary>
    void Update()
    {
        if (TroopsUpdate.Instance._troop_Behaviour == Troop_Behaviour.GrenadeBomb)
        {
            SetUpGrenadeBomb();
        }
        if (TroopsUpdate.Instance._troop_Behaviour == Troop_Behaviour.GasBomb)
        {
            SetUpGasBomb();
        }

        CheckAgreed();
        SetSubmitBtn();
        // The string "escape" names the Escape key, which on Android is also raised by the Back
        // button, routing it to the same panel-closing logic.
        if (Input.GetKeyDown("escape"))
        {
            BtnQuit();
        }
        _music.volume = _musicSlider.value;
        _sFX.volume = _sFXSlider.value;
    }

    /// <summary>
    /// Mirrors the toggle into _agreedToTermCondition every frame.
    /// </summary>
    void CheckAgreed()
    {
        if (_checkAgreed.isOn)
        {
            _agreedToTermCondition = true;
        }
        else
        {
            _agreedToTermCondition = false;
        }
    }

    /// <summary>
    /// The nine OpenMissionSceneNN methods differ only in index: panel NN-1, "SceneSelected" NN-1
    /// and "InfiniteMode" 0. Switching the flags from missions to detail makes BtnQuit close the
    /// detail view before the mission list.
    /// </summary>
    public void OpenMissionScene01()
    {
        _missionDetailPanels[0].SetActive(true);
        _missionDetailOpen = true;
        _missionsOpen = false;
        // The "Closed" bool is reset to false so a panel that was animated closed earlier plays
        // open again.
        _missionDetailPanels[0].GetComponent<Animator>().SetBool("Closed", false);
        PlayerPrefs.SetInt("SceneSelected", 0);
        PlayerPrefs.SetInt("InfiniteMode", 0);
    }
    public void OpenMissionScene02()
    {
        _missionDetailPanels[1].SetActive(true);
        _missionDetailOpen = true;
        _missionsOpen = false;
        _missionDetailPanels[1].GetComponent<Animator>().SetBool("Closed", false);
        PlayerPrefs.SetInt("SceneSelected", 1);
        PlayerPrefs.SetInt("InfiniteMode", 0);
    }
    public void OpenMissionScene03()
    {
        _missionDetailPanels[2].SetActive(true);
        _missionDetailOpen = true;
        _missionsOpen = false;
        _missionDetailPanels[2].GetComponent<Animator>().SetBool("Closed", false);
        PlayerPrefs.SetInt("SceneSelected", 2);
        PlayerPrefs.SetInt("InfiniteMode", 0);
    }
    public void OpenMissionScene04()
    {
        _missionDetailPanels[3].SetActive(true);
        _missionDetailOpen = true;
        _missionsOpen = false;
        _missionDetailPanels[3].GetComponent<Animator>().SetBool("Closed", false);
        PlayerPrefs.SetInt("SceneSelected", 3);
        PlayerPrefs.SetInt("InfiniteMode", 0);
    }
    public void OpenMissionScene05()
    {
        _missionDetailPanels[4].SetActive(true);
        _missionDetailOpen = true;
        _missionsOpen = false;
        _missionDetailPanels[4].GetComponent<Animator>().SetBool("Closed", false);
        PlayerPrefs.SetInt("SceneSelected", 4);
        PlayerPrefs.SetInt("InfiniteMode", 0);
    }
    public void OpenMissionScene06()
    {
        _missionDetailPanels[5].SetActive(true);
        _missionDetailOpen = true;
        _missionsOpen = false;
        _missionDetailPanels[5].GetComponent<Animator>().SetBool("Closed", false);
        PlayerPrefs.SetInt("SceneSelected", 5);
        PlayerPrefs.SetInt("InfiniteMode", 0);
    }
    public void OpenMissionScene07()
    {
        _missionDetailPanels[6].SetActive(true);
        _missionDetailOpen = true;
        _missionsOpen = false;
        _missionDetailPanels[6].GetComponent<Animator>().SetBool("Closed", false);
        PlayerPrefs.SetInt("SceneSelected", 6);
        PlayerPrefs.SetInt("InfiniteMode", 0);


    }
    public void OpenMissionScene08()
    {
        _missionDetailPanels[7].SetActive(true);
        _missionDetailOpen = true;
        _missionsOpen = false;
        _missionDetailPanels[7].GetComponent<Animator>().SetBool("Closed", false);
        PlayerPrefs.SetInt("SceneSelected", 7);
        PlayerPrefs.SetInt("InfiniteMode", 0);

    }
    public void OpenMissionScene09()
    {
        _missionDetailPanels[8].SetActive(true);
        _missionDetailOpen = true;
        _missionsOpen = false;
        _missionDetailPanels[8].GetComponent<Animator>().SetBool("Closed", false);
        PlayerPrefs.SetInt("SceneSelected", 8);
        PlayerPrefs.SetInt("InfiniteMode", 0);

    }

    /// <summary>
    /// Unlike the mission path, this writes mode 1 and fades straight to the game without a detail
    /// panel.
    /// </summary>
    public void SelectedSceneForInfiniteMode(int SceneNo)
    {
        PlayerPrefs.SetInt("SceneSelected", SceneNo);
        PlayerPrefs.SetInt("InfiniteMode", 1);
        Fader.Instance.FadeOut("GameScene");
    }

    /// <summary>
    /// Spending succeeds when the balance is at least the cost. For example, 10 gems with cost 10
    /// leaves 0, saves it and runs callBack. With cost 12 the balance is untouched and a failure
    /// message appears, whose dismiss button runs closeCallBack. Either callback may be null.
    /// </summary>
    public void CheckGemsCount(int gem, System.Action callBack = null, System.Action closeCallBack = null)
    {


        if (_totalGems < gem)
        {

            PanelReward.Instance.SetMsgInfo("购买失败", "绿宝石不足", "确定", () => { closeCallBack?.Invoke(); });
        }
        else
        {
            _totalGems -= gem;
            SetTotalGems();
            callBack?.Invoke();
        }
    }
    /// <summary>
    /// Coin version of CheckGemsCount with the same rules: deduct, persist and run callBack only
    /// when _totalCoin &gt;= coin; otherwise show the message and run closeCallBack on dismiss.
    /// </summary>
    public void CheckCoinsCount(int coin, System.Action callBack = null, System.Action closeCallBack = null)
    {

        if (_totalCoin < coin)
        {
            PanelReward.Instance.SetMsgInfo("购买失败", "金币不足", "确定", () => { closeCallBack?.Invoke(); });

        }
        else
        {
            _totalCoin -= coin;
            SetTotalCoin();
            callBack?.Invoke();
        }
  


    }

    public void NoCoinPopUp()
    {
        _noCoinsPopup.SetActive(true);
    }

    /// <summary>
    /// Uses GetComponentInChildren, so the Animator can sit on a child of the panel rather than the
    /// panel itself.
    /// </summary>
    public void PurchaseFailedPopUpClose()
    {
        _purchaseFailedPanel.GetComponentInChildren<Animator>().SetBool("Closed", true);
        Invoke("ClosePurchaseFailedPopup", 1f);
    }

    void ClosePurchaseFailedPopup()
    {
        _purchaseFailedPanel.SetActive(false);
    }

    public void NoCoinPopUpClose()
    {
        _noCoinsPopup.SetActive(false);
    }
    /// <summary>
    /// Hides the no-coins popup after a 0.9 s delay when started as a coroutine.
    /// </summary>
    IEnumerator ClosePopup()
    {
        yield return new WaitForSeconds(0.9f);
        _noCoinsPopup.SetActive(false);
    }

    public void ButtonSound()
    {
        _sFX.Play();
    }

    public void UpdateCoinText()
    {
        _totalCoinTxt.text = _totalCoin.ToString();
    }

    public void UpdateGemText()
    {
        _totalGemsTxt.text = _totalGems.ToString();
    }

    /// <summary>
    /// Carries surplus XP across levels and raises the target by a fifth each level using integer
    /// division. For example, 90 of 100 plus 50 gives 140, which becomes 40 on the next level with
    /// a target of 120. Larger grants loop through several levels: targets run 100, 120, 144, 172,
    /// since 144/5 is 28.
    /// </summary>
    public void AddXp(int xp)
    {
        _currentXp += xp;
        while (_currentXp >= _targetXp)
        {
            _currentXp -= _targetXp;
            _level++;
            _targetXp += _targetXp / 5;
        }
        PlayerPrefs.SetInt("CurrentXp", _currentXp);
        PlayerPrefs.SetInt("TargetXp", _targetXp);
        PlayerPrefs.SetInt("Level", _level);

        UpdateXpSlider();
    }

    /// <summary>
    /// Also rewrites the coin label, so calling it after a coin change refreshes that label too.
    /// </summary>
    public void UpdateXpSlider()
    {
        _xpSlider.maxValue = _targetXp;
        _xpSlider.value = _currentXp;
        _currentXpLevel.text = _currentXp.ToString();
        _targetLevel.text = _targetXp.ToString();
        _levelText.text = _level.ToString();
        _totalCoinTxt.text = _totalCoin.ToString();

    }

    /// <summary>
    /// Only updates flags, since the main panel is the base view. _deckOpen and _missionDetailOpen
    /// are left as they are.
    /// </summary>
    public void BtnMain()
    {
        _mainOpen = true;
        _troopsOpen = false;
        _missionsOpen = false;
        _storeOpen = false;
        _settingsOpen = false;
        _languagesOpen = false;
    }

    public void BtnTroop()
    {
        _mainOpen = false;
        _troopsOpen = true;
        _missionsOpen = false;
        _storeOpen = false;
        _settingsOpen = false;
        _languagesOpen = false;
        _troopsPanel.SetActive(true);

    }


    /// <summary>
    /// Invoked 1 s after BtnDeck opens the deck. It repeats PistolSoldier and hides TroopsUpdate's
    /// info and stat panels, which the first call may have left visible.
    /// </summary>
    void PistolSoldierAgain()
    {
        TroopsUpdate.Instance.PistolSoldier();
        TroopsUpdate.Instance._InfoPanel.SetActive(false);
        TroopsUpdate.Instance._StatPanel.SetActive(false);
    }

    /// <summary>
    /// Prepares TroopsUpdate's content and saved selection before activating the deck panel, then
    /// schedules PistolSoldierAgain for 1 s later.
    /// </summary>
    public void BtnDeck()
    {
        TroopsUpdate.Instance.GetContentChild();
        TroopsUpdate.Instance.SetSelectedTroops();
        TroopsUpdate.Instance.PistolSoldier();
        _DeckPanel.SetActive(true);
        TroopsUpdate.Instance._InfoPanel.SetActive(false);
        Invoke("PistolSoldierAgain", 1f);
    }

    public void BtnMissions()
    {
        _mainOpen = false;
        _troopsOpen = false;
        _missionsOpen = true;
        _storeOpen = false;
        _settingsOpen = false;
        _languagesOpen = false;
        _missionsPanel.SetActive(true);
    }

    /// <summary>
    /// Also opens the coins tab through IAPController and hides any no-coins popup, which may have
    /// sent the player here.
    /// </summary>
    public void BtnStore()
    {
        _mainOpen = false;
        _troopsOpen = false;
        _missionsOpen = false;
        _storeOpen = true;
        _settingsOpen = false;
        _languagesOpen = false;
        _storePanel.SetActive(true);
        IAPController.Instance.CoinsPanel();
        NoCoinPopUpClose();
    }

    public void BtnSettings()
    {
        _mainOpen = false;
        _troopsOpen = false;
        _missionsOpen = false;
        _storeOpen = false;
        _settingsOpen = true;
        _languagesOpen = false;
        _settingsPanel.SetActive(true);
    }

    public void BtnLanguage()
    {
        _mainOpen = false;
        _troopsOpen = false;
        _missionsOpen = false;
        _storeOpen = false;
        _settingsOpen = false;
        _languagesOpen = true;
        _LanguagesPanel.SetActive(true);
    }

    /// <summary>
    /// The highest "SelectedNN" key present decides how many IDs are read, from 01 up to it. For
    /// example, if keys 01 to 03 exist, three IDs are appended. If none exist, troop 0 is added and
    /// "Selected01" is saved as 0, so a deck always has at least one entry.
    /// </summary>
    public void GetSelectedTroops()
    {
        if (PlayerPrefs.HasKey("Selected06"))
        {
            _selectedTroopsID.Add(PlayerPrefs.GetInt("Selected01"));
            _selectedTroopsID.Add(PlayerPrefs.GetInt("Selected02"));
            _selectedTroopsID.Add(PlayerPrefs.GetInt("Selected03"));
            _selectedTroopsID.Add(PlayerPrefs.GetInt("Selected04"));
            _selectedTroopsID.Add(PlayerPrefs.GetInt("Selected05"));
            _selectedTroopsID.Add(PlayerPrefs.GetInt("Selected06"));
        }
        else if (PlayerPrefs.HasKey("Selected05"))
        {
            _selectedTroopsID.Add(PlayerPrefs.GetInt("Selected01"));
            _selectedTroopsID.Add(PlayerPrefs.GetInt("Selected02"));
            _selectedTroopsID.Add(PlayerPrefs.GetInt("Selected03"));
            _selectedTroopsID.Add(PlayerPrefs.GetInt("Selected04"));
            _selectedTroopsID.Add(PlayerPrefs.GetInt("Selected05"));
        }
        else if (PlayerPrefs.HasKey("Selected04"))
        {
            _selectedTroopsID.Add(PlayerPrefs.GetInt("Selected01"));
            _selectedTroopsID.Add(PlayerPrefs.GetInt("Selected02"));
            _selectedTroopsID.Add(PlayerPrefs.GetInt("Selected03"));
            _selectedTroopsID.Add(PlayerPrefs.GetInt("Selected04"));
        }
        else if (PlayerPrefs.HasKey("Selected03"))
        {
            _selectedTroopsID.Add(PlayerPrefs.GetInt("Selected01"));
            _selectedTroopsID.Add(PlayerPrefs.GetInt("Selected02"));
            _selectedTroopsID.Add(PlayerPrefs.GetInt("Selected03"));
        }
        else if (PlayerPrefs.HasKey("Selected02"))
        {
            _selectedTroopsID.Add(PlayerPrefs.GetInt("Selected01"));
            _selectedTroopsID.Add(PlayerPrefs.GetInt("Selected02"));
        }
        else if (PlayerPrefs.HasKey("Selected01"))
        {
            _selectedTroopsID.Add(PlayerPrefs.GetInt("Selected01"));
        }
        else
        {
            _selectedTroopsID.Add(0);
            PlayerPrefs.SetInt("Selected01", 0);
        }

    }

    public void playSFX()
    {
        _sFX.Play();
    }

    /// <summary>
    /// Coin pack rewards are 1000, 2000, 5000, 10000 and 20000 for packs 01 to 05. Each adds to the
    /// in-memory balance and persists it through SetTotalCoin.
    /// </summary>
    public void OnCoin01PurchaseComplete()
    {
        _totalCoin += 1000;
        UpdateCoinText();
        SetTotalCoin();
        Debug.Log("Small Coin Pack Purchased");
    }

    public void OnCoin02PurchaseComplete()
    {
        _totalCoin += 2000;
        UpdateCoinText();
        SetTotalCoin();
        Debug.Log("Small Coin Pack 01 Purchased");
    }

    public void OnCoin03PurchaseComplete()
    {
        _totalCoin += 5000;
        UpdateCoinText();
        SetTotalCoin();
        Debug.Log("Medium Coin Pack 03 Purchased");
    }

    public void OnCoin04PurchaseComplete()
    {
        _totalCoin += 10000;
        UpdateCoinText();
        SetTotalCoin();
        Debug.Log("Big Coin Pack 04 Purchased");
    }

    public void OnCoin05PurchaseComplete()
    {
        _totalCoin += 20000;
        UpdateCoinText();
        SetTotalCoin();
        Debug.Log("Large Coin Pack 05 Purchased");
    }

    /// <summary>
    /// Delegates to receiveObj.Instance.OnBtnClick.
    /// </summary>
    public void OpenSite(string URL)
    {
        receiveObj.Instance.OnBtnClick();
    }

    public void CloseMission()
    {
        _missionsPanel.GetComponent<Animator>().SetBool("Closed", true);
        Invoke("CloseMissionPanel", 1f);
    }
    /// <summary>
    /// Closes the unlock announcement that NewTroopUnlock opened, after its 1 s animation.
    /// </summary>
    public void CloseTroopUnlocked()
    {
        _troopUnlockedPanel.GetComponent<Animator>().SetBool("Closed", true);
        Invoke("CloseTroopUnlockedPanel", 1f);
    }
    void CloseTroopUnlockedPanel()
    {
        _troopUnlockedPanel.SetActive(false);
    }

    /// <summary>
    /// Closes the frontmost view according to the open-flags, tested in a fixed order. From the
    /// main view it asks for exit confirmation; otherwise it animates the open panel closed and
    /// resets its flags after the delay. Settings also save both volumes here, so Escape keeps
    /// them.
    /// </summary>
    public void BtnQuit()
    {
        if (_mainOpen)
        {
            _exitPanel.SetActive(true);
        }
        else if (_troopsOpen)
        {
            _troopsPanel.GetComponent<Animator>().SetBool("Closed", true);
            Invoke("CloseTroopsPanel", 1f);
        }
        else if (_missionsOpen)
        {
            _missionsPanel.GetComponent<Animator>().SetBool("Closed", true);
            Invoke("CloseMissionPanel", 1f);
        }
        else if (_storeOpen)
        {
            _storePanel.GetComponent<Animator>().SetBool("Closed", true);
            Invoke("CloseStorePanel", 1f);
            // Leaving the store also deactivates the troops panel and clears _troopsOpen once the
            // delay ends.
            Invoke("CloseTroopsPanel", 1f);

        }
        else if (_settingsOpen)
        {
            _settingsPanel.GetComponent<Animator>().SetBool("Closed", true);
            PlayerPrefs.SetFloat("SFX", _sFXSlider.value);
            PlayerPrefs.SetFloat("Music", _musicSlider.value);
            Invoke("CloseSettingsPanel", 1f);
        }
        else if (_languagesOpen)
        {
            _LanguagesPanel.GetComponent<Animator>().SetBool("Closed", true);
            StartCoroutine(CloseLanguagePanel());
        }
        else if (_deckOpen)
        {
            CloseDeck();
        }
        else if (_missionDetailOpen)
        {
            // Which detail panel is open is not tracked, so all nine get the "Closed" bool.
            // CloseDetailPanel then only switches the flags back to the mission list after 0.9 s.
            _missionDetailPanels[0].GetComponent<Animator>().SetBool("Closed", true);
            _missionDetailPanels[1].GetComponent<Animator>().SetBool("Closed", true);
            _missionDetailPanels[2].GetComponent<Animator>().SetBool("Closed", true);
            _missionDetailPanels[3].GetComponent<Animator>().SetBool("Closed", true);
            _missionDetailPanels[4].GetComponent<Animator>().SetBool("Closed", true);
            _missionDetailPanels[5].GetComponent<Animator>().SetBool("Closed", true);
            _missionDetailPanels[6].GetComponent<Animator>().SetBool("Closed", true);
            _missionDetailPanels[7].GetComponent<Animator>().SetBool("Closed", true);
            _missionDetailPanels[8].GetComponent<Animator>().SetBool("Closed", true);
            StartCoroutine(CloseDetailPanel());
        }
    }

    public void CloseStore()
    {
        _storePanel.GetComponent<Animator>().SetBool("Closed", true);
        Invoke("CloseStorePanel", 1f);
    }

    public void CloseInfiniteMissionPanel()
    {
        _InfiniteMissionMapPanel.GetComponent<Animator>().SetBool("Closed", true);
        Invoke("CloseVInfinitePanel", 1f);
    }

    public void CloseVehicle()
    {
        _VehiclePanel.GetComponent<Animator>().SetBool("Closed", true);
        Invoke("CloseVehiclePanel", 1f);
    }

    /// <summary>
    /// The index refers to the project's quality levels list. Passing true applies expensive
    /// changes such as anti-aliasing immediately.
    /// </summary>
    public void HighQuality()
    {
        QualitySettings.SetQualityLevel(5, true);
    }
    public void MedQuality()
    {
        QualitySettings.SetQualityLevel(2, true);
    }

    public void LowQuality()
    {
        QualitySettings.SetQualityLevel(0, true);
    }

    /// <summary>
    /// Uses a 0.9 s coroutine rather than a 1 s Invoke to deactivate the panel.
    /// </summary>
    public void CloseLanguage()
    {
        _LanguagesPanel.GetComponent<Animator>().SetBool("Closed", true);
        StartCoroutine(CloseLanguagePanel());
    }

    public void CloseTutorial()
    {

        _tutorialPanel.GetComponent<Animator>().SetBool("Closed", true);
        Invoke("CloseTutorialPanel", 1f);
    }

    /// <summary>
    /// Cancels the exit prompt. CloseExitPanel then deactivates it and restores _mainOpen.
    /// </summary>
    public void BtnQuitNo()
    {
        _exitPanel.GetComponentInChildren<Animator>().SetBool("Closed", true);
        Invoke("CloseExitPanel", 1f);
    }

    void CloseExitPanel()
    {
        _exitPanel.SetActive(false);
        _mainOpen = true;

    }
    /// <summary>
    /// Delayed close callbacks restore _mainOpen so the next Escape reaches the exit prompt.
    /// </summary>
    void CloseStorePanel()
    {
        _storePanel.SetActive(false);
        _mainOpen = true;
        _storeOpen = false;

    }

    void CloseVehiclePanel()
    {
        _VehiclePanel.SetActive(false);
        _mainOpen = true;
        _storeOpen = false;

    }

    void CloseVInfinitePanel()
    {
        Debug.Log("false");
        _InfiniteMissionMapPanel.SetActive(false);
    }
    IEnumerator CloseLanguagePanel()
    {
        yield return new WaitForSeconds(0.9f);
        _LanguagesPanel.SetActive(false);

    }

    void CloseTutorialPanel()
    {
        _tutorialPanel.SetActive(false);
    }
    /// <summary>
    /// Returns the flags to the mission list so the next Escape closes that list.
    /// </summary>
    IEnumerator CloseDetailPanel()
    {
        yield return new WaitForSeconds(0.9f);
        _missionsOpen = true;
        _missionDetailOpen = false;
    }

    /// <summary>
    /// Saves both volumes before closing. SetSound restores them on the next menu load, but only if
    /// "Music" exists.
    /// </summary>
    public void CloseSettings()
    {
        _settingsPanel.GetComponent<Animator>().SetBool("Closed", true);
        PlayerPrefs.SetFloat("SFX", _sFXSlider.value);
        PlayerPrefs.SetFloat("Music", _musicSlider.value);
        Invoke("CloseSettingsPanel", 1f);
    }

    void CloseSettingsPanel()
    {
        _settingsPanel.SetActive(false);
        _mainOpen = true;
        _settingsOpen = false;

    }

    /// <summary>
    /// Checks coins first, then the stock cap. For example, 50 coins with price 30 and 2 of max 3
    /// ends with 3 bombs and 20 coins. SetUpThrowable then shows "Max", because the count now
    /// equals the cap. Without enough coins the no-coins popup opens and nothing is spent.
    /// </summary>
    public void PurchaseGasBomb()
    {
        if (_totalCoin >= _gasPurchaseAmmount)
        {
            if (_gasCount < _maxGasCount)
            {
                _gasCount = _gasCount + 1;
                PlayerPrefs.SetInt("GasBomb", _gasCount);
                _totalCoin = _totalCoin - _gasPurchaseAmmount;
                SetTotalCoin();
                UpdateCoinText();
            }
            else
            {
                _gasPurchaseAmmountTxt.text = "Max";
            }
        }
        else
        {
            NoCoinPopUp();
        }
        SetUpThrowable();
    }

    /// <summary>
    /// Same rules as PurchaseGasBomb, applied to grenade stock and its price and cap.
    /// </summary>
    public void PurchaseGrenadeBomb()
    {
        if (_totalCoin >= _grenadePurchaseAmmount)
        {
            if (_grenadeCount < _maxGrenadeCount)
            {
                _grenadeCount = _grenadeCount + 1;
                PlayerPrefs.SetInt("GrenadeBomb", _grenadeCount);
                _totalCoin = _totalCoin - _grenadePurchaseAmmount;
                SetTotalCoin();
                UpdateCoinText();
            }
            else
            {
                _grenadePurchaseAmmountTxt.text = "Max";
            }
        }
        else
        {
            NoCoinPopUp();
        }
        SetUpThrowable();
    }
    /// <summary>
    /// First launch seeds the stock at its maximum and saves it. When the saved count equals the
    /// maximum, the price label reads "Max" and TroopsUpdate's select button is disabled. Update
    /// runs this every frame while TroopsUpdate reports the gas behaviour.
    /// </summary>
    public void SetUpGasBomb()
    {
        if (PlayerPrefs.HasKey("GasBomb"))
        {
            _gasCount = PlayerPrefs.GetInt("GasBomb");
            if (_gasCount == _maxGasCount)
            {
                _gasPurchaseAmmountTxt.text = "Max";
                TroopsUpdate.Instance._selectButton.interactable = false;
            }
        }
        else
        {
            _gasCount = _maxGasCount;
            PlayerPrefs.SetInt("GasBomb", _gasCount);
            _gasPurchaseAmmountTxt.text = "Max";
            TroopsUpdate.Instance._selectButton.interactable = false;
        }
    }


    /// <summary>
    /// Grenade counterpart of SetUpGasBomb, with the same first-launch seeding and at-max handling.
    /// </summary>
    public void SetUpGrenadeBomb()
    {
        if (PlayerPrefs.HasKey("GrenadeBomb"))
        {
            _grenadeCount = PlayerPrefs.GetInt("GrenadeBomb");
            if (_grenadeCount == _maxGrenadeCount)
            {
                _grenadePurchaseAmmountTxt.text = "Max";
                TroopsUpdate.Instance._selectButton.interactable = false;
            }

        }
        else
        {
            _grenadeCount = _maxGrenadeCount;
            PlayerPrefs.SetInt("GrenadeBomb", _grenadeCount);
            _grenadePurchaseAmmountTxt.text = "Max";
            TroopsUpdate.Instance._selectButton.interactable = false;
        }
    }

    /// <summary>
    /// The order is required. Prices are written first so the SetUp* calls can overwrite them with
    /// "Max" at the cap, and the count labels come last so they show the values just loaded.
    /// </summary>
    public void SetUpThrowable()
    {
        _gasPurchaseAmmountTxt.text = _gasPurchaseAmmount.ToString();
        _grenadePurchaseAmmountTxt.text = _grenadePurchaseAmmount.ToString();
        SetUpGasBomb();
        SetUpGrenadeBomb();

        _gasBombCountTxt.text = _gasCount.ToString();
        _grenadeCountTxt.text = _grenadeCount.ToString();
    }

    void CloseTroopsPanel()
    {
        _troopsPanel.SetActive(false);
        _mainOpen = true;
        _troopsOpen = false;

    }

    void CloseMissionPanel()
    {
        _missionsPanel.SetActive(false);
        _mainOpen = true;
        _missionsOpen = false;
    }


    /// <summary>
    /// Writes no mode or scene keys, so the game scene uses whatever "SceneSelected" and
    /// "InfiniteMode" were last saved.
    /// </summary>
    public void LoadGame()
    {
        Fader.Instance.FadeOut("GameScene");
    }

    /// <summary>
    /// Application.Quit has no effect inside the Unity editor.
    /// </summary>
    public void Quit()
    {
        Application.Quit();
    }
}
