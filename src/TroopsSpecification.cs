/*
 * Picks a troop's combat stats from per-weapon level tables and pushes them into the TroopAI on
 * the same GameObject when the object starts. Start compares `_troopBehav` with each weapon kind,
 * and for the one that matches it loads the saved upgrade level from PlayerPrefs into that
 * weapon's level field. It then calls that weapon's spec method, which writes the four shared stat
 * fields. SetTroopSpec then copies those shared fields into TroopAI and sizes the health slider.
 * SetTroopSpec is private and called only from Start, so stat or level changes made afterwards do
 * not reach TroopAI through this class.
 */
using UnityEngine;

public class TroopsSpecification : MonoBehaviour
{
    /// <summary>
    /// Chooses which level field, PlayerPrefs key and stat table Start uses; as a public field
    /// Unity serializes it, so it can differ per prefab or scene object.
    /// </summary>
    public Troop_Behaviour _troopBehav;
    /// <summary>
    /// Cached by GetComponent in Start and null before then; SetTroopSpec depends on it being
    /// filled.
    /// </summary>
    TroopAI _troopAI;

    /// <summary>
    /// Shared output of the spec methods: each one overwrites all four, and SetTroopSpec reads
    /// them. If a level falls outside 0 to 5, no case matches and these keep their serialized
    /// values. ShootingSpeed is handed to TroopAI as timeBtwShots, not as a rate.
    /// </summary>
    public float Health, MoveSpeed, BulletDamage, ShootingSpeed;
    /// <summary>
    /// Each level field indexes one weapon's table, with cases for 0 through 5. Its serialized
    /// value is the fallback when no PlayerPrefs key for that weapon exists.
    /// </summary>
    public int _pistolLevel;
    public int _doubleBarrelLevel;
    public int _ShotGunLevel;
    public int _AxeLevel;
    public int _sMGLevel;
    public int _crossbowLevel;
    public int _rocketLauncherLevel;
    public int _bazookaLevel;
    public int _rifleLevel;
    public int _semiAutoSniperLevel;
    public int _sniperLevel;
    public int _taserLevel;
    #region Troops Spec
    /// <summary>
    /// Looks up pistol stats by `_pistolLevel`; for example level 3 yields Health 70, MoveSpeed
    /// 4.7, BulletDamage 10, ShootingSpeed 1.2. With no default branch, a level such as 6 or -1
    /// leaves the shared fields untouched.
    /// </summary>
    public void PistolSoldierSpec()
    {
        switch (_pistolLevel)
        {
            // Level 0 repeats level 1's numbers, so a troop whose level is still 0 fights with the
            // same stats as level 1; the same pairing holds in every table below.
            case 0:
                Health = 60;
                MoveSpeed = 4.3f;
                BulletDamage = 6;
                ShootingSpeed = 1.5f;
                
                break;
            case 1:
                Health = 60;
                MoveSpeed = 4.3f;
                BulletDamage = 6;
                ShootingSpeed = 1.5f;
                break;
            case 2:
                Health = 65;
                MoveSpeed = 4.5f;
                BulletDamage = 8;
                ShootingSpeed = 1.3f;
                break;
            case 3:
                Health = 70;
                MoveSpeed = 4.7f;
                BulletDamage = 10;
                ShootingSpeed = 1.2f;
                break;
            case 4:
                Health = 80;
                MoveSpeed = 4.9f;
                BulletDamage = 12;
                ShootingSpeed = 1.1f;
                break;
            // Top level: every stat here is the largest of the table except ShootingSpeed, which
            // is the smallest.
            case 5:
                Health = 90;
                MoveSpeed = 5;
                BulletDamage = 15;
                ShootingSpeed = 1;
                break;
           
        }
    }
    /// <summary>
    /// Double-barrel table; MoveSpeed stays between 0.6 and 1.5 and ShootingSpeed climbs from 5 to
    /// 11 as the level rises, unlike the pistol table where it falls.
    /// </summary>
    public void DoubleBarrelSoldierSpec()
    {
        switch (_doubleBarrelLevel)
        {
            case 0:
                Health = 30;
                MoveSpeed = 0.6f;
                BulletDamage = 10;
                ShootingSpeed = 5f;
                break;
            case 1:
                Health = 30;
                MoveSpeed = 0.6f;
                BulletDamage = 10;
                ShootingSpeed = 5f;
                break;
            case 2:
                Health = 40;
                MoveSpeed = 1f;
                BulletDamage = 15;
                ShootingSpeed = 8f;
                break;
            case 3:
                Health = 45;
                MoveSpeed = 1.2f;
                // From level 3 the damage values are fractional, which the float fields hold
                // without rounding.
                BulletDamage = 17f;
                ShootingSpeed = 8.5f;
                break;
            case 4:
                Health = 50;
                MoveSpeed = 1.35f;
                BulletDamage = 18.5f;
                ShootingSpeed = 9f;
                break;
            case 5:
                Health = 60;
                MoveSpeed = 1.5f;
                BulletDamage = 20f;
                ShootingSpeed = 11f;
                break;
        }
    }
    /// <summary>
    /// Shotgun table indexed by `_ShotGunLevel`; Health runs from 100 at levels 0 and 1 to 130 at
    /// level 5.
    /// </summary>
    public void ShotGunSoldierSpec()
    {
        switch (_ShotGunLevel)
        {
            case 0:
                Health = 100;
                MoveSpeed = 4;
                BulletDamage = 20;
                ShootingSpeed = 1.5f;
                break;

            case 1:
                Health = 100;
                MoveSpeed = 4;
                BulletDamage = 20;
                ShootingSpeed = 1.5f;
                break;
            case 2:
                Health = 110;
                MoveSpeed = 4.2f;
                BulletDamage = 22;
                ShootingSpeed = 1.35f;
                break;
            case 3:
                Health = 115;
                MoveSpeed = 4.4f;
                BulletDamage = 25;
                ShootingSpeed = 1.5f;
                break;
            case 4:
                Health = 120;
                MoveSpeed = 4.6f;
                BulletDamage = 27;
                ShootingSpeed = 1.65f;
                break;
            case 5:
                Health = 130;
                MoveSpeed = 4.8f;
                BulletDamage = 30;
                ShootingSpeed = 1.8f;
                break;
        }
    }

