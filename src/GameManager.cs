/*
 * Runs a single battle scene. It exposes itself through the static Instance, loads saved music
 * volume, throwable stock, troop selection and XP from PlayerPrefs in Start, and builds the
 * player's troop cards. Each frame it grows the two spawn-point pools, enables the mask button
 * only at the 50-point cost, and moves the targeting pointer. The gas and grenade buttons only arm
 * a throw by setting _throwableSelected and _throwableObject. The bomb components spend the stock
 * when they start and then call SetUpThrowableItems back. Pause, retry, quit and a rewarded ad
 * that adds 200 points are exposed as button handlers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so only the most recently awakened GameManager can be reached. GasBomb and
    /// GrenadeDamage read and change its stock and mask state through this.
    /// </summary>
    public static GameManager Instance;

    [Header("SpawnPoints")]
    public GameObject[] _spawnPointsTeam01;
    public GameObject[] _spawnPointsTeam02;
    /// <summary>
    /// Both jet-firing methods instantiate here, using the manager's own rotation.
    /// </summary>
    public GameObject _airUnitSpawnPoint;
    public GameObject _airUnitEndPoint;
    public GameObject _vehicleSpawnPoint;

    [Header("Troops")]
    public List<GameObject> _troopListTeam01;
    /// <summary>
    /// Indexed by the saved VehicleNo, or by 0 when nothing is saved.
    /// </summary>
    public List<GameObject> _vehicles;

    [Header("Spawn Points")]
    [SerializeField] public float _spawnPoints = 0;
    public float _spawnPointIncreaseValue = 0;
    [SerializeField] public float _heavySpawnPoints = 0;
    [SerializeField] float _heavySpawnPointIncreaseValue = 0;

    [Header("Selected Troops")]
    [SerializeField] private List<GameObject> _selectedTroops;

    [Header("Texts")]
    [SerializeField] private Text _spawnPointText;
    [SerializeField] private Text _heavySpawnPointText;

    [Header("Cards")]
    [SerializeField] private List<GameObject> _AllTroopsButton;
    [SerializeField] private List<GameObject> _selectedTroopsButton;
    [SerializeField] private GameObject _buttonSpawnPoint;

    /// <summary>
    /// Needs at least six entries, because GetSelectedTroops writes indexes 0 to 5. Each value is
    /// an index into _AllTroopsButton.
    /// </summary>
    public List<int> _selectedTroopsID;

    /// <summary>
    /// Shown by the throw methods. UpdateRangeDestination moves it horizontally to follow
    /// _rangeTroop.
    /// </summary>
    public GameObject _pointerRange;
    public GameObject _rangeTroop;

    public GameObject _MaskButton;

    public RectTransform _contentTrans;

    public AudioSource _gameplayMusic;
    public AudioSource _gameplaySFX;
    public AudioSource _trenchForwardSound;
    public AudioSource _winningSound;
    public AudioSource _losingSound;

    public Button _gasBombBtn;
    public Button _grenadeBombBtn;

    public Text _gasCountTxt;
    public Text _grenadeCountTxt;

    /// <summary>
    /// Mirrors the saved GasBomb and GrenadeBomb values; SetUpThrowableItems reloads them from
    /// PlayerPrefs.
    /// </summary>
    public int _gasCount;
    public int _grenadeCount;

    public int _currentXp;
    public int _targetXp;
    public int _level;

    public bool _throwableSelected;
    /// <summary>
    /// Once true, GasBomb stops recording Team01 troops that enter its area, and EnableMaskButton
    /// no longer shows the button.
    /// </summary>
    public bool _maskOn;
    public ThrowableObject _throwableObject;

    public static bool boo_WatchAd; //是否成功观看广告

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        // Volume is overridden only when a value was saved; otherwise the AudioSource keeps its
        // own volume.
        if (PlayerPrefs.HasKey("Music"))
        {
            _gameplayMusic.volume = PlayerPrefs.GetFloat("Music");
        }
        SetUpThrowableItems();
        _contentTrans.localPosition = new Vector3(0, -90f, 0);
        _gasBombBtn.onClick.AddListener(GasBomb);
        _grenadeBombBtn.onClick.AddListener(GrenadeBomb);
        // Must run before SetupTroopButtons, which uses the IDs loaded here to pick card prefabs.
        GetSelectedTroops();
        SetupGameUI();
        SetupTroopButtons();
        GetXp();
        SpawnVehicle();
    }

    void SpawnVehicle()
    {
        // A missing key selects vehicle 0. Any saved value must be a valid index into _vehicles.
        if (PlayerPrefs.HasKey("VehicleNo"))
        {
            int VehicleNo = PlayerPrefs.GetInt("VehicleNo");
            Instantiate(_vehicles[VehicleNo], _vehicleSpawnPoint.transform.position, Quaternion.identity);
        }
        else
        {
            Instantiate(_vehicles[0], _vehicleSpawnPoint.transform.position, Quaternion.identity);
        }
    }

    public void SetUpThrowableItems()
    {
        // Counts are read from PlayerPrefs, not taken from the fields, so the bomb components must
        // save their decrement before calling this. A missing key reads as 0.
        _gasCount = PlayerPrefs.GetInt("GasBomb");
        _grenadeCount = PlayerPrefs.GetInt("GrenadeBomb");
        _gasCountTxt.text = _gasCount.ToString();
        _grenadeCountTxt.text = _grenadeCount.ToString();
    }

    public void GasBomb()
    {
        // With no stock nothing is armed. The stock is spent later, when a GasBomb object starts.
        if (_gasCount > 0)
        {
            ThrowGasBomb();
        }
        SetUpThrowableItems();
    }

    void ThrowGasBomb()
    {
        _throwableSelected = true;
        _pointerRange.SetActive(true);
        // The pointer is shown with its sprite hidden, whereas the grenade shows it.
        _pointerRange.GetComponent<SpriteRenderer>().enabled = false;
        _throwableObject = ThrowableObject.GasBomb;
    }

    public void SpawnTroop(int TroopNo)
    {
        // IDs 8 and 9 are the jets. The pointer is armed through ThrowGasBomb and the throwable
        // kind is then replaced, so nothing is instantiated here for them.
        if (TroopNo == 8 || TroopNo == 9)
        {
            ThrowGasBomb();
            _throwableObject = TroopNo == 8 ? ThrowableObject.JetPlane : ThrowableObject.ShooterJet;
            return;
        }
        // Random.Range with ints excludes its upper bound, so any index from 0 to Length-1 can be
        // picked. The array must not be empty.
        Instantiate(_troopListTeam01[TroopNo], _spawnPointsTeam01[Random.Range(0, _spawnPointsTeam01.Length)].transform.position, Quaternion.identity);
    }

    public void FireJetPlane(int SpawnPoint)
    {
        Instantiate(_troopListTeam01[8], _airUnitSpawnPoint.transform.position, transform.rotation);
        // SpawnPoint is the cost subtracted after prefab 8 is launched. The UI is refreshed at
        // once instead of on the next Update.
        _spawnPoints -= SpawnPoint;
        SetupGameUI();
    }

    public void FireShooterJetPlane(int SpawnPoint)
    {
        Instantiate(_troopListTeam01[9], _airUnitSpawnPoint.transform.position, transform.rotation);
        // Same as FireJetPlane, but with prefab 9.
        _spawnPoints -= SpawnPoint;
        SetupGameUI();
    }

    public void GrenadeBomb()
    {
        // Same pattern as GasBomb: a throw is armed only when stock remains, and GrenadeDamage
        // spends it when it starts.
        if (_grenadeCount > 0)
        {
            ThrowGrenadeBomb();
        }
        SetUpThrowableItems();
    }

    void ThrowGrenadeBomb()
    {
        _throwableSelected = true;
        _pointerRange.SetActive(true);
        _pointerRange.GetComponent<SpriteRenderer>().enabled = true;
        _throwableObject = ThrowableObject.GrenadeBomb;
    }

    public void UpdateRangeDestination()
    {
        if (_rangeTroop != null)
        {
            // Copies only the x of _rangeTroop and keeps the pointer's own y. With no target the
            // pointer stays where it is.
            _pointerRange.transform.position = new Vector2(_rangeTroop.transform.position.x, _pointerRange.transform.position.y);
        }
    }

    void GetXp()
    {
        // Missing keys read as 0.
        _currentXp = PlayerPrefs.GetInt("CurrentXp");
        _targetXp = PlayerPrefs.GetInt("TargetXp");
        _level = PlayerPrefs.GetInt("Level");
    }

    void Update()
    {
        // Multiplying by scaled delta time makes the pools grow per second, not per frame. A rate
        // of 5 adds about 5 points each second at any frame rate, and nothing while Btn_Pause
        // holds timeScale at 0.
        _spawnPoints += _spawnPointIncreaseValue * Time.deltaTime;
        _heavySpawnPoints += _heavySpawnPointIncreaseValue * Time.deltaTime;

        // Runs every frame so the mask button keeps up as the pool rises and is spent.
        CheckMaskReq();

        SetupGameUI();
        UpdateRangeDestination();
    }

    public void SetSpawnpoints() 
    {
        // Replaces the inspector-assigned arrays with every object carrying these tags.
        _spawnPointsTeam01 = GameObject.FindGameObjectsWithTag("Team01StartPoints");
        _spawnPointsTeam02 = GameObject.FindGameObjectsWithTag("Team02StartPoints");
    }

    public void GetSelectedTroops()
    {
        // Missing keys read as 0, so unfilled slots point at card 0. SetupTroopButtons shows only
        // as many cards as the highest saved key allows.
        _selectedTroopsID[0] = PlayerPrefs.GetInt("Selected01");
        _selectedTroopsID[1] = PlayerPrefs.GetInt("Selected02");
        _selectedTroopsID[2] = PlayerPrefs.GetInt("Selected03");
        _selectedTroopsID[3] = PlayerPrefs.GetInt("Selected04");
        _selectedTroopsID[4] = PlayerPrefs.GetInt("Selected05");
        _selectedTroopsID[5] = PlayerPrefs.GetInt("Selected06");
    }

    public void playSFX()
    {
        _gameplaySFX.Play();
    }

    public int GetTotalCoin()
    {
        // Returns the saved coin total, 0 when none is saved, and logs it.
        int _finalValue = PlayerPrefs.GetInt("Coins"); Debug.Log("GOT " + _finalValue.ToString());
        return _finalValue;
    }

    public void AddXp(int xp)
    {
        _currentXp += xp;
        // The loop handles gains that span several levels. For example, at 90 of 100, adding 130
        // gives 220. That becomes 120 at level +1 with target 120, then 0 at level +2 with target
        // 144.
        while (_currentXp >= _targetXp)
        {
            _currentXp -= _targetXp;
            _level++;
            // The increase is one fifth of the target, rounded down by integer division.
            _targetXp = _targetXp + (_targetXp / 5);
        }
        // Progress is written to PlayerPrefs straight away.
        SetXp();
    }

    public void SetXp()
    {
        PlayerPrefs.SetInt("CurrentXp", _currentXp);
        PlayerPrefs.SetInt("TargetXp", _targetXp);
        PlayerPrefs.SetInt("Level", _level);
    }

    public void SetupGameUI()
    {
        // Format "0" rounds to the nearest whole number, so 49.6 shows as 50 while CheckMaskReq
        // still keeps the mask button disabled.
        _spawnPointText.text = _spawnPoints.ToString("0");
        _heavySpawnPointText.text = _heavySpawnPoints.ToString("0");
    }

    public void CheckMaskReq()
    {
        // 50 is the same amount EnableMaskForTroops subtracts.
        if (_spawnPoints >= 50)
        {
            _MaskButton.GetComponent<Button>().interactable = true;
        }

        else
        {
            _MaskButton.GetComponent<Button>().interactable = false;
        }
    }

    public void EnableMaskButton()
    {
        // Called by each new GasBomb. Once masks are bought, the button is not shown again.
        if (!_maskOn)
        {
            _MaskButton.SetActive(true);
        }
    }

    public void EnableMaskForTroops()
    {
        // The flag only matters when a Team01 troop enters a gas cloud. Troops already inside a
        // cloud stay in its damage list.
        _maskOn = true;
        _spawnPoints -= 50;
        _MaskButton.SetActive(false);
    }

    void SetupTroopButtons()
    {
        // The highest saved SelectedNN key sets the card count, from six down to one; with none
        // saved, no cards are built. Each card is cloned from _AllTroopsButton at the stored ID
        // and parented under _buttonSpawnPoint. Its local scale is then reset to one, because
        // SetParent keeps world scale by default and would otherwise resize the card under the UI
        // parent.
        if (PlayerPrefs.HasKey("Selected06"))
        {
            GameObject _button1 = Instantiate(_AllTroopsButton[_selectedTroopsID[0]], _buttonSpawnPoint.transform.position, Quaternion.identity);
            _button1.transform.SetParent(_buttonSpawnPoint.transform);
            _button1.GetComponent<RectTransform>().localScale = Vector3.one;
            GameObject _button2 = Instantiate(_AllTroopsButton[_selectedTroopsID[1]], _buttonSpawnPoint.transform.position, Quaternion.identity);
            _button2.transform.SetParent(_buttonSpawnPoint.transform);
            _button2.GetComponent<RectTransform>().localScale = Vector3.one;
            GameObject _button3 = Instantiate(_AllTroopsButton[_selectedTroopsID[2]], _buttonSpawnPoint.transform.position, Quaternion.identity);
            _button3.transform.SetParent(_buttonSpawnPoint.transform);
            _button3.GetComponent<RectTransform>().localScale = Vector3.one;
            GameObject _button4 = Instantiate(_AllTroopsButton[_selectedTroopsID[3]], _buttonSpawnPoint.transform.position, Quaternion.identity);
            _button4.transform.SetParent(_buttonSpawnPoint.transform);
            _button4.GetComponent<RectTransform>().localScale = Vector3.one;
            GameObject _button5 = Instantiate(_AllTroopsButton[_selectedTroopsID[4]], _buttonSpawnPoint.transform.position, Quaternion.identity);
            _button5.transform.SetParent(_buttonSpawnPoint.transform);
            _button5.GetComponent<RectTransform>().localScale = Vector3.one;
            GameObject _button6 = Instantiate(_AllTroopsButton[_selectedTroopsID[5]], _buttonSpawnPoint.transform.position, Quaternion.identity);
            _button6.transform.SetParent(_buttonSpawnPoint.transform);
            _button6.GetComponent<RectTransform>().localScale = Vector3.one;
        }

        else if (PlayerPrefs.HasKey("Selected05"))
        {
            GameObject _button1 = Instantiate(_AllTroopsButton[_selectedTroopsID[0]], _buttonSpawnPoint.transform.position, Quaternion.identity);
            _button1.transform.SetParent(_buttonSpawnPoint.transform);
            _button1.GetComponent<RectTransform>().localScale = Vector3.one;
            GameObject _button2 = Instantiate(_AllTroopsButton[_selectedTroopsID[1]], _buttonSpawnPoint.transform.position, Quaternion.identity);
            _button2.transform.SetParent(_buttonSpawnPoint.transform);
            _button2.GetComponent<RectTransform>().localScale = Vector3.one;
            GameObject _button3 = Instantiate(_AllTroopsButton[_selectedTroopsID[2]], _buttonSpawnPoint.transform.position, Quaternion.identity);
            _button3.transform.SetParent(_buttonSpawnPoint.transform);
            _button3.GetComponent<RectTransform>().localScale = Vector3.one;
            GameObject _button4 = Instantiate(_AllTroopsButton[_selectedTroopsID[3]], _buttonSpawnPoint.transform.position, Quaternion.identity);
            _button4.transform.SetParent(_buttonSpawnPoint.transform);
            _button4.GetComponent<RectTransform>().localScale = Vector3.one;
            GameObject _button5 = Instantiate(_AllTroopsButton[_selectedTroopsID[4]], _buttonSpawnPoint.transform.position, Quaternion.identity);
            _button5.transform.SetParent(_buttonSpawnPoint.transform);
            _button5.GetComponent<RectTransform>().localScale = Vector3.one;
        }

        else if (PlayerPrefs.HasKey("Selected04"))
        {
            GameObject _button1 = Instantiate(_AllTroopsButton[_selectedTroopsID[0]], _buttonSpawnPoint.transform.position, Quaternion.identity);
            _button1.transform.SetParent(_buttonSpawnPoint.transform);
            _button1.GetComponent<RectTransform>().localScale = Vector3.one;
            GameObject _button2 = Instantiate(_AllTroopsButton[_selectedTroopsID[1]], _buttonSpawnPoint.transform.position, Quaternion.identity);
            _button2.transform.SetParent(_buttonSpawnPoint.transform);
            _button2.GetComponent<RectTransform>().localScale = Vector3.one;
            GameObject _button3 = Instantiate(_AllTroopsButton[_selectedTroopsID[2]], _buttonSpawnPoint.transform.position, Quaternion.identity);
            _button3.transform.SetParent(_buttonSpawnPoint.transform);
            _button3.GetComponent<RectTransform>().localScale = Vector3.one;
            GameObject _button4 = Instantiate(_AllTroopsButton[_selectedTroopsID[3]], _buttonSpawnPoint.transform.position, Quaternion.identity);
            _button4.transform.SetParent(_buttonSpawnPoint.transform);
            _button4.GetComponent<RectTransform>().localScale = Vector3.one;
        }

        else if (PlayerPrefs.HasKey("Selected03"))
        {
            GameObject _button1 = Instantiate(_AllTroopsButton[_selectedTroopsID[0]], _buttonSpawnPoint.transform.position, Quaternion.identity);
            _button1.transform.SetParent(_buttonSpawnPoint.transform);
            _button1.GetComponent<RectTransform>().localScale = Vector3.one;
            GameObject _button2 = Instantiate(_AllTroopsButton[_selectedTroopsID[1]], _buttonSpawnPoint.transform.position, Quaternion.identity);
            _button2.transform.SetParent(_buttonSpawnPoint.transform);
            _button2.GetComponent<RectTransform>().localScale = Vector3.one;
            GameObject _button3 = Instantiate(_AllTroopsButton[_selectedTroopsID[2]], _buttonSpawnPoint.transform.position, Quaternion.identity);
            _button3.transform.SetParent(_buttonSpawnPoint.transform);
            _button3.GetComponent<RectTransform>().localScale = Vector3.one;
        }

        else if (PlayerPrefs.HasKey("Selected02"))
        {
            GameObject _button1 = Instantiate(_AllTroopsButton[_selectedTroopsID[0]], _buttonSpawnPoint.transform.position, Quaternion.identity);
            _button1.transform.SetParent(_buttonSpawnPoint.transform);
            _button1.GetComponent<RectTransform>().localScale = Vector3.one;
            GameObject _button2 = Instantiate(_AllTroopsButton[_selectedTroopsID[1]], _buttonSpawnPoint.transform.position, Quaternion.identity);
            _button2.transform.SetParent(_buttonSpawnPoint.transform);
            _button2.GetComponent<RectTransform>().localScale = Vector3.one;
        }

        else if (PlayerPrefs.HasKey("Selected01"))
        {
            GameObject _button1 = Instantiate(_AllTroopsButton[_selectedTroopsID[0]], _buttonSpawnPoint.transform.position, Quaternion.identity);
            _button1.transform.SetParent(_buttonSpawnPoint.transform);
            _button1.GetComponent<RectTransform>().localScale = Vector3.one;
        }
    }

    public void Btn_Pause()
    {
        // Stopping scaled time halts spawn-point growth, GasBomb ticks and grenade fuses.
        Time.timeScale = 0;
    }

    public void Btn_Resume()
    {
        Time.timeScale = 1;
    }

    public void Btn_Quit()
    {
        // Hands the menu scene name to Fader for the transition.
        Fader.Instance.FadeOut("Menu");
    }

    public void Btn_Retry()
    {
        // Hands the gameplay scene name to Fader, which restarts the battle.
        Fader.Instance.FadeOut("GameScene");
    }

    public void Btn_DogTagRewardAD() //点击看完广告领取狗牌奖励
    {
        // The reward runs only in the first callback. It sets the static flag, adds 200 to
        // _spawnPoints and shows a message panel; null is passed for the second callback.
        UnityAdsManager.instance.ShowRewardedVideo(() =>
        {
            boo_WatchAd = true;
            _spawnPoints += 200;
            PanelReward.Instance.SetMsgInfo("温馨提示", "增加200点能量值！", "", null);
        }, null);
    }
}
