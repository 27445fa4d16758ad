/*
 * Holds the current combat stats of each troop type, vehicle and the grenade and gas bombs as
 * public fields on one scene object, reached by other scripts through the static Instance. At
 * Start each type's upgrade level is read from PlayerPrefs, and a missing key is created with a
 * default level so later runs find it. Every frame Update runs one Spec method per type; each
 * looks its level up in a fixed table for levels 0 to 5 and writes health, move speed, bullet
 * damage and shooting speed, or only damage for the two bombs. Because the stats are rewritten
 * every frame from the level fields, the level is the input to change and the stat fields are
 * outputs. The Max fields are separate constants, many of them reset at Start by setTroopMax, and
 * no method here reads them.
 */
using UnityEngine;

/// <summary>
/// Relies on Unity's call order: Awake publishes the instance, then Start loads the levels before
/// the first Update maps them to stats. A reader of the stat fields before that first Update sees
/// zeros or whatever value was serialized on the component.
/// </summary>
public class TroopsSpecs : MonoBehaviour
{

    /// <summary>
    /// Assigned in Awake and never cleared. It is null until some TroopsSpecs has woken, and if
    /// several exist the one whose Awake ran last is kept.
    /// </summary>
    public static TroopsSpecs Instance;

    /// <summary>
    /// Each group below has four Max fields with inline defaults, four live stat fields that the
    /// matching Spec method fills every frame, and an int level loaded from PlayerPrefs at Start.
    /// </summary>
    [Header("Pistol Soldier")]
    public float _pistolMaxHealth= 90;
    /// <summary>
    /// setTroopMax assigns the pistol Max fields these same numbers at Start, so values typed into
    /// the Inspector for them are replaced.
    /// </summary>
    public float _pistolMaxMoveSpeed= 5;
    public float _pistolMaxBulletDamage= 15;
    public float _pistolMaxShootingSpeed= 1;
    /// <summary>
    /// Live values. PistolSoldierSpec overwrites these four fields every frame from _pistolLevel,
    /// so an assignment made elsewhere lasts at most until the next Update.
    /// </summary>
    public float _pistolHealth;
    public float _pistolMoveSpeed;
    public float _pistolBulletDamage;
    public float _pistolShootingSpeed;
    /// <summary>
    /// Loaded from the PistolLevel key. It defaults to 1 rather than 0 when the key is missing.
    /// </summary>
    public int _pistolLevel;


    /// <summary>
    /// In this group the live damage and shooting speed fields are named doubleBarrelBulletDamage
    /// and doubleBarrelShootingSpeed, without the leading underscore, so a search for _doubleBarrel
    /// misses them.
    /// </summary>
    [Header("DoubleBarrel Soldier")]

    public float _doubleBarrelMaxHealth= 60;
    public float _doubleBarrelMaxMoveSpeed= 1.5f;
    public float _doubleBarrelMaxBulletDamage= 20;
    public float _doubleBarrelMaxShootingSpeed= 4;
    public float _doubleBarrelHealth;
    public float _doubleBarrelMoveSpeed;
    public float doubleBarrelBulletDamage;
    public float doubleBarrelShootingSpeed;
    public int _doubleBarrelLevel;

    /// <summary>
    /// The Max health field here is ShotGunMaxHealth with no underscore, while the other ShotGun
    /// fields keep it. The level field is _ShotGunLevel with a capital S.
    /// </summary>
    [Header("ShotGun Soldier")]
    public float ShotGunMaxHealth = 130;
    public float _ShotGunMaxMoveSpeed= 4.8f;
    public float _ShotGunMaxBulletDamage= 30;
    public float _ShotGunMaxShootingSpeed= 1.8f;
    public float _ShotGunHealth;
    public float _ShotGunMoveSpeed;
    public float _ShotGunBulletDamage;
    public float _ShotGunShootingSpeed;
    public int _ShotGunLevel;

    [Header("Axe Soldier")]
    public float _AxeMaxHealth= 80;
    public float _AxeMaxMoveSpeed= 1.8f;
    public float _AxeMaxBulletDamage= 18;
    public float _AxeMaxShootingSpeed= 15;
    public float _AxeHealth;
    public float _AxeMoveSpeed;
    public float _AxeBulletDamage;
    public float _AxeShootingSpeed;
    public int _AxeLevel;

    [Header("SMG Soldier")]

    public float _SMGMaxHealth= 150;
    public float _SMGMaxMoveSpeed= 4.8f;
    public float _SMGMaxBulletDamage= 35;
    public float _SMGMaxShootingSpeed= 0.6f;
    public float _SMGHealth;
    public float _SMGMoveSpeed;
    public float _SMGBulletDamage;
    public float _SMGShootingSpeed;
    /// <summary>
    /// Spelled _sMGLevel, unlike the _SMG stat fields. SetSMGTroop loads it from the SMGLevel key.
    /// </summary>
    public int _sMGLevel;

    [Header("Crossbow Soldier")]
    public float _crossbowMaxHealth= 150;
    public float _crossbowMaxMoveSpeed= 5;
    public float _crossbowMaxBulletDamage= 30;
    public float _crossbowMaxShootingSpeed= 1.3f;
    public float _crossbowHealth;
    public float _crossbowMoveSpeed;
    public float _crossbowBulletDamage;
    public float _crossbowShootingSpeed;
    public int _crossbowLevel;

    [Header("RocketLauncher Soldier")]
    public float _rocketLauncherMaxHealth= 50;
    public float _rocketLauncherMaxMoveSpeed= 1.2f;
    public float _rocketLauncherMaxBulletDamage= 70;
    public float _rocketLauncherMaxShootingSpeed= 6;
    public float _rocketLauncherHealth;
    public float _rocketLauncherMoveSpeed;
    public float _rocketLauncherBulletDamage;
    public float _rocketLauncherShootingSpeed;
    public int _rocketLauncherLevel;

    [Header("Bazooka Soldier")]

    public float _bazookaMaxHealth= 140;
    public float _bazookaMaxMoveSpeed= 4.6f;
    public float _bazookaMaxBulletDamage= 55;
    public float _bazookaMaxShootingSpeed= 1.5f;
    public float _bazookaHealth;
    public float _bazookaMoveSpeed;
    public float _bazookaBulletDamage;
    public float _bazookaShootingSpeed;
    public int _bazookaLevel;

    [Header("Rifle Soldier")]
    public float _rifleMaxHealth= 100;
    public float _rifleMaxMoveSpeed= 2;
    public float _rifleMaxBulletDamage= 15;
    public float _rifleMaxShootingSpeed= 0.6f;
    public float _rifleHealth;
    public float _rifleMoveSpeed;
    public float _rifleBulletDamage;
    public float _rifleShootingSpeed;
    public int _rifleLevel;

