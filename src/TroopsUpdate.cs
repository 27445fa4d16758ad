/*
 * Runs the troop shop and deck screen. Picking a troop or item opens an info panel, fills four
 * stat sliders and sets the next upgrade price. Upgrading charges MenuManager coins, raises the
 * level in TroopsSpecs and saves it to PlayerPrefs. Selecting adds a troop prefab to a deck
 * container, or buys an item. The shared field _troop_Behaviour, set by the info and Select
 * methods, decides which branch every later call takes. Update runs every frame: it recomputes
 * level-based unlocks, max labels and button states, rescans the deck container and destroys
 * surplus entries above _deckLimit.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TroopsUpdate : MonoBehaviour
{
    /// <summary>
    /// Opened by UnlockDeck only when the coin check fails, just before the coins panel is shown.
    /// </summary>
    [SerializeField]
    public GameObject _storePanel;

    /// <summary>
    /// The troop or item currently being shown. Nearly every method branches on it, so call an info
    /// method (PistolSoldier, GrenadeItem, ...) or a Select method first to aim upgrades, selection
    /// and labels at the right unit.
    /// </summary>
    [SerializeField]
    public Troop_Behaviour _troop_Behaviour;

    /// <summary>
    /// Static handle to this screen, assigned in Awake. If more than one instance exists, the last
    /// one to wake is the one stored.
    /// </summary>
    public static TroopsUpdate Instance;

    //Troop Info Variables
    [SerializeField]
    public Image _soldierView;

    /// <summary>
    /// Indexed 0 to 11 by the info methods, in the order pistol, shotgun, SMG, crossbow, bazooka,
    /// sniper, taser, flame, jet, jet shooter, grenade, gas. The list must hold at least twelve
    /// sprites or the item methods throw.
    /// </summary>
    [SerializeField]
    public List<Sprite> _soldierSprites;

    /// <summary>
    /// Troop prefabs. SelectSoldier uses fixed indices 0 to 9, in the same order as the sprites,
    /// and SetSelectedTroops indexes this list with the saved IDs from
    /// MenuManager._selectedTroopsID.
    /// </summary>
    [SerializeField]
    public List<GameObject> _allSoldier;

    /// <summary>
    /// Appended to by SelectSoldier and capped at six by CheckSelectedSoldierLimit. The per-frame
    /// deck limit is enforced on _SelectedTroopsObject instead, so the two lists can differ.
    /// </summary>
    [SerializeField]
    public List<GameObject> _selectedTroops;

    /// <summary>
    /// Replaced by GetContentChild with every descendant of _selectedSoldierContent, not only its
    /// direct children. Nested objects inside a troop entry therefore count toward the deck limit
    /// and shift the slot indices used by SaveSelectedTroops and DestroyAll.
    /// </summary>
    [SerializeField]
    public List<GameObject> _SelectedTroopsObject;

    /// <summary>
    /// Expected to hold at least three icons. CheckDeckLimit hides one more of them for each deck
    /// slot above three.
    /// </summary>
    [SerializeField]
    public List<GameObject> _lockedDeckIcon;

    /// <summary>
    /// Parent for troops added through SelectSoldier, and the root scanned to build
    /// _SelectedTroopsObject.
    /// </summary>
    [SerializeField]
    public GameObject _selectedSoldierContent;

    /// <summary>
    /// Parent for troops recreated from the saved selection by SetSelectedTroops. It is separate
    /// from the container that is rescanned each frame.
    /// </summary>
    [SerializeField]
    public GameObject _contentForSelectedTroops;

    /// <summary>
    /// Shown and moved to a fixed local position beside the tapped troop or item by each info
    /// method.
    /// </summary>
    [SerializeField]
    public GameObject _InfoPanel;

    //Troop Stats
    [SerializeField]
    public GameObject _StatPanel;

    /// <summary>
    /// The four stat sliders. Each info method and each delayed refresh sets maxValue before value,
    /// because a Slider clamps its value into its current range.
    /// </summary>
    [SerializeField]
    public Slider _damage;

    [SerializeField]
    public Slider _shootingSpeed;

    [SerializeField]
    public Slider _health;

    [SerializeField]
    public Slider _mobility;

    /// <summary>
    /// The interactable state of both buttons is rewritten by UpdateTroopSelection and CheckMaxed
    /// every frame, so setting it elsewhere only lasts until the next Update.
    /// </summary>
    [SerializeField]
    public Button _updateButton;

    [SerializeField]
    public Button _selectButton;

    /// <summary>
    /// Shared by the price label, the level-lock label and the max label. Whichever method writes
    /// last in a frame decides what is shown.
    /// </summary>
    [SerializeField]
    public Text _updatePriceTxt;

    /// <summary>
    /// Holds the add-to-slot label for troops and the purchase price, or the max label, for the two
    /// items.
    /// </summary>
    [SerializeField]
    public Text _selectTxt;

    [SerializeField]
    public Text TroopDetail;


    //Troop Upgrade Price
    [SerializeField]
    public int _updatePrice;

    //Deck Limit
    [SerializeField]
    public int _deckLimit;

    //Max Level
    [SerializeField]
    public int _unlockedTroops;

    /// <summary>
    /// The per-unit max flags are set to true by the matching Set...Value method when that unit's
    /// level equals 5. This class never sets them back to false. UpdateTroopSelection reads them to
    /// turn the upgrade button off.
    /// </summary>
    [SerializeField]
    public bool _pistolMaxed;

    [SerializeField]
    public bool _shotgunMaxed;

    [SerializeField]
    public bool _sMGMaxed;

    [SerializeField]
    public bool _crossbowMaxed;

    [SerializeField]
    public bool _bazookaMaxed;

    [SerializeField]
    public bool _sniperlMaxed;

    [SerializeField]
    public bool _taserlMaxed;

    [SerializeField]
    public bool _flameMaxed;

    [SerializeField]
    public bool _jetMaxed;

    [SerializeField]
    public bool _jetShooterMaxed;

    [SerializeField]
    public bool _grenadeMaxed;

    [SerializeField]
    public bool _gasMaxed;





    //Bundle
    [SerializeField]
    public bool _allJetPurchased;

    /// <summary>
    /// The bundle flags are loaded from PlayerPrefs in Start and set by the unlock methods.
    /// _allTroopsPurchased lifts the level lock for the eight ground troops, and _allJetPurchased
    /// lifts it for the two jets.
    /// </summary>
    [SerializeField]
    public bool _allTroopsPurchased;

    /// <summary>
    /// Awake runs before any Start, so other components can already reach Instance in their own
    /// Start.
    /// </summary>
    private void Awake()
    {
        Instance=this;
    }
    // Start is called before the first frame update
    void Start()
    {
        // Bundle flags and the deck limit are loaded before the first button update so it sees the
        // saved state. The initial content scan fills _SelectedTroopsObject before the first
        // Update trims it.
        CheckBundlePurchase();
        CheckDeckLimit();
        UpdateTroopSelection();
        GetContentChild();
    }

    public void CheckBundlePurchase(){
        // A missing key leaves the flag at its serialized value. Only a stored 1 turns it on.
        if(PlayerPrefs.HasKey("AllJetUnlocked") && PlayerPrefs.GetInt("AllJetUnlocked")==1){
            _allJetPurchased=true;
        }

        if(PlayerPrefs.HasKey("AllTroopsUnlocked") && PlayerPrefs.GetInt("AllTroopsUnlocked")==1){
            _allTroopsPurchased=true;
        }
    }

    /// <summary>
    /// If the bundle is already owned, shows a message and stops. Otherwise it passes a cost of 500
    /// and two callbacks to MenuManager.CheckCoinsCount: the first records the unlock in the flag
    /// and in PlayerPrefs, the second opens the coins panel.
    /// </summary>
    public void UnlockAllJets(){
        if(_allJetPurchased){
            PanelReward.Instance.SetMsgInfo("解锁战机失败", "您已解锁所有战机，无需重复解锁", "确定", null);
            return;
        }

        MenuManager.Instance.CheckCoinsCount(500,()=>
        {
            PanelReward.Instance.SetMsgInfo("解锁成功", "已解锁所有战机", "确定", null);
            _allJetPurchased=true;
            PlayerPrefs.SetInt("AllJetUnlocked", 1);
        },()=>
        {
            IAPController.Instance.CoinsPanel();
        });
    }

    /// <summary>
    /// Same flow as UnlockAllJets with a cost of 1500. Only the troops flag and its key are
    /// written.
    /// </summary>
    public void UnlockAllTroops(){
        if(_allTroopsPurchased){
            PanelReward.Instance.SetMsgInfo("解锁所有单位失败", "您已解锁所有单位，无需重复解锁", "确定", null);
            return;
        }

        MenuManager.Instance.CheckCoinsCount(1500,()=>
        {
            PanelReward.Instance.SetMsgInfo("解锁成功", "已解锁所有单位", "确定", null);
            _allTroopsPurchased=true;
            PlayerPrefs.SetInt("AllTroopsUnlocked", 1);
        },()=>
        {
            IAPController.Instance.CoinsPanel();
        });
    }

    public void UnlockAllTroopsAndJets(){
        // The guard checks only _allTroopsPurchased. The success callback sets both flags and
        // saves both keys, so the jet flag is covered by this purchase as well.
        if(_allTroopsPurchased){
            PanelReward.Instance.SetMsgInfo("解锁所有单位战机失败", "您已解锁所有单位战机，无需重复解锁", "确定", null);
            return;
        }

        MenuManager.Instance.CheckCoinsCount(1888,()=>
        {
            PanelReward.Instance.SetMsgInfo("解锁成功", "已解锁所有单位战机", "确定", null);
            _allTroopsPurchased=true;
            _allJetPurchased=true;
            PlayerPrefs.SetInt("AllTroopsUnlocked", 1);
            PlayerPrefs.SetInt("AllJetUnlocked", 1);
        },()=>
        {
            IAPController.Instance.CoinsPanel();
        });

    }


    /// <summary>
    /// Deletes the saved slot keys above the current deck count, so old higher slots do not outlive
    /// a smaller deck. For example, a count of 4 deletes Selected06 and Selected05, and a count of
    /// 0 deletes all six. A count of 6 or more matches no branch and deletes nothing.
    /// </summary>
    public void SetPlayerPref(){
        //Set Troops
        if(_SelectedTroopsObject.Count==5){
            PlayerPrefs.DeleteKey("Selected06");

            return;
        }else if(_SelectedTroopsObject.Count==4){
            PlayerPrefs.DeleteKey("Selected06");
            PlayerPrefs.DeleteKey("Selected05");


            return;
        } else if(_SelectedTroopsObject.Count==3){
            PlayerPrefs.DeleteKey("Selected06");
            PlayerPrefs.DeleteKey("Selected05");
            PlayerPrefs.DeleteKey("Selected04");

            return;
        }else if(_SelectedTroopsObject.Count==2){
            PlayerPrefs.DeleteKey("Selected06");
            PlayerPrefs.DeleteKey("Selected05");
            PlayerPrefs.DeleteKey("Selected04");
            PlayerPrefs.DeleteKey("Selected03");


            return;
        }else if(_SelectedTroopsObject.Count==1){
            PlayerPrefs.DeleteKey("Selected06");
            PlayerPrefs.DeleteKey("Selected05");
            PlayerPrefs.DeleteKey("Selected04");
            PlayerPrefs.DeleteKey("Selected03");
            PlayerPrefs.DeleteKey("Selected02");

            return;
        }else if(_SelectedTroopsObject.Count==0){
            // The empty-deck case falls through to the end of the method instead of returning
            // early, with the same effect.
            PlayerPrefs.DeleteKey("Selected06");
            PlayerPrefs.DeleteKey("Selected05");
            PlayerPrefs.DeleteKey("Selected04");
            PlayerPrefs.DeleteKey("Selected03");
            PlayerPrefs.DeleteKey("Selected02");
            PlayerPrefs.DeleteKey("Selected01");

        }

        
    }


    /// <summary>
    /// Rebuilds the saved deck by finding the highest existing slot key, checking Selected06 first
    /// and working down. It then instantiates that many prefabs, using the first N entries of
    /// MenuManager._selectedTroopsID as indices into _allSoldier. For example, if only Selected01
    /// to Selected03 exist, three troops are created from IDs [0] to [2]. The ID list must be at
    /// least that long.
    /// </summary>
    public void SetSelectedTroops(){

        if(PlayerPrefs.HasKey("Selected06")){
            GameObject soldier1 = Instantiate(_allSoldier[MenuManager.Instance._selectedTroopsID[0]], _contentForSelectedTroops.transform.position, Quaternion.identity);
            soldier1.transform.SetParent(_contentForSelectedTroops.transform);
            // SetParent keeps the world transform by default, which leaves a compensating local
            // scale under a scaled UI parent. Resetting localScale to one makes the entry match
            // its siblings. The same step follows every instantiate in this class.
            soldier1.GetComponent<RectTransform>().localScale=Vector3.one;
            GameObject soldier2 = Instantiate(_allSoldier[MenuManager.Instance._selectedTroopsID[1]], _contentForSelectedTroops.transform.position, Quaternion.identity);
            soldier2.transform.SetParent(_contentForSelectedTroops.transform);
            soldier2.GetComponent<RectTransform>().localScale=Vector3.one;
            GameObject soldier3 = Instantiate(_allSoldier[MenuManager.Instance._selectedTroopsID[2]], _contentForSelectedTroops.transform.position, Quaternion.identity);
            soldier3.transform.SetParent(_contentForSelectedTroops.transform);
            soldier3.GetComponent<RectTransform>().localScale=Vector3.one;
            GameObject soldier4 = Instantiate(_allSoldier[MenuManager.Instance._selectedTroopsID[3]], _contentForSelectedTroops.transform.position, Quaternion.identity);
            soldier4.transform.SetParent(_contentForSelectedTroops.transform);
            soldier4.GetComponent<RectTransform>().localScale=Vector3.one;
            GameObject soldier5 = Instantiate(_allSoldier[MenuManager.Instance._selectedTroopsID[4]], _contentForSelectedTroops.transform.position, Quaternion.identity);
            soldier5.transform.SetParent(_contentForSelectedTroops.transform);
            soldier5.GetComponent<RectTransform>().localScale=Vector3.one;
            GameObject soldier6 = Instantiate(_allSoldier[MenuManager.Instance._selectedTroopsID[5]], _contentForSelectedTroops.transform.position, Quaternion.identity);
            soldier6.transform.SetParent(_contentForSelectedTroops.transform);
            soldier6.GetComponent<RectTransform>().localScale=Vector3.one;

        }else if(PlayerPrefs.HasKey("Selected05")){
            GameObject soldier1 = Instantiate(_allSoldier[MenuManager.Instance._selectedTroopsID[0]], _contentForSelectedTroops.transform.position, Quaternion.identity);
            soldier1.transform.SetParent(_contentForSelectedTroops.transform);
            soldier1.GetComponent<RectTransform>().localScale=Vector3.one;
            GameObject soldier2 = Instantiate(_allSoldier[MenuManager.Instance._selectedTroopsID[1]], _contentForSelectedTroops.transform.position, Quaternion.identity);
            soldier2.transform.SetParent(_contentForSelectedTroops.transform);
            soldier2.GetComponent<RectTransform>().localScale=Vector3.one;
            GameObject soldier3 = Instantiate(_allSoldier[MenuManager.Instance._selectedTroopsID[2]], _contentForSelectedTroops.transform.position, Quaternion.identity);
            soldier3.transform.SetParent(_contentForSelectedTroops.transform);
            soldier3.GetComponent<RectTransform>().localScale=Vector3.one;
            GameObject soldier4 = Instantiate(_allSoldier[MenuManager.Instance._selectedTroopsID[3]], _contentForSelectedTroops.transform.position, Quaternion.identity);
            soldier4.transform.SetParent(_contentForSelectedTroops.transform);
            soldier4.GetComponent<RectTransform>().localScale=Vector3.one;
            GameObject soldier5 = Instantiate(_allSoldier[MenuManager.Instance._selectedTroopsID[4]], _contentForSelectedTroops.transform.position, Quaternion.identity);
            soldier5.transform.SetParent(_contentForSelectedTroops.transform);
            soldier5.GetComponent<RectTransform>().localScale=Vector3.one;
        }else if(PlayerPrefs.HasKey("Selected04")){
            GameObject soldier1 = Instantiate(_allSoldier[MenuManager.Instance._selectedTroopsID[0]], _contentForSelectedTroops.transform.position, Quaternion.identity);
            soldier1.transform.SetParent(_contentForSelectedTroops.transform);
            soldier1.GetComponent<RectTransform>().localScale=Vector3.one;
            GameObject soldier2 = Instantiate(_allSoldier[MenuManager.Instance._selectedTroopsID[1]], _contentForSelectedTroops.transform.position, Quaternion.identity);
            soldier2.transform.SetParent(_contentForSelectedTroops.transform);
            soldier2.GetComponent<RectTransform>().localScale=Vector3.one;
            GameObject soldier3 = Instantiate(_allSoldier[MenuManager.Instance._selectedTroopsID[2]], _contentForSelectedTroops.transform.position, Quaternion.identity);
            soldier3.transform.SetParent(_contentForSelectedTroops.transform);
            soldier3.GetComponent<RectTransform>().localScale=Vector3.one;
            GameObject soldier4 = Instantiate(_allSoldier[MenuManager.Instance._selectedTroopsID[3]], _contentForSelectedTroops.transform.position, Quaternion.identity);
            soldier4.transform.SetParent(_contentForSelectedTroops.transform);
            soldier4.GetComponent<RectTransform>().localScale=Vector3.one;
        }else if(PlayerPrefs.HasKey("Selected03")){
            GameObject soldier1 = Instantiate(_allSoldier[MenuManager.Instance._selectedTroopsID[0]], _contentForSelectedTroops.transform.position, Quaternion.identity);
            soldier1.transform.SetParent(_contentForSelectedTroops.transform);
            soldier1.GetComponent<RectTransform>().localScale=Vector3.one;
            GameObject soldier2 = Instantiate(_allSoldier[MenuManager.Instance._selectedTroopsID[1]], _contentForSelectedTroops.transform.position, Quaternion.identity);
            soldier2.transform.SetParent(_contentForSelectedTroops.transform);
            soldier2.GetComponent<RectTransform>().localScale=Vector3.one;
            GameObject soldier3 = Instantiate(_allSoldier[MenuManager.Instance._selectedTroopsID[2]], _contentForSelectedTroops.transform.position, Quaternion.identity);
            soldier3.transform.SetParent(_contentForSelectedTroops.transform);
            soldier3.GetComponent<RectTransform>().localScale=Vector3.one;
        }else if(PlayerPrefs.HasKey("Selected02")){
            GameObject soldier1 = Instantiate(_allSoldier[MenuManager.Instance._selectedTroopsID[0]], _contentForSelectedTroops.transform.position, Quaternion.identity);
            soldier1.transform.SetParent(_contentForSelectedTroops.transform);
            soldier1.GetComponent<RectTransform>().localScale=Vector3.one;
            GameObject soldier2 = Instantiate(_allSoldier[MenuManager.Instance._selectedTroopsID[1]], _contentForSelectedTroops.transform.position, Quaternion.identity);
            soldier2.transform.SetParent(_contentForSelectedTroops.transform);
            soldier2.GetComponent<RectTransform>().localScale=Vector3.one;
        }else if(PlayerPrefs.HasKey("Selected01")){
            GameObject soldier1 = Instantiate(_allSoldier[MenuManager.Instance._selectedTroopsID[0]], _contentForSelectedTroops.transform.position, Quaternion.identity);
            soldier1.transform.SetParent(_contentForSelectedTroops.transform);
            soldier1.GetComponent<RectTransform>().localScale=Vector3.one;
        }else if(!PlayerPrefs.HasKey("Selected01")){
            Debug.Log("NOONE");
        }


    }

    /// <summary>
    /// Sets the select and upgrade buttons for the current unit. A maxed unit can be selected but
    /// not upgraded. Otherwise a matching bundle unlocks both buttons; without one, a unit is
    /// locked while _unlockedTroops is at or below its rank (pistol 0, shotgun 1, up to jet shooter
    /// 9). For example, at player level 5 _unlockedTroops is 3, so the SMG (needs more than 2) is
    /// open and the crossbow (needs more than 3) is locked.
    /// </summary>
    void UpdateTroopSelection(){
        if(_troop_Behaviour== Troop_Behaviour.Pistol_Soldier){
        if(_pistolMaxed){
            _selectButton.interactable=true;
            _updateButton.interactable=false;
        }else if(!_pistolMaxed){
            if(_allTroopsPurchased==true){
                _selectButton.interactable=true;
                _updateButton.interactable=true;
            }else if(_allTroopsPurchased==false){
                // The pistol has rank 0, so it is locked only when no level mapping has run yet or
                // the level was below 1. GetRankedTroopUnlock leaves the count unchanged for
                // levels under 1.
                if(_unlockedTroops<=0){
                    _selectButton.interactable=false;
                    _updateButton.interactable=false;
                    // The lock label replaces the price text. The digits in each troop's lock
                    // label match the player level at which GetRankedTroopUnlock raises
                    // _unlockedTroops past that troop's rank: 2, 4, 7, 10, 12, 15, 20, 23 and 25.
                    _updatePriceTxt.text="Locked";
                }else if(_unlockedTroops>0){
                    _selectButton.interactable=true;
                    _updateButton.interactable=true;
                }
            }
        }

        }else if(_troop_Behaviour== Troop_Behaviour.ShotGun_Soldier){
        if(_shotgunMaxed){
            _selectButton.interactable=true;
            _updateButton.interactable=false;
        }else if(!_shotgunMaxed){
            if(_allTroopsPurchased==true){
                _selectButton.interactable=true;
                _updateButton.interactable=true;
            }else if(_allTroopsPurchased==false) {
                if(_unlockedTroops<=1){
                    _selectButton.interactable=false;
                    _updateButton.interactable=false;
                    _updatePriceTxt.text="2级解锁";
                }else if(_unlockedTroops>1){
                    _selectButton.interactable=true;
                    _updateButton.interactable=true;
                }
            }
        }
        }else if(_troop_Behaviour == Troop_Behaviour.SMG_Soldier){
        if(_sMGMaxed){
            _selectButton.interactable=true;
            _updateButton.interactable=false;
        }else if(!_sMGMaxed){
            if(_allTroopsPurchased==true){
                _selectButton.interactable=true;
                _updateButton.interactable=true;
            }else if(_allTroopsPurchased==false){
                if(_unlockedTroops<=2){
                    _selectButton.interactable=false;
                    _updateButton.interactable=false;
                    _updatePriceTxt.text="4级解锁";
                }else if(_unlockedTroops>2){
                    _selectButton.interactable=true;
                    _updateButton.interactable=true;
                }
            }
        }
        }else if(_troop_Behaviour== Troop_Behaviour.Crossbow_Soldier){
        if(_crossbowMaxed){
            _selectButton.interactable=true;
            _updateButton.interactable=false;
        }else if(!_crossbowMaxed){
            if(_allTroopsPurchased==true){
                _selectButton.interactable=true;
                _updateButton.interactable=true;
            }else if(_allTroopsPurchased==false){
                if(_unlockedTroops<=3){
                    _selectButton.interactable=false;
                    _updateButton.interactable=false;
                    _updatePriceTxt.text="7级解锁";
                }else if(_unlockedTroops>3){
                    _selectButton.interactable=true;
                    _updateButton.interactable=true;
                }
            }
        }
        }else if(_troop_Behaviour == Troop_Behaviour.Bazooka_Soldier){
        if(_bazookaMaxed){
            _selectButton.interactable=true;
            _updateButton.interactable=false;
        }else if(!_bazookaMaxed){
            if(_allTroopsPurchased==true){
                _selectButton.interactable=true;
                _updateButton.interactable=true;
            }else if(_allTroopsPurchased==false){
                if(_unlockedTroops<=4){
                    _selectButton.interactable=false;
                    _updateButton.interactable=false;
                     _updatePriceTxt.text="10级解锁";
                }else if(_unlockedTroops>4){
                    _selectButton.interactable=true;
                    _updateButton.interactable=true;
                }
            }
        }
        }else if(_troop_Behaviour== Troop_Behaviour.Sniper_Soldier){
        if(_sniperlMaxed){
            _selectButton.interactable=true;
            _updateButton.interactable=false;
        }else if(!_sniperlMaxed){
            if(_allTroopsPurchased==true){
                _selectButton.interactable=true;
                _updateButton.interactable=true;
            }else if(_allTroopsPurchased==false){
                if(_unlockedTroops<=5){
                    _selectButton.interactable=false;
                    _updateButton.interactable=false;
                     _updatePriceTxt.text="12级解锁";
                }else if(_unlockedTroops>5){
                    _selectButton.interactable=true;
                    _updateButton.interactable=true;
                }
            }
        }
        }else if(_troop_Behaviour == Troop_Behaviour.Taser_Soldier){
        if(_taserlMaxed){
            _selectButton.interactable=true;
            _updateButton.interactable=false;
        }else if(!_taserlMaxed){
            if(_allTroopsPurchased==true){
                _selectButton.interactable=true;
                _updateButton.interactable=true;
            }else if(_allTroopsPurchased==false){
                if(_unlockedTroops<=6){
                    _selectButton.interactable=false;
                    _updateButton.interactable=false;
                     _updatePriceTxt.text="15级解锁";
                }else if(_unlockedTroops>6){
                    _selectButton.interactable=true;
                    _updateButton.interactable=true;
                }
            }
        }
        }else if(_troop_Behaviour == Troop_Behaviour.Flame_soldier){
        if(_flameMaxed){
            _selectButton.interactable=true;
            _updateButton.interactable=false;
        }else if(!_flameMaxed){
            if(_allTroopsPurchased==true){
                _selectButton.interactable=true;
                _updateButton.interactable=true;
            }else if(_allTroopsPurchased==false){
                if(_unlockedTroops<=7){
                    _selectButton.interactable=false;
                    _updateButton.interactable=false;
                    _updatePriceTxt.text="20级解锁";
                }else if(_unlockedTroops>7){
                    _selectButton.interactable=true;
                    _updateButton.interactable=true;
                }
            }
        }
        }else if(_troop_Behaviour==Troop_Behaviour.Jet_Plane){
        if(_jetMaxed){
            _selectButton.interactable=true;
            _updateButton.interactable=false;
        }else if(!_jetMaxed){
            // The two jets check the jet bundle flag instead of the all-troops flag.
            if(_allJetPurchased==true){
                _selectButton.interactable=true;
                _updateButton.interactable=true;
            }else if(_allJetPurchased==false){
                if(_unlockedTroops<=8){
                    _selectButton.interactable=false;
                    _updateButton.interactable=false;
                    _updatePriceTxt.text="23级解锁";
                }else if(_unlockedTroops>8){
                    _selectButton.interactable=true;
                    _updateButton.interactable=true;
                }
            }
        }
        }else if(_troop_Behaviour== Troop_Behaviour.Jet_Shooter){
        if(_jetShooterMaxed){
            _selectButton.interactable=true;
            _updateButton.interactable=false;
        }else if(!_jetShooterMaxed){
            if(_allJetPurchased==true){
                _selectButton.interactable=true;
                _updateButton.interactable=true;
            }else if(_allJetPurchased==false){
                if(_unlockedTroops<=9){
                    _selectButton.interactable=false;
                    _updateButton.interactable=false;
                    _updatePriceTxt.text="25级解锁";
                }else if(_unlockedTroops>9){
                    _selectButton.interactable=true;
                    _updateButton.interactable=true;
                }
            }
        }
        }else if(_troop_Behaviour== Troop_Behaviour.GrenadeBomb){
            // For items, the selection rule depends on stock, not level: the select (buy) button
            // is off when MenuManager's count equals its maximum, and the upgrade button is off
            // when the item is maxed. If the count exceeds the maximum, none of the four branches
            // match and both buttons keep their previous state.
            if(_grenadeMaxed && MenuManager.Instance._grenadeCount<MenuManager.Instance._maxGrenadeCount){
                _selectButton.interactable=true;
                _updateButton.interactable=false;
            }else if(_grenadeMaxed && MenuManager.Instance._grenadeCount==MenuManager.Instance._maxGrenadeCount){
                _selectButton.interactable=false;
                _updateButton.interactable=false;
            }else if(!_grenadeMaxed && MenuManager.Instance._grenadeCount<MenuManager.Instance._maxGrenadeCount){
                _selectButton.interactable=true;
                _updateButton.interactable=true;
            }else if(!_grenadeMaxed && MenuManager.Instance._grenadeCount==MenuManager.Instance._maxGrenadeCount){
                _selectButton.interactable=false;
                _updateButton.interactable=true;
                
            }
        }else if(_troop_Behaviour == Troop_Behaviour.GasBomb){
            if(_gasMaxed && MenuManager.Instance._gasCount<MenuManager.Instance._maxGasCount){
                _selectButton.interactable=true;
                _updateButton.interactable=false;
            }else if(_gasMaxed && MenuManager.Instance._gasCount==MenuManager.Instance._maxGasCount){
                _selectButton.interactable=false;
                _updateButton.interactable=false;
            }else if(!_gasMaxed && MenuManager.Instance._gasCount<MenuManager.Instance._maxGasCount){
                _selectButton.interactable=true;
                _updateButton.interactable=true;
            }else if(!_gasMaxed && MenuManager.Instance._gasCount==MenuManager.Instance._maxGasCount){
                _selectButton.interactable=false;
                _updateButton.interactable=true;
            }

        }
    }


    /// <summary>
    /// Writes the upgrade label followed by a newline and the price in quotes, for example a price
    /// of 200 becomes the label, a line break, then '200'. Only the eight ground troops at level 0
    /// get the closing quote; every other case leaves it off.
    /// </summary>
    public void UpdatePriceText(){
        string upgradeText="升级";
       if(_troop_Behaviour== Troop_Behaviour.Pistol_Soldier && TroopsSpecs.Instance._pistolLevel==0){
            _updatePriceTxt.text=upgradeText +" \n'"+_updatePrice.ToString()+"'";
       }else if(_troop_Behaviour== Troop_Behaviour.ShotGun_Soldier&& TroopsSpecs.Instance._ShotGunLevel==0){
            _updatePriceTxt.text=upgradeText +" \n'"+_updatePrice.ToString()+"'";
       }else if(_troop_Behaviour== Troop_Behaviour.SMG_Soldier&& TroopsSpecs.Instance._sMGLevel==0){
            _updatePriceTxt.text=upgradeText +" \n'"+_updatePrice.ToString()+"'";
       }else if(_troop_Behaviour== Troop_Behaviour.Crossbow_Soldier&& TroopsSpecs.Instance._crossbowLevel==0){
            _updatePriceTxt.text=upgradeText +" \n'"+_updatePrice.ToString()+"'";
       }else if(_troop_Behaviour== Troop_Behaviour.Bazooka_Soldier&& TroopsSpecs.Instance._bazookaLevel==0){
            _updatePriceTxt.text=upgradeText +" \n'"+_updatePrice.ToString()+"'";
       }else if(_troop_Behaviour== Troop_Behaviour.Sniper_Soldier&& TroopsSpecs.Instance._sniperLevel==0){
            _updatePriceTxt.text=upgradeText +" \n'"+_updatePrice.ToString()+"'";
       }else if(_troop_Behaviour== Troop_Behaviour.Taser_Soldier&& TroopsSpecs.Instance._taserLevel==0){
            _updatePriceTxt.text=upgradeText +" \n'"+_updatePrice.ToString()+"'";
       }else if(_troop_Behaviour== Troop_Behaviour.Flame_soldier&& TroopsSpecs.Instance._flameLevel==0){
            _updatePriceTxt.text=upgradeText +" \n'"+_updatePrice.ToString()+"'";
       }else{
        _updatePriceTxt.text=upgradeText +" \n'"+_updatePrice.ToString();
       }

    }
    /// <summary>
    /// Buys one upgrade level of the current unit. If coins cover _updatePrice, the price is
    /// subtracted directly from MenuManager._totalCoin, the TroopsSpecs level is incremented and
    /// saved, and the unit's Set...Value method sets the next price. For example, a pistol at level
    /// 1 with 250 coins: price 200, coins become 50, level 2, next price 400.
    /// </summary>
    public void updateSoldier(){
        // Uses greater-or-equal, so exactly enough coins is accepted and leaves a balance of 0.
        if(MenuManager.Instance._totalCoin>=_updatePrice){
        MenuManager.Instance._totalCoin -=_updatePrice;
        if(_troop_Behaviour == Troop_Behaviour.Pistol_Soldier){
                TroopsSpecs.Instance._pistolLevel++;
                // Each unit's level is saved under its own PlayerPrefs key. Whatever reads it back
                // must use the same strings, which differ in style between units, for example
                // "PistolLevel" versus "SniperSoldier" and "JetPlane".
                PlayerPrefs.SetInt("PistolLevel", TroopsSpecs.Instance._pistolLevel);
                SetPistolSoldierValue();
        
        // Invoke calls the refresh method by name after 0.1 seconds. Renaming the target method
        // breaks the call without a compile error. The callee checks _troop_Behaviour again, so if
        // the player switches units within that 0.1 seconds, the old unit's stats are not written.
        Invoke("PistolSoldierTime", 0.1f);
                MenuManager.Instance.SetTotalCoin();
            }else if(_troop_Behaviour == Troop_Behaviour.ShotGun_Soldier){
                TroopsSpecs.Instance._ShotGunLevel++;
                PlayerPrefs.SetInt("ShotGunLevel", TroopsSpecs.Instance._ShotGunLevel);
                SetShotGunSoldierValue();
                
        
        Invoke("ShotGunSoldierTime", 0.1f);
        MenuManager.Instance.SetTotalCoin();
            }else if(_troop_Behaviour == Troop_Behaviour.SMG_Soldier){
                TroopsSpecs.Instance._sMGLevel++;
                PlayerPrefs.SetInt("SMGLevel", TroopsSpecs.Instance._sMGLevel);
                SetSMGSoldierValue();
        
        Invoke("SMGSoldierTime", 0.1f);
        MenuManager.Instance.SetTotalCoin();
            }else if(_troop_Behaviour == Troop_Behaviour.Crossbow_Soldier){
                TroopsSpecs.Instance._crossbowLevel++;
                SetCrossbowSoldierValue();
                PlayerPrefs.SetInt("CrossbowLevel", TroopsSpecs.Instance._crossbowLevel);
        
        Invoke("CrossbowSoldierTime", 0.1f);
        MenuManager.Instance.SetTotalCoin();
            }else if(_troop_Behaviour == Troop_Behaviour.RocketLauncher_Soldier){
                TroopsSpecs.Instance._rocketLauncherLevel++;
                PlayerPrefs.SetInt("RocketLauncherLevel", TroopsSpecs.Instance._rocketLauncherLevel);
                SetSMGSoldierValue();
        
        Invoke("SMGSoldierTime", 0.1f);
        MenuManager.Instance.SetTotalCoin();
            }else if(_troop_Behaviour == Troop_Behaviour.Bazooka_Soldier){
                TroopsSpecs.Instance._bazookaLevel++;
                PlayerPrefs.SetInt("BazookaLevel", TroopsSpecs.Instance._bazookaLevel);
                SetBazookaSoldierValue();
        
        Invoke("BazookaSoldierTime", 0.1f);
        MenuManager.Instance.SetTotalCoin();
            }else if(_troop_Behaviour == Troop_Behaviour.Rifle_Soldier){
                TroopsSpecs.Instance._rifleLevel++;
                PlayerPrefs.SetInt("RifleLevel", TroopsSpecs.Instance._rifleLevel);
                SetSMGSoldierValue();
        
        Invoke("SMGSoldierTime", 0.1f);
        MenuManager.Instance.SetTotalCoin();
            }else if(_troop_Behaviour == Troop_Behaviour.SemiAutoSniper_Soldier){
                TroopsSpecs.Instance._semiAutoSniperLevel++;
                PlayerPrefs.SetInt("SemiAutoSniperLevel", TroopsSpecs.Instance._semiAutoSniperLevel);
                SetSMGSoldierValue();
        
        Invoke("SMGSoldierTime", 0.1f);
        MenuManager.Instance.SetTotalCoin();
            } else if(_troop_Behaviour == Troop_Behaviour.Sniper_Soldier){
                TroopsSpecs.Instance._sniperLevel++;
                PlayerPrefs.SetInt("SniperSoldier", TroopsSpecs.Instance._sniperLevel);
                SetSniperSoldierValue();
        
        Invoke("SniperSoldierTime", 0.1f);
        MenuManager.Instance.SetTotalCoin();
            }else if(_troop_Behaviour == Troop_Behaviour.Taser_Soldier){
                TroopsSpecs.Instance._taserLevel++;
                PlayerPrefs.SetInt("TaserSoldier", TroopsSpecs.Instance._taserLevel);
                Debug.Log("TASER SAVED"+PlayerPrefs.GetInt("TaserSoldier").ToString());
                SetTaserSoldierValue();
        
        Invoke("TaserSoldierTime", 0.1f);
        MenuManager.Instance.SetTotalCoin();
            }else if(_troop_Behaviour == Troop_Behaviour.Flame_soldier){
                TroopsSpecs.Instance._flameLevel++;
                PlayerPrefs.SetInt("FlameSoldier", TroopsSpecs.Instance._flameLevel);
                SetFlameSoldierValue();
        Invoke("FlameSoldierTime", 0.1f);
        MenuManager.Instance.SetTotalCoin();
            }else if(_troop_Behaviour == Troop_Behaviour.Jet_Plane){
                TroopsSpecs.Instance._jetLevel++;
                PlayerPrefs.SetInt("JetPlane", TroopsSpecs.Instance._jetLevel);
                SetJetSoldierValue();
        
        Invoke("JetSoldierTime", 0.1f);
        MenuManager.Instance.SetTotalCoin();
            }else if(_troop_Behaviour == Troop_Behaviour.Jet_Shooter){
                TroopsSpecs.Instance._jetShooterLevel++;
                PlayerPrefs.SetInt("JetShooter", TroopsSpecs.Instance._jetShooterLevel);
                SetJetShooterSoldierValue();
        
        Invoke("JetShooterSoldierTime", 0.1f);
        MenuManager.Instance.SetTotalCoin();
            }else if(_troop_Behaviour == Troop_Behaviour.GrenadeBomb){
                TroopsSpecs.Instance._grenadeLevel++;
                PlayerPrefs.SetInt("GrenadeBombLevel", TroopsSpecs.Instance._grenadeLevel);
                SetGrenadeItemValue();
        
        Invoke("GrenadeItemTime", 0.1f);
        MenuManager.Instance.SetTotalCoin();
            }else if(_troop_Behaviour == Troop_Behaviour.GasBomb){
                TroopsSpecs.Instance._gasLevel++;
                PlayerPrefs.SetInt("GasBombLevel", TroopsSpecs.Instance._gasLevel);
                SetGasIteamValue();
        
        Invoke("GasIteamTime", 0.1f);
        MenuManager.Instance.SetTotalCoin();
            }
            // Refreshes the coin display once after any branch on the paid path.
            MenuManager.Instance.UpdateCoinText();
        }else{
            // Not enough coins: nothing is charged or saved, and MenuManager shows its popup.
            MenuManager.Instance.NoCoinPopUp();
        }

        // Runs on both paths so the buttons reflect any max flag that the Set...Value call may
        // just have set.
        UpdateTroopSelection();
    }


        /// <summary>
        /// Called every frame. For the grenade and gas items it switches the select label between
        /// the max label (count equals maximum) and the purchase price from MenuManager. Troops are
        /// left untouched.
        /// </summary>
        void CheckItemMax(){
            if(_troop_Behaviour==Troop_Behaviour.GrenadeBomb){
                if(MenuManager.Instance._grenadeCount==MenuManager.Instance._maxGrenadeCount){
                    _selectTxt.text="最大";
                } else{
                    _selectTxt.text="购买 \n'"+MenuManager.Instance._grenadePurchaseAmmount.ToString();

                }
            } else if(_troop_Behaviour==Troop_Behaviour.GasBomb){
                if(MenuManager.Instance._gasCount==MenuManager.Instance._maxGasCount){
                    _selectTxt.text="最大";
                } else{
                    _selectTxt.text="购买 \n'"+MenuManager.Instance._gasPurchaseAmmount.ToString();

                }
            }
        }


    /// <summary>
    /// Adds the current troop to the deck, or buys the current item through MenuManager. A troop is
    /// added only if an object with its clone name is not already in _SelectedTroopsObject.
    /// Afterward the oldest _selectedTroops entry is dropped past six, the container is rescanned
    /// so the new entry counts right away, and the stat panel closes.
    /// </summary>
    public void SelectSoldier(){
        if(_troop_Behaviour == Troop_Behaviour.Pistol_Soldier){
            // The duplicate check relies on Unity naming an instantiated copy as the prefab name
            // plus "(Clone)", and on GameObject.Find returning the first active object with that
            // name in the scene. When none exists, Find returns null and a new copy is created.
            if(!_SelectedTroopsObject.Contains(GameObject.Find("Pistol(Clone)"))){
                // Indices 0 to 9 in the branches below must match the order of the prefabs in
                // _allSoldier.
                GameObject soldier = Instantiate(_allSoldier[0], _selectedSoldierContent.transform.position, Quaternion.identity);
                soldier.transform.SetParent(_selectedSoldierContent.transform);
                soldier.GetComponent<RectTransform>().localScale=Vector3.one;
                _selectedTroops.Add(soldier);
            }
            }else if(_troop_Behaviour == Troop_Behaviour.ShotGun_Soldier){
                if(!_SelectedTroopsObject.Contains(GameObject.Find("ShotGun(Clone)"))){
                GameObject soldier = Instantiate(_allSoldier[1], _selectedSoldierContent.transform.position, Quaternion.identity);
                soldier.transform.SetParent(_selectedSoldierContent.transform);
                soldier.GetComponent<RectTransform>().localScale=Vector3.one;
                _selectedTroops.Add(soldier);
            }
            }else if(_troop_Behaviour == Troop_Behaviour.SMG_Soldier){
                if(!_SelectedTroopsObject.Contains(GameObject.Find("SMG(Clone)"))){
                GameObject soldier = Instantiate(_allSoldier[2], _selectedSoldierContent.transform.position, Quaternion.identity);
                soldier.transform.SetParent(_selectedSoldierContent.transform);
                soldier.GetComponent<RectTransform>().localScale=Vector3.one;
                _selectedTroops.Add(soldier);
            }
            }else if(_troop_Behaviour == Troop_Behaviour.Crossbow_Soldier){
                if(!_SelectedTroopsObject.Contains(GameObject.Find("CrossBow(Clone)"))){
                GameObject soldier = Instantiate(_allSoldier[3], _selectedSoldierContent.transform.position, Quaternion.identity);
                soldier.transform.SetParent(_selectedSoldierContent.transform);
                soldier.GetComponent<RectTransform>().localScale=Vector3.one;
                _selectedTroops.Add(soldier);
            }
            }else if(_troop_Behaviour == Troop_Behaviour.Bazooka_Soldier){
                if(!_SelectedTroopsObject.Contains(GameObject.Find("Bazooka(Clone)"))){
                GameObject soldier = Instantiate(_allSoldier[4], _selectedSoldierContent.transform.position, Quaternion.identity);
                soldier.transform.SetParent(_selectedSoldierContent.transform);
                soldier.GetComponent<RectTransform>().localScale=Vector3.one;
                _selectedTroops.Add(soldier);
            }
            }else if(_troop_Behaviour == Troop_Behaviour.Sniper_Soldier){
                if(!_SelectedTroopsObject.Contains(GameObject.Find("Sniper(Clone)"))){
                GameObject soldier = Instantiate(_allSoldier[5], _selectedSoldierContent.transform.position, Quaternion.identity);
                soldier.transform.SetParent(_selectedSoldierContent.transform);
                soldier.GetComponent<RectTransform>().localScale=Vector3.one;
                _selectedTroops.Add(soldier);
            }
            }else if(_troop_Behaviour == Troop_Behaviour.Taser_Soldier){
                if(!_SelectedTroopsObject.Contains(GameObject.Find("Taser(Clone)"))){
                GameObject soldier = Instantiate(_allSoldier[6], _selectedSoldierContent.transform.position, Quaternion.identity);
                soldier.transform.SetParent(_selectedSoldierContent.transform);
                soldier.GetComponent<RectTransform>().localScale=Vector3.one;
                _selectedTroops.Add(soldier);
            }
            }else if(_troop_Behaviour == Troop_Behaviour.Flame_soldier){
                if(!_SelectedTroopsObject.Contains(GameObject.Find("Flame(Clone)"))){
                GameObject soldier = Instantiate(_allSoldier[7], _selectedSoldierContent.transform.position, Quaternion.identity);
                soldier.transform.SetParent(_selectedSoldierContent.transform);
                soldier.GetComponent<RectTransform>().localScale=Vector3.one;
                _selectedTroops.Add(soldier);
            }
            }else if(_troop_Behaviour == Troop_Behaviour.Jet_Plane){
                if(!_SelectedTroopsObject.Contains(GameObject.Find("Jet(Clone)"))){
                GameObject soldier = Instantiate(_allSoldier[8], _selectedSoldierContent.transform.position, Quaternion.identity);
                soldier.transform.SetParent(_selectedSoldierContent.transform);
                soldier.GetComponent<RectTransform>().localScale=Vector3.one;
                _selectedTroops.Add(soldier);
            }
            }else if(_troop_Behaviour == Troop_Behaviour.Jet_Shooter){
                if(!_SelectedTroopsObject.Contains(GameObject.Find("JetShooter(Clone)"))){
                GameObject soldier = Instantiate(_allSoldier[9], _selectedSoldierContent.transform.position, Quaternion.identity);
                soldier.transform.SetParent(_selectedSoldierContent.transform);
                soldier.GetComponent<RectTransform>().localScale=Vector3.one;
                _selectedTroops.Add(soldier);
            }
            }else if(_troop_Behaviour == Troop_Behaviour.GrenadeBomb){
                // Items are bought, not added to the deck; the count, cost and limit are handled
                // by MenuManager.
                MenuManager.Instance.PurchaseGrenadeBomb();
            }else if(_troop_Behaviour == Troop_Behaviour.GasBomb){
                MenuManager.Instance.PurchaseGasBomb();
            }

            // The steps after the branches also run for unit types with no branch here, such as
            // the double-barrel or rifle soldier: nothing is added, but the list is trimmed, the
            // container rescanned and the panel closed.
            CheckSelectedSoldierLimit();
            GetContentChild();


            CloseStatPanel();
    }


    /// <summary>
    /// Starts the closing animation by setting the Animator bool "Closed", then deactivates the
    /// panel one second later so the animation has time to play.
    /// </summary>
    public void CloseStatPanel(){
        _StatPanel.GetComponent<Animator>().SetBool("Closed", true);
        Invoke("StartCloseStatPanel", 1f);
    }
    void StartCloseStatPanel(){
        _StatPanel.SetActive(false);
    }

    /// <summary>
    /// The Select... wrappers set _troop_Behaviour and run SelectSoldier. They can be bound to a
    /// button without first opening the matching info panel.
    /// </summary>
    public void SelectPistolSoldier()
    {
        _troop_Behaviour = Troop_Behaviour.Pistol_Soldier;
        SelectSoldier();
    }
    public void SelectDoubleBarrelSoldier()
    {
        _troop_Behaviour = Troop_Behaviour.DoubleBarrel_Soldier;
        SelectSoldier();
    }

    public void SelectShotgunSoldier()
    {
        _troop_Behaviour = Troop_Behaviour.ShotGun_Soldier;
        SelectSoldier();
    }
    public void SelectSMGSoldier()
    {
        _troop_Behaviour = Troop_Behaviour.SMG_Soldier;
        SelectSoldier();
    }
    public void SelectCrossbowSoldier()
    {
        _troop_Behaviour = Troop_Behaviour.Crossbow_Soldier;
        SelectSoldier();
    }
    public void SelectRocketLauncherSoldier()
    {
        _troop_Behaviour = Troop_Behaviour.RocketLauncher_Soldier;
        SelectSoldier();
    }
    public void SelectBazookaSoldier()
    {
        _troop_Behaviour = Troop_Behaviour.Bazooka_Soldier;
        SelectSoldier();
    }

    public void SelectRifleSoldier()
    {
        _troop_Behaviour = Troop_Behaviour.Rifle_Soldier;
        SelectSoldier();
    }
    public void SelectSemiAutoSniperSoldier()
    {
        _troop_Behaviour = Troop_Behaviour.SemiAutoSniper_Soldier;
        SelectSoldier();
    }
    public void SelectSniperSoldier()
    {
        _troop_Behaviour = Troop_Behaviour.Sniper_Soldier;
        SelectSoldier();
    }
    public void SelectTaserSoldier()
    {
        _troop_Behaviour = Troop_Behaviour.Taser_Soldier;
        SelectSoldier();
    }
    public void SelectFlameSoldier()
    {
        _troop_Behaviour = Troop_Behaviour.Flame_soldier;
        SelectSoldier();
    }

    public void SelectJetSoldier()
    {
        _troop_Behaviour = Troop_Behaviour.Jet_Plane;
        SelectSoldier();
    }
    /// <summary>
    /// Replaces the list with a new one on each call, so earlier references to the old list no
    /// longer track the container.
    /// </summary>
    public void GetContentChild()
    {
       
            _SelectedTroopsObject = AllChilds(_selectedSoldierContent);
        
    }

    /// <summary>
    /// Collects every descendant of root in depth-first pre-order, leaving root out. For example, a
    /// container holding A, with child A1, and then B yields [A, A1, B]. A container with no
    /// children yields an empty list.
    /// </summary>
    private List<GameObject> AllChilds(GameObject root) {
    List<GameObject> list = new List<GameObject>();

    if(root.transform.childCount > 0) {
        foreach(Transform child in root.transform) {
            Searcher(list, child.gameObject); // loop that calls the recursive function for each child
        }      
    }

    return list; // Returns list
}

/// <summary>
/// Adds the object before its children, which gives the pre-order. The recursion depth equals the
/// depth of the hierarchy.
/// </summary>
private void Searcher(List<GameObject> list, GameObject root) {
    list.Add(root); // add object in hierarchy

    if(root.transform.childCount > 0) {
        foreach(Transform child in root.transform) {
            Searcher(list, child.gameObject); // repeat
        }      
    }
}

    /// <summary>
    /// Trims only _selectedTroops and only one entry per call, which is enough while each call adds
    /// at most one. The removed object is not destroyed.
    /// </summary>
    void CheckSelectedSoldierLimit()
    {
        if(_selectedTroops.Count>6)
        {
            _selectedTroops.RemoveAt(0);
        }
    }

    

    /// <summary>
    /// Destroys the first N entries for a count from 1 to 6. Destroy is deferred to the end of the
    /// frame, so the list indices stay valid during the calls. The list itself is not cleared. A
    /// count of 0 or above 6 destroys nothing.
    /// </summary>
    public void DestroyAll(){

        // The six-entry case is a separate if, so it does not fall into the 1 to 5 chain below.
        if(_SelectedTroopsObject.Count==6){
            Destroy(_SelectedTroopsObject[0]);
            Destroy(_SelectedTroopsObject[1]);
            Destroy(_SelectedTroopsObject[2]);
            Destroy(_SelectedTroopsObject[3]);
            Destroy(_SelectedTroopsObject[4]);
            Destroy(_SelectedTroopsObject[5]);
        }

        if(_SelectedTroopsObject.Count==5){
            Destroy(_SelectedTroopsObject[0]);
            Destroy(_SelectedTroopsObject[1]);
            Destroy(_SelectedTroopsObject[2]);
            Destroy(_SelectedTroopsObject[3]);
            Destroy(_SelectedTroopsObject[4]);
        }else if(_SelectedTroopsObject.Count==4){
            Destroy(_SelectedTroopsObject[0]);
            Destroy(_SelectedTroopsObject[1]);
            Destroy(_SelectedTroopsObject[2]);
            Destroy(_SelectedTroopsObject[3]);
        }else if(_SelectedTroopsObject.Count==3){
            Destroy(_SelectedTroopsObject[0]);
            Destroy(_SelectedTroopsObject[1]);
            Destroy(_SelectedTroopsObject[2]);
        }else if(_SelectedTroopsObject.Count==2){
            Destroy(_SelectedTroopsObject[0]);
            Destroy(_SelectedTroopsObject[1]);
        }else if(_SelectedTroopsObject.Count==1){
            Destroy(_SelectedTroopsObject[0]);

        }

    }

    /// <summary>
    /// Loads the saved deck size and hides lock icons for each slot above three: above 5 hides
    /// three icons, above 4 hides two, above 3 hides one. For example, a saved 5 hides icons 0 and
    /// 1. With no saved key the size defaults to 3 and the icons are left as they are. Icons are
    /// never shown again here.
    /// </summary>
    public void CheckDeckLimit()
    {
        if(PlayerPrefs.HasKey("DeckLimit"))
        {
            _deckLimit=PlayerPrefs.GetInt("DeckLimit");
            // The highest branch is checked first, so a single branch hides every icon that
            // applies.
            if(_deckLimit>5){
                _lockedDeckIcon[0].SetActive(false);
                _lockedDeckIcon[1].SetActive(false);
                _lockedDeckIcon[2].SetActive(false);

            }else if(_deckLimit>4){
                _lockedDeckIcon[0].SetActive(false);
                _lockedDeckIcon[1].SetActive(false);

            }else if(_deckLimit>3){
                _lockedDeckIcon[0].SetActive(false);

            }
            return;
        }else
        {
            _deckLimit=3;
        }
       
    }

    /// <summary>
    /// Adds one deck slot for 50 gems through MenuManager.CheckGemsCount. It refuses when the saved
    /// size is already above 5. With no saved key, _deckLimit still holds the default of 3 from
    /// Start, so the first purchase saves 4. The failure callback opens the no-ads panel.
    /// </summary>
    public void UnlockOneDeck()
    {
        if(PlayerPrefs.HasKey("DeckLimit"))
        {
            _deckLimit=PlayerPrefs.GetInt("DeckLimit");
            if(_deckLimit>5)
            {

                PanelReward.Instance.SetMsgInfo("解锁失败", "您已解锁所有卡槽，无需重复解锁", "确定", null);
                return;
            }
        }
         MenuManager.Instance.CheckGemsCount(50,()=>
         {
            PanelReward.Instance.SetMsgInfo("解锁成功", "成功解锁一个卡槽", "确定", null);
             // The new size is saved first and then read back, so the field and PlayerPrefs agree
             // before CheckDeckLimit updates the icons.
             PlayerPrefs.SetInt("DeckLimit", (_deckLimit+1));
            _deckLimit=PlayerPrefs.GetInt("DeckLimit");
            CheckDeckLimit();
         },()=>
         {
             IAPController.Instance.NoAdsPanel();
         });
    }
    /// <summary>
    /// Same guard and callbacks as UnlockOneDeck, at 100 gems, but it jumps straight to six slots.
    /// It saves 6 whatever the current size, so buying from 5 costs the same as buying from 3.
    /// </summary>
    public void UnlockAllDeck()
    {
        if(PlayerPrefs.HasKey("DeckLimit"))
        {
            _deckLimit=PlayerPrefs.GetInt("DeckLimit");
            if(_deckLimit>5)
            {

                PanelReward.Instance.SetMsgInfo("解锁失败", "您已解锁所有卡槽，无需重复解锁", "确定", null);
                return;
            }
        }
         MenuManager.Instance.CheckGemsCount(100,()=>
         {
            PanelReward.Instance.SetMsgInfo("解锁成功", "成功解锁全部卡槽", "确定", null);
             PlayerPrefs.SetInt("DeckLimit", 6);
            _deckLimit=PlayerPrefs.GetInt("DeckLimit");
            CheckDeckLimit();
         },()=>
         {
             IAPController.Instance.NoAdsPanel();
         });
    }

    /// <summary>
    /// Coin-priced variant that adds one slot for the given Amount. It has no guard against going
    /// above six; the saved size grows by one on every successful call.
    /// </summary>
    public void UnlockDeck(int Amount){
            MenuManager.Instance.CheckCoinsCount(Amount,()=>{
             MenuManager.Instance.UpdateCoinText();
             PlayerPrefs.SetInt("DeckLimit", (_deckLimit+1));
            _deckLimit=PlayerPrefs.GetInt("DeckLimit");
            CheckDeckLimit();

         },()=>{
             // On failure the store panel is activated before the coins panel is requested, so
             // that panel has its parent screen visible.
             _storePanel.SetActive(true);
             IAPController.Instance.CoinsPanel();
         });
     
    }

    /// <summary>
    /// Maps the player level to how many troops are unlocked, checking the highest threshold first:
    /// 25 gives 10, 23 gives 9, 20 gives 8, 15 gives 7, 12 gives 6, 10 gives 5, 7 gives 4, 4 gives
    /// 3, 2 gives 2 and 1 gives 1. For example, level 11 gives 5, so the pistol through the bazooka
    /// (ranks 0 to 4) are open. A level below 1 leaves the value unchanged.
    /// </summary>
    void GetRankedTroopUnlock()
    {
        if(MenuManager.Instance._level>=25)
        {
            _unlockedTroops=10;
        }else if(MenuManager.Instance._level>=23)
        {
            _unlockedTroops=9;
        }else if(MenuManager.Instance._level>=20)
        {
            _unlockedTroops=8;
        }else if(MenuManager.Instance._level>=15)
        {
            _unlockedTroops=7;
        }
        else if(MenuManager.Instance._level>=12)
        {
            _unlockedTroops=6;
        }else if(MenuManager.Instance._level>=10)
        {
            _unlockedTroops=5;
        }else if(MenuManager.Instance._level>=7)
        {
            _unlockedTroops=4;
        }else if(MenuManager.Instance._level>=4)
        {
            _unlockedTroops=3;
        }
        else if(MenuManager.Instance._level>=2)
        {
            _unlockedTroops=2;
        }else if(MenuManager.Instance._level==1)
        {
            _unlockedTroops=1;
        }
    }
    // Update is called once per frame
    void Update()
    {
        // The per-frame order matters. The unlock count must be current before the button update,
        // and CheckMaxed writes the max label before UpdateTroopSelection, which can overwrite it
        // with a lock label.
        GetRankedTroopUnlock();
        CheckMaxed();
        CheckItemMax();
        GetContentChild();
         UpdateTroopSelection();

        // Removes at most one surplus entry per frame, oldest first. For example, with a limit of
        // 3 and 5 entries, it takes two frames. The entry is removed from the list right away
        // because Destroy only takes effect at the end of the frame, and the next frame's rescan
        // would otherwise count it again.
        if(_SelectedTroopsObject.Count>_deckLimit)
        {
            Destroy(_SelectedTroopsObject[0]);
            _SelectedTroopsObject.RemoveAt(0);
        }
    }

    /// <summary>
    /// Calls the TroopID slot method matching each position on the first N entries, up to six. A
    /// count above six still saves only six. Every counted object, including nested descendants,
    /// must carry a TroopID component or the call throws.
    /// </summary>
    public void SaveSelectedTroops()
    {
         if(_SelectedTroopsObject.Count>=6)
        {
            _SelectedTroopsObject[0].GetComponent<TroopID>().Selected01();
            _SelectedTroopsObject[1].GetComponent<TroopID>().Selected02();
            _SelectedTroopsObject[2].GetComponent<TroopID>().Selected03();
            _SelectedTroopsObject[3].GetComponent<TroopID>().Selected04();
            _SelectedTroopsObject[4].GetComponent<TroopID>().Selected05();
            _SelectedTroopsObject[5].GetComponent<TroopID>().Selected06();

        }else if(_SelectedTroopsObject.Count>=5)
        {
            _SelectedTroopsObject[0].GetComponent<TroopID>().Selected01();
            _SelectedTroopsObject[1].GetComponent<TroopID>().Selected02();
            _SelectedTroopsObject[2].GetComponent<TroopID>().Selected03();
            _SelectedTroopsObject[3].GetComponent<TroopID>().Selected04();
            _SelectedTroopsObject[4].GetComponent<TroopID>().Selected05();

        }else if(_SelectedTroopsObject.Count>=4)
        {
            _SelectedTroopsObject[0].GetComponent<TroopID>().Selected01();
            _SelectedTroopsObject[1].GetComponent<TroopID>().Selected02();
            _SelectedTroopsObject[2].GetComponent<TroopID>().Selected03();
            _SelectedTroopsObject[3].GetComponent<TroopID>().Selected04();
           
        
            
        }else if(_SelectedTroopsObject.Count>=3)
        {
            _SelectedTroopsObject[0].GetComponent<TroopID>().Selected01();
            _SelectedTroopsObject[1].GetComponent<TroopID>().Selected02();
            _SelectedTroopsObject[2].GetComponent<TroopID>().Selected03();
            
        
            

        }else if(_SelectedTroopsObject.Count>=2)
        {
            _SelectedTroopsObject[0].GetComponent<TroopID>().Selected01();
            _SelectedTroopsObject[1].GetComponent<TroopID>().Selected02();
            


        }else if(_SelectedTroopsObject.Count>=1)
        {
            _SelectedTroopsObject[0].GetComponent<TroopID>().Selected01();
            
        
            

        }
    }

    /// <summary>
    /// Runs every frame. When the current unit's TroopsSpecs level equals 5, it disables upgrading
    /// and writes the max label. This restores the label after any Set...Value call that wrote
    /// price text over it. Levels other than 5 are left to the other methods.
    /// </summary>
    void CheckMaxed(){
        string maxText="最大";
        if(_troop_Behaviour== Troop_Behaviour.Pistol_Soldier && TroopsSpecs.Instance._pistolLevel==5){
            _updateButton.interactable =false;
            _updatePriceTxt.text=maxText;
        } else if(_troop_Behaviour== Troop_Behaviour.ShotGun_Soldier && TroopsSpecs.Instance._ShotGunLevel==5){
            _updateButton.interactable =false;
            _updatePriceTxt.text=maxText;
        }else if(_troop_Behaviour== Troop_Behaviour.SMG_Soldier && TroopsSpecs.Instance._sMGLevel==5){
            _updateButton.interactable =false;
             
            _updatePriceTxt.text=maxText;
        }else if(_troop_Behaviour== Troop_Behaviour.Crossbow_Soldier && TroopsSpecs.Instance._crossbowLevel==5){
            _updateButton.interactable =false;
             
            _updatePriceTxt.text=maxText;
        }else if(_troop_Behaviour== Troop_Behaviour.Bazooka_Soldier && TroopsSpecs.Instance._bazookaLevel==5){
            _updateButton.interactable =false;
             
            _updatePriceTxt.text=maxText;
        }else if(_troop_Behaviour== Troop_Behaviour.Sniper_Soldier && TroopsSpecs.Instance._sniperLevel==5){
            _updateButton.interactable =false;
             
            _updatePriceTxt.text=maxText;
        }else if(_troop_Behaviour== Troop_Behaviour.Taser_Soldier && TroopsSpecs.Instance._taserLevel==5){
            _updateButton.interactable =false;
             
            _updatePriceTxt.text=maxText;
        }else if(_troop_Behaviour== Troop_Behaviour.Flame_soldier && TroopsSpecs.Instance._flameLevel==5){
            _updateButton.interactable =false;
             
            _updatePriceTxt.text=maxText;
        }else if(_troop_Behaviour== Troop_Behaviour.Jet_Plane && TroopsSpecs.Instance._jetLevel==5){
            _updateButton.interactable =false;
             
            _updatePriceTxt.text=maxText;
        }else if(_troop_Behaviour== Troop_Behaviour.Jet_Shooter && TroopsSpecs.Instance._jetShooterLevel==5){
            _updateButton.interactable =false;
             
            _updatePriceTxt.text=maxText;
        }else if(_troop_Behaviour== Troop_Behaviour.GrenadeBomb && TroopsSpecs.Instance._grenadeLevel==5){
            _updateButton.interactable =false;
             
            _updatePriceTxt.text=maxText;
        }else if(_troop_Behaviour== Troop_Behaviour.GasBomb && TroopsSpecs.Instance._gasLevel==5){
            _updateButton.interactable =false;
             
            _updatePriceTxt.text=maxText;
        }
    }
    
   
   /// <summary>
   /// Opens the info panel for the pistol: positions the panel, sets the shared behaviour, sprite
   /// and name, fills the sliders from TroopsSpecs, then applies the troop layout and the pistol's
   /// current price. The other troop info methods follow the same sequence with their own index,
   /// position and TroopsSpecs fields.
   /// </summary>
   public void PistolSoldier()
    {
        _InfoPanel.SetActive(true);
        // The panel positions form a grid. The top row sits at y -15 with x values -372, -225,
        // -75, 75, 225 and 372 (pistol to sniper). The second row sits at y -240 (taser, flame,
        // jet, jet shooter), and the two items sit at y 137.
        _InfoPanel.GetComponent<RectTransform>().localPosition = new Vector3(-372f, -15f, 0);
        _troop_Behaviour = Troop_Behaviour.Pistol_Soldier;
        _soldierView.sprite = _soldierSprites[0];
        TroopDetail.text="手枪兵";

        // Setting maxValue before value keeps the Slider from clamping the new value to the
        // previous unit's smaller maximum.
        _damage.maxValue = TroopsSpecs.Instance._pistolMaxBulletDamage;
        _shootingSpeed.maxValue = TroopsSpecs.Instance._pistolMaxShootingSpeed;
        _health.maxValue = TroopsSpecs.Instance._pistolMaxHealth;
        _mobility.maxValue = TroopsSpecs.Instance._pistolMaxMoveSpeed;
        _damage.value = TroopsSpecs.Instance._pistolBulletDamage;
        _shootingSpeed.value = TroopsSpecs.Instance._pistolShootingSpeed;
        _health.value = TroopsSpecs.Instance._pistolHealth;
        _mobility.value = TroopsSpecs.Instance._pistolMoveSpeed;

        SetSoldiers();
        SetPistolSoldierValue();

    }

    /// <summary>
    /// Delayed refresh scheduled by updateSoldier. It writes the sliders only if the pistol is
    /// still the current unit.
    /// </summary>
    void PistolSoldierTime()
    {
        if(_troop_Behaviour == Troop_Behaviour.Pistol_Soldier)
        {
            
                _damage.maxValue = TroopsSpecs.Instance._pistolMaxBulletDamage;
                _shootingSpeed.maxValue = TroopsSpecs.Instance._pistolMaxShootingSpeed;
                _health.maxValue = TroopsSpecs.Instance._pistolMaxHealth;
                _mobility.maxValue = TroopsSpecs.Instance._pistolMaxMoveSpeed;
                _damage.value = TroopsSpecs.Instance._pistolBulletDamage;
                _shootingSpeed.value = TroopsSpecs.Instance._pistolShootingSpeed;
                _health.value = TroopsSpecs.Instance._pistolHealth;
                _mobility.value = TroopsSpecs.Instance._pistolMoveSpeed;
        }
    }

    /// <summary>
    /// Sets the pistol's next upgrade price from its level: 100, 200, 400, 600 and 800 for levels 0
    /// to 4. At level 5 it marks the pistol as maxed instead. Any other level leaves the previous
    /// price unchanged.
    /// </summary>
    void SetPistolSoldierValue()
    {
        if(TroopsSpecs.Instance._pistolLevel == 0)
        {
            _updatePrice = 100;
        }else if(TroopsSpecs.Instance._pistolLevel == 1)
        {
            _updatePrice = 200;
        }else if(TroopsSpecs.Instance._pistolLevel == 2)
        {
            _updatePrice = 400;
        }else if(TroopsSpecs.Instance._pistolLevel == 3)
        {
            _updatePrice = 600;
        }else if(TroopsSpecs.Instance._pistolLevel == 4)
        {
            _updatePrice = 800;
        }else if(TroopsSpecs.Instance._pistolLevel == 5)
        {
            // The max label written here is replaced by UpdatePriceText a few lines later. The
            // next Update restores it through CheckMaxed.
            _updateButton.interactable = false;
            _updatePriceTxt.text = "最大";
            _pistolMaxed=true;
        }
        // UpdateTroopSelection runs after the price text so that, while the unit is locked, the
        // lock label replaces the price. Every Set...Value method ends with the same two calls in
        // this order.
        UpdatePriceText();
        UpdateTroopSelection();


    }
    

    public void ShotGunSoldier()
    {
        _InfoPanel.SetActive(true);
        // Top row, second column of the panel grid.
        _InfoPanel.GetComponent<RectTransform>().localPosition = new Vector3(-225f, -15f, 0);
        _troop_Behaviour = Troop_Behaviour.ShotGun_Soldier;
        _soldierView.sprite = _soldierSprites[1];
         TroopDetail.text="猎枪兵";
        _damage.maxValue = TroopsSpecs.Instance._ShotGunMaxBulletDamage;
        _shootingSpeed.maxValue = TroopsSpecs.Instance._ShotGunMaxShootingSpeed;
        _health.maxValue = TroopsSpecs.Instance.ShotGunMaxHealth;
        _mobility.maxValue = TroopsSpecs.Instance._ShotGunMaxMoveSpeed;
        _damage.value = TroopsSpecs.Instance._ShotGunBulletDamage;
        _shootingSpeed.value = TroopsSpecs.Instance._ShotGunShootingSpeed;
        _health.value = TroopsSpecs.Instance._ShotGunHealth;
        _mobility.value = TroopsSpecs.Instance._ShotGunMoveSpeed;

        SetSoldiers();
        SetShotGunSoldierValue();
        
    }

     void ShotGunSoldierTime()
    {
        if(_troop_Behaviour == Troop_Behaviour.ShotGun_Soldier)
        {
            _damage.maxValue = TroopsSpecs.Instance._ShotGunMaxBulletDamage;
            _shootingSpeed.maxValue = TroopsSpecs.Instance._ShotGunMaxShootingSpeed;
            _health.maxValue = TroopsSpecs.Instance.ShotGunMaxHealth;
            _mobility.maxValue = TroopsSpecs.Instance._ShotGunMaxMoveSpeed;
            _damage.value = TroopsSpecs.Instance._ShotGunBulletDamage;
            _shootingSpeed.value = TroopsSpecs.Instance._ShotGunShootingSpeed;
            _health.value = TroopsSpecs.Instance._ShotGunHealth;
            _mobility.value = TroopsSpecs.Instance._ShotGunMoveSpeed;
        }
    }

    /// <summary>
    /// Shotgun upgrade prices for levels 0 to 4 are 200, 200, 300, 500 and 800. Level 5 sets the
    /// max flag.
    /// </summary>
    void SetShotGunSoldierValue()
    {
        if(TroopsSpecs.Instance._ShotGunLevel == 0)
        {
            _updatePrice = 200;
        }else if(TroopsSpecs.Instance._ShotGunLevel == 1)
        {
            _updatePrice = 200;
        }else if(TroopsSpecs.Instance._ShotGunLevel == 2)
        {
            _updatePrice = 300;
        }else if(TroopsSpecs.Instance._ShotGunLevel == 3)
        {
            _updatePrice = 500;
        }else if(TroopsSpecs.Instance._ShotGunLevel == 4)
        {
            _updatePrice = 800;
        }else if(TroopsSpecs.Instance._ShotGunLevel == 5)
        {
            _updateButton.interactable = false;
            _updatePriceTxt.text = "最大";
            _shotgunMaxed=true;
        }
        UpdatePriceText();
        UpdateTroopSelection();

    }

    /// <summary>
    /// SMG info panel, third column of the top row, sprite index 2.
    /// </summary>
    public void SMGSoldier()
    {
        _InfoPanel.SetActive(true);
        _InfoPanel.GetComponent<RectTransform>().localPosition = new Vector3(-75f, -15f, 0);
        _troop_Behaviour = Troop_Behaviour.SMG_Soldier;
        _soldierView.sprite = _soldierSprites[2];
         TroopDetail.text="冲锋兵";
        _damage.maxValue = TroopsSpecs.Instance._SMGMaxBulletDamage;
        _shootingSpeed.maxValue = TroopsSpecs.Instance._SMGMaxShootingSpeed;
        _health.maxValue = TroopsSpecs.Instance._SMGMaxHealth;
        _mobility.maxValue = TroopsSpecs.Instance._SMGMaxMoveSpeed;
        _damage.value = TroopsSpecs.Instance._SMGBulletDamage;
        _shootingSpeed.value = TroopsSpecs.Instance._SMGShootingSpeed;
        _health.value = TroopsSpecs.Instance._SMGHealth;
        _mobility.value = TroopsSpecs.Instance._SMGMoveSpeed;

        SetSoldiers();
        SetSMGSoldierValue();
    }

    void SMGSoldierTime()
    {
        if(_troop_Behaviour == Troop_Behaviour.SMG_Soldier)
        {
            _damage.maxValue = TroopsSpecs.Instance._SMGMaxBulletDamage;
            _shootingSpeed.maxValue = TroopsSpecs.Instance._SMGMaxShootingSpeed;
            _health.maxValue = TroopsSpecs.Instance._SMGMaxHealth;
            _mobility.maxValue = TroopsSpecs.Instance._SMGMaxMoveSpeed;
            _damage.value = TroopsSpecs.Instance._SMGBulletDamage;
            _shootingSpeed.value = TroopsSpecs.Instance._SMGShootingSpeed;
            _health.value = TroopsSpecs.Instance._SMGHealth;
            _mobility.value = TroopsSpecs.Instance._SMGMoveSpeed;
        }  
    }

    /// <summary>
    /// SMG upgrade prices for levels 0 to 4 are 300, 500, 800, 1200 and 1500. Level 5 sets the max
    /// flag.
    /// </summary>
    void SetSMGSoldierValue()
    {
        if(TroopsSpecs.Instance._sMGLevel == 0)
        {
            _updatePrice = 300;
        }else if(TroopsSpecs.Instance._sMGLevel == 1)
        {
            _updatePrice = 500;
        }else if(TroopsSpecs.Instance._sMGLevel == 2)
        {
            _updatePrice = 800;
        }else if(TroopsSpecs.Instance._sMGLevel == 3)
        {
            _updatePrice = 1200;
        }else if(TroopsSpecs.Instance._sMGLevel == 4)
        {
            _updatePrice = 1500;
        }else if(TroopsSpecs.Instance._sMGLevel == 5)
        {
            _updateButton.interactable = false;
            _updatePriceTxt.text = "最大";
            _sMGMaxed=true;
        }
        UpdatePriceText();
        UpdateTroopSelection();
    }

    /// <summary>
    /// Crossbow info panel, fourth column of the top row, sprite index 3.
    /// </summary>
    public void CrossbowSoldier()
    {
        _InfoPanel.SetActive(true);
        _InfoPanel.GetComponent<RectTransform>().localPosition = new Vector3(75f, -15f, 0);
        _troop_Behaviour = Troop_Behaviour.Crossbow_Soldier;
        _soldierView.sprite = _soldierSprites[3];
         TroopDetail.text="弩手";
        _damage.maxValue = TroopsSpecs.Instance._crossbowMaxBulletDamage;
        _shootingSpeed.maxValue = TroopsSpecs.Instance._crossbowMaxShootingSpeed;
        _health.maxValue = TroopsSpecs.Instance._crossbowMaxHealth;
        _mobility.maxValue = TroopsSpecs.Instance._crossbowMaxMoveSpeed;
        _damage.value = TroopsSpecs.Instance._crossbowBulletDamage;
        _shootingSpeed.value = TroopsSpecs.Instance._crossbowShootingSpeed;
        _health.value = TroopsSpecs.Instance._crossbowHealth;
        _mobility.value = TroopsSpecs.Instance._crossbowMoveSpeed;

        SetSoldiers();
        SetCrossbowSoldierValue();
    }

    void CrossbowSoldierTime()
    {
        if(_troop_Behaviour == Troop_Behaviour.Crossbow_Soldier)
        {
            _damage.maxValue = TroopsSpecs.Instance._crossbowMaxBulletDamage;
            _shootingSpeed.maxValue = TroopsSpecs.Instance._crossbowMaxShootingSpeed;
            _health.maxValue = TroopsSpecs.Instance._crossbowMaxHealth;
            _mobility.maxValue = TroopsSpecs.Instance._crossbowMaxMoveSpeed;
            _damage.value = TroopsSpecs.Instance._crossbowBulletDamage;
            _shootingSpeed.value = TroopsSpecs.Instance._crossbowShootingSpeed;
            _health.value = TroopsSpecs.Instance._crossbowHealth;
            _mobility.value = TroopsSpecs.Instance._crossbowMoveSpeed;
        }
    }

    /// <summary>
    /// Crossbow upgrade prices for levels 0 to 4 are 300, 400, 500, 800 and 1000. Level 5 sets the
    /// max flag.
    /// </summary>
    void SetCrossbowSoldierValue()
    {
        if(TroopsSpecs.Instance._crossbowLevel == 0)
        {
            _updatePrice = 300;
        }else if(TroopsSpecs.Instance._crossbowLevel == 1)
        {
            _updatePrice = 400;
        }else if(TroopsSpecs.Instance._crossbowLevel == 2)
        {
            _updatePrice = 500;
        }else if(TroopsSpecs.Instance._crossbowLevel == 3)
        {
            _updatePrice = 800;
        }else if(TroopsSpecs.Instance._crossbowLevel == 4)
        {
            _updatePrice = 1000;
        }else if(TroopsSpecs.Instance._crossbowLevel == 5)
        {
            _updateButton.interactable = false;
            _updatePriceTxt.text = "最大";
            _crossbowMaxed=true;
        }
        UpdatePriceText();
        UpdateTroopSelection();
    }

    /// <summary>
    /// Bazooka info panel, fifth column of the top row, sprite index 4.
    /// </summary>
    public void BazookaSoldier()
    {
        _InfoPanel.SetActive(true);
        _InfoPanel.GetComponent<RectTransform>().localPosition = new Vector3(225f, -15f, 0);
        _troop_Behaviour = Troop_Behaviour.Bazooka_Soldier;
        _soldierView.sprite = _soldierSprites[4];
         TroopDetail.text="火箭筒兵";
        _damage.maxValue = TroopsSpecs.Instance._bazookaMaxBulletDamage;
        _shootingSpeed.maxValue = TroopsSpecs.Instance._bazookaMaxShootingSpeed;
        _health.maxValue = TroopsSpecs.Instance._bazookaMaxHealth;
        _mobility.maxValue = TroopsSpecs.Instance._bazookaMaxMoveSpeed;
        _damage.value = TroopsSpecs.Instance._bazookaBulletDamage;
        _shootingSpeed.value = TroopsSpecs.Instance._bazookaShootingSpeed;
        _health.value = TroopsSpecs.Instance._bazookaHealth;
        _mobility.value = TroopsSpecs.Instance._bazookaMoveSpeed;

        SetSoldiers();
        SetBazookaSoldierValue();
    }


    void BazookaSoldierTime()
    {
        if(_troop_Behaviour == Troop_Behaviour.Bazooka_Soldier)
        {
            _damage.maxValue = TroopsSpecs.Instance._bazookaMaxBulletDamage;
            _shootingSpeed.maxValue = TroopsSpecs.Instance._bazookaMaxShootingSpeed;
            _health.maxValue = TroopsSpecs.Instance._bazookaMaxHealth;
            _mobility.maxValue = TroopsSpecs.Instance._bazookaMaxMoveSpeed;
            _damage.value = TroopsSpecs.Instance._bazookaBulletDamage;
            _shootingSpeed.value = TroopsSpecs.Instance._bazookaShootingSpeed;
            _health.value = TroopsSpecs.Instance._bazookaHealth;
            _mobility.value = TroopsSpecs.Instance._bazookaMoveSpeed;
        }
    }

    /// <summary>
    /// Bazooka upgrade prices for levels 0 to 4 are 500, 1000, 1300, 1700 and 2200. Level 5 sets
    /// the max flag.
    /// </summary>
    void SetBazookaSoldierValue()
    {
        if(TroopsSpecs.Instance._bazookaLevel == 0)
        {
            _updatePrice = 500;
        }else if(TroopsSpecs.Instance._bazookaLevel == 1)
        {
            _updatePrice = 1000;
        }else if(TroopsSpecs.Instance._bazookaLevel == 2)
        {
            _updatePrice = 1300;
        }else if(TroopsSpecs.Instance._bazookaLevel == 3)
        {
            _updatePrice = 1700;
        }else if(TroopsSpecs.Instance._bazookaLevel == 4)
        {
            _updatePrice = 2200;
        }else if(TroopsSpecs.Instance._bazookaLevel == 5)
        {
            _updateButton.interactable = false;
            _updatePriceTxt.text = "最大";
            _bazookaMaxed=true;
        }
        UpdatePriceText();
        UpdateTroopSelection();


    }

     /// <summary>
     /// Sniper info panel, last column of the top row, sprite index 5.
     /// </summary>
     public void SniperSoldier()
    {
        _InfoPanel.SetActive(true);
        _InfoPanel.GetComponent<RectTransform>().localPosition = new Vector3(372f, -15f, 0);
        _troop_Behaviour = Troop_Behaviour.Sniper_Soldier;
        _soldierView.sprite = _soldierSprites[5];
         TroopDetail.text="狙击手";
        _damage.maxValue = TroopsSpecs.Instance._sniperMaxBulletDamage;
        _shootingSpeed.maxValue = TroopsSpecs.Instance._sniperMaxShootingSpeed;
        _health.maxValue = TroopsSpecs.Instance._sniperMaxHealth;
        _mobility.maxValue = TroopsSpecs.Instance._sniperMaxMoveSpeed;
        _damage.value = TroopsSpecs.Instance._sniperBulletDamage;
        _shootingSpeed.value = TroopsSpecs.Instance._sniperShootingSpeed;
        _health.value = TroopsSpecs.Instance._sniperHealth;
        _mobility.value = TroopsSpecs.Instance._sniperMoveSpeed;

        SetSoldiers();
        SetSniperSoldierValue();
    }


    void SniperSoldierTime()
    {
        if(_troop_Behaviour == Troop_Behaviour.Sniper_Soldier)
        {
            _damage.maxValue = TroopsSpecs.Instance._sniperMaxBulletDamage;
            _shootingSpeed.maxValue = TroopsSpecs.Instance._sniperMaxShootingSpeed;
            _health.maxValue = TroopsSpecs.Instance._sniperMaxHealth;
            _mobility.maxValue = TroopsSpecs.Instance._sniperMaxMoveSpeed;
            _damage.value = TroopsSpecs.Instance._sniperBulletDamage;
            _shootingSpeed.value = TroopsSpecs.Instance._sniperShootingSpeed;
            _health.value = TroopsSpecs.Instance._sniperHealth;
            _mobility.value = TroopsSpecs.Instance._sniperMoveSpeed;
        }
    }

    /// <summary>
    /// Sniper upgrade prices for levels 0 to 4 are 500, 800, 1200, 1500 and 2000. Level 5 sets the
    /// max flag.
    /// </summary>
    void SetSniperSoldierValue()
    {
        if(TroopsSpecs.Instance._sniperLevel == 0)
        {
            _updatePrice = 500;
        }else if(TroopsSpecs.Instance._sniperLevel == 1)
        {
            _updatePrice = 800;
        }else if(TroopsSpecs.Instance._sniperLevel == 2)
        {
            _updatePrice = 1200;
        }else if(TroopsSpecs.Instance._sniperLevel == 3)
        {
            _updatePrice = 1500;
        }else if(TroopsSpecs.Instance._sniperLevel == 4)
        {
            _updatePrice = 2000;
        }else if(TroopsSpecs.Instance._sniperLevel == 5)
        {
            _updateButton.interactable = false;
            _updatePriceTxt.text = "最大";
            _sniperlMaxed=true;
        }
        UpdatePriceText();
        UpdateTroopSelection();


    }

    /// <summary>
    /// Taser info panel, first column of the second row (y -240), sprite index 6.
    /// </summary>
    public void TaserSoldier()
    {
        _InfoPanel.SetActive(true);
        _InfoPanel.GetComponent<RectTransform>().localPosition = new Vector3(-372f, -240f, 0);
        _troop_Behaviour = Troop_Behaviour.Taser_Soldier;
        _soldierView.sprite = _soldierSprites[6];
         TroopDetail.text="泰瑟枪兵";
        _damage.maxValue = TroopsSpecs.Instance._taserMaxBulletDamage;
        _shootingSpeed.maxValue = TroopsSpecs.Instance._taserMaxShootingSpeed;
        _health.maxValue = TroopsSpecs.Instance._taserMaxHealth;
        _mobility.maxValue = TroopsSpecs.Instance._taserMaxMoveSpeed;
        _damage.value = TroopsSpecs.Instance._taserBulletDamage;
        _shootingSpeed.value = TroopsSpecs.Instance._taserShootingSpeed;
        _health.value = TroopsSpecs.Instance._taserHealth;
        _mobility.value = TroopsSpecs.Instance._taserMoveSpeed;

        SetSoldiers();
        SetTaserSoldierValue();
        
    }


    void TaserSoldierTime()
    {
        if(_troop_Behaviour == Troop_Behaviour.Taser_Soldier)
        {
            _damage.maxValue = TroopsSpecs.Instance._taserMaxBulletDamage;
            _shootingSpeed.maxValue = TroopsSpecs.Instance._taserMaxShootingSpeed;
            _health.maxValue = TroopsSpecs.Instance._taserMaxHealth;
            _mobility.maxValue = TroopsSpecs.Instance._taserMaxMoveSpeed;
            _damage.value = TroopsSpecs.Instance._taserBulletDamage;
            _shootingSpeed.value = TroopsSpecs.Instance._taserShootingSpeed;
            _health.value = TroopsSpecs.Instance._taserHealth;
            _mobility.value = TroopsSpecs.Instance._taserMoveSpeed;
        }
    }

    /// <summary>
    /// Taser upgrade prices for levels 0 to 4 are 400, 700, 1000, 1200 and 1500. Level 5 sets the
    /// max flag.
    /// </summary>
    void SetTaserSoldierValue()
    {
        if(TroopsSpecs.Instance._taserLevel == 0)
        {
            _updatePrice = 400;
        }else if(TroopsSpecs.Instance._taserLevel == 1)
        {
            _updatePrice = 700;
        }else if(TroopsSpecs.Instance._taserLevel == 2)
        {
            _updatePrice = 1000;
        }else if(TroopsSpecs.Instance._taserLevel == 3)
        {
            _updatePrice = 1200;
        }else if(TroopsSpecs.Instance._taserLevel == 4)
        {
            _updatePrice = 1500;
        }else if(TroopsSpecs.Instance._taserLevel == 5)
        {
            _updateButton.interactable = false;
            _updatePriceTxt.text = "最大";
            _taserlMaxed=true;
        }
        UpdatePriceText();
        UpdateTroopSelection();

    }


    /// <summary>
    /// Flame info panel, second column of the second row, sprite index 7.
    /// </summary>
    public void FlameSoldier()
    {
        _InfoPanel.SetActive(true);
        _InfoPanel.GetComponent<RectTransform>().localPosition = new Vector3(-225f, -240f, 0);
        _troop_Behaviour = Troop_Behaviour.Flame_soldier;
        _soldierView.sprite = _soldierSprites[7];
         TroopDetail.text="喷火兵";
        _damage.maxValue = TroopsSpecs.Instance._flameMaxBulletDamage;
        _shootingSpeed.maxValue = TroopsSpecs.Instance._flameMaxShootingSpeed;
        _health.maxValue = TroopsSpecs.Instance._flameMaxHealth;
        _mobility.maxValue = TroopsSpecs.Instance._flameMaxMoveSpeed;
        _damage.value = TroopsSpecs.Instance._flameBulletDamage;
        _shootingSpeed.value = TroopsSpecs.Instance._flameShootingSpeed;
        _health.value = TroopsSpecs.Instance._flameHealth;
        _mobility.value = TroopsSpecs.Instance._flameMoveSpeed;

        SetSoldiers();
        SetFlameSoldierValue();
    }


    void FlameSoldierTime()
    {
        if(_troop_Behaviour == Troop_Behaviour.Flame_soldier)
        {
            _damage.maxValue = TroopsSpecs.Instance._flameMaxBulletDamage;
            _shootingSpeed.maxValue = TroopsSpecs.Instance._flameMaxShootingSpeed;
            _health.maxValue = TroopsSpecs.Instance._flameMaxHealth;
            _mobility.maxValue = TroopsSpecs.Instance._flameMaxMoveSpeed;
            _damage.value = TroopsSpecs.Instance._flameBulletDamage;
            _shootingSpeed.value = TroopsSpecs.Instance._flameShootingSpeed;
            _health.value = TroopsSpecs.Instance._flameHealth;
            _mobility.value = TroopsSpecs.Instance._flameMoveSpeed;
        }
    }

    /// <summary>
    /// Flame upgrade prices for levels 0 to 4 are 800, 1000, 1500, 1800 and 2000. Level 5 sets the
    /// max flag.
    /// </summary>
    void SetFlameSoldierValue()
    {
        if(TroopsSpecs.Instance._flameLevel == 0)
        {
            _updatePrice = 800;
        }else if(TroopsSpecs.Instance._flameLevel == 1)
        {
            _updatePrice = 1000;
        }else if(TroopsSpecs.Instance._flameLevel == 2)
        {
            _updatePrice = 1500;
        }else if(TroopsSpecs.Instance._flameLevel == 3)
        {
            _updatePrice = 1800;
        }else if(TroopsSpecs.Instance._flameLevel == 4)
        {
            _updatePrice = 2000;
        }else if(TroopsSpecs.Instance._flameLevel == 5)
        {
            _updateButton.interactable = false;
            _updatePriceTxt.text = "最大";
            _flameMaxed=true;
        }
        UpdatePriceText();
        UpdateTroopSelection();

    }


    /// <summary>
    /// Jet info panel, third column of the second row, sprite index 8. Its lock check in
    /// UpdateTroopSelection uses the jet bundle.
    /// </summary>
    public void JetSoldier()
    {
        _InfoPanel.SetActive(true);
        _InfoPanel.GetComponent<RectTransform>().localPosition = new Vector3(-75f, -240f, 0);
        _troop_Behaviour = Troop_Behaviour.Jet_Plane;
        _soldierView.sprite = _soldierSprites[8];
        TroopDetail.text="轰炸机";

        _damage.maxValue = TroopsSpecs.Instance._jetMaxBulletDamage;
        _shootingSpeed.maxValue = TroopsSpecs.Instance._jetMaxShootingSpeed;
        _health.maxValue = TroopsSpecs.Instance._jetMaxHealth;
        _mobility.maxValue = TroopsSpecs.Instance._jetMaxMoveSpeed;
        _damage.value = TroopsSpecs.Instance._jetBulletDamage;
        _shootingSpeed.value = TroopsSpecs.Instance._jetShootingSpeed;
        _health.value = TroopsSpecs.Instance._jetHealth;
        _mobility.value = TroopsSpecs.Instance._jetMoveSpeed;

        SetSoldiers();
        SetJetSoldierValue();
    }

    void JetSoldierTime()
    {
        if(_troop_Behaviour == Troop_Behaviour.Jet_Plane)
        {
            _damage.maxValue = TroopsSpecs.Instance._jetMaxBulletDamage;
            _shootingSpeed.maxValue = TroopsSpecs.Instance._jetMaxShootingSpeed;
            _health.maxValue = TroopsSpecs.Instance._jetMaxHealth;
            _mobility.maxValue = TroopsSpecs.Instance._jetMaxMoveSpeed;
            _damage.value = TroopsSpecs.Instance._jetBulletDamage;
            _shootingSpeed.value = TroopsSpecs.Instance._jetShootingSpeed;
            _health.value = TroopsSpecs.Instance._jetHealth;
            _mobility.value = TroopsSpecs.Instance._jetMoveSpeed;
        }
    }

    /// <summary>
    /// Jet upgrade prices for levels 0 to 4 are 1000, 1200, 1400, 1500 and 1800. Level 5 sets the
    /// max flag.
    /// </summary>
    void SetJetSoldierValue()
    {
        if(TroopsSpecs.Instance._jetLevel == 0)
        {
            _updatePrice = 1000;
        }else if(TroopsSpecs.Instance._jetLevel == 1)
        {
            _updatePrice = 1200;
        }else if(TroopsSpecs.Instance._jetLevel == 2)
        {
            _updatePrice = 1400;
        }else if(TroopsSpecs.Instance._jetLevel == 3)
        {
            _updatePrice = 1500;
        }else if(TroopsSpecs.Instance._jetLevel == 4)
        {
            _updatePrice = 1800;
        }else if(TroopsSpecs.Instance._jetLevel == 5)
        {
            _updateButton.interactable = false;
            _updatePriceTxt.text = "最大";
            _jetMaxed=true;
        }
        UpdatePriceText();
        UpdateTroopSelection();


    }

    /// <summary>
    /// Jet shooter info panel, fourth column of the second row, sprite index 9.
    /// </summary>
    public void JetShooterSoldier()
    {
        _InfoPanel.SetActive(true);
        _InfoPanel.GetComponent<RectTransform>().localPosition = new Vector3(75f, -240f, 0);
        _troop_Behaviour = Troop_Behaviour.Jet_Shooter;
        _soldierView.sprite = _soldierSprites[9];
         TroopDetail.text="喷气机";
        _damage.maxValue = TroopsSpecs.Instance._jetShooterMaxBulletDamage;
        _shootingSpeed.maxValue = TroopsSpecs.Instance._jetShooterMaxShootingSpeed;
        _health.maxValue = TroopsSpecs.Instance._jetShooterMaxHealth;
        _mobility.maxValue = TroopsSpecs.Instance._jetShooterMaxMoveSpeed;
        _damage.value = TroopsSpecs.Instance._jetShooterBulletDamage;
        _shootingSpeed.value = TroopsSpecs.Instance._jetShooterShootingSpeed;
        _health.value = TroopsSpecs.Instance._jetShooterHealth;
        _mobility.value = TroopsSpecs.Instance._jetShooterMoveSpeed;

        SetSoldiers();
        SetJetShooterSoldierValue();
        
    }

    void JetShooterSoldierTime()
    {
        if(_troop_Behaviour == Troop_Behaviour.Jet_Shooter)
        {
            _damage.maxValue = TroopsSpecs.Instance._jetShooterMaxBulletDamage;
            _shootingSpeed.maxValue = TroopsSpecs.Instance._jetShooterMaxShootingSpeed;
            _health.maxValue = TroopsSpecs.Instance._jetShooterMaxHealth;
            _mobility.maxValue = TroopsSpecs.Instance._jetShooterMaxMoveSpeed;
            _damage.value = TroopsSpecs.Instance._jetShooterBulletDamage;
            _shootingSpeed.value = TroopsSpecs.Instance._jetShooterShootingSpeed;
            _health.value = TroopsSpecs.Instance._jetShooterHealth;
            _mobility.value = TroopsSpecs.Instance._jetShooterMoveSpeed;
        }
    }

    /// <summary>
    /// Jet shooter upgrade prices for levels 0 to 4 are 1200, 1500, 1800, 2000 and 2200. Level 5
    /// sets the max flag.
    /// </summary>
    void SetJetShooterSoldierValue()
    {
        if(TroopsSpecs.Instance._jetShooterLevel == 0)
        {
            _updatePrice = 1200;
        }else if(TroopsSpecs.Instance._jetShooterLevel == 1)
        {
            _updatePrice = 1500;
        }else if(TroopsSpecs.Instance._jetShooterLevel == 2)
        {
            _updatePrice = 1800;
        }else if(TroopsSpecs.Instance._jetShooterLevel == 3)
        {
            _updatePrice = 2000;
        }else if(TroopsSpecs.Instance._jetShooterLevel == 4)
        {
            _updatePrice = 2200;
        }else if(TroopsSpecs.Instance._jetShooterLevel == 5)
        {
            _updateButton.interactable = false;
            _updatePriceTxt.text = "最大";
            _jetShooterMaxed=true;
        }
        UpdatePriceText();
        UpdateTroopSelection();
    }

    /// <summary>
    /// Opens the grenade panel. Only damage comes from TroopsSpecs. MenuManager prepares its
    /// grenade state, SetItem fills the other three sliders and shows the purchase price, and then
    /// the flat upgrade price is set.
    /// </summary>
    public void GrenadeItem()
    {
        _InfoPanel.SetActive(true);
        _InfoPanel.GetComponent<RectTransform>().localPosition = new Vector3(865f, 137f, 0);
        // Items use a square 150 by 150 view. SetSoldiers sets the troop size of 150 by 200 back
        // when a troop is opened afterward.
        _soldierView.GetComponent<RectTransform>().sizeDelta = new Vector2(150f, 150f);
        _troop_Behaviour = Troop_Behaviour.GrenadeBomb;
        _soldierView.sprite = _soldierSprites[10];
         TroopDetail.text="手榴弹";

        _damage.maxValue = TroopsSpecs.Instance._maxGrenadeDamage;
        _damage.value = TroopsSpecs.Instance._grenadeDamage;
        MenuManager.Instance.SetUpGrenadeBomb();

        SetItem();
        SetGrenadeItemValue();
 
    }

    /// <summary>
    /// Delayed refresh after an upgrade. Only the damage slider changes for items.
    /// </summary>
    void GrenadeItemTime()
    {
        if(_troop_Behaviour == Troop_Behaviour.GrenadeBomb)
        {
            _damage.maxValue = TroopsSpecs.Instance._maxGrenadeDamage;
            _damage.value = TroopsSpecs.Instance._grenadeDamage;
        }
    }

    /// <summary>
    /// Every grenade level from 0 to 4 costs 300. Level 5 sets the max flag.
    /// </summary>
    void SetGrenadeItemValue()
    {
        if(TroopsSpecs.Instance._grenadeLevel == 0)
        {
            _updatePrice = 300;
        }else if(TroopsSpecs.Instance._grenadeLevel == 1)
        {
            _updatePrice = 300;
        }else if(TroopsSpecs.Instance._grenadeLevel == 2)
        {
            _updatePrice = 300;
        }else if(TroopsSpecs.Instance._grenadeLevel == 3)
        {
            _updatePrice = 300;
        }else if(TroopsSpecs.Instance._grenadeLevel == 4)
        {
            _updatePrice = 300;
        }else if(TroopsSpecs.Instance._grenadeLevel == 5)
        {
            _updateButton.interactable = false;
            _updatePriceTxt.text = "最大";
            _grenadeMaxed=true;
        }
        UpdatePriceText();
        UpdateTroopSelection();

    }

    /// <summary>
    /// Items have no health, mobility or speed stat, so those three sliders are set to maximum 1
    /// and value 1, which draws them as full bars. The select label then shows the purchase amount
    /// for whichever item is current.
    /// </summary>
    public void SetItem()
    {
        // Each maxValue is set before its value here too, so the value of 1 is not clamped by a
        // smaller previous range.
        _health.maxValue=1f;
        _health.value=1f;
        _mobility.maxValue=1f;
        _mobility.value=1f;
        _shootingSpeed.maxValue=1f;
        _shootingSpeed.value=1f;
        if(_troop_Behaviour == Troop_Behaviour.GasBomb)
        {
            _selectTxt.text="购买 \n'"+MenuManager.Instance._gasPurchaseAmmount.ToString();

        }else if(_troop_Behaviour == Troop_Behaviour.GrenadeBomb)
        {
            _selectTxt.text="购买 \n'"+MenuManager.Instance._grenadePurchaseAmmount.ToString();

        }
    }

    public void SetSoldiers()
    {
        // Sets back the troop view size and the add-to-slot label that the item methods replaced.
        _soldierView.GetComponent<RectTransform>().sizeDelta = new Vector2(150f, 200f);
        _selectTxt.text="添加到单位槽";

    }

    /// <summary>
    /// Opens the gas panel in the same way as GrenadeItem, at the second item position and with a
    /// narrower 100 by 150 view.
    /// </summary>
    public void GasIteam()
    {
        _InfoPanel.SetActive(true);
        _InfoPanel.GetComponent<RectTransform>().localPosition = new Vector3(1065f, 137f, 0);
        _soldierView.GetComponent<RectTransform>().sizeDelta = new Vector2(100f, 150f);
        _troop_Behaviour = Troop_Behaviour.GasBomb;
        _soldierView.sprite = _soldierSprites[11];
         TroopDetail.text="瓦斯弹";

        _damage.maxValue = TroopsSpecs.Instance._maxGasDamage;
        _damage.value = TroopsSpecs.Instance._gasDamage;
        MenuManager.Instance.SetUpGasBomb();

        SetItem();
        SetGasIteamValue();
    }

     void GasIteamTime()
    {
        if(_troop_Behaviour == Troop_Behaviour.GasBomb)
        {
            _damage.maxValue = TroopsSpecs.Instance._maxGasDamage;
            _damage.value = TroopsSpecs.Instance._gasDamage;
        }
    }

    /// <summary>
    /// Every gas level from 0 to 4 costs 300. Level 5 sets the max flag.
    /// </summary>
    void SetGasIteamValue()
    {
        if(TroopsSpecs.Instance._gasLevel == 0)
        {
            _updatePrice = 300;
        }else if(TroopsSpecs.Instance._gasLevel == 1)
        {
            _updatePrice = 300;
        }else if(TroopsSpecs.Instance._gasLevel == 2)
        {
            _updatePrice = 300;
        }else if(TroopsSpecs.Instance._gasLevel == 3)
        {
            _updatePrice = 300;
        }else if(TroopsSpecs.Instance._gasLevel == 4)
        {
            _updatePrice = 300;
        }else if(TroopsSpecs.Instance._gasLevel == 5)
        {
            _updateButton.interactable = false;
            _updatePriceTxt.text = "最大";
            _gasMaxed=true;
        }
        UpdatePriceText();
        UpdateTroopSelection();

    }
}
