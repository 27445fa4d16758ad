using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnableUI : MonoBehaviour
{

    public List<GameObject> _troops01 = new List<GameObject>();
    public List<GameObject> _troops02 = new List<GameObject>();

    public GameObject _UI;

    public bool _lock;

    public bool _reached = false;

    public int _waveLimit = 5;

    public int _trenchID;

    public float _waitTimerTrench = 1;
    bool _charging;
    public Image _LockBtnImage;
    public Sprite _lockImage, _unlockImage;
    public GameObject _rangePlayer;

    public static EnableUI Instance;


    public Button _lockButton;

    private void Awake()
    {
        // Every trench assigns itself, so Instance is whichever trench woke last.
        Instance = this;
    }


    /// <summary>
    /// Update troop for defence
    /// when troop02 reached, troop02 will detect _troops01
    /// get nearest unit for enemy for troop01 target
    /// </summary>
    public void UpdateTroopRemain()
    {
        // Only trench 1 publishes a range target, always the first Team01 still in its list.
        if(_trenchID == 1)
        {
            if(_troops01.Count != 0)
            {
                GameManager.Instance._rangeTroop = _troops01[0];
                Debug.Log("Setted");
            }
        }
    }


    // Start is called before the first frame update
    void Start()
    {
        // Adds the listener in code, so hooking it in the inspector too would toggle twice per
        // click.
        _lockButton.onClick.AddListener(LockButtonPressed);

        LockStatus();
    }


    /// <summary>
    /// Function to check lock status
    /// </summary>
    private void LockStatus()
    {
        if (_lock)
        {
            _LockBtnImage.sprite = _lockImage;
        }
        else if (!_lock)
        {
            _LockBtnImage.sprite = _unlockImage;
        }
    }


    /// <summary>
    /// Function to lock button
    /// for prevent player set troops to go anywhere when tigger on there
    /// </summary>
    public void LockButtonPressed()
    {
        if (_lock)
        {
            _lock = false;
            _LockBtnImage.sprite = _unlockImage;
        }
        else if (!_lock)
        {
            _lock = true;
            _LockBtnImage.sprite = _lockImage;
        }
    }


    /// <summary>
    /// Function to set ui enable
    /// after calling
    /// </summary>
    public void EnableUIObject()
    {
        _UI.SetActive(true);
    }
    /// <summary>
    /// Function to set ui disable
    /// after called
    /// </summary>
    public void DisableUIObject()
    {
        _UI.SetActive(false);
    }

    /// <summary>
    /// Function to let troop start 
    /// Check if troop on list
    /// if all troops start, pass into function StartCourseInstructed()
    /// </summary>
    public void StartCourse()
    {

        GameManager.Instance._trenchForwardSound.Play();

        // Iterating backwards lets RemoveAt drop destroyed entries without skipping the next one.
        for (int i = _troops01.Count - 1; i >= 0; i--)
        {
            // Destroyed Unity objects compare equal to null here.
            if (_troops01[i] != null)
            {
                if (_troops01[i].GetComponent<TroopAI>() != null)
                {
                    _troops01[i].GetComponent<TroopAI>().StartCourseInstructed();
                }
            }
            else
            {
                _troops01.RemoveAt(i);
            }
        }
    }



    private void OnTriggerStay2D(Collider2D collision)
    {
        if(collision.tag == "Team01")
        {
            EnableUIObject();

            // _reached limits SpawnTiles to once per trench.
            if (LevelManager.Instance._inInfinite && _reached == false)
            {
                LevelManager.Instance.SpawnTiles();
                _reached = true;
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "Team01")
        {
            _troops01.Add(collision.gameObject);
        }
        else if(collision.tag == "Team02")
        {
            _troops02.Add(collision.gameObject);
        }

    
    }

    
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Team01")
        {
            // Any Team01 leaving hides the UI; OnTriggerStay shows it again while others remain.
            DisableUIObject();
            _troops01.Remove(collision.gameObject);
        }
        else if (collision.tag == "Team02")
        {
            _troops02.Remove(collision.gameObject);
        }

    }

    private void Update()
    {
        UpdateTroopRemain();
        LockStatus();

        if (_troops01.Count <= 0)
        {
            _UI.SetActive(false);
        }


        // A delayed charge starts when the count is at or above _waveLimit (default 5), one at a time.
        if (_troops02.Count >= _waveLimit && !_charging)
        {
            _charging = true;
            StartCoroutine(startCourseTeam02());
        }
    }

    IEnumerator startCourseTeam02()
    {
        yield return new WaitForSeconds(_waitTimerTrench);
        Charge();
        _charging = false;
    }

    /// <summary>
    /// Function to let troop start 
    /// Check if troop on list
    /// if all troops start, pass into function StartCourseInstructed()
    /// </summary>
    
    private void Charge()
    {
        // Same backward removal as StartCourse.
        for (int i = _troops02.Count - 1; i >= 0; i--)
        {
            if (_troops02[i] != null)
            {
                if (_troops02[i].GetComponent<TroopAI>() != null)
                {
                    _troops02[i].GetComponent<TroopAI>().StartCourseInstructed();
                }
            }
            else
            {
                _troops02.RemoveAt(i);
            }
        }
    }
    
}
