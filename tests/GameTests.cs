/*
 * Drives the Game scene through a scripted host and asserts on what it leaves behind. Battle
 * resets the run with a seed, writes prefs through "pref KEY VALUE" commands, loads scene 2, lets
 * it run 0.1 s and returns GameManager.Instance. The helpers that follow read the loaded scene's
 * singletons and live objects, so each of them needs a Battle first. Mouse and Drop turn world x
 * into screen pixels, while Drag takes pixels directly. Each test clicks, drags, waits and then
 * checks fields, texts and PlayerPrefs. Most tests end with Play.NoErrors, and several start a
 * second Battle partway through to reset the scene.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The Game scene's jobs (with the in-game ads) played through play/'s GameScene, then the rules they rest on.
public class GameTests
{
    /// <summary>
    /// World y of the ground line. Enemy spawns units on it, Mouse aims there by default, and Fire
    /// starts its shots 0.2 above it.
    /// </summary>
    const float Ground = -2.1f;

    // Starts a battle as the menu leaves it: first-launch XP, a one-card deck (pistol), scene 0 level 1,
    // changed by "KEY VALUE" prefs; then loads GameScene and runs its first frames.
    static GameManager Battle(int seed, params string[] prefs)
    {
        Play.Fresh(0, seed);
        // The caller's prefs are written after the defaults, so a caller's "Level 2" follows the
        // default "Level 1" and wins.
        Play.Do(new[] { "TargetXp 100", "CurrentXp 0", "Level 1", "Selected01 0", "SceneSelected 0", "LevelSelected 1" }
            .Concat(prefs).Select(p => "pref " + p).ToArray());
        Host.LoadScene(2);
        Play.Do("wait 0.1");
        return GameManager.Instance;
    }

    static LevelManager Level => LevelManager.Instance;
    /// <summary>
    /// First throws when no live object has the name, while Count returns 0, so tests check for
    /// absence with Count.
    /// </summary>
    static GameObject Named(string name) => Host.Live.First(g => g.name == name);
    static int Count(string name) => Host.Live.Count(g => g.name == name);
    /// <summary>
    /// A killed unit is retagged "Dead" (see the death test), so it drops out of Units before it is
    /// destroyed. The TroopAI filter leaves out other objects that carry a team tag.
    /// </summary>
    static TroopAI[] Units(string tag) => Host.Live.Where(g => g.tag == tag).Select(g => g.GetComponent<TroopAI>()).Where(t => t != null).ToArray();
    /// <summary>
    /// Trenches are numbered from 1 here, and n picks _trenches[n - 1].
    /// </summary>
    static EnableUI Trench(int n) => Level._trenches[n - 1].GetComponent<EnableUI>();
    static float X(Component c) => c.transform.position.x;

    static void Click(Button b) => Play.Click(b);
    /// <summary>
    /// Looks only at direct children. First throws if none of them has the name.
    /// </summary>
    static Button Child(GameObject g, string name) => g.transform.Cast<Transform>().First(t => t.gameObject.name == name).GetComponent<Button>();
    static void Card(string unit) => Click(Named("Card" + unit + "(Clone)").GetComponent<Button>());
    /// <summary>
    /// Each click toggles the trench's lock: in the trench test, Unlock(2) opens trench 2 and a
    /// second Unlock(2) locks it again.
    /// </summary>
    static void Unlock(params int[] trenches) { foreach (var n in trenches) Click(Trench(n)._lockButton); }

    // Screen pixels of a world point with the camera where it is (108 pixels a unit, 1920x1080).
    static string Mouse(float x, float y = Ground) => string.Format(CultureInfo.InvariantCulture, "mouse {0:0.##} {1:0.##}",
        960 + (x - CameraController.Instance.transform.position.x) * 108, 540 + y * 108);
    /// <summary>
    /// With the camera at 0, Drop(-5) moves the mouse to 960 - 5 * 108 = 420 and 540 - 2.1 * 108 =
    /// 313.2. The waits put the press and the release in separate frames.
    /// </summary>
    static void Drop(float x) => Play.Do(Mouse(x), "press", "wait 0.1", "release", "wait 0.1");
    /// <summary>
    /// Coordinates are screen pixels. The default y of 540 is world y 0, above the ground. Moving
    /// the mouse 1000 pixels left pans the camera 1000 / 108 units right (see the camera test).
    /// </summary>
    static void Drag(float fromPx, float toPx, float y = 540) =>
        Play.Do($"mouse {fromPx} {y}", "press", "wait 0.04", $"mouse {toPx} {y}", "wait 0.04", "release", "wait 0.02");

    // An enemy as SpawnWaves sends one: a Team02 prefab turned to face left.
    static TroopAI Enemy(float x) =>
        UnityEngine.Object.Instantiate(Level._spawnWaves._team02Troops[0], new Vector3(x, Ground, 0), Quaternion.Euler(0, 180, 0)).GetComponent<TroopAI>();

    /// <summary>
    /// Steps one frame at a time and stops as soon as done() holds. The final assert turns a
    /// timeout into a failure. done may assign a captured variable, as the grenade test does.
    /// </summary>
    static void Until(Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds && !done(); t += Host.FrameTime) Host.Step();
        Assert.True(done(), "not done within " + seconds + " s");
    }

    // ---------------- jobs ----------------

    [Fact]
    public void LevelStartLaysOutTheSelectedLevelAndTheDeck()
    {
        // The Selected prefs are deck indices: 0 is Pistol, 5 Sniper and 8 Jet here. Elsewhere, 9
        // is JetShooter and 2 is SMG.
        var gm = Battle(1, "SceneSelected 3", "LevelSelected 10", "Music 0.4", "GasBomb 2", "GrenadeBomb 1",
            "Selected02 5", "Selected03 8", "VehicleNo 1", "CurrentXp 30", "TargetXp 120", "Level 2");
        // At level 10 the ending stands at x 71 and the camera's end limit at 60, which matches
        // the "_maxX = 60" shown below.
        Assert.Equal((71f, 60f), (Level._ending.transform.position.x, Level._endLimit.transform.position.x));
        // Five trenches, 17 units apart, starting at local x 6.
        Assert.Equal(new[] { 6f, 23, 40, 57, 74 }, Level._trenches.Select(t => t.transform.localPosition.x));
        Assert.Equal(new Vector3(-9.79303f, -5.28f, -2f), Level._trench.transform.position);
        var backgrounds = Host.Live.Where(g => g.name.Contains("Background") && g.name.EndsWith("(Clone)"));
        Assert.Equal(new[] { "StartBackground3 0", "SceneBackground3 19", "SceneBackground3 38", "SceneBackground3 57", "EndBackground3 76" },
            backgrounds.Select(g => g.name.Replace("(Clone)", " ") + g.transform.position.x));
        Assert.All(Level._defenceBuildings, d => Assert.True(d.activeSelf));
        // The coin reward range for level 10. The win test gets 20 to 49 at level 1.
        Assert.InRange(Level._coinReward, 170, 199);
        var w = Level._spawnWaves;
        Assert.Equal((4.5f, 5, 2.5f, 8f, 4), (gm._spawnPointIncreaseValue, w.hazardCount, w.spawnWait, w.waveWait, PlayerPrefs.GetInt("EnemyUnlocked")));
        // Play.Do returns the text that its commands print, so "show" output can be searched.
        Assert.Contains("_maxX = 60", Play.Do("show CameraController._maxX"));

        Assert.Equal(0.4f, gm._gameplayMusic.volume);
        Assert.Equal(("2", "1"), (gm._gasCountTxt.text, gm._grenadeCountTxt.text));
        Assert.Equal(new[] { "CardPistol(Clone)", "CardSniper(Clone)", "CardJet(Clone)" }, Named("TroopCards").transform.Cast<Transform>().Select(c => c.gameObject.name));
        Assert.Equal((30, 120, 2), (gm._currentXp, gm._targetXp, gm._level));
        // VehicleNo 1 places an ArmouredCar at x -10 on the ground. Without that pref the vehicle
        // is a Tank (see the vehicle test).
        Assert.Equal(new Vector3(-10, Ground, 0), Named("ArmouredCar(Clone)").transform.position);

        Play.Do("wait 3"); // the first wave comes from the end background's start points
        var enemy = Assert.Single(Units("Team02"));
        // The enemy is parented under a Team02StartPoints object.
        Assert.Equal("Team02StartPoints", enemy.transform.parent.tag);
        Play.NoErrors();
    }

    [Fact]
    public void SpawnPointsGrowCardsDeployAndJetsCostSixty()
    {
        var gm = Battle(2, "SceneSelected 3", "Selected02 8", "Selected03 9");
        float before = gm._spawnPoints;
        Play.Do("wait 1");
        // Spawn points grow 1.5 in one second, checked to 2 decimal places.
        Assert.Equal(before + 1.5f, gm._spawnPoints, 2);
        Assert.Equal(gm._spawnPoints.ToString("0"), Named("SpawnPointText").GetComponent<Text>().text);

        Card("Pistol");
        var pistol = Assert.Single(Units("Team01"));
        // The deployed pistol appears at one of the Team01 spawn points.
        Assert.Contains(pistol.transform.position, gm._spawnPointsTeam01.Select(p => p.transform.position));

        // Each air card arms the crosshair instead of deploying at once. Dropping it places its
        // marker objects and launches the plane.
        foreach (var (card, jet, markers) in new[] { ("Jet", "TroopJet(Clone)", new[] { "JetDetector(Clone)" }),
            ("JetShooter", "TroopJetShooter(Clone)", new[] { "JetDetectorShooter(Clone)", "JetShootingPos(Clone)" }) })
        {
            Card(card);
            Assert.True(gm._throwableSelected && gm._pointerRange.activeSelf);
            Assert.Equal(0, Count(jet));
            before = gm._spawnPoints;
            Drop(-5);
            // The 60 points go at the drop. Drop's 0.2 s of waits can regrow about 0.3 at 1.5 a
            // second, so up to 0.5 above before - 60 is allowed.
            Assert.InRange(gm._spawnPoints - (before - 60), 0, 0.5f);
            Assert.False(gm._throwableSelected);
            Assert.All(markers, m => Assert.Equal(-5f, Named(m).transform.position.x, 1));
            Play.Do("wait 0.5");
            // Planes start at x -14 (see the air test), so any x above -14 shows the plane has
            // moved.
            Assert.True(Named(jet).transform.position.x > -14); // on its way from the air spawn point
        }
        Play.NoErrors();
    }

    [Fact]
    public void UnitsAdvanceAndShootBuildingsFireBackAndFallWavesCome()
    {
        // Selected01 5 makes the first card a Sniper.
        Battle(3, "LevelSelected 7", "Selected01 5");
        var bunker = Level._defenceBuildings[0].GetComponent<DefenceBuildings>();
        Assert.Equal(new Vector3(32, -1.92f, 0), bunker.transform.position);
        Card("Sniper");
        // Team01 units hold only in locked trenches, so opening trenches 1 to 3 lets the sniper
        // walk up to the bunker at x 32.
        Unlock(1, 2, 3);
        Play.Do("wait 3");
        var sniper = Assert.Single(Units("Team01"));
        var enemy = Assert.Single(Units("Team02")); // the first wave, walking left
        float enemyX = X(enemy);
        // The bunker starts at 150 health, the value the gassed tower keeps in the grenade test,
        // so any drop below 150 means the sniper has started shooting.
        Until(() => bunker._health < 150, 8);
        Assert.Same(bunker.transform, sniper._enemy); // stopped and shooting what it detected
        // The sniper stops 9 to 11.5 units short of the bunker.
        Assert.InRange(X(sniper), 20.5f, 23);

        Until(() => bunker._isDead, 5);
        Assert.True(sniper._health < 80); // the bunker's shots hit back
        Assert.Equal(("Dead", "BunkerRuins", false), (bunker.tag, bunker._buildingImage.sprite.name, bunker._healthSlider.gameObject.activeSelf));
        float x = X(sniper);
        Play.Do("wait 1");
        // The sniper covers more than 3 units in 1 s once the bunker is dead.
        Assert.True(X(sniper) > x + 3); // walks on past the ruins
        Assert.True(X(enemy) < enemyX);
        Play.NoErrors();
    }

    [Fact]
    public void TrenchesHoldUntilForwardLockTogglesAndInfiniteTilesGrow()
    {
        var gm = Battle(4);
        Card("Pistol");
        Card("Pistol");
        Play.Do("wait 2.5");
        var trench = Trench(1);
        // Both pistols are held in locked trench 1, at world x -5.2 to -4.9.
        Assert.Equal(2, trench._troops01.Count);
        Assert.All(Units("Team01"), u => Assert.InRange(X(u), -5.2f, -4.9f));
        Assert.True(trench._UI.activeSelf);
        // The range pointer follows the first unit held in the trench.
        Assert.Same(trench._troops01[0], gm._rangeTroop);
        Assert.Equal(X(gm._rangeTroop.transform), X(gm._pointerRange.transform));

        Click(trench._UI.GetComponentInChildren<Button>()); // forward
        Unlock(2);
        // One click opens trench 2. The forward button only sends the held units on.
        Assert.False(Trench(2)._lock);
        Play.Do("wait 4.5");
        Assert.Empty(trench._troops01);
        Assert.False(trench._UI.activeSelf);
        // A unit held at a locked trench 2 stops at 6.8 to 7.0 (see the hold test), so x above 9.5
        // means the pistols have passed it.
        Assert.All(Units("Team01"), u => Assert.True(X(u) > 9.5f)); // through the open trench 2
        Unlock(2);
        Assert.True(Trench(2)._lock);

        // Endless mode: a unit reaching a tile's trench adds the next tile and moves the ending on.
        Battle(4, "InfiniteMode 1");
        // Endless mode starts with three tiles. A unit reaching a tile's trench brings the count
        // to four and puts zSpawn at 57 and the ending at 53.
        Assert.Equal(3, Count("InfiniteBackground0(Clone)"));
        Card("Pistol");
        Play.Do("wait 2.5");
        Assert.Equal(4, Count("InfiniteBackground0(Clone)"));
        Assert.Equal((57f, 53f), (Level.zSpawn, Level._ending.transform.position.x));
        Play.NoErrors();
    }

    [Fact]
    public void GasAndGrenadeArmTheCrosshairDropHurtAndCount()
    {
        var gm = Battle(5, "GasBomb 3", "GrenadeBomb 2");
        Card("Pistol");
        Play.Do("wait 2.5");
        var pistol = Units("Team01")[0];

        Click(gm._gasBombBtn);
        Assert.True(gm._pointerRange.activeSelf && gm._throwableObject == ThrowableObject.GasBomb);
        // The gas crosshair keeps its sprite hidden, while the grenade's is shown (see below).
        Assert.False(gm._pointerRange.GetComponent<SpriteRenderer>().enabled);
        Drop(X(pistol));
        Assert.Equal(X(pistol), X(Named("GasBomb(Clone)").transform), 1);
        // The count drops in the field, the label and the pref together.
        Assert.Equal((2, "2", 2), (gm._gasCount, gm._gasCountTxt.text, PlayerPrefs.GetInt("GasBomb")));
        Play.Do("wait 1.1");
        // The pistol keeps 60 health when masked in the mask test, so gas took 10 in about 1.1 s
        // here.
        Assert.Equal(50, pistol._health);

        // The mask costs 50 spawn points: offered once a gas bomb is down, clickable from 50 points.
        var mask = gm._MaskButton.GetComponent<Button>();
        Assert.True(gm._MaskButton.activeSelf);
        // Spawn points are still under 50 at this point, so the mask button is shown but cannot be
        // clicked.
        Assert.False(mask.interactable);
        // Phone.NextAd is still "complete", so the ad finishes and adds 200 points.
        Click(Named("DogTagButton").GetComponent<Button>()); // the ad's 200 points
        Play.Do("wait 0.1");
        float points = gm._spawnPoints;
        Click(mask);
        Assert.Equal((true, points - 50, false), (gm._maskOn, gm._spawnPoints, gm._MaskButton.activeSelf));

        // The grenade: the camera dragged to the end, dropped on the first enemy to come into view.
        Drag(1800, 200);
        TroopAI enemy = null;
        Until(() => (enemy = Units("Team02").FirstOrDefault()) != null && X(enemy) < 24.5f, 8);
        Click(gm._grenadeBombBtn);
        Assert.True(gm._pointerRange.GetComponent<SpriteRenderer>().enabled && gm._throwableObject == ThrowableObject.GrenadeBomb);
        Drop(23.8f); // the right edge of the screen
        Assert.Equal((1, "1", 1), (gm._grenadeCount, gm._grenadeCountTxt.text, PlayerPrefs.GetInt("GrenadeBomb")));
        // The enemy still has its full 30 right after the drop, because the grenade has not gone
        // off yet.
        Assert.Equal(30, enemy._health);
        Play.Do("wait 1");
        Assert.Equal("Dead", enemy.tag);
        Assert.Equal(0, Count("GrenadeBomb(Clone)"));
        Play.NoErrors();

        // On a building and two enemies at once, one of them destroyed before the blast: the rest take it once.
        // Gas on the other building and an enemy spares the building and goes on after the enemy is removed.
        Battle(5, "LevelSelected 10", "GrenadeBomb 1", "GasBomb 1");
        var (bunker, tower) = (Level._defenceBuildings[0].GetComponent<DefenceBuildings>(), Level._defenceBuildings[1].GetComponent<DefenceBuildings>());
        // Two enemies stand at the bunker and one at the tower. The bunker gets the grenade and
        // the tower gets the gas.
        var (gone, hit, gassed) = (Enemy(X(bunker)), Enemy(X(bunker)), Enemy(X(tower)));
        UnityEngine.Object.Instantiate(Crosshairs.Instance._grenadeBomb, bunker.transform.position, Quaternion.identity);
        UnityEngine.Object.Instantiate(Crosshairs.Instance._gasBomb, tower.transform.position, Quaternion.identity);
        Play.Do("wait 0.1");
        UnityEngine.Object.Destroy(gone.gameObject);
        Play.Do("wait 1");
        // The bunker falls 150 → 90, one hit of 60, even though an enemy in the blast was
        // destroyed first.
        Assert.Equal((90f, "Dead", 0), (bunker._health, hit.tag, Count("GrenadeBomb(Clone)")));
        Play.Do("wait 5");
        // (bool)gassed is false once the enemy object is destroyed. The tower is still at its full
        // 150.
        Assert.Equal((false, 150f), ((bool)gassed, tower._health));
        Play.NoErrors();
    }

    [Fact]
    public void ReachingTheEndWinsDoubleOnlyThroughACompletedAdThenNextLevel()
    {
        Battle(6, "Selected01 5", "Coins 100");
        Card("Sniper");
        Unlock(1, 2, 3);
        // Winning pauses the game by setting timeScale to 0.
        Until(() => Time.timeScale == 0, 20);
        var panel = Level.SettlementUI.GetComponent<PanelSettlement>();
        Assert.True(panel.gameObject.activeSelf);
        int coins = Level._coinReward, xp = int.Parse(panel._DoubelXPNum.text.TrimStart('+'));
        // At level 1 the XP range is 30 to 49, row 1 of the reward table below with its maximum
        // left out.
        Assert.InRange(coins, 20, 49);
        Assert.InRange(xp, 30, 49);
        Assert.Equal(coins + 200, Win.Instance._rewardCoin);
        Assert.Equal(("100", "+" + coins, "1", "0"), (panel._CurrCoinNum.text, panel._DoubleCoinNum.text, panel._XPLevel.text, panel._CurrXPNum.text));

        // A skipped ad grants nothing and leaves the double button usable. A completed ad doubles
        // both rewards and disables the button.
        Phone.NextAd = "skip";
        Play.Do("click PanelSettlement.btn_GetDouble", "wait 0.1");
        Assert.Equal((false, "+" + xp, true), (Win.Instance.isDoubleReward, panel._DoubelXPNum.text, panel.btn_GetDouble.interactable));
        Phone.NextAd = "complete";
        Play.Do("click PanelSettlement.btn_GetDouble", "wait 0.1");
        Assert.Equal((true, "+" + 2 * xp, "+" + 2 * coins, false),
            (Win.Instance.isDoubleReward, panel._DoubelXPNum.text, panel._DoubleCoinNum.text, panel.btn_GetDouble.interactable));

        Click(Named("NextButton").GetComponent<Button>());
        // xp is at most 49, so 2 * xp is at most 98, below TargetXp 100. CurrentXp is therefore
        // just 2 * xp, with no level-up. Coins go from 100 to 100 + 2 * coins.
        Assert.Equal((100 + 2 * coins, 2 * xp, 2, 2), (PlayerPrefs.GetInt("Coins"), PlayerPrefs.GetInt("CurrentXp"),
            PlayerPrefs.GetInt("LevelUnlocked0"), PlayerPrefs.GetInt("LevelSelected")));
        // timeScale is back to 1 right after the click, before the 1.1 s scene load.
        Assert.Equal(1, Time.timeScale);
        Play.Do("wait 1.1");
        Assert.Equal(("GameScene", 2), (Host.ActiveSceneName, Level._levelIndex));
        Play.NoErrors();
    }

    [Fact]
    public void PauseResumeDogTagRewardLostXpRetryAndQuit()
    {
        var gm = Battle(7);
        Click(Named("PauseButton").GetComponent<Button>());
        Assert.Equal((0f, true), (Time.timeScale, Named("PausePanel").activeSelf));
        float points = gm._spawnPoints;
        Play.Do("wait 1");
        // With timeScale 0, spawn points do not grow during the second that passes.
        Assert.Equal(points, gm._spawnPoints);
        Click(Named("ResumeButton").GetComponent<Button>());
        Assert.Equal((1f, false), (Time.timeScale, Named("PausePanel").activeSelf));

        var dogTag = Named("DogTagButton").GetComponent<Button>();
        Phone.NextAd = "skip";
        points = gm._spawnPoints;
        Click(dogTag);
        Play.Do("wait 0.1");
        // Growth alone over 0.1 s is under 1 point, so the skipped ad added nothing.
        Assert.InRange(gm._spawnPoints - points, 0, 1);
        Phone.NextAd = "complete";
        points = gm._spawnPoints;
        Click(dogTag);
        Play.Do("wait 0.1");
        Assert.InRange(gm._spawnPoints - points, 200, 201);
        Assert.Equal("增加200点能量值！", PanelReward.Instance.txt_com.text);

        Play.Do("call LevelManager.LostRewardXP");
        // Level 1 loses-reward XP is 10 to 19, matching row 1 of the reward table, with CurrentXp
        // starting at 0.
        Assert.InRange(PlayerPrefs.GetInt("CurrentXp"), 10, 19);

        Click(Named("PauseButton").GetComponent<Button>());
        Click(Child(Named("PausePanel"), "RetryButton"));
        // The old LevelManager is captured before the reload, so NotSame shows the retry built a
        // new scene.
        var old = Level;
        Play.Do("wait 1.1");
        Assert.Equal("GameScene", Host.ActiveSceneName);
        Assert.NotSame(old, Level);
        Play.Do("wait 0.1", "call GameManager.Btn_Quit", "wait 1.1");
        Assert.Equal("Menu", Host.ActiveSceneName);
        Play.NoErrors();
    }

    [Fact]
    public void InfiniteModeCountsKillsAndDeathsAndKeepsTheBest()
    {
        Battle(7, "InfiniteMode 1", "SceneSelected 3", "LevelSelected 10", "Selected01 2");
        Assert.True(Level._infiniteModeObj.activeSelf);
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("BestKill"), PlayerPrefs.GetInt("BestDeath")));
        // Opens every tile trench so the SMGs are not held.
        foreach (var tileTrench in Host.Live.Where(g => g.name == "Trench").Select(g => g.GetComponent<EnableUI>())) Click(tileTrench._lockButton);
        Card("SMG");
        Card("SMG");
        // In endless mode, deployed units start near x -8 to -7.4.
        Assert.All(Units("Team01"), u => Assert.InRange(X(u), -8f, -7.4f)); // at the start of the field
        Until(() => Units("Team02").Length > 0, 10);
        Assert.All(Units("Team02"), u => Assert.True(X(u) > 19)); // ahead, beyond the tiles' trenches
        Until(() => Level._killCount > 0 && Level._deathCount > 0, 30);
        int kills = Level._killCount, deaths = Level._deathCount;
        Assert.Equal((kills.ToString(), deaths.ToString()), (Level._killText.text, Level._deathText.text));
        // Both counts exceed the starting bests of 0, so they become the new bests.
        Assert.Equal((kills, deaths), (PlayerPrefs.GetInt("BestKill"), PlayerPrefs.GetInt("BestDeath")));

        // The next game starts from zero and shows the bests.
        Play.Fresh(0, 7, keepPrefs: true);
        Host.LoadScene(2);
        Play.Do("wait 0.1");
        Assert.Equal((0, kills.ToString(), deaths.ToString()), (Level._killCount, Level._killTextBest.text, Level._deathTextBest.text));
        Play.NoErrors();
    }

    [Fact]
    public void MultiplayerBotMatchLaysOutTheMapAndWaves()
    {
        var gm = Battle(8, "InfiniteMode 2");
        var match = Named("MultiplayerMatchmaking(Clone)");
        Assert.True(Level._multiplayerMode && match.activeSelf);
        // Team01 spawn points are not set up until a match is chosen.
        Assert.Null(gm._spawnPointsTeam01);

        Click(Child(match, "PlayBotButton"));
        Assert.False(match.activeSelf);
        // The bot match lays out like level 10: ending 71, end limit 60, fifth trench at 74.
        Assert.Equal((71f, 60f, 74f), (Level._ending.transform.position.x, Level._endLimit.transform.position.x, Level._trenches[4].transform.localPosition.x));
        var names = Host.Live.Where(g => g.name.Contains("Background") && g.name.EndsWith("(Clone)")).Select(g => g.name).ToArray();
        Assert.Equal(5, names.Length);
        // Takes the last digit of the first background's name as the scene:
        // "EndBackground5(Clone)" gives '5' - '0' = 5.
        int scene = names[0].Last(char.IsDigit) - '0';
        Assert.InRange(scene, 3, 7);
        Assert.All(names, n => Assert.EndsWith(scene + "(Clone)", n));
        Assert.InRange(Level._coinReward, 170, 199);
        var w = Level._spawnWaves;
        // These wave settings differ from campaign level 10 (4.5, 5, 2.5, 8, 4).
        Assert.Equal((3f, 4, 5f, 9.5f, 5), (gm._spawnPointIncreaseValue, w.hazardCount, w.spawnWait, w.waveWait, PlayerPrefs.GetInt("EnemyUnlocked")));
        Assert.Contains("_maxX = 60", Play.Do("show CameraController._maxX"));

        Card("Pistol");
        Play.Do("wait 3.1");
        Assert.Single(Units("Team01"));
        Assert.NotEmpty(Units("Team02"));
        Play.NoErrors();

        // A bot match won leaves the campaign's progress as it was.
        Battle(8, "InfiniteMode 2", "Selected01 5", "LevelUnlocked0 7");
        Click(Child(Named("MultiplayerMatchmaking(Clone)"), "PlayBotButton"));
        Card("Sniper");
        Unlock(1, 2, 3, 4, 5);
        Until(() => Time.timeScale == 0, 40);
        Play.Do("call LevelManager.Btn_Quit");
        // Winning the bot match and quitting leaves LevelUnlocked0 at 7.
        Assert.Equal(7, PlayerPrefs.GetInt("LevelUnlocked0"));
        Play.NoErrors();
    }

    [Fact]
    public void FadesParticlesTimersWaypointsFollowersAndClickSounds()
    {
        var gm = Battle(9, "GasBomb 1");
        var fader = Fader.Instance.FadeImage;
        Play.Do("wait 0.4");
        // About 0.5 s after the load (0.1 in Battle plus 0.4), the fade-in is near half alpha, and
        // it is almost clear by 1.1 s.
        Assert.InRange(fader.color.a, 0.4f, 0.6f);
        Play.Do("wait 0.6");
        Assert.True(fader.color.a < 0.05f);

        var plane = Named("SkyPlane").GetComponent<SimpleMove>();
        // 1.1 s have passed since the load, so a start of -20 moving 3 units a second gives about
        // -16.7.
        Assert.Equal(-20 + 3 * 1.1f, X(plane), 1);

        Click(gm._gasBombBtn);
        Drop(0);
        Play.Do("wait 0.3");
        var effect = Named("GasEffect(Clone)").GetComponent<ParticleSystem>();
        Play.Do("wait 1");
        // The gas effect's emission rate is between 4 and 6 a second a second after it appears.
        Assert.InRange(effect.emission.rateOverTime, 4, 6);

        var clouds = Named("Clouds");
        Drag(1500, 500);
        Play.Do("wait 1");
        // The clouds end within 0.1 units to the left of the camera.
        Assert.InRange(X(CameraController.Instance) - X(clouds.transform), 0, 0.1f); // closing in on the camera

        Click(Named("PauseButton").GetComponent<Button>());
        // Only the pause click has played the gameplay click sound at this point.
        Assert.Equal(1, gm._gameplaySFX.playCount);
        Click(Named("ResumeButton").GetComponent<Button>());

        Play.Do("wait 1.5");
        Assert.False(effect); // gone after its three seconds
        // The plane's next waypoint is reached at x 0.
        Until(() => plane.waypointIndex == 1, 3);
        Assert.Equal(0f, X(plane), 2);

        Play.Do("call GameManager.Btn_Retry", "wait 0.5");
        // Retry fades out first: about half alpha after 0.5 s, then the scene reloads and destroys
        // this fader.
        Assert.InRange(fader.color.a, 0.4f, 0.6f);
        Play.Do("wait 0.6");
        Assert.False(fader); // the scene was loaded again
        Play.NoErrors();
    }

    // ---------------- rules ----------------

    static Projectile Fire(GameObject prefab, float x, Component target, float damage)
    {
        // The shot starts 0.2 above the ground line. Its damage and target are set by hand, the
        // same way a shooting unit sets them.
        var p = UnityEngine.Object.Instantiate(prefab, new Vector3(x, Ground + 0.2f, 0), Quaternion.identity).GetComponent<Projectile>();
        (p._damage, p._enemy) = (damage, target.gameObject);
        return p;
    }
    /// <summary>
    /// The projectile prefab of the first Team01 troop in the GameManager's list.
    /// </summary>
    static GameObject Team01Shot => GameManager.Instance._troopListTeam01[0].GetComponent<TroopAI>().projectile;
    static (int, int, int) Xp => (PlayerPrefs.GetInt("CurrentXp"), PlayerPrefs.GetInt("TargetXp"), PlayerPrefs.GetInt("Level"));

    [Fact]
    public void AddXpLevelsUpForEachTargetReachedEachTargetAFifthLarger()
    {
        // Each level-up raises the target by a fifth: 100, then 120, then 144.
        Battle(10, "CurrentXp 90");
        Play.Do("call GameManager.AddXp 5");
        // 90 + 5 = 95 is still below 100, so there is no level-up.
        Assert.Equal((95, 100, 1), Xp);
        Play.Do("call GameManager.AddXp 255"); // 350: level 2 at 100, level 3 at 120 more, 130 of 144
        Assert.Equal((130, 144, 3), Xp);
        Play.NoErrors();
    }

    [Fact]
    public void LevelCompleteUnlocksTheNextLevelOfItsSceneOrAfterLevelTenTheNextScene()
    {
        // Each case reads (scene, level, key written, value). A level below 10 unlocks level + 1
        // of its scene. Level 10 writes SceneUnlocked as scene + 2 (3 → 5, 8 → 10), and
        // LevelSelected stops at 10.
        foreach (var (scene, level, key, value) in new[] { (2, 3, "LevelUnlocked2", 4), (5, 9, "LevelUnlocked5", 10), (3, 10, "SceneUnlocked", 5), (8, 10, "SceneUnlocked", 10) })
        {
            Battle(11, "SceneSelected " + scene, "LevelSelected " + level);
            Play.Do("call Win.LevelComplete");
            Assert.Equal((value, Math.Min(level + 1, 10)), (PlayerPrefs.GetInt(key), PlayerPrefs.GetInt("LevelSelected")));
        }
        Assert.False(PlayerPrefs.HasKey("LevelUnlocked8")); // level 10 unlocks no level
        Play.NoErrors();
    }

    [Fact]
    public void RewardXpAndLostRewardXpRangesPerLevel()
    {
        // One row per level: reward XP from min up to max - 1, then lost-reward XP from lostMin up
        // to lostMax - 1.
        var ranges = new[] { (30, 50, 10, 20), (30, 60, 15, 20), (40, 70, 15, 25), (50, 80, 20, 30), (50, 80, 25, 35),
            (60, 110, 30, 40), (70, 120, 35, 45), (80, 130, 40, 50), (100, 150, 45, 55), (100, 150, 50, 60) };
        for (int level = 1; level <= 10; level++)
        {
            var (min, max, lostMin, lostMax) = ranges[level - 1];
            // A target of 9999 keeps CurrentXp far below a level-up, so each reading after the
            // first differs from the one before by a single award.
            Battle(12, "LevelSelected " + level, "TargetXp 9999");
            Assert.All(Enumerable.Range(0, 40).Select(_ => Level.RewardXP()), xp => Assert.InRange(xp, min, max - 1));
            // before starts at 0, the CurrentXp that Battle sets, and is reread after every call.
            for (int i = 0, before = 0; i < 20; i++, before = PlayerPrefs.GetInt("CurrentXp"))
            {
                Play.Do("call LevelManager.LostRewardXP");
                Assert.InRange(PlayerPrefs.GetInt("CurrentXp") - before, lostMin, lostMax - 1);
            }
        }
        Play.NoErrors();
    }

    [Fact]
    public void StartCourseDropsDestroyedUnitsAndSendsTheRestOn()
    {
        Battle(13);
        Card("Pistol");
        Card("Pistol");
        Play.Do("wait 2.5");
        var trench = Trench(1);
        var (dead, alive) = (trench._troops01[0].GetComponent<TroopAI>(), trench._troops01[1]);
        // Damage equal to the unit's health kills it. About a second later the object is destroyed
        // (see the death test).
        dead.Damage(dead._health);
        Play.Do("wait 1.1");
        Assert.False(dead);
        Assert.Equal(2, trench._troops01.Count); // a dead unit never leaves the list by itself
        // StartCourse drops destroyed units from the list and sends the rest forward.
        trench.StartCourse();
        Assert.Same(alive, Assert.Single(trench._troops01));
        Play.Do("wait 0.5");
        // The unit left held x -5.2 to -4.9, so x above -4 shows it has left the trench.
        Assert.True(X(alive.transform) > -4);
        Play.NoErrors();
    }

    [Fact]
    public void ProjectileHurtsWhatItHitsUnitOrBuildingAndGoesWithItsTarget()
    {
        Battle(14, "LevelSelected 10");
        var (near, far, gone) = (Enemy(22), Enemy(24), Enemy(28));
        var bunker = Level._defenceBuildings[0].GetComponent<DefenceBuildings>();
        Play.Do("wait 0.02");
        // The shot aimed at the enemy at 24 hits the one at 22 first: near falls 30 → 23 and far
        // keeps 30. The bunker falls 150 → 143.
        Fire(Team01Shot, 20, far, 7);    // meets the nearer enemy on its way
        Fire(Team01Shot, 33, bunker, 7);
        Play.Do("wait 0.4");
        Assert.Equal((23f, 30f, 143f), (near._health, far._health, bunker._health));
        Assert.Equal(0, Host.Live.Count(g => g.tag == "Team01Projectile"));

        var shot = Fire(Team01Shot, 20, gone, 7);
        Play.Do("wait 0.02");
        UnityEngine.Object.Destroy(gone.gameObject);
        Play.Do("wait 0.02");
        // Once its target is gone, the shot still hurts what it touches: near falls 23 → 16 and
        // the shot is removed.
        near.transform.position = shot.transform.position; // walks into the shot whose target is gone
        Play.Do("wait 0.02");
        Assert.Equal(16f, near._health);
        Assert.False(shot);

        // A building brought to exactly zero: the shot still on its way to it goes too.
        Fire(Team01Shot, 33, bunker, 143);
        shot = Fire(Team01Shot, 31, bunker, 7);
        Play.Do("wait 1");
        Assert.Equal(("Dead", false), (bunker.tag, (bool)shot));
        Play.NoErrors();
    }

    [Fact]
    public void GasHurtsBothTeamsButSparesTeam01ArrivingAfterTheMask()
    {
        var gm = Battle(15, "GasBomb 1");
        Card("Pistol");
        Play.Do("wait 2.5");
        var (held, enemy) = (Units("Team01")[0], Enemy(-6.5f)); // the enemy faces away, at the tank
        Click(gm._gasBombBtn);
        // Gas at -5.5 covers both the held pistol at about -5 and the enemy at -6.5.
        Drop(-5.5f);
        Play.Do("call GameManager.EnableMaskForTroops");
        Card("Pistol"); // starts inside the gas
        var masked = Units("Team01").Single(u => u != held);
        Play.Do("wait 3.1");
        // The held pistol falls 60 → 30 and the enemy dies, while the pistol deployed after the
        // mask keeps all 60.
        Assert.Equal((30f, "Dead", 60f), (held._health, enemy.tag, masked._health));
        Assert.InRange(X(masked), -5.2f, -4.9f);
        Play.NoErrors();
    }

    [Fact]
    public void Team01HoldsOnlyInALockedTrenchTeam02InAnyUntilFiveCharge()
    {
        Battle(16);
        Card("Pistol");
        Play.Do("wait 2.5");
        var first = Units("Team01")[0];
        Unlock(1, 3);
        Card("Pistol");
        var second = Units("Team01").Single(u => u != first);
        // Four enemies stay in the open trench at 21.4. Adding a fifth sends all of them on.
        var enemies = Enumerable.Range(0, 4).Select(_ => Enemy(21.4f)).ToList(); // in open trench 3
        Play.Do("wait 2");
        Assert.All(enemies, e => Assert.Equal(21.4f, X(e)));
        enemies.Add(Enemy(21.4f));
        Play.Do("wait 1.5");
        Assert.All(enemies, e => Assert.True(X(e) < 21.2f));
        Play.Do("wait 0.6");
        Assert.InRange(X(first), -5.2f, -4.9f);
        Assert.InRange(X(second), 6.8f, 7.0f); // through trench 1, held at locked trench 2
        Play.NoErrors();
    }

    [Fact]
    public void TroopShootsItsEnemyThroughTheShootClipEvents()
    {
        Battle(17);
        Card("Pistol");
        Play.Do("wait 2.5");
        var (pistol, enemy) = (Units("Team01")[0], Enemy(-0.5f));
        Func<Projectile[]> shots = () => Host.Live.Where(g => g.tag == "Team01Projectile").Select(g => g.GetComponent<Projectile>()).ToArray();
        Play.Do("wait 0.06");
        // The target is picked within 0.06 s, but the shot only appears at the animation's Shoot
        // event, about 0.2 s in.
        Assert.Same(enemy.transform, pistol._enemy);
        Assert.Empty(shots()); // the animation has not reached its Shoot event
        Play.Do("wait 0.14");
        var shot = Assert.Single(shots());
        Assert.Equal((6f, enemy.gameObject), (shot._damage, shot._enemy));
        Assert.True(pistol._muzzle.isPlaying);
        Play.Do("wait 0.3");
        Assert.False(pistol._muzzle.isPlaying); // StopShoot
        // A pistol shot does 6, so 30 → 24, then 24 → 18 after the next shot.
        Assert.Equal(24f, enemy._health);
        Play.Do("wait 1.5");
        Assert.Equal(18f, enemy._health); // the next shot after timeBtwShots
        Play.NoErrors();
    }

    [Fact]
    public void TroopDiesAtZeroHealthTaggedDeadCountedInInfiniteModeThenRemoved()
    {
        Battle(18, "InfiniteMode 1");
        Card("Pistol");
        var (ours, enemy) = (Units("Team01")[0], Enemy(40));
        Play.Do("wait 0.1");
        // At 1 health the enemy is still tagged Team02 and not yet counted as a kill.
        enemy.Damage(enemy._health - 1);
        Assert.Equal(("Team02", 0), (enemy.tag, Level._killCount));
        enemy.Damage(1);
        // Damage to an already dead unit is not counted again: the kill text stays "1".
        enemy.Damage(5);
        ours.Damage(ours._health);
        Assert.Equal(("Dead", "Dead"), (enemy.tag, ours.tag));
        Assert.Equal(("1", "1", 1, 1), (Level._killText.text, Level._deathText.text, PlayerPrefs.GetInt("BestKill"), PlayerPrefs.GetInt("BestDeath")));
        float x = X(enemy);
        Play.Do("wait 0.9");
        // A dead unit does not move before it is removed about a second later.
        Assert.Equal(x, X(enemy));
        Play.Do("wait 0.2");
        Assert.False(enemy);
        Assert.False(ours);
        Play.NoErrors();
    }

    [Fact]
    public void VehicleIsDestroyedAtZeroHealth()
    {
        Battle(19);
        var tank = Named("Tank(Clone)").GetComponent<VehicleController>();
        var shot = Level._spawnWaves._team02Troops[0].GetComponent<TroopAI>().projectile;
        // A Team02 shot is used against our tank. 299 damage leaves it at 1, so its health starts
        // at 300.
        Fire(shot, -5, tank, 299);
        Play.Do("wait 0.4");
        Assert.Equal(1f, tank._health);
        Fire(shot, -5, tank, 1);
        Play.Do("wait 0.4");
        Assert.False(tank);
        Play.NoErrors();
    }

    [Fact]
    public void CameraDragPansWithinTheLevelButNotWhileAiming()
    {
        var gm = Battle(20, "GasBomb 1");
        var cam = CameraController.Instance;
        Drag(1500, 500);
        // A 1000 px drag to the left pans the camera 1000 / 108 ≈ 9.26 units right.
        Assert.Equal(1000 / 108f, X(cam), 3);
        Drag(1500, 500);
        Assert.Equal(15, X(cam)); // the level's end limit
        // A 1700 px drag to the right would take the camera below 0, so it stops where it started.
        Drag(200, 1900);
        Assert.Equal(0, X(cam)); // where it started
        Click(gm._gasBombBtn);
        // y 313 is the ground line (540 - 2.1 * 108 = 313.2). While aiming, the drag drops the
        // bomb and leaves the camera still.
        Drag(1500, 500, 313); // aims and drops instead
        Assert.Equal((0f, 1), (X(cam), Count("GasBomb(Clone)")));
        Drag(1500, 500);
        Assert.Equal(1000 / 108f, X(cam), 3);
        Play.NoErrors();
    }

    [Fact]
    public void AirUnitHoldsUntilItsMarkerIsPlacedThenFliesToTheEndAndGoes()
    {
        Battle(21);
        Play.Do("call GameManager.FireJetPlane 60", "wait 0.5");
        var jet = Named("TroopJet(Clone)");
        // The jet waits at its air spawn point until _justSpawned is cleared.
        Assert.Equal(new Vector3(-14, 3.5f, 0), jet.transform.position);
        jet.GetComponent<TroopsSpawn>()._justSpawned = false; // as Crosshairs does once the marker is down
        Play.Do("wait 1");
        // After being released, the jet flies about 8 units in 1 s at a constant height.
        Assert.Equal(-6f, jet.transform.position.x, 1);
        Assert.Equal(3.5f, jet.transform.position.y);
        Until(() => !jet, 15);
        // The flight to the end takes more than 15 s of game time.
        Assert.True(Time.time > 15);
        Play.NoErrors();
    }
}