    [Header("SemiAutoSniper Soldier")]
    public float _semiAutoSniperMaxHealth= 40;
    public float _semiAutoSniperMaxMoveSpeed= 1.7f;
    public float _semiAutoSniperMaxBulletDamage= 25;
    public float _semiAutoSniperMaxShootingSpeed= 1.6f;
    public float _semiAutoSniperHealth;
    public float _semiAutoSniperMoveSpeed;
    public float _semiAutoSniperBulletDamage;
    public float _semiAutoSniperShootingSpeed;
    public int _semiAutoSniperLevel;

    [Header("Sniper Soldier")]

    public float _sniperMaxHealth= 110;
    public float _sniperMaxMoveSpeed= 4.8f;
    public float _sniperMaxBulletDamage= 70;
    public float _sniperMaxShootingSpeed= 1;
    public float _sniperHealth;
    public float _sniperMoveSpeed;
    public float _sniperBulletDamage;
    public float _sniperShootingSpeed;
    public int _sniperLevel;

    [Header("Taser Soldier")]

    public float _taserMaxHealth= 160;
    public float _taserMaxMoveSpeed= 4.8f;
    public float _taserMaxBulletDamage= 45;
    public float _taserMaxShootingSpeed= 1;
    public float _taserHealth;
    public float _taserMoveSpeed;
    public float _taserBulletDamage;
    public float _taserShootingSpeed;
    public int _taserLevel;

    [Header("Flame Soldier")]

    public float _flameMaxHealth= 160;
    public float _flameMaxMoveSpeed= 4.8f;
    public float _flameMaxBulletDamage= 45;
    public float _flameMaxShootingSpeed= 1;
    public float _flameHealth;
    public float _flameMoveSpeed;
    public float _flameBulletDamage;
    public float _flameShootingSpeed;
    public int _flameLevel;

    [Header("Jet Plane")]

    public float _jetMaxHealth= 200;
    public float _jetMaxMoveSpeed= 4.8f;
    public float _jetMaxBulletDamage= 45;
    public float _jetMaxShootingSpeed= 2;
    public float _jetHealth;
    public float _jetMoveSpeed;
    public float _jetBulletDamage;
    public float _jetShootingSpeed;
    public int _jetLevel;


    [Header("JetShooter Plane")]

    public float _jetShooterMaxHealth= 300;
    public float _jetShooterMaxMoveSpeed= 7;
    public float _jetShooterMaxBulletDamage= 70;
    public float _jetShooterMaxShootingSpeed= 2.5f;
    public float _jetShooterHealth;
    public float _jetShooterMoveSpeed;
    public float _jetShooterBulletDamage;
    public float _jetShooterShootingSpeed;
    public int _jetShooterLevel;

    [Header("YellowCar Vehicle")]

    public float _yellowCarMaxHealth= 200;
    public float _yellowCarMaxMoveSpeed= 4;
    public float _yellowCarMaxBulletDamage= 15;
    public float _yellowCarMaxShootingSpeed= 1.2f;
    public float _yellowCarHealth;
    public float _yellowCarMoveSpeed;
    public float _yellowCarBulletDamage;
    public float _yellowCarShootingSpeed;
    public int _yellowCarLevel;

    [Header("BlackCar Vehicle")]

    public float _blackCarMaxHealth= 300;
    public float _blackCarMaxMoveSpeed= 5;
    public float _blackCarMaxBulletDamage= 20;
    public float _blackCarMaxShootingSpeed= 2;
    public float _blackCarHealth;
    public float _blackCarMoveSpeed;
    public float _blackCarBulletDamage;
    public float _blackCarShootingSpeed;
    public int _blackCarLevel;

    [Header("Grenade Bomb")]
    public float _maxGrenadeDamage= 40;
    /// <summary>
    /// The grenade carries only a damage value. GrenadeBombSpec sets it from _grenadeLevel: 15 at
    /// levels 0 and 1, rising to 40 at level 5.
    /// </summary>
    public float _grenadeDamage;
    public int _grenadeLevel;

    [Header("Grenade Bomb")]
    public float _maxGasDamage= 30;
    /// <summary>
    /// Filled by GasBombSpec from _gasLevel. Unlike most types, gas gives different values at
    /// levels 0 and 1.
    /// </summary>
    public float _gasDamage;
    public int _gasLevel;

    /// <summary>
    /// Maps _pistolLevel to the four pistol stats through an if/else chain. Every branch assigns
    /// all four fields, so the result depends only on the level. A level outside 0 to 5 matches no
    /// branch, and the fields keep what they last held, which is the serialized value if no valid
    /// level has been seen. Example: level 3 gives health 70, move speed 4.7, damage 10 and
    /// shooting speed 0.8.
    /// </summary>
    public void PistolSoldierSpec()
    {
        // SetPistolTroop writes 1 as its default, and this level-0 row repeats the level-1 row, so
        // either level gives the base pistol stats.
        if (_pistolLevel == 0)
        {
            _pistolHealth = 60;
            _pistolMoveSpeed = 4.3f;
            _pistolBulletDamage = 6;
            _pistolShootingSpeed = 0.5f;
        }
        else if (_pistolLevel == 1)
        {
            _pistolHealth = 60;
            _pistolMoveSpeed = 4.3f;
            _pistolBulletDamage = 6;
            _pistolShootingSpeed = 0.5f;
        }
        else if (_pistolLevel == 2)
        {
            _pistolHealth = 65;
            _pistolMoveSpeed = 4.5f;
            _pistolBulletDamage = 8;
            _pistolShootingSpeed = 0.7f;
        }
        else if (_pistolLevel == 3)
        {
            _pistolHealth = 70;
            _pistolMoveSpeed = 4.7f;
            _pistolBulletDamage = 10;
            _pistolShootingSpeed = 0.8f;
        }
        else if (_pistolLevel == 4)
        {

            _pistolHealth = 80;
            _pistolMoveSpeed = 4.9f;
            _pistolBulletDamage = 12;
            _pistolShootingSpeed = 0.9f;
        }
        else if (_pistolLevel == 5)
        {

            // This row equals the pistol Max fields (90, 5, 15, 1), so at level 5 the live stats
            // match those constants.
            _pistolHealth = 90;
            _pistolMoveSpeed = 5;
            _pistolBulletDamage = 15;
            _pistolShootingSpeed = 1;
        }
    }