    /// <summary>
    /// SMG table indexed by `_sMGLevel`; ShootingSpeed drops by 0.1 per level from 1 at level 1 to
    /// 0.6 at level 5.
    /// </summary>
    public void SMGSoldierSpec()
    {

        switch (_sMGLevel)
        {
            case 0:
                Health = 120;
                MoveSpeed = 4;
                BulletDamage = 25;
                ShootingSpeed = 1f;
                break;
            case 1:
                Health = 120;
                MoveSpeed = 4;
                BulletDamage = 25;
                ShootingSpeed = 1f;
                break;
            case 2:
                Health = 125;
                MoveSpeed = 4.2f;
                BulletDamage = 27;
                ShootingSpeed = 0.9f;
                break;
            case 3:
                Health = 130;
                MoveSpeed = 4.4f;
                BulletDamage = 30;
                ShootingSpeed = 0.8f;
                break;
            case 4:
                Health = 140;
                MoveSpeed = 4.6f;
                BulletDamage = 32;
                ShootingSpeed = 0.7f;
                break;
            case 5:
                Health = 150;
                MoveSpeed = 4.8f;
                BulletDamage = 35;
                ShootingSpeed = 0.6f;
                break;
        }
    }

    /// <summary>
    /// Crossbow table indexed by `_crossbowLevel`; the pattern matches the pistol table with higher
    /// Health and damage, e.g. level 5 gives 150 Health and 30 damage.
    /// </summary>
    public void CrossbowSoldierSpec()
    {
        switch (_crossbowLevel)
        {
            case 0:
                Health = 120;
                MoveSpeed = 4.3f;
                BulletDamage = 20;
                ShootingSpeed = 1.8f;
                break;
            case 1:
                Health = 120;
                MoveSpeed = 4.3f;
                BulletDamage = 20;
                ShootingSpeed = 1.8f;
                break;
            case 2:
                Health = 125;
                MoveSpeed = 4.5f;
                BulletDamage = 22;
                ShootingSpeed = 1.6f;
                break;
            case 3:
                Health = 130;
                MoveSpeed = 4.7f;
                BulletDamage = 25;
                ShootingSpeed = 1.5f;
                break;
            case 4:
                Health = 140;
                MoveSpeed = 4.9f;
                BulletDamage = 27;
                ShootingSpeed = 1.4f;
                break;
            case 5:
                Health = 150;
                MoveSpeed = 5;
                BulletDamage = 30;
                ShootingSpeed = 1.3f;
                break;
        }
    }
    /// <summary>
    /// Rocket launcher table indexed by `_rocketLauncherLevel`; low Health and MoveSpeed paired
    /// with 40 to 70 damage, while ShootingSpeed falls from 6 to 3.7.
    /// </summary>
    public void RocketLauncherSoldierSpec()
    {
        switch (_rocketLauncherLevel)
        {
            case 0:
                Health = 25;
                MoveSpeed = 0.5f;
                BulletDamage = 40;
                ShootingSpeed = 6f;
                break;
            case 1:
                Health = 25;
                MoveSpeed = 0.5f;
                BulletDamage = 40;
                ShootingSpeed = 6f;
                break;
            case 2:
                Health = 30;
                MoveSpeed = 0.7f;
                BulletDamage = 45;
                ShootingSpeed = 5f;
                break;
            case 3:
                Health = 35;
                MoveSpeed = 0.8f;
                BulletDamage = 50;
                ShootingSpeed = 4.5f;
                break;
            case 4:
                Health = 40;
                MoveSpeed = 1f;
                BulletDamage = 60;
                ShootingSpeed = 4f;
                break;
            case 5:
                Health = 50;
                MoveSpeed = 1.2f;
                BulletDamage = 70;
                ShootingSpeed = 3.7f;
                break;
        }
    }
    /// <summary>
    /// Bazooka table indexed by `_bazookaLevel`; each level adds 10 Health and 0.2 MoveSpeed, e.g.
    /// level 4 gives 130 and 4.4.
    /// </summary>
    public void BazookaSoldierSpec()
    {
        switch (_bazookaLevel)
        {
            case 0:
                Health = 100;
                MoveSpeed = 3.8f;
                BulletDamage = 40;
                ShootingSpeed = 2f;
                break;
            case 1:
                Health = 100;
                MoveSpeed = 3.8f;
                BulletDamage = 40;
                ShootingSpeed = 2f;
                break;
            case 2:
                Health = 110;
                MoveSpeed = 4f;
                BulletDamage = 45;
                ShootingSpeed = 1.8f;
                break;
            case 3:
                Health = 120;
                MoveSpeed = 4.2f;
                BulletDamage = 50;
                ShootingSpeed = 1.7f;
                break;
            case 4:
                Health = 130;
                MoveSpeed = 4.4f;
                BulletDamage = 52;
                ShootingSpeed = 1.6f;
                break;
            case 5:
                Health = 140;
                MoveSpeed = 4.6f;
                BulletDamage = 55;
                ShootingSpeed = 1.5f;
                break;

        }
    }
    /// <summary>
    /// Rifle table indexed by `_rifleLevel`; ShootingSpeed drops by 0.1 per level to 0.2 at level 5
    /// while damage doubles from 25 to 50.
    /// </summary>
    public void RifleSoldierSpec()
    {
        switch (_rifleLevel)
        {
            case 0:
                Health = 70;
                MoveSpeed = 1f;
                BulletDamage = 25;
                ShootingSpeed = 0.6f;
                break;
            case 1:
                Health = 70;
                MoveSpeed = 1f;
                BulletDamage = 25;
                ShootingSpeed = 0.6f;
                break;
            case 2:
                Health = 80;
                MoveSpeed = 1.2f;
                BulletDamage = 30;
                ShootingSpeed = 0.5f;
                break;
            case 3:
                Health = 90;
                MoveSpeed = 1.5f;
                BulletDamage = 35;
                ShootingSpeed = 0.4f;
                break;
            case 4:
                Health = 95;
                MoveSpeed = 1.8f;
                BulletDamage = 42;
                ShootingSpeed = 0.3f;
                break;
            case 5:
                Health = 100;
                MoveSpeed = 2f;
                BulletDamage = 50;
                ShootingSpeed = 0.2f;
                break;
        }
    }
    /// <summary>
    /// Semi-auto sniper table indexed by `_semiAutoSniperLevel`; each level adds 5 Health and 0.2
    /// MoveSpeed, and ShootingSpeed falls by 0.2 per level.
    /// </summary>
    public void SemiAutoSniperSoldierSpec()
    {
        switch (_semiAutoSniperLevel)
        {
            case 0:
                Health = 20;
                MoveSpeed = 3f;
                BulletDamage = 12;
                ShootingSpeed = 1.6f;
                break;
            case 1:
                Health = 20;
                MoveSpeed = 3f;
                BulletDamage = 12;
                ShootingSpeed = 1.6f;
                break;
            case 2:
                Health = 25;
                MoveSpeed = 3.2f;
                BulletDamage = 15;
                ShootingSpeed = 1.4f;
                break;
            case 3:
                Health = 30;
                MoveSpeed = 3.4f;
                BulletDamage = 18;
                ShootingSpeed = 1.2f;
                break;
            case 4:
                Health = 35;
                MoveSpeed = 3.6f;
                BulletDamage = 21;
                ShootingSpeed = 1f;
                break;
            case 5:
                Health = 40;
                MoveSpeed = 3.8f;
                BulletDamage = 25;
                ShootingSpeed = 0.8f;
                break;
        }
    }
    /// <summary>
    /// Sniper table indexed by `_sniperLevel`; damage rises by 5 per level from 50 to 70.
    /// </summary>
    public void SniperSoldierSpec()
    {
        switch (_sniperLevel)
        {
            case 0:
                Health = 80;
                MoveSpeed = 4;
                BulletDamage = 50;
                ShootingSpeed = 1.5f;
                break;
            case 1:
                Health = 80;
                MoveSpeed = 4;
                BulletDamage = 50;
                ShootingSpeed = 1.5f;
                break;
            case 2:
                Health = 90;
                MoveSpeed = 4.2f;
                BulletDamage = 55;
                ShootingSpeed = 1.3f;
                break;
            case 3:
                Health = 100;
                MoveSpeed = 4.4f;
                BulletDamage = 60;
                ShootingSpeed = 1.2f;
                break;
            case 4:
                Health = 105;
                MoveSpeed = 4.6f;
                BulletDamage = 65;
                ShootingSpeed = 1.1f;
                break;
            case 5:
                Health = 110;
                MoveSpeed = 4.8f;
                BulletDamage = 70;
                ShootingSpeed = 1f;
                break;
        }
    }
    /// <summary>
    /// Taser table indexed by `_taserLevel`; Health rises from 120 to 160, the highest top value
    /// among these tables.
    /// </summary>
    public void TaserSoldierSpec()
    {
        switch (_taserLevel)
        {
            case 0:
                Health = 120;
                MoveSpeed = 4f;
                BulletDamage = 30;
                ShootingSpeed = 1.5f;
                break;
            case 1:
                Health = 120;
                MoveSpeed = 4f;
                BulletDamage = 30;
                ShootingSpeed = 1.5f;
                break;
            case 2:
                Health = 130;
                MoveSpeed = 4.2f;
                BulletDamage = 35;
                ShootingSpeed = 1.3f;
                break;
            case 3:
                Health = 140;
                MoveSpeed = 4.4f;
                BulletDamage = 37;
                ShootingSpeed = 1.2f;
                break;
            case 4:
                Health = 150;
                MoveSpeed = 4.6f;
                BulletDamage = 40;
                ShootingSpeed = 1.1f;
                break;
            case 5:
                Health = 160;
                MoveSpeed = 4.8f;
                BulletDamage = 45;
                ShootingSpeed = 1f;
                break;
        }
    }
    #endregion
    /// <summary>
    /// Copies the shared stat fields into TroopAI, so it must run after a spec method has filled
    /// them. It throws a NullReferenceException if `_troopAI` or its `_healthSlider` is null, for
    /// example when the GameObject has no TroopAI component.
    /// </summary>
    void SetTroopSpec()
    {
        _troopAI._health = Health;
        _troopAI._moveSpeed = MoveSpeed;
        _troopAI._bulletDamage = BulletDamage;
        _troopAI.timeBtwShots = ShootingSpeed;
        // Only the slider's maximum is set here; its current value is left as it was.
        _troopAI._healthSlider.maxValue = Health;
    }
    /// <summary>
    /// Unity calls this once before the first frame update, after the serialized fields are loaded.
    /// That is why a saved level can override the serialized one here.
    /// </summary>
    void Start()
    {
        // Must come before SetTroopSpec at the end of this method, which dereferences `_troopAI`.
        _troopAI = GetComponent<TroopAI>();
        // The checks are separate ifs rather than else-ifs; each compares `_troopBehav` with one
        // enum value and, on a match, loads that weapon's level and then fills the stats from its
        // table.
        if (_troopBehav == Troop_Behaviour.Pistol_Soldier)
        {
            // The HasKey guard keeps the serialized level when no save exists; without it, GetInt
            // would return 0 and overwrite the serialized value.
            if (PlayerPrefs.HasKey("PistolLevel"))
            {
                _pistolLevel = PlayerPrefs.GetInt("PistolLevel");
            }
            PistolSoldierSpec();
        }
        if (_troopBehav == Troop_Behaviour.DoubleBarrel_Soldier)
        {
            if (PlayerPrefs.HasKey("DoubleBarrelLevel"))
            {
                _doubleBarrelLevel = PlayerPrefs.GetInt("DoubleBarrelLevel");
            }
            DoubleBarrelSoldierSpec();
        }
        if (_troopBehav == Troop_Behaviour.ShotGun_Soldier)
        {
            if (PlayerPrefs.HasKey("ShotGunLevel"))
            {
                _ShotGunLevel = PlayerPrefs.GetInt("ShotGunLevel");
            }
            ShotGunSoldierSpec();
        }
        if (_troopBehav == Troop_Behaviour.Axe_Soldier)
        {
            if (PlayerPrefs.HasKey("AxeLevel"))
            {
                _AxeLevel = PlayerPrefs.GetInt("AxeLevel");
            }
        }
        // SMG branch: same load-then-lookup pattern, with the level saved under "SMGLevel".
        if (_troopBehav == Troop_Behaviour.SMG_Soldier)
        {
            if (PlayerPrefs.HasKey("SMGLevel"))
            {
                _sMGLevel = PlayerPrefs.GetInt("SMGLevel");
            }
            SMGSoldierSpec();
        }
        // Crossbow branch: the level comes from "CrossbowLevel" before the crossbow table is
        // applied.
        if (_troopBehav == Troop_Behaviour.Crossbow_Soldier)
        {
            if (PlayerPrefs.HasKey("CrossbowLevel"))
            {
                _crossbowLevel = PlayerPrefs.GetInt("CrossbowLevel");
            }
            CrossbowSoldierSpec();
        }
        // Rocket launcher branch: reads "RocketLauncherLevel" and applies the rocket launcher
        // table.
        if (_troopBehav == Troop_Behaviour.RocketLauncher_Soldier)
        {
            if (PlayerPrefs.HasKey("RocketLauncherLevel"))
            {
                _rocketLauncherLevel = PlayerPrefs.GetInt("RocketLauncherLevel");
            }
            RocketLauncherSoldierSpec();
        }
        // Bazooka branch: reads "BazookaLevel" and applies the bazooka table.
        if (_troopBehav == Troop_Behaviour.Bazooka_Soldier)
        {
            if (PlayerPrefs.HasKey("BazookaLevel"))
            {
                _bazookaLevel = PlayerPrefs.GetInt("BazookaLevel");
            }
            BazookaSoldierSpec();
        }
        // Rifle branch: reads "RifleLevel" and applies the rifle table.
        if (_troopBehav == Troop_Behaviour.Rifle_Soldier)
        {
            if (PlayerPrefs.HasKey("RifleLevel"))
            {
                _rifleLevel = PlayerPrefs.GetInt("RifleLevel");
            }
            RifleSoldierSpec();
        }
        // Semi-auto sniper branch: reads "SemiAutoSniperLevel" and applies that table.
        if (_troopBehav == Troop_Behaviour.SemiAutoSniper_Soldier)
        {
            if (PlayerPrefs.HasKey("SemiAutoSniperLevel"))
            {
                _semiAutoSniperLevel = PlayerPrefs.GetInt("SemiAutoSniperLevel");
            }
            SemiAutoSniperSoldierSpec();
        }
        // Sniper branch: the level is saved under the key "SniperSoldier", which is the string any
        // code writing this level must use.
        if (_troopBehav == Troop_Behaviour.Sniper_Soldier)
        {
            if (PlayerPrefs.HasKey("SniperSoldier"))
            {
                _sniperLevel = PlayerPrefs.GetInt("SniperSoldier");
            }
            SniperSoldierSpec();
        }
        // Taser branch: the level is saved under the key "TaserSoldier".
        if (_troopBehav == Troop_Behaviour.Taser_Soldier)
        {
            if (PlayerPrefs.HasKey("TaserSoldier"))
            {
                _taserLevel = PlayerPrefs.GetInt("TaserSoldier");
            }
            TaserSoldierSpec();
        }
        // Runs whichever branch matched, or none. If no table ran, the serialized stat values are
        // what reach TroopAI.
        SetTroopSpec();
    }
}
