/*
 * Drives a mission's level-select panel: one of the SceneNNOpen methods loads how many levels are
 * unlocked for that mission, and Setup turns that count into clickable buttons and unlocked
 * sprites. The count lives in the shared field _levelUnlocked, so an open method must run before
 * Setup or SetLevel will use the count from the previously opened mission. SetLevel then records
 * the player's choice in PlayerPrefs under LevelSelected and highlights it with the matching
 * _selected sprite. Progress is read from PlayerPrefs keys named LevelUnlocked0 to LevelUnlocked8,
 * one per mission.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MissionDetails : MonoBehaviour
{
    /// <summary>
    /// Parallel lists where index i is level i+1; the top branch of Setup indexes up to 9, so
    /// _levelsImg, _levelsButton and _unlocked need at least ten entries each.
    /// </summary>
    public List<Image> _levelsImg;
    public List<Button> _levelsButton;
    public List<Sprite> _unlocked;
    /// <summary>
    /// Indexed by SetLevel with Level - 1, so it needs an entry for every level the player can
    /// pick.
    /// </summary>
    public List<Sprite> _selected;
    /// <summary>
    /// Number of unlocked levels for the mission last opened; Setup reads it, and only the
    /// SceneNNOpen methods write it.
    /// </summary>
    public int _levelUnlocked;
    /// <summary>
    /// Filled in Start from the SceneUnlocked key; PlayerPrefs.GetInt gives 0 when that key is
    /// absent.
    /// </summary>
    public int SceneIndex;

    public Animator _animator;

    public void Close()
    {
        // Only sets the Animator's Closed flag; the panel itself is hidden by whatever the
        // animator controller does with that flag.
        _animator.SetBool("Closed", true);
    }

    #region Scene01
    /// <summary>
    /// The key suffix is one less than the method number (Scene01 reads LevelUnlocked0). A missing
    /// key falls back to 1, so a new mission always opens with its first level available.
    /// </summary>
    public void Scene01Open()
    {
        if (PlayerPrefs.HasKey("LevelUnlocked0"))
        {
            _levelUnlocked = PlayerPrefs.GetInt("LevelUnlocked0");
        }
        else
        {
            _levelUnlocked = 1;
        }

        Setup();

        // GetInt returns 0 for a missing key, so this log can show 0 even though _levelUnlocked
        // was set to 1 above.
        Debug.Log("Unlocked" + PlayerPrefs.GetInt("LevelUnlocked0").ToString());
    }
    #endregion

    #region Scene02
    /// <summary>
    /// Same pattern as Scene01Open, reading LevelUnlocked1; Scene03Open through Scene09Open follow
    /// on with suffixes 2 to 8.
    /// </summary>
    public void Scene02Open()
    {
        if (PlayerPrefs.HasKey("LevelUnlocked1"))
        {
            _levelUnlocked = PlayerPrefs.GetInt("LevelUnlocked1");
        }
        else
        {
            _levelUnlocked = 1;
        }

        Setup();
    }
    #endregion

    #region Scene03
    public void Scene03Open()
    {
        if (PlayerPrefs.HasKey("LevelUnlocked2"))
        {
            _levelUnlocked = PlayerPrefs.GetInt("LevelUnlocked2");
        }
        else
        {
            _levelUnlocked = 1;
        }

        Setup();
    }
    #endregion

    #region Scene04
    public void Scene04Open()
    {
        if (PlayerPrefs.HasKey("LevelUnlocked3"))
        {
            _levelUnlocked = PlayerPrefs.GetInt("LevelUnlocked3");
        }
        else
        {
            _levelUnlocked = 1;
        }

        Setup();
    }
    #endregion

    #region Scene05
    public void Scene05Open()
    {
        if (PlayerPrefs.HasKey("LevelUnlocked4"))
        {
            _levelUnlocked = PlayerPrefs.GetInt("LevelUnlocked4");
        }
        else
        {
            _levelUnlocked = 1;
        }

        Setup();
    }
    #endregion

    #region Scene06
    public void Scene06Open()
    {
        if (PlayerPrefs.HasKey("LevelUnlocked5"))
        {
            _levelUnlocked = PlayerPrefs.GetInt("LevelUnlocked5");
        }
        else
        {
            _levelUnlocked = 1;
        }

        Setup();
    }
    #endregion

    #region Scene07
    public void Scene07Open()
    {
        if (PlayerPrefs.HasKey("LevelUnlocked6"))
        {
            _levelUnlocked = PlayerPrefs.GetInt("LevelUnlocked6");
        }
        else
        {
            _levelUnlocked = 1;
        }

        Setup();
    }
    #endregion

    #region Scene08
    public void Scene08Open()
    {
        if (PlayerPrefs.HasKey("LevelUnlocked7"))
        {
            _levelUnlocked = PlayerPrefs.GetInt("LevelUnlocked7");
        }
        else
        {
            _levelUnlocked = 1;
        }

        Setup();
    }
    #endregion

    #region Scene09
    public void Scene09Open()
    {
        if (PlayerPrefs.HasKey("LevelUnlocked8"))
        {
            _levelUnlocked = PlayerPrefs.GetInt("LevelUnlocked8");
        }
        else
        {
            _levelUnlocked = 1;
        }

        Setup();
    }
    #endregion

    /// <summary>
    /// Rebuilds the whole panel from _levelUnlocked. It resets the selection, locks every button,
    /// then unlocks the first N levels, where N is _levelUnlocked capped at 10.
    /// </summary>
    public void Setup()
    {
        // Resets the stored selection to level 1 on every rebuild; SetLevel overwrites this
        // straight afterwards.
        PlayerPrefs.SetInt("LevelSelected", 1);
        // Locks every button first, so a mission with fewer unlocks does not keep buttons enabled
        // by a mission opened earlier.
        foreach (Button level in _levelsButton)
        {
            level.interactable = false;
        }
        // Only the first threshold that matches runs. For example, _levelUnlocked = 4 fails the
        // checks for 10 down to 5, so the >= 4 branch enables buttons 0 to 3 and gives images 0 to
        // 3 their unlocked sprites. Any value of 10 or more is treated as 10.
        if (_levelUnlocked >= 10)
        {
            // Images past the unlocked count are never reassigned here, so they keep whatever
            // sprite they had in the scene or from an earlier call.
            _levelsImg[0].sprite = _unlocked[0];
            _levelsImg[1].sprite = _unlocked[1];
            _levelsImg[2].sprite = _unlocked[2];
            _levelsImg[3].sprite = _unlocked[3];
            _levelsImg[4].sprite = _unlocked[4];
            _levelsImg[5].sprite = _unlocked[5];
            _levelsImg[6].sprite = _unlocked[6];
            _levelsImg[7].sprite = _unlocked[7];
            _levelsImg[8].sprite = _unlocked[8];
            _levelsImg[9].sprite = _unlocked[9];
            _levelsButton[0].interactable = true;
            _levelsButton[1].interactable = true;
            _levelsButton[2].interactable = true;
            _levelsButton[3].interactable = true;
            _levelsButton[4].interactable = true;
            _levelsButton[5].interactable = true;
            _levelsButton[6].interactable = true;
            _levelsButton[7].interactable = true;
            _levelsButton[8].interactable = true;
            _levelsButton[9].interactable = true;

        }
        else if (_levelUnlocked >= 9)
        {
            _levelsButton[0].interactable = true;
            _levelsButton[1].interactable = true;
            _levelsButton[2].interactable = true;
            _levelsButton[3].interactable = true;
            _levelsButton[4].interactable = true;
            _levelsButton[5].interactable = true;
            _levelsButton[6].interactable = true;
            _levelsButton[7].interactable = true;
            _levelsButton[8].interactable = true;
            _levelsImg[0].sprite = _unlocked[0];
            _levelsImg[1].sprite = _unlocked[1];
            _levelsImg[2].sprite = _unlocked[2];
            _levelsImg[3].sprite = _unlocked[3];
            _levelsImg[4].sprite = _unlocked[4];
            _levelsImg[5].sprite = _unlocked[5];
            _levelsImg[6].sprite = _unlocked[6];
            _levelsImg[7].sprite = _unlocked[7];
            _levelsImg[8].sprite = _unlocked[8];
        }
        else if (_levelUnlocked >= 8)
        {
            _levelsButton[0].interactable = true;
            _levelsButton[1].interactable = true;
            _levelsButton[2].interactable = true;
            _levelsButton[3].interactable = true;
            _levelsButton[4].interactable = true;
            _levelsButton[5].interactable = true;
            _levelsButton[6].interactable = true;
            _levelsButton[7].interactable = true;
            _levelsImg[0].sprite = _unlocked[0];
            _levelsImg[1].sprite = _unlocked[1];
            _levelsImg[2].sprite = _unlocked[2];
            _levelsImg[3].sprite = _unlocked[3];
            _levelsImg[4].sprite = _unlocked[4];
            _levelsImg[5].sprite = _unlocked[5];
            _levelsImg[6].sprite = _unlocked[6];
            _levelsImg[7].sprite = _unlocked[7];
        }
        else if (_levelUnlocked >= 7)
        {
            _levelsButton[0].interactable = true;
            _levelsButton[1].interactable = true;
            _levelsButton[2].interactable = true;
            _levelsButton[3].interactable = true;
            _levelsButton[4].interactable = true;
            _levelsButton[5].interactable = true;
            _levelsButton[6].interactable = true;
            _levelsImg[0].sprite = _unlocked[0];
            _levelsImg[1].sprite = _unlocked[1];
            _levelsImg[2].sprite = _unlocked[2];
            _levelsImg[3].sprite = _unlocked[3];
            _levelsImg[4].sprite = _unlocked[4];
            _levelsImg[5].sprite = _unlocked[5];
            _levelsImg[6].sprite = _unlocked[6];
        }
        else if (_levelUnlocked >= 6)
        {
            _levelsButton[0].interactable = true;
            _levelsButton[1].interactable = true;
            _levelsButton[2].interactable = true;
            _levelsButton[3].interactable = true;
            _levelsButton[4].interactable = true;
            _levelsButton[5].interactable = true;
            _levelsImg[0].sprite = _unlocked[0];
            _levelsImg[1].sprite = _unlocked[1];
            _levelsImg[2].sprite = _unlocked[2];
            _levelsImg[3].sprite = _unlocked[3];
            _levelsImg[4].sprite = _unlocked[4];
            _levelsImg[5].sprite = _unlocked[5];
        }
        else if (_levelUnlocked >= 5)
        {
            _levelsButton[0].interactable = true;
            _levelsButton[1].interactable = true;
            _levelsButton[2].interactable = true;
            _levelsButton[3].interactable = true;
            _levelsButton[4].interactable = true;
            _levelsImg[0].sprite = _unlocked[0];
            _levelsImg[1].sprite = _unlocked[1];
            _levelsImg[2].sprite = _unlocked[2];
            _levelsImg[3].sprite = _unlocked[3];
            _levelsImg[4].sprite = _unlocked[4];
        }
        else if (_levelUnlocked >= 4)
        {
            _levelsButton[0].interactable = true;
            _levelsButton[1].interactable = true;
            _levelsButton[2].interactable = true;
            _levelsButton[3].interactable = true;
            _levelsImg[0].sprite = _unlocked[0];
            _levelsImg[1].sprite = _unlocked[1];
            _levelsImg[2].sprite = _unlocked[2];
            _levelsImg[3].sprite = _unlocked[3];
        }
        else if (_levelUnlocked >= 3)
        {
            _levelsButton[0].interactable = true;
            _levelsButton[1].interactable = true;
            _levelsButton[2].interactable = true;
            _levelsImg[0].sprite = _unlocked[0];
            _levelsImg[1].sprite = _unlocked[1];
            _levelsImg[2].sprite = _unlocked[2];
        }
        else if (_levelUnlocked >= 2)
        {
            _levelsButton[0].interactable = true;
            _levelsButton[1].interactable = true;
            _levelsImg[0].sprite = _unlocked[0];
            _levelsImg[1].sprite = _unlocked[1];
        }
        else
        {
            // Reaching this point means _levelUnlocked is below 2, so only the value 1 unlocks
            // anything.
            if(_levelUnlocked >= 1)
            {
                _levelsButton[0].interactable = true;
                _levelsImg[0].sprite = _unlocked[0];
            }
            else
            {
                // A count of zero or less leaves every button locked and no sprite changed.
                return;
            }
            
        }
        
    }

    /// <summary>
    /// Runs once when the component starts, so later changes to SceneUnlocked are not picked up
    /// until the object restarts.
    /// </summary>
    void Start()
    {
        SceneIndex = PlayerPrefs.GetInt("SceneUnlocked");
    }

    /// <summary>
    /// Level is 1-based. Level 3 stores 3 in LevelSelected and gives _levelsImg[2] the sprite
    /// _selected[2].
    /// </summary>
    public void SetLevel(int Level)
    {
        // Setup must run first: it puts the unlocked sprites back, which clears the previous
        // highlight, and it writes LevelSelected = 1. Storing Level before this call would let
        // Setup overwrite it.
        Setup();
        PlayerPrefs.SetInt("LevelSelected", Level);
        int temp = Level - 1;
        _levelsImg[temp].sprite = _selected[temp];
    }
}