    /// <summary>
    /// Same level lookup as the pistol, but shooting speed falls as the level rises: 4 at levels 0
    /// and 1, down to 3 at level 5. Health, move speed and damage rise. The direction of shooting
    /// speed therefore differs between types.
    /// </summary>
    public void DoubleBarrelSoldierSpec()
    {
        if (_doubleBarrelLevel == 0)
        {
            _doubleBarrelHealth = 30;
            _doubleBarrelMoveSpeed = 0.6f;
            doubleBarrelBulletDamage = 10;
            doubleBarrelShootingSpeed = 4;
        }
        else if (_doubleBarrelLevel == 1)
        {
            _doubleBarrelHealth = 30;
            _doubleBarrelMoveSpeed = 0.6f;
            doubleBarrelBulletDamage = 10;
            doubleBarrelShootingSpeed = 4;
        }
        else if (_doubleBarrelLevel == 2)
        {
            _doubleBarrelHealth = 40;
            _doubleBarrelMoveSpeed = 1;
            doubleBarrelBulletDamage = 15;
            doubleBarrelShootingSpeed = 3.7f;
        }
        else if (_doubleBarrelLevel == 3)
        {

            _doubleBarrelHealth = 45;
            _doubleBarrelMoveSpeed = 1.2f;
            doubleBarrelBulletDamage = 17;
            doubleBarrelShootingSpeed = 3.5f;
        }
        else if (_doubleBarrelLevel == 4)
        {
            _doubleBarrelHealth = 50;
            _doubleBarrelMoveSpeed = 1.35f;
            // Damage steps are uneven across levels 0 to 5: 10, 10, 15, 17, 18.5, 20.
            doubleBarrelBulletDamage = 18.5f;
            doubleBarrelShootingSpeed = 3.2f;
        }
        else if (_doubleBarrelLevel == 5)
        {
            _doubleBarrelHealth = 60;
            _doubleBarrelMoveSpeed = 1.5f;
            doubleBarrelBulletDamage = 20;
            doubleBarrelShootingSpeed = 3;
        }
    }

    /// <summary>
    /// Looks up _ShotGunLevel. All four stats rise with the level, and the level-5 row matches the
    /// ShotGun Max fields (130, 4.8, 30, 1.8).
    /// </summary>
    public void ShotGunSoldierSpec()
    {
        if (_ShotGunLevel == 0)
        {
            _ShotGunHealth = 100;
            _ShotGunMoveSpeed = 4;
            _ShotGunBulletDamage = 20;
            _ShotGunShootingSpeed = 1.5f;
        }
        else if (_ShotGunLevel == 1)
        {
            _ShotGunHealth = 100;
            _ShotGunMoveSpeed = 4;
            _ShotGunBulletDamage = 20;
            _ShotGunShootingSpeed = 1.5f;
        }
        else if (_ShotGunLevel == 2)
        {
            _ShotGunHealth = 110;
            _ShotGunMoveSpeed = 4.2f;
            _ShotGunBulletDamage = 22;
            _ShotGunShootingSpeed = 1.6f;
        }
        else if (_ShotGunLevel == 3)
        {
            _ShotGunHealth = 115;
            _ShotGunMoveSpeed = 4.4f;
            _ShotGunBulletDamage = 25;
            _ShotGunShootingSpeed = 1.7f;
        }
        else if (_ShotGunLevel == 4)
        {
            _ShotGunHealth = 120;
            _ShotGunMoveSpeed = 4.6f;
            _ShotGunBulletDamage = 27;
            _ShotGunShootingSpeed = 1.75f;
        }
        else if (_ShotGunLevel == 5)
        {
            _ShotGunHealth = 130;
            _ShotGunMoveSpeed = 4.8f;
            _ShotGunBulletDamage = 30;
            _ShotGunShootingSpeed = 1.8f;
        }
    }

    /// <summary>
    /// Reads _sMGLevel. Shooting speed climbs by 0.1 per level from 0.2 at levels 0 and 1 to 0.6,
    /// and the level-5 row equals the SMG Max fields.
    /// </summary>
    public void SMGSoldierSpec()
    {
        if (_sMGLevel == 0)
        {
            _SMGHealth = 120;
            _SMGMoveSpeed = 4;
            _SMGBulletDamage = 25;
            _SMGShootingSpeed = 0.2f;
        }
        else if (_sMGLevel == 1)
        {
            _SMGHealth = 120;
            _SMGMoveSpeed = 4;
            _SMGBulletDamage = 25;
            _SMGShootingSpeed = 0.2f;
        }
        else if (_sMGLevel == 2)
        {
            _SMGHealth = 125;
            _SMGMoveSpeed = 4.2f;
            _SMGBulletDamage = 27;
            _SMGShootingSpeed = 0.3f;
        }
        else if (_sMGLevel == 3)
        {
            _SMGHealth = 130;
            _SMGMoveSpeed = 4.4f;
            _SMGBulletDamage = 30;
            _SMGShootingSpeed = 0.4f;
        }
        else if (_sMGLevel == 4)
        {
            _SMGHealth = 140;
            _SMGMoveSpeed = 4.6f;
            _SMGBulletDamage = 32;
            _SMGShootingSpeed = 0.5f;
        }
        else if (_sMGLevel == 5)
        {
            _SMGHealth = 150;
            _SMGMoveSpeed = 4.8f;
            _SMGBulletDamage = 35;
            _SMGShootingSpeed = 0.6f;
        }
    }

    /// <summary>
    /// Level lookup for the crossbow. For example, level 2 gives 125 health, 4.5 move speed, 22
    /// damage and shooting speed 1. Level 5 reaches the crossbow Max values.
    /// </summary>
    public void CrossbowSoldierSpec()
    {
        if (_crossbowLevel == 0)
        {
            _crossbowHealth = 120;
            _crossbowMoveSpeed = 4.3f;
            _crossbowBulletDamage = 20;
            _crossbowShootingSpeed = 0.8f;
        }
        else if (_crossbowLevel == 1)
        {
            _crossbowHealth = 120;
            _crossbowMoveSpeed = 4.3f;
            _crossbowBulletDamage = 20;
            _crossbowShootingSpeed = 0.8f;
        }
        else if (_crossbowLevel == 2)
        {
            _crossbowHealth = 125;
            _crossbowMoveSpeed = 4.5f;
            _crossbowBulletDamage = 22;
            _crossbowShootingSpeed = 1;
        }
        else if (_crossbowLevel == 3)
        {
            _crossbowHealth = 130;
            _crossbowMoveSpeed = 4.7f;
            _crossbowBulletDamage = 25;
            _crossbowShootingSpeed = 1.1f;
        }
        else if (_crossbowLevel == 4)
        {
            _crossbowHealth = 140;
            _crossbowMoveSpeed = 4.9f;
            _crossbowBulletDamage = 27;
            _crossbowShootingSpeed = 1.2f;
        }
        else if (_crossbowLevel == 5)
        {

            _crossbowHealth = 150;
            _crossbowMoveSpeed = 5;
            _crossbowBulletDamage = 30;
            _crossbowShootingSpeed = 1.3f;
        }
    }

