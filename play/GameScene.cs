/*
 * Builds the battlefield scene in code as an editor setup would, then wires the managers'
 * inspector fields to what was built. Build creates LevelManager, SpawnWaves and GameManager
 * first, then the camera and aiming, the field, the HUD panels with their persistent button
 * listeners, and the unit, card and background prefabs, keeping each in a local; the closing Fill
 * calls hand those locals to the managers by field name. The helpers each build one kind of
 * object, usually finishing it as a prefab through Prefab. Field names must match exactly, since
 * Layout.Set throws on any it cannot find.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Experimental.U2D.Animation;
using UnityEngine.UI;
using static Layout;

// Scene 2 "GameScene": the battlefield (camera, managers, trenches, ending, defences), its HUD and the
// prefabs the game instantiates (units of both teams, vehicles, cards, backgrounds, throwables, effects).
// Units walk along y = Ground: LevelManager moves "Trenches" to about (-9.79, -5.4) and its trenches to
// local y 3.3, the ending stays at y 0 with a tall trigger. Air units fly at y = Sky, above every trigger
// but their own tall detection.
public static class GameScene
{
    const float Ground = -2.1f;
    const float Sky = 3.5f;
    /// <summary>
    /// Spacing of the five background slots, which sit at x 0, 19, 38, 57 and 76.
    /// </summary>
    const float Tile = 19f;

    public static void Build()
    {
        // First in the scene, so LevelManager lays out the level before Win reads its scene index.
        var levelObj = Obj("LevelManager");
        var level = levelObj.AddComponent<LevelManager>();
        var waves = levelObj.AddComponent<SpawnWaves>();
        var gameObj = Obj("GameManager");
        var game = gameObj.AddComponent<GameManager>();

        // ---- camera, aiming and throwables ----
        var cam = Obj("Main Camera", null, 0, 0, "MainCamera");
        // The camera sits at z -10 so the 2D objects at z 0 are in front of it.
        cam.transform.position = new Vector3(0, 0, -10);
        Add<Camera>(cam);
        var crosshair = Obj("Crosshair", null, 0, Ground, active: false);
        Art(crosshair, "Crosshair");
        var gasBomb = Obj("GasBomb");
        // The troop lists are given empty rather than left null; both throwables become prefabs
        // when handed to Crosshairs below.
        Add<GasBomb>(gasBomb, ("_timer", 1f), ("_damage", 10f), ("_troops01", new List<GameObject>()), ("_troops02", new List<GameObject>()));
        Box(gasBomb, 6, 4);
        Add<DestroyObject>(gasBomb, ("_destroyTimer", 8f));
        var grenade = Obj("GrenadeBomb");
        Art(grenade, "Grenade");
        Box(grenade, 3, 3);
        Add<GrenadeDamage>(grenade, ("_damage", 60f), ("_timer", 1f), ("_troops02", new List<GameObject>()));
        // MinX and MaxX are children of the camera at x -8 and 8, so they move with it; each
        // GameObject passed here is converted to its field's type by Layout.Convert.
        Add<Crosshairs>(cam,
            ("_crosshairs", crosshair), ("_tester", Obj("Tester", null, 4, -2)),
            ("_minXOjb", Obj("MinX", cam, -8, 0)), ("_maxXObj", Obj("MaxX", cam, 8, 0)),
            ("_gasBombEffect", Effect("GasEffect")), ("_grenadeBombEffect", Effect("GrenadeEffect")),
            ("_gasBomb", Prefab(gasBomb)), ("_grenadeBomb", Prefab(grenade)),
            ("_jetDetector", Marker("JetDetector")), ("_jetDetectorShooter", Marker("JetDetectorShooter")),
            ("_JetShootingPos", Marker("JetShootingPos")),
            ("_minY", -0.5f), ("_maxY", -4f));
        // Kept for the bot match button, which calls its SetUpCamera.
        var cameraController = Add<CameraController>(cam);
        var pointerRange = Obj("PointerRange", null, 0, Ground, active: false);
        Art(pointerRange, "PointerRange");

        // ---- the field: background slots, trenches, ending, defences ----
        var slots = Obj("BackgroundPositions");
        var positions = Enumerable.Range(0, 5).Select(i => Obj("Position" + i, slots, i * Tile, 0)).ToList();
        var trenchParent = Obj("Trenches", null, -9.79303f, -5.413203f);
        // Trenches sit 17 apart at local x 6 to 74 with ids 1 to 5; under the parent at y -5.413,
        // local y 3.3 puts them near world y -2.11, level with Ground, and Trench1 at world x
        // -3.79.
        var trenches = new[] { 6f, 23f, 40f, 57f, 74f }.Select((x, i) => Trench("Trench" + (i + 1), trenchParent, x, 3.3f, i + 1)).ToList();
        // Ending stands at x 30 with a 1 by 5 trigger; EndLimit at x 15 has no collider.
        var ending = Obj("Ending", null, 30, 0);
        var win = Add<Win>(ending);
        Box(ending, 1, 5);
        var endLimit = Obj("EndLimit", null, 15, 0);
        // One projectile prefab, typed Rifle_Soldier with damage 15, is shared by both bunkers.
        var defenceShot = Bullet("DefenceProjectile", "Team02", Troop_Behaviour.Rifle_Soldier, 15f);
        var defences = new List<GameObject> { Defence("Bunker1", 36.9f, -1.92f, defenceShot), Defence("Bunker2", 55.9f, -1.4f, defenceShot) };
        // Air units cross from x -14 to x 110 at Sky height; vehicles start at x -10 on the
        // ground.
        var airStart = Obj("AirUnitSpawnPoint", null, -14, Sky);
        var airEnd = Obj("AirUnitEndPoint", null, 110, Sky);
        var vehicleSpawn = Obj("VehicleSpawnPoint", null, -10, Ground);

        // Decoration: a plane crossing the sky, clouds trailing the camera.
        var plane = Obj("SkyPlane", null, -20, 4.5f);
        Art(plane, "SkyPlane");
        // The waypoint array is converted element by element to whatever array or list type the
        // field has.
        Add<SimpleMove>(plane, ("waypoints", new[] { Obj("Waypoint1", null, 0, 4.5f), Obj("Waypoint2", null, 40, 4f), Obj("Waypoint3", null, 100, 4.5f) }), ("_moveSpeed", 3f));
        var clouds = Obj("Clouds", null, 0, 4);
        Art(clouds, "Clouds");
        Add<Follow>(clouds, ("leader", cam), ("followSharpness", 0.1f));

        // ---- HUD ----
        var canvas = Obj("Canvas");
        var cards = Obj("TroopCards", canvas);
        var content = Obj("Content", canvas);
        var gasButton = Button("GasBombButton", canvas);
        var grenadeButton = Button("GrenadeBombButton", canvas);
        var maskButton = Button("MaskButton", canvas, game, "EnableMaskForTroops", active: false);
        var audio = Obj("Audio", gameObj);

        var pausePanel = Obj("PausePanel", canvas, active: false);
        // Pause calls Btn_Pause and shows the pause panel; Resume calls Btn_Resume and hides it;
        // both carry a SoundSystem.
        var pause = Button("PauseButton", canvas, game, "Btn_Pause");
        pause.onClick.AddPersistentListener(pausePanel, "SetActive", true);
        pause.gameObject.AddComponent<SoundSystem>();
        var resume = Button("ResumeButton", pausePanel, game, "Btn_Resume");
        resume.onClick.AddPersistentListener(pausePanel, "SetActive", false);
        resume.gameObject.AddComponent<SoundSystem>();
        Button("RetryButton", pausePanel, game, "Btn_Retry");
        Button("QuitButton", pausePanel, game, "Btn_Quit");
        Button("DogTagButton", canvas, game, "Btn_DogTagRewardAD");

        // Endless mode's score, and its start points: only that mode turns this on, so only it gathers them.
        var infinite = Obj("InfiniteScore", canvas, active: false);
        // These positions are local to the inactive InfiniteScore object: Team01 at x -8 and -7.4,
        // Team02 at 27 and 27.6.
        Obj("Team01StartPoint1", infinite, -8, Ground, "Team01StartPoints");
        Obj("Team01StartPoint2", infinite, -7.4f, Ground, "Team01StartPoints");
        Obj("Team02StartPoint1", infinite, 27, Ground, "Team02StartPoints");
        Obj("Team02StartPoint2", infinite, 27.6f, Ground, "Team02StartPoints");
        var winUI = Obj("WinUI", canvas, active: false);
        Text("WinText", winUI, "Victory");
        var lostUI = Obj("LostUI", canvas, active: false);
        Button("RetryButton", lostUI, game, "Btn_Retry");
        // On the lost screen, Quit has LostRewardXP on the level added before Btn_Quit on the
        // game.
        Button("QuitButton", lostUI, level, "LostRewardXP").onClick.AddPersistentListener(game, "Btn_Quit");

        var settlement = Obj("SettlementUI", canvas, active: false);
        var doubleReward = Button("DoubleRewardButton", settlement);
        // The button passes itself as the argument to Btn_GetDoubleReward on Win.
        doubleReward.onClick.AddPersistentListener(win, "Btn_GetDoubleReward", doubleReward);
        // Each Text and the XP bar Image are created under the settlement panel as they are passed
        // in.
        Add<PanelSettlement>(settlement,
            ("_CurrCoinNum", Text("CoinNum", settlement)), ("_DoubleCoinNum", Text("CoinReward", settlement)),
            ("_XPLevel", Text("XPLevel", settlement)), ("_CurrXPNum", Text("XPNum", settlement)),
            ("_DoubelXPNum", Text("XPReward", settlement)), ("_XpImg", Image("XPBar", settlement)),
            ("btn_GetDouble", doubleReward));
        Button("NextButton", settlement, level, "Btn_Next");
        // Quit on the settlement panel has Btn_Quit on the level added before Btn_Quit on the
        // game.
        Button("QuitButton", settlement, level, "Btn_Quit").onClick.AddPersistentListener(game, "Btn_Quit");

        var fade = Image("FadeImage", canvas);
        Add<Fader>(fade.gameObject, ("FadeImage", fade), ("StartColor", Color.black), ("EndColor", Color.clear), ("Duration", 1f));

        // ---- the matchmaking panel of multiplayer mode; its bot match lays out the map and the waves ----
        var match = Obj("MultiplayerMatchmaking");
        Text("Status", match, "Matchmaking...");
        // The bot button's listeners are added in this order: the multiplayer background,
        // SetBotWaves with 3, the spawn points, SetUp01 then SetUp on the waves, the camera, and
        // last the hiding of the matchmaking panel.
        var bot = Button("PlayBotButton", match, level, "SetUpMultiplayerBackground");
        bot.onClick.AddPersistentListener(level, "SetBotWaves", 3);
        bot.onClick.AddPersistentListener(game, "SetSpawnpoints");
        bot.onClick.AddPersistentListener(waves, "SetUp01");
        bot.onClick.AddPersistentListener(waves, "SetUp");
        bot.onClick.AddPersistentListener(cameraController, "SetUpCamera");
        bot.onClick.AddPersistentListener(match, "SetActive", false);
        // Cancel gets CancelMatchmaking on the level before Btn_Quit on the game.
        Button("CancelButton", match, level, "CancelMatchmaking").onClick.AddPersistentListener(game, "Btn_Quit");

        // ---- units ----
        var team01 = new List<GameObject>
        {
            Unit("TroopPistol", "Team01", Troop_Behaviour.Pistol_Soldier, 5),
            Unit("TroopShotGun", "Team01", Troop_Behaviour.ShotGun_Soldier, 3.5f),
            Unit("TroopSMG", "Team01", Troop_Behaviour.SMG_Soldier, 5),
            Unit("TroopCrossBow", "Team01", Troop_Behaviour.Crossbow_Soldier, 6),
            Unit("TroopBazooka", "Team01", Troop_Behaviour.Bazooka_Soldier, 6),
            Unit("TroopSniper", "Team01", Troop_Behaviour.Sniper_Soldier, 9),
            Unit("TroopTaser", "Team01", Troop_Behaviour.Taser_Soldier, 3),
            Unit("TroopFlame", "Team01", Troop_Behaviour.Flame_soldier, 3, 110, 4, 8, 0.5f),
            // Crosshairs finds the air units by their clone names, "TroopJet(Clone)" and "TroopJetShooter(Clone)".
            Unit("TroopJet", "Team01", Troop_Behaviour.Jet_Plane, 3, 200, 0, 30, 0.8f, true),
            Unit("TroopJetShooter", "Team01", Troop_Behaviour.Jet_Shooter, 4, 200, 0, 15, 0.3f, true),
        };
        // After the type come range, health, move speed, damage and shootEvery, then air: EnemyAxe
        // has range 1.5, health 50, speed 1.5, damage 15 and shootEvery 1.5.
        var team02 = new[]
        {
            Unit("EnemyDoubleBarrel", "Team02", Troop_Behaviour.DoubleBarrel_Soldier, 4),
            Unit("EnemyAxe", "Team02", Troop_Behaviour.Axe_Soldier, 1.5f, 50, 1.5f, 15, 1.5f),
            Unit("EnemyRifle", "Team02", Troop_Behaviour.Rifle_Soldier, 6),
            Unit("EnemyRocketLauncher", "Team02", Troop_Behaviour.RocketLauncher_Soldier, 7),
            Unit("EnemySemiAutoSniper", "Team02", Troop_Behaviour.SemiAutoSniper_Soldier, 8),
            Unit("EnemyPistol", "Team02", Troop_Behaviour.Pistol_Soldier, 5),
            Unit("EnemyShotGun", "Team02", Troop_Behaviour.ShotGun_Soldier, 3.5f),
        };
        string[] cardNames = { "Pistol", "ShotGun", "SMG", "CrossBow", "Bazooka", "Sniper", "Taser", "Flame", "Jet", "JetShooter" };
        // Card i matches team01 entry i, Pistol at 0 through JetShooter at 9, and passes i to
        // SpawnTroop; the cards have no parent and become prefabs.
        var cardPrefabs = cardNames.Select((n, i) => Prefab(Button("Card" + n, null, game, "SpawnTroop", i).gameObject)).ToList();

        // ---- backgrounds, one of each kind per mission scene (0-8) ----
        var starts = new List<GameObject>();
        var middles = new List<GameObject>();
        var ends = new List<GameObject>();
        var infinites = new List<GameObject>();
        // Start points are local to their background, so they go wherever it is placed: Team01 at
        // x -8 and -7.4 on each start background, Team02 at 8.4 and 9 on each end background.
        for (int s = 0; s < 9; s++)
        {
            var start = Obj("StartBackground" + s);
            Art(start, "StartBackground" + s);
            Obj("Team01StartPoint1", start, -8, Ground, "Team01StartPoints");
            Obj("Team01StartPoint2", start, -7.4f, Ground, "Team01StartPoints");
            starts.Add(Prefab(start));

            var middle = Obj("SceneBackground" + s);
            Art(middle, "SceneBackground" + s);
            middles.Add(Prefab(middle));

            var end = Obj("EndBackground" + s);
            Art(end, "EndBackground" + s);
            Obj("Team02StartPoint1", end, 8.4f, Ground, "Team02StartPoints");
            Obj("Team02StartPoint2", end, 9, Ground, "Team02StartPoints");
            ends.Add(Prefab(end));

            // An endless-mode tile with a trench of its own (the level trenches are off).
            var tile = Obj("InfiniteBackground" + s);
            Art(tile, "InfiniteBackground" + s);
            Trench("Trench", tile, 0, Ground, 1);
            infinites.Add(Prefab(tile));
        }

        // ---- wiring ----
        Fill(game,
            ("_airUnitSpawnPoint", airStart), ("_airUnitEndPoint", airEnd), ("_vehicleSpawnPoint", vehicleSpawn),
            ("_troopListTeam01", team01),
            ("_vehicles", new[] { Vehicle("Tank", 300), Vehicle("ArmouredCar", 200) }),
            ("_spawnPointIncreaseValue", 2f), ("_heavySpawnPointIncreaseValue", 0.5f),
            ("_selectedTroops", new List<GameObject>()), ("_selectedTroopsButton", new List<GameObject>()),
            ("_spawnPointText", Text("SpawnPointText", canvas, "0")), ("_heavySpawnPointText", Text("HeavySpawnPointText", canvas, "0")),
            ("_AllTroopsButton", cardPrefabs), ("_buttonSpawnPoint", cards),
            ("_selectedTroopsID", new List<int> { 0, 0, 0, 0, 0, 0 }),
            ("_pointerRange", pointerRange), ("_MaskButton", maskButton), ("_contentTrans", content),
            ("_gameplayMusic", Sound("GameplayMusic", audio)), ("_gameplaySFX", Sound("GameplaySFX", audio)),
            ("_trenchForwardSound", Sound("TrenchForward", audio)), ("_winningSound", Sound("Winning", audio)),
            ("_losingSound", Sound("Losing", audio)),
            ("_gasBombBtn", gasButton), ("_grenadeBombBtn", grenadeButton),
            ("_gasCountTxt", Text("GasCount", gasButton.gameObject, "0")), ("_grenadeCountTxt", Text("GrenadeCount", grenadeButton.gameObject, "0")));

        // A literal such as 1 is converted with ChangeType when the field is not an int, so the
        // types need not match exactly.
        Fill(waves, ("_team02Troops", team02), ("hazardCount", 1), ("spawnWait", 7f), ("startWait", 3f), ("waveWait", 18f), ("_unlockedTroops", 1));

        // _trench receives the Trenches parent, while _trenches receives the five trenches inside
        // it; the kill and death Texts live under the endless-mode object.
        Fill(level,
            ("_sceneBackgroundPositions", positions),
            ("_startBackground", starts), ("_sceneBackground", middles), ("_endBackground", ends), ("_infiniteBackground", infinites),
            ("_defenceBuildings", defences), ("_trenches", trenches), ("_trench", trenchParent),
            ("_ending", ending), ("_endLimit", endLimit),
            ("_infiniteModeObj", infinite), ("_multiplayerObj", Prefab(match)),
            ("_killText", Text("KillText", infinite, "0")), ("_deathText", Text("DeathText", infinite, "0")),
            ("_killTextBest", Text("BestKillText", infinite, "0")), ("_deathTextBest", Text("BestDeathText", infinite, "0")),
            ("_multiplayerTimerTxt", Text("MultiplayerTimer", canvas)),
            ("WinUI", winUI), ("LostUI", lostUI), ("SettlementUI", settlement));
    }

    /// <summary>
    /// Returns the AudioSource rather than its object, so AudioSource fields take it directly.
    /// </summary>
    static AudioSource Sound(string name, GameObject parent) => Obj(name, parent).AddComponent<AudioSource>();

    /// <summary>
    /// Three points named DamagePoint1 to DamagePoint3 at local y spread, 0 and -spread; a spread
    /// of 0.3 gives 0.3, 0 and -0.3.
    /// </summary>
    static GameObject[] DamagePoints(GameObject parent, float spread) =>
        new[] { spread, 0f, -spread }.Select((y, i) => Obj("DamagePoint" + (i + 1), parent, 0, y)).ToArray();

    // A particle effect that thins out and goes.
    static GameObject Effect(string name)
    {
        var e = Obj(name);
        e.AddComponent<ParticleSystem>();
        // FadeObj gets rate 10, and DestroyObject removes the effect after 3.
        Add<FadeObj>(e, ("_rate", 10f));
        Add<DestroyObject>(e, ("_destroyTimer", 3f));
        return Prefab(e);
    }

    // A short-lived marker where a jet was called in.
    static GameObject Marker(string name)
    {
        var m = Obj(name);
        Art(m, name);
        Add<DestroyObject>(m, ("_destroyTimer", 3f));
        return Prefab(m);
    }

    // A trench: a trigger as tall as a standing unit, the forward order (shown while Team01 is in it)
    // and the lock button.
    static GameObject Trench(string name, GameObject parent, float x, float y, int id)
    {
        // The trench's box is 2 wide and 3 tall, and its TrenchUI starts hidden 2.5 above it.
        var t = Obj(name, parent, x, y);
        Art(t, "Trench");
        Box(t, 2, 3);
        var ui = Obj("TrenchUI", t, 0, 2.5f, active: false);
        var lockButton = Button("LockButton", t);
        // _lockButton and _LockBtnImage both get the lock button; Convert supplies whichever
        // component each field wants, such as the Image that Button adds.
        var trench = Add<EnableUI>(t, ("_UI", ui), ("_lock", true), ("_trenchID", id),
            ("_lockButton", lockButton), ("_LockBtnImage", lockButton), ("_lockImage", Sprite("Lock")), ("_unlockImage", Sprite("Unlock")));
        // The forward button calls StartCourse on this trench's EnableUI component.
        Button("ForwardButton", ui, trench, "StartCourse");
        return t;
    }

    // A projectile prefab (tag Team01Projectile or Team02Projectile); the shooter sets its target and damage.
    static GameObject Bullet(string name, string team, Troop_Behaviour type, float damage = 0)
    {
        // The tag comes from the team: Team01 gives Team01Projectile.
        var p = Obj(name, null, 0, 0, team + "Projectile");
        Art(p, name);
        Box(p, 0.2f, 0.2f);
        // Speed is 20 for every projectile; damage defaults to 0, which the units' own projectiles
        // keep.
        Add<Projectile>(p, ("_speed", 20f), ("_damage", damage), ("_troopBehaviour", type));
        return Prefab(p);
    }

    // A unit of either team. Types with a spec in TroopsSpecification take it from there; the others
    // (flame, axe, jets) use the inspector values given here. Air units hold still (move speed 0) and
    // are flown by TroopsSpawn, their detection reaching down to the ground.
    static GameObject Unit(string name, string team, Troop_Behaviour type, float range,
        float health = 0, float moveSpeed = 0, float damage = 0, float shootEvery = 0, bool air = false)
    {
        var root = Obj(name, null, 0, 0, team);
        var ai = Add<TroopAI>(root);
        Add<TroopsSpecification>(root, ("_troopBehav", type), ("Health", health), ("MoveSpeed", moveSpeed), ("BulletDamage", damage), ("ShootingSpeed", shootEvery));
        // Air units get a wide 1.6 by 0.8 box, ground units an upright 0.6 by 1.2.
        if (air) Box(root, 1.6f, 0.8f); else Box(root, 0.6f, 1.2f);

        var skin = Obj("Skin", root);
        // One child per entry of Parts, each drawn with a sprite named from unit and part, such as
        // TroopPistol_Head; SkinManager receives the resolvers in Parts order.
        var parts = Parts.Select(p =>
        {
            var part = Obj(p, skin);
            Art(part, name + "_" + p);
            return part.AddComponent<SpriteResolver>();
        }).ToArray();
        Add<SkinManager>(root, ("Head", parts[0]), ("Body", parts[1]), ("Left_Hand", parts[2]), ("Right_Hand", parts[3]), ("Left_Leg", parts[4]), ("Right_Leg", parts[5]));
        var animator = skin.AddComponent<Animator>();
        animator.AddClip("Shoot", (0.1f, "Shoot"), (0.3f, "StopShoot"));
        Add<ShootAnim>(skin, ("_troopAI", ai));

        var detection = Obj("Detection", root, tag: team + "Detectio");
        Add<EnemyDetections>(detection, ("_troopAI", ai));
        // A ground unit's sight is range wide and 2 tall, shifted by half the range so it reaches
        // only forward: range 6 spans local x 0 to 6. An air unit's is 12 tall and shifted down
        // 4.5, spanning local y -10.5 to 1.5, about world y -7 to 5 at Sky.
        var sight = air ? Box(detection, range, 12) : Box(detection, range, 2);
        sight.offset = air ? new Vector2(0, -4.5f) : new Vector2(range / 2, 0);

        // The health bar has value and maximum 1000 and sits 0.9 above the unit's origin.
        var slider = Slider("HealthBar", root, 1000, 1000);
        slider.transform.localPosition = new Vector3(0, 0.9f, 0);
        // The muzzle point is ahead at (0.4, 0.2) for ground units and below at (0, -0.4) for air
        // units.
        var bullet = Obj("BulletPosition", root, air ? 0 : 0.4f, air ? -0.4f : 0.2f);
        var muzzle = Obj("Muzzle", bullet).AddComponent<ParticleSystem>();
        // Each unit gets its own projectile prefab, named after the unit, with damage 0.
        Fill(ai, ("_healthSlider", slider), ("_damagePoint", DamagePoints(root, 0.3f)),
            ("projectile", Bullet(name + "Projectile", team, type)), ("_bulletPosition", bullet),
            ("_muzzle", muzzle), ("_shootSound", root.AddComponent<AudioSource>()), ("_animator", animator));
        // Only air units get TroopsSpawn.
        if (air) Add<TroopsSpawn>(root, ("_speed", 8f));
        return Prefab(root);
    }

    static GameObject Vehicle(string name, float health)
    {
        var v = Obj(name, null, 0, 0, "Team01");
        Art(v, name);
        Box(v, 2, 1.5f);
        // Vehicles are tagged Team01 and get three damage points 0.4 apart.
        Add<VehicleController>(v, ("_health", health), ("_damagePoint", DamagePoints(v, 0.4f)));
        return Prefab(v);
    }

    // A defence building (Team02), off until level 10 or 9 turns it on: it shoots Team01 in its range
    // (reaching back along the ground) and shows its ruins at zero health.
    static GameObject Defence(string name, float x, float y, GameObject projectile)
    {
        // Placed at its own world position, tagged Team02 and created inactive.
        var b = Obj(name, null, x, y, "Team02", active: false);
        var art = Art(b, "Bunker");
        Box(b, 2, 3);
        var slider = Slider("HealthBar", b, 150, 150);
        slider.transform.localPosition = new Vector3(0, 2, 0);
        var bullet = Obj("BulletPosition", b, -1, 0.5f);
        var range = Obj("Range", b);
        // The 12-wide range box is shifted 5 back, covering local x -11 to 1, so Bunker1 at x 36.9
        // covers about 25.9 to 37.9.
        Box(range, 12, 3).offset = new Vector2(-5, -0.2f);
        // Health 150 matches the slider's value and maximum; _buildingImage takes the
        // SpriteRenderer that Art returned.
        var building = Add<DefenceBuildings>(b, ("_health", 150f), ("timeBtwShots", 0f),
            ("_damagePoint", DamagePoints(b, 0.5f)), ("_bulletPosition", bullet), ("projectile", projectile),
            ("_healthSlider", slider), ("_buildingImage", art), ("_deadSprites", Sprite("BunkerRuins")),
            ("_muzzle", Obj("Muzzle", bullet).AddComponent<ParticleSystem>()), ("_shootSound", b.AddComponent<AudioSource>()));
        // The range child points back to the building's DefenceBuildings component.
        Add<DefenceBuildingRange>(range, ("_defenceBuildings", building));
        return b;
    }
}
