using UnityEngine;

public class TroopID : MonoBehaviour
{
    // Index into the unit lists: 0 Pistol, 1 ShotGun, 2 SMG, 3 CrossBow, 4 Bazooka, 5 Sniper,
    // 6 Taser, 7 Flame, 8 Jet, 9 JetShooter.
    public int _troopID;

    public void Selected01()
    {
        PlayerPrefs.SetInt("Selected01", _troopID);
    }

    public void Selected02()
    {
        PlayerPrefs.SetInt("Selected02", _troopID);
    }

    public void Selected03()
    {
        PlayerPrefs.SetInt("Selected03", _troopID);
    }

    public void Selected04()
    {
        PlayerPrefs.SetInt("Selected04", _troopID);
    }

    public void Selected05()
    {
        PlayerPrefs.SetInt("Selected05", _troopID);
    }

    public void Selected06()
    {
        PlayerPrefs.SetInt("Selected06", _troopID);
    }
}