    /// <summary>
    /// Shooting speed drops with the level (2, 2, 1.8, 1.7, 1.6, 1.5) while the other three stats
    /// climb. Health runs from 100 to 140 and damage from 40 to 55.
    /// </summary>
    public void RocketLauncherSoldierSpec()
    {
        if (_rocketLauncherLevel == 0)
        {
            _rocketLauncherHealth = 100;
            _rocketLauncherMoveSpeed = 0.8f;
            _rocketLauncherBulletDamage = 40;
            _rocketLauncherShootingSpeed = 2;
        }
        else if (_rocketLauncherLevel == 1)
        {
            _rocketLauncherHealth = 100;
            _rocketLauncherMoveSpeed = 0.8f;
            _rocketLauncherBulletDamage = 40;
            _rocketLauncherShootingSpeed = 2;
        }
        else if (_rocketLauncherLevel == 2)
        {
            _rocketLauncherHealth = 110;
            _rocketLauncherMoveSpeed = 1;
            _rocketLauncherBulletDamage = 45;
            _rocketLauncherShootingSpeed = 1.8f;
        }
        else if (_rocketLauncherLevel == 3)
        {

            _rocketLauncherHealth = 120;
            _rocketLauncherMoveSpeed = 1.35f;
            _rocketLauncherBulletDamage = 50;
            _rocketLauncherShootingSpeed = 1.7f;
        }
        else if (_rocketLauncherLevel == 4)
        {
            _rocketLauncherHealth = 130;
            _rocketLauncherMoveSpeed = 1.5f;
            _rocketLauncherBulletDamage = 52;
            _rocketLauncherShootingSpeed = 1.6f;
        }
        else if (_rocketLauncherLevel == 5)
        {
            _rocketLauncherHealth = 140;
            _rocketLauncherMoveSpeed = 1.65f;
            _rocketLauncherBulletDamage = 55;
            _rocketLauncherShootingSpeed = 1.5f;
        }
    }

    /// <summary>
    /// Bazooka move speed is 3.8 at levels 0 and 1, then rises by 0.2 per level to 4.6. The level-5
    /// row equals the bazooka Max fields.
    /// </summary>
    public void BazookaSoldierSpec()
    {
        if (_bazookaLevel == 0)
        {
            _bazookaHealth = 100;
            _bazookaMoveSpeed = 3.8f;
            _bazookaBulletDamage = 40;
            _bazookaShootingSpeed = 1;
        }
        else if (_bazookaLevel == 1)
        {
            _bazookaHealth = 100;
            _bazookaMoveSpeed = 3.8f;
            _bazookaBulletDamage = 40;
            _bazookaShootingSpeed = 1;
        }
        else if (_bazookaLevel == 2)
        {
            _bazookaHealth = 110;
            _bazookaMoveSpeed = 4;
            _bazookaBulletDamage = 45;
            _bazookaShootingSpeed = 1.1f;
        }
        else if (_bazookaLevel == 3)
        {

            _bazookaHealth = 120;
            _bazookaMoveSpeed = 4.2f;
            _bazookaBulletDamage = 50;
            _bazookaShootingSpeed = 1.2f;
        }
        else if (_bazookaLevel == 4)
        {

            _bazookaHealth = 130;
            _bazookaMoveSpeed = 4.4f;
            _bazookaBulletDamage = 52;
            _bazookaShootingSpeed = 1.3f;
        }
        else if (_bazookaLevel == 5)
        {

            _bazookaHealth = 140;
            _bazookaMoveSpeed = 4.6f;
            _bazookaBulletDamage = 55;
            _bazookaShootingSpeed = 1.5f;
        }
    }

    /// <summary>
    /// Rifle shooting speed falls by 0.1 per level, from 0.6 at levels 0 and 1 to 0.2 at level 5,
    /// while damage rises from 25 to 50.
    /// </summary>
    public void RifleSoldierSpec()
    {
        if (_rifleLevel == 0)
        {
            _rifleHealth = 70;
            _rifleMoveSpeed = 1;
            _rifleBulletDamage = 25;
            _rifleShootingSpeed = 0.6f;
        }
        else if (_rifleLevel == 1)
        {
            _rifleHealth = 70;
            _rifleMoveSpeed = 1;
            _rifleBulletDamage = 25;
            _rifleShootingSpeed = 0.6f;
        }
        else if (_rifleLevel == 2)
        {
            _rifleHealth = 80;
            _rifleMoveSpeed = 1.2f;
            _rifleBulletDamage = 30;
            _rifleShootingSpeed = 0.5f;
        }
        else if (_rifleLevel == 3)
        {

            _rifleHealth = 90;
            _rifleMoveSpeed = 1.5f;
            _rifleBulletDamage = 35;
            _rifleShootingSpeed = 0.4f;
        }
        else if (_rifleLevel == 4)
        {

            _rifleHealth = 95;
            _rifleMoveSpeed = 1.8f;
            _rifleBulletDamage = 42;
            _rifleShootingSpeed = 0.3f;
        }
        else if (_rifleLevel == 5)
        {

            _rifleHealth = 100;
            _rifleMoveSpeed = 2;
            _rifleBulletDamage = 50;
            _rifleShootingSpeed = 0.2f;
        }
    }

    /// <summary>
    /// Filled from the level that SetSemiSniperTroop loads under SemiAutoSniperLevel. Shooting
    /// speed falls by 0.2 per level from 1.6 to 0.8. Starting health is 20, the lowest base health
    /// in these tables.
    /// </summary>
    public void SemiAutoSniperSoldierSpec()
    {
        if (_semiAutoSniperLevel == 0)
        {
            _semiAutoSniperHealth = 20;
            _semiAutoSniperMoveSpeed = 0.8f;
            _semiAutoSniperBulletDamage = 12;
            _semiAutoSniperShootingSpeed = 1.6f;
        }
        else if (_semiAutoSniperLevel == 1)
        {
            _semiAutoSniperHealth = 20;
            _semiAutoSniperMoveSpeed = 0.8f;
            _semiAutoSniperBulletDamage = 12;
            _semiAutoSniperShootingSpeed = 1.6f;
        }
        else if (_semiAutoSniperLevel == 2)
        {
            _semiAutoSniperHealth = 25;
            _semiAutoSniperMoveSpeed = 1;
            _semiAutoSniperBulletDamage = 15;
            _semiAutoSniperShootingSpeed = 1.4f;
        }
        else if (_semiAutoSniperLevel == 3)
        {

            _semiAutoSniperHealth = 30;
            _semiAutoSniperMoveSpeed = 1.2f;
            _semiAutoSniperBulletDamage = 18;
            _semiAutoSniperShootingSpeed = 1.2f;
        }
        else if (_semiAutoSniperLevel == 4)
        {

            _semiAutoSniperHealth = 35;
            _semiAutoSniperMoveSpeed = 1.4f;
            _semiAutoSniperBulletDamage = 21;
            _semiAutoSniperShootingSpeed = 1;
        }
        else if (_semiAutoSniperLevel == 5)
        {

            _semiAutoSniperHealth = 40;
            _semiAutoSniperMoveSpeed = 1.7f;
            _semiAutoSniperBulletDamage = 25;
            _semiAutoSniperShootingSpeed = 0.8f;
        }
    }

    /// <summary>
    /// Sniper rows reach the sniper Max fields at level 5. The step from level 4 to 5 is the only
    /// one where shooting speed rises by 0.2 instead of 0.1.
    /// </summary>
    public void SniperSoldierSpec()
    {
        if (_sniperLevel == 0)
        {
            _sniperHealth = 80;
            _sniperMoveSpeed = 4;
            _sniperBulletDamage = 50;
            _sniperShootingSpeed = 0.5f;
        }
        else if (_sniperLevel == 1)
        {
            _sniperHealth = 80;
            _sniperMoveSpeed = 4;
            _sniperBulletDamage = 50;
            _sniperShootingSpeed = 0.5f;
        }
        else if (_sniperLevel == 2)
        {
            _sniperHealth = 90;
            _sniperMoveSpeed = 4.2f;
            _sniperBulletDamage = 55;
            _sniperShootingSpeed = 0.6f;
        }
        else if (_sniperLevel == 3)
        {

            _sniperHealth = 100;
            _sniperMoveSpeed = 4.4f;
            _sniperBulletDamage = 60;
            _sniperShootingSpeed = 0.7f;
        }
        else if (_sniperLevel == 4)
        {
            _sniperHealth = 105;
            _sniperMoveSpeed = 4.6f;
            _sniperBulletDamage = 65;
            _sniperShootingSpeed = 0.8f;
        }
        else if (_sniperLevel == 5)
        {

            _sniperHealth = 110;
            _sniperMoveSpeed = 4.8f;
            _sniperBulletDamage = 70;
            _sniperShootingSpeed = 1;
        }
    }

    /// <summary>
    /// The taser table matches the flame table below row for row, so both types get identical stats
    /// at equal levels. They are separate code, so editing one table does not change the other.
    /// </summary>
    public void TaserSoldierSpec()
    {
        if (_taserLevel == 0)
        {
            _taserHealth = 120;
            _taserMoveSpeed = 4;
            _taserBulletDamage = 30;
            _taserShootingSpeed = 0.5f;
        }
        else if (_taserLevel == 1)
        {
            _taserHealth = 120;
            _taserMoveSpeed = 4;
            _taserBulletDamage = 30;
            _taserShootingSpeed = 0.5f;
        }
        else if (_taserLevel == 2)
        {
            _taserHealth = 130;
            _taserMoveSpeed = 4.2f;
            _taserBulletDamage = 35;
            _taserShootingSpeed = 0.6f;
        }
        else if (_taserLevel == 3)
        {

            _taserHealth = 140;
            _taserMoveSpeed = 4.4f;
            _taserBulletDamage = 37;
            _taserShootingSpeed = 0.7f;
        }
        else if (_taserLevel == 4)
        {

            _taserHealth = 150;
            _taserMoveSpeed = 4.6f;
            _taserBulletDamage = 40;
            _taserShootingSpeed = 0.8f;
        }
        else if (_taserLevel == 5)
        {

            _taserHealth = 160;
            _taserMoveSpeed = 4.8f;
            _taserBulletDamage = 45;
            _taserShootingSpeed = 1;
        }
    }

    /// <summary>
    /// Reads _flameLevel, which SetFlameTroop loads from the FlameSoldier key.
    /// </summary>
    public void FlameSoldierSpec()
    {
        if (_flameLevel == 0)
        {
            _flameHealth = 120;
            _flameMoveSpeed = 4;
            _flameBulletDamage = 30;
            _flameShootingSpeed = 0.5f;
        }
        else if (_flameLevel == 1)
        {
            _flameHealth = 120;
            _flameMoveSpeed = 4;
            _flameBulletDamage = 30;
            _flameShootingSpeed = 0.5f;
        }
        else if (_flameLevel == 2)
        {
            _flameHealth = 130;
            _flameMoveSpeed = 4.2f;
            _flameBulletDamage = 35;
            _flameShootingSpeed = 0.6f;
        }
        else if (_flameLevel == 3)
        {

            _flameHealth = 140;
            _flameMoveSpeed = 4.4f;
            _flameBulletDamage = 37;
            _flameShootingSpeed = 0.7f;
        }
        else if (_flameLevel == 4)
        {

            _flameHealth = 150;
            _flameMoveSpeed = 4.6f;
            _flameBulletDamage = 40;
            _flameShootingSpeed = 0.8f;
        }
        else if (_flameLevel == 5)
        {

            _flameHealth = 160;
            _flameMoveSpeed = 4.8f;
            _flameBulletDamage = 45;
            _flameShootingSpeed = 1;
        }
    }

    /// <summary>
    /// Jet health climbs by 10 per level to 150 at level 4, then jumps to 200 at level 5, which
    /// matches _jetMaxHealth.
    /// </summary>
    public void JetSoldierSpec()
    {
        if (_jetLevel == 0)
        {
            _jetHealth = 120;
            _jetMoveSpeed = 4;
            _jetBulletDamage = 30;
            _jetShootingSpeed = 1.5f;
        }
        else if (_jetLevel == 1)
        {
            _jetHealth = 120;
            _jetMoveSpeed = 4;
            _jetBulletDamage = 30;
            _jetShootingSpeed = 1.5f;
        }
        else if (_jetLevel == 2)
        {
            _jetHealth = 130;
            _jetMoveSpeed = 4.2f;
            _jetBulletDamage = 35;
            _jetShootingSpeed = 1.6f;
        }
        else if (_jetLevel == 3)
        {

            _jetHealth = 140;
            _jetMoveSpeed = 4.4f;
            _jetBulletDamage = 37;
            _jetShootingSpeed = 1.7f;
        }
        else if (_jetLevel == 4)
        {

            _jetHealth = 150;
            _jetMoveSpeed = 4.6f;
            _jetBulletDamage = 40;
            _jetShootingSpeed = 1.8f;
        }
        else if (_jetLevel == 5)
        {

            _jetHealth = 200;
            _jetMoveSpeed = 4.8f;
            _jetBulletDamage = 45;
            _jetShootingSpeed = 2;
        }
    }

    /// <summary>
    /// Jet shooter health goes from 150 at levels 0 and 1 to 300, and move speed from 5.8 to 7.
    /// Level 5 equals the jet shooter Max fields.
    /// </summary>
    public void JetShooterSpec()
    {
        if (_jetShooterLevel == 0)
        {
            _jetShooterHealth = 150;
            _jetShooterMoveSpeed = 5.8f;
            _jetShooterBulletDamage = 30;
            _jetShooterShootingSpeed = 1.5f;
        }
        else if (_jetShooterLevel == 1)
        {
            _jetShooterHealth = 150;
            _jetShooterMoveSpeed = 5.8f;
            _jetShooterBulletDamage = 30;
            _jetShooterShootingSpeed = 1.5f;
        }
        else if (_jetShooterLevel == 2)
        {
            _jetShooterHealth = 180;
            _jetShooterMoveSpeed = 6;
            _jetShooterBulletDamage = 40;
            _jetShooterShootingSpeed = 1.8f;
        }
        else if (_jetShooterLevel == 3)
        {

            _jetShooterHealth = 220;
            _jetShooterMoveSpeed = 6.2f;
            _jetShooterBulletDamage = 50;
            _jetShooterShootingSpeed = 2;
        }
        else if (_jetShooterLevel == 4)
        {

            _jetShooterHealth = 260;
            _jetShooterMoveSpeed = 6.5f;
            _jetShooterBulletDamage = 60;
            _jetShooterShootingSpeed = 2.2f;
        }
        else if (_jetShooterLevel == 5)
        {

            _jetShooterHealth = 300;
            _jetShooterMoveSpeed = 7;
            _jetShooterBulletDamage = 70;
            _jetShooterShootingSpeed = 2.5f;
        }
    }

    /// <summary>
    /// The yellow car level defaults to 1 when its key is missing. Since levels 0 and 1 share a
    /// row, a fresh save starts with 120 health, 2.5 move speed, 8 damage and 0.5 shooting speed.
    /// </summary>
    public void YellowCarVehicleSpec()
    {
        if (_yellowCarLevel == 0)
        {
            _yellowCarHealth = 120;
            _yellowCarMoveSpeed = 2.5f;
            _yellowCarBulletDamage = 8;
            _yellowCarShootingSpeed = 0.5f;
        }
        else if (_yellowCarLevel == 1)
        {
            _yellowCarHealth = 120;
            _yellowCarMoveSpeed = 2.5f;
            _yellowCarBulletDamage = 8;
            _yellowCarShootingSpeed = 0.5f;
        }
        else if (_yellowCarLevel == 2)
        {
            _yellowCarHealth = 140;
            _yellowCarMoveSpeed = 2.8f;
            _yellowCarBulletDamage = 10;
            _yellowCarShootingSpeed = 0.6f;

        }
        else if (_yellowCarLevel == 3)
        {

            _yellowCarHealth = 160;
            _yellowCarMoveSpeed = 3;
            _yellowCarBulletDamage = 12;
            _yellowCarShootingSpeed = 0.8f;
        }
        else if (_yellowCarLevel == 4)
        {

            _yellowCarHealth = 180;
            _yellowCarMoveSpeed = 3.4f;
            _yellowCarBulletDamage = 13;
            _yellowCarShootingSpeed = 1;
        }
        else if (_yellowCarLevel == 5)
        {
            _yellowCarHealth = 200;
            _yellowCarMoveSpeed = 4;
            _yellowCarBulletDamage = 15;
            _yellowCarShootingSpeed = 1.2f;
        }
    }

    /// <summary>
    /// Unlike most tables, levels 0 and 1 differ here, in shooting speed only (0.8 versus 1).
    /// Update calls this before YellowCarVehicleSpec, which has no effect because the two write
    /// separate fields.
    /// </summary>
    public void BLACKCarVehicleSpec()
    {
        if (_blackCarLevel == 0)
        {
            _blackCarHealth = 200;
            _blackCarMoveSpeed = 3;
            _blackCarBulletDamage = 10;
            _blackCarShootingSpeed = 0.8f;
        }
        else if (_blackCarLevel == 1)
        {
            _blackCarHealth = 200;
            _blackCarMoveSpeed = 3;
            _blackCarBulletDamage = 10;
            _blackCarShootingSpeed = 1;
        }
        else if (_blackCarLevel == 2)
        {
            _blackCarHealth = 230;
            _blackCarMoveSpeed = 3.5f;
            _blackCarBulletDamage = 13;
            _blackCarShootingSpeed = 1.2f;

        }
        else if (_blackCarLevel == 3)
        {

            _blackCarHealth = 250;
            _blackCarMoveSpeed = 4.4f;
            _blackCarBulletDamage = 15;
            _blackCarShootingSpeed = 1.4f;
        }
        else if (_blackCarLevel == 4)
        {

            _blackCarHealth = 280;
            _blackCarMoveSpeed = 4.6f;
            _blackCarBulletDamage = 17;
            _blackCarShootingSpeed = 1.6f;
        }
        else if (_blackCarLevel == 5)
        {
            _blackCarHealth = 300;
            _blackCarMoveSpeed = 5;
            _blackCarBulletDamage = 20;
            _blackCarShootingSpeed = 2;
        }
    }

    /// <summary>
    /// Sets only _grenadeDamage: 15 at levels 0 and 1, then 20, 25, 30 and 40. The level-5 value
    /// equals _maxGrenadeDamage.
    /// </summary>
    public void GrenadeBombSpec()
    {
        if (_grenadeLevel == 0)
        {
            _grenadeDamage = 15;
        }
        else if (_grenadeLevel == 1)
        {
            _grenadeDamage = 15;
        }
        else if (_grenadeLevel == 2)
        {
            _grenadeDamage = 20;
        }
        else if (_grenadeLevel == 3)
        {
            _grenadeDamage = 25;
        }
        else if (_grenadeLevel == 4)
        {

            _grenadeDamage = 30;
        }
        else if (_grenadeLevel == 5)
        {

            _grenadeDamage = 40;
        }
    }
    /// <summary>
    /// Damage is 5 times (level + 1) for levels 0 to 5, so level 0 gives 5 and level 5 gives 30. A
    /// level outside that range leaves _gasDamage unchanged.
    /// </summary>
    public void GasBombSpec()
    {
        if (_gasLevel == 0)
        {
            _gasDamage = 5;
        }
        else if (_gasLevel == 1)
        {
            _gasDamage = 10;
        }
        else if (_gasLevel == 2)
        {
            _gasDamage = 15;
        }
        else if (_gasLevel == 3)
        {
            _gasDamage = 20;
        }
        else if (_gasLevel == 4)
        {

            _gasDamage = 25;
        }
        else if (_gasLevel == 5)
        {

            _gasDamage = 30;
        }
    }
    /// <summary>
    /// Publishing the instance in Awake lets other scripts present at scene load find it in their
    /// own Start, since Unity runs those Awake calls before any Start. The stat fields read through
    /// it are filled only from this object's first Update onward.
    /// </summary>
    void Awake()
    {
        Instance = this;
    }
    /// <summary>
    /// Loads every saved level. No Spec method runs here, so the stat fields first take table
    /// values on the next Update.
    /// </summary>
    private void Start()
    {
        // Each Set call only reads or seeds its own PlayerPrefs key and level field, so nothing
        // depends on the order of these calls.
        SetPistolTroop();
        SetDoubleBarrelTroop();
        SetShotGunTroop();
        SetSMGTroop();
        SetCrossbowTroop();
        SetRocketLauncherTroop();
        SetBazookaTroop();
        SetRifleTroop();
        SetSemiSniperTroop();
        SetSniperTroop();
        SetTaserTroop();
        SetFlameTroop();
        SetJetTroop();
        SetYellowCarVehicle();
        SetBlackCarVehicle();
        SetJetShooter();
        // Resets the Max fields it lists to fixed constants, replacing Inspector edits to them.
        // Its place among the loaders has no effect because no loader reads a Max field.
        setTroopMax();
        SetGasBomb();
        SetGrenadeBomb();

    }
    /// <summary>
    /// Each constant here repeats its field's inline initializer, so for these fields the Max
    /// values are fixed by code regardless of serialized scene data.
    /// </summary>
    void setTroopMax()
    {
        _maxGrenadeDamage = 40;
        _maxGasDamage = 30;
        _blackCarMaxHealth = 300;
        _blackCarMaxMoveSpeed = 5;
        _blackCarMaxBulletDamage = 20;
        _blackCarMaxShootingSpeed = 2;
        _yellowCarMaxHealth = 200;
        _yellowCarMaxMoveSpeed = 4;
        _yellowCarMaxBulletDamage = 15;
        _yellowCarMaxShootingSpeed = 1.2f;


        _pistolMaxHealth = 90;
        _pistolMaxMoveSpeed = 5;
        _pistolMaxBulletDamage = 15;
        _pistolMaxShootingSpeed = 1;
        ShotGunMaxHealth = 130;
        _ShotGunMaxMoveSpeed = 4.8f;
        _ShotGunMaxBulletDamage = 30;
        _ShotGunMaxShootingSpeed = 1.8f;
        _SMGMaxHealth = 150;
        _SMGMaxMoveSpeed = 4.8f;
        _SMGMaxBulletDamage = 35;
        _SMGMaxShootingSpeed = 0.6f;
        _crossbowMaxHealth = 150;
        _crossbowMaxMoveSpeed = 5;
        _crossbowMaxBulletDamage = 30;
        _crossbowMaxShootingSpeed = 1.3f;
        _bazookaMaxHealth = 140;
        _bazookaMaxMoveSpeed = 4.6f;
        _bazookaMaxBulletDamage = 55;
        _bazookaMaxShootingSpeed = 1.5f;
        _sniperMaxHealth = 110;
        _sniperMaxMoveSpeed = 4.8f;
        _sniperMaxBulletDamage = 70;
        _sniperMaxShootingSpeed = 1;
        _taserMaxHealth = 160;
        _taserMaxMoveSpeed = 4.8f;
        _taserMaxBulletDamage = 45;
        _taserMaxShootingSpeed = 1;
        _flameMaxHealth = 160;
        _flameMaxMoveSpeed = 4.8f;
        _flameMaxBulletDamage = 45;
        _flameMaxShootingSpeed = 1;
        _jetMaxHealth = 200;
        _jetMaxMoveSpeed = 4.8f;
        _jetMaxBulletDamage = 45;
        _jetMaxShootingSpeed = 2;
        _jetShooterMaxHealth = 300;
        _jetShooterMaxMoveSpeed = 7;
        _jetShooterMaxBulletDamage = 70;
        _jetShooterMaxShootingSpeed = 2.5f;
    }
    /// <summary>
    /// Every loader follows one pattern: an existing key is read into the level field, and a
    /// missing key gets the level set to a default that is also written back, so the key exists on
    /// later runs. A stored value outside 0 to 5 is kept as it is, and the Spec methods then leave
    /// the matching stats unchanged.
    /// </summary>
    void SetGasBomb()
    {
        if (PlayerPrefs.HasKey("GasBombLevel") == true)
        {
            _gasLevel = PlayerPrefs.GetInt("GasBombLevel");
        }
        else
        {
            _gasLevel = 0;
            // Writing the default makes HasKey true on later launches, so this branch runs at most
            // once per saved key.
            PlayerPrefs.SetInt("GasBombLevel", 0);
        }
    }
    /// <summary>
    /// Uses the GrenadeBombLevel key, with a default of 0.
    /// </summary>
    void SetGrenadeBomb()
    {
        if (PlayerPrefs.HasKey("GrenadeBombLevel") == true)
        {
            _grenadeLevel = PlayerPrefs.GetInt("GrenadeBombLevel");
        }
        else
        {
            _grenadeLevel = 0;
            PlayerPrefs.SetInt("GrenadeBombLevel", 0);
        }
    }
    /// <summary>
    /// The key is JetShooter, with no Level suffix. JetPlane, the two car keys and the flame, taser
    /// and sniper keys also lack it, while the other types use names ending in Level. Renaming a
    /// key means earlier saves are no longer found.
    /// </summary>
    void SetJetShooter()
    {
        if (PlayerPrefs.HasKey("JetShooter") == true)
        {
            _jetShooterLevel = PlayerPrefs.GetInt("JetShooter");
        }
        else
        {
            _jetShooterLevel = 0;
            PlayerPrefs.SetInt("JetShooter", 0);
        }
    }
    /// <summary>
    /// Default 0, which gives the black car shooting speed 0.8 rather than the 1 of level 1.
    /// </summary>
    void SetBlackCarVehicle()
    {
        if (PlayerPrefs.HasKey("BlackCarVehicle") == true)
        {
            _blackCarLevel = PlayerPrefs.GetInt("BlackCarVehicle");
        }
        else
        {
            _blackCarLevel = 0;
            PlayerPrefs.SetInt("BlackCarVehicle", 0);
        }
    }
    /// <summary>
    /// One of two loaders whose default level is 1 instead of 0. The other is SetPistolTroop.
    /// </summary>
    void SetYellowCarVehicle()
    {
        if (PlayerPrefs.HasKey("YellowCarVehicle") == true)
        {
            _yellowCarLevel = PlayerPrefs.GetInt("YellowCarVehicle");
        }
        else
        {
            // The field and the stored key get the same default, so the in-memory level and the
            // saved one agree from the first run.
            _yellowCarLevel = 1;
            PlayerPrefs.SetInt("YellowCarVehicle", 1);
        }
    }
    /// <summary>
    /// Loads the jet plane level from the JetPlane key into _jetLevel, which JetSoldierSpec reads.
    /// </summary>
    private void SetJetTroop()
    {
        if (PlayerPrefs.HasKey("JetPlane") == true)
        {
            _jetLevel = PlayerPrefs.GetInt("JetPlane");
        }
        else
        {
            _jetLevel = 0;
            PlayerPrefs.SetInt("JetPlane", 0);
        }
    }

    private void SetFlameTroop()
    {
        if (PlayerPrefs.HasKey("FlameSoldier") == true)
        {
            _flameLevel = PlayerPrefs.GetInt("FlameSoldier");
        }
        else
        {
            _flameLevel = 0;
            PlayerPrefs.SetInt("FlameSoldier", 0);
        }
    }
    private void SetTaserTroop()
    {
        if (PlayerPrefs.HasKey("TaserSoldier") == true)
        {
            _taserLevel = PlayerPrefs.GetInt("TaserSoldier");
            // Logs the loaded level by reading the key a second time. The logged number is the
            // same value just stored in _taserLevel.
            Debug.Log("TASER GOT " + PlayerPrefs.GetInt("TaserSoldier"));
        }
        else
        {
            _taserLevel = 0;
            PlayerPrefs.SetInt("TaserSoldier", 0);
        }
    }
    private void SetSniperTroop()
    {
        if (PlayerPrefs.HasKey("SniperSoldier") == true)
        {
            _sniperLevel = PlayerPrefs.GetInt("SniperSoldier");
        }
        else
        {
            _sniperLevel = 0;
            PlayerPrefs.SetInt("SniperSoldier", 0);
        }
    }
    /// <summary>
    /// The method is named SetSemiSniperTroop, but its key and field use SemiAutoSniper. The key
    /// has to stay SemiAutoSniperLevel for existing saves to load.
    /// </summary>
    private void SetSemiSniperTroop()
    {
        if (PlayerPrefs.HasKey("SemiAutoSniperLevel") == true)
        {
            _semiAutoSniperLevel = PlayerPrefs.GetInt("SemiAutoSniperLevel");
        }
        else
        {
            _semiAutoSniperLevel = 0;
            PlayerPrefs.SetInt("SemiAutoSniperLevel", 0);
        }
    }
    private void SetRifleTroop()
    {
        if (PlayerPrefs.HasKey("RifleLevel") == true)
        {
            _rifleLevel = PlayerPrefs.GetInt("RifleLevel");
        }
        else
        {
            _rifleLevel = 0;
            PlayerPrefs.SetInt("RifleLevel", 0);
        }
    }
    private void SetBazookaTroop()
    {
        if (PlayerPrefs.HasKey("BazookaLevel") == true)
        {
            _bazookaLevel = PlayerPrefs.GetInt("BazookaLevel");
        }
        else
        {
            _bazookaLevel = 0;
            PlayerPrefs.SetInt("BazookaLevel", 0);
        }
    }
    private void SetRocketLauncherTroop()
    {
        if (PlayerPrefs.HasKey("RocketLauncherLevel") == true)
        {
            _rocketLauncherLevel = PlayerPrefs.GetInt("RocketLauncherLevel");
        }
        else
        {
            _rocketLauncherLevel = 0;
            PlayerPrefs.SetInt("RocketLauncherLevel", 0);
        }
    }
    private void SetCrossbowTroop()
    {
        if (PlayerPrefs.HasKey("CrossbowLevel") == true)
        {
            _crossbowLevel = PlayerPrefs.GetInt("CrossbowLevel");
        }
        else
        {
            _crossbowLevel = 0;
            PlayerPrefs.SetInt("CrossbowLevel", 0);
        }
    }
    private void SetSMGTroop()
    {
        if (PlayerPrefs.HasKey("SMGLevel") == true)
        {
            _sMGLevel = PlayerPrefs.GetInt("SMGLevel");
        }
        else
        {
            _sMGLevel = 0;
            PlayerPrefs.SetInt("SMGLevel", 0);
        }
    }
    private void SetShotGunTroop()
    {
        if (PlayerPrefs.HasKey("ShotGunLevel") == true)
        {
            _ShotGunLevel = PlayerPrefs.GetInt("ShotGunLevel");
        }
        else
        {
            _ShotGunLevel = 0;
            PlayerPrefs.SetInt("ShotGunLevel", 0);
        }
    }
    private void SetDoubleBarrelTroop()
    {
        if (PlayerPrefs.HasKey("DoubleBarrelLevel") == true)
        {
            _doubleBarrelLevel = PlayerPrefs.GetInt("DoubleBarrelLevel");
        }
        else
        {
            _doubleBarrelLevel = 0;
            PlayerPrefs.SetInt("DoubleBarrelLevel", 0);
        }
    }
    /// <summary>
    /// Default 1 for a missing PistolLevel key. The pistol's level-0 and level-1 rows match, so
    /// this changes the saved number but not the first-run stats.
    /// </summary>
    private void SetPistolTroop()
    {
        if (PlayerPrefs.HasKey("PistolLevel") == true)
        {
            _pistolLevel = PlayerPrefs.GetInt("PistolLevel");
        }
        else
        {
            _pistolLevel = 1;
            PlayerPrefs.SetInt("PistolLevel", 1);
        }
    }
    /// <summary>
    /// Recomputes all stats every frame from the level fields. A level changed at runtime through
    /// Instance shows in the stats on the next frame, and any direct write to a stat field is
    /// overwritten. Nothing here writes PlayerPrefs, and the loaders write only missing keys, so a
    /// level set only on the field is not stored by this class.
    /// </summary>
    void Update()
    {
        PistolSoldierSpec();
        DoubleBarrelSoldierSpec();
        ShotGunSoldierSpec();
        SMGSoldierSpec();
        CrossbowSoldierSpec();
        RocketLauncherSoldierSpec();
        BazookaSoldierSpec();
        RifleSoldierSpec();
        SemiAutoSniperSoldierSpec();
        SniperSoldierSpec();
        TaserSoldierSpec();
        FlameSoldierSpec();
        JetSoldierSpec();
        JetShooterSpec();
        BLACKCarVehicleSpec();
        YellowCarVehicleSpec();
        GasBombSpec();
        GrenadeBombSpec();
    }
}
