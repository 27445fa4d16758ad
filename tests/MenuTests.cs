/*
 * Drives the Menu scene through the Play and Host helpers. Each test starts a first launch or a
 * relaunch with chosen saved values, presses buttons by their scene path, lets simulated time
 * pass, and then checks the panels, texts and PlayerPrefs the menu leaves behind. The first group
 * plays whole jobs: profile, wallet and rank, unit unlocks, missions, deck, store, settings,
 * language, lucky wheel, navigation, notices and skins. The second group checks the single rules
 * those jobs lean on, such as XP carry-over, refused payments and wheel prizes. Every test
 * launches before calling Find, Click or Pref, because these read the live scene and the values
 * that launch saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using UnityEngine;
using UnityEngine.Experimental.U2D.Animation;
using UnityEngine.UI;
using Xunit;

// The menu's jobs played through the Menu scene of play/, then the rules they rest on.
public class MenuTests
{
    // Starts the menu with some saved values ("KEY VALUE"), on a first launch or keeping the saved profile.
    static MenuManager Launch(bool keepPrefs, int seed, params string[] prefs)
    {
        // With keepPrefs false the menu starts as on a first launch. With true it keeps what the
        // previous launch saved, so Relaunch sees the profile, wallet and rank written earlier.
        Play.Fresh(1, seed, keepPrefs);
        // Each "KEY VALUE" becomes a "pref KEY VALUE" command, so Menu("Coins 250") runs "pref
        // Coins 250" and then "wait 0.1". The trailing wait lets the scene run before the caller
        // checks it.
        Play.Do(prefs.Select(p => "pref " + p).Append("wait 0.1").ToArray());
        return MenuManager.Instance;
    }
    /// <summary>
    /// Both use seed 1; only Spin and the direct Launch calls choose the seed themselves.
    /// </summary>
    static MenuManager Menu(params string[] prefs) => Launch(false, 1, prefs);
    static MenuManager Relaunch(params string[] prefs) => Launch(true, 1, prefs);

    // A scene object by the end of its path ("StorePanel/BtnClose"); Click presses its button as a player would.
    static GameObject Find(string path) => Host.Live.First(g => ("/" + PathOf(g)).EndsWith("/" + path));
    /// <summary>
    /// Walks up through the parents and joins the names from the root down with "/".
    /// </summary>
    static string PathOf(GameObject g) => g.transform.parent == null ? g.name : PathOf(g.transform.parent.gameObject) + "/" + g.name;
    /// <summary>
    /// Reads activeSelf, so a panel counts as open even while a parent is inactive.
    /// </summary>
    static bool Open(string path) => Find(path).activeSelf;
    static void Click(string path) => Play.Click(Find(path).GetComponent<Button>());

    static string Notice => PanelReward.Instance.txt_com.text;
    /// <summary>
    /// The notice's visibility is read from its scale, and after closing the tests expect any scale
    /// other than one.
    /// </summary>
    static bool NoticeShown => PanelReward.Instance._panelReward.transform.localScale == Vector3.one;
    static int Pref(string key) => PlayerPrefs.GetInt(key);
    /// <summary>
    /// The names of DeckContent's children in order, such as "ShotGun(Clone)", one per card in the
    /// deck.
    /// </summary>
    static string[] Cards => Find("DeckPanel/DeckContent").transform.Cast<Transform>().Select(c => c.gameObject.name).ToArray();

    // Runs frames until the scene changes; returns the seconds it took.
    static float UntilScene(int index)
    {
        float start = Time.time;
        // Stops after 200 frames, so a scene that never loads fails the assert below instead of
        // looping forever. The returned time lets a caller check how long a fade took.
        for (int i = 0; i < 200 && Host.ActiveSceneIndex != index; i++) Host.Step();
        Assert.Equal(index, Host.ActiveSceneIndex);
        return Time.time - start;
    }

    [Fact]
    public void FirstLaunchProfileThenALaterLaunchSkipsIt()
    {
        // On a first launch the name panel opens.
        var m = Menu();
        Assert.True(m._setNamePanel.activeSelf);
        Play.Do("type MenuManager._setName Ann", "type MenuManager._setAge 12", "wait 0.1");
        // A name and an age are not enough; the agreement toggle is required too. Clearing the age
        // after ticking the toggle turns the button off again.
        Assert.False(m._submitButton.interactable);
        Play.Do("toggle MenuManager._checkAgreed on", "type MenuManager._setAge", "wait 0.1");
        Assert.False(m._submitButton.interactable);
        Play.Do("type MenuManager._setAge 12", "wait 0.1");
        Assert.True(m._submitButton.interactable);

        // A listed word in the name: a notice, nothing saved, the panel stays.
        Play.Do("type MenuManager._setName 我是管理员", "click MenuManager._submitButton");
        // Checks three things: the refusal notice text, that NAME was never written, and that the
        // panel is still open.
        Assert.Equal(("昵称包含敏感词，请重新填写", false, true), (Notice, PlayerPrefs.HasKey("NAME"), m._setNamePanel.activeSelf));

        // Logged captures what the valid submit writes to the log, so the ad SDK line can be
        // checked below.
        var log = Play.Logged(() => Play.Do("type MenuManager._setName Ann", "click MenuManager._submitButton", "wait 0.1"));
        // An age of 12 sets the age restriction; later in this test an age of 13 clears it.
        Assert.Equal(("Ann", 12, true), (PlayerPrefs.GetString("NAME"), Pref("AGE"), m._ageRestriction));
        Assert.Equal((false, true), (m._setNamePanel.activeSelf, m._tutorialPanel.activeSelf));
        Assert.Contains("Init$LoadComplete", log); // the ad SDK was started and answered
        // The 1.1 s wait outlasts the close, so CheckTutorial runs with the tutorial already done
        // and must not reopen it.
        Play.Do("call MenuManager.CloseTutorial", "wait 1.1", "call MenuManager.CheckTutorial");
        Assert.False(m._tutorialPanel.activeSelf); // the tutorial shows once

        // The relaunch shows the saved name, skips the name and tutorial panels, and restores the
        // restriction from the saved AGE of 12.
        m = Relaunch();
        Assert.Equal(("Ann", false, false, true), (m._playerName.text, m._setNamePanel.activeSelf, m._tutorialPanel.activeSelf, m._ageRestriction));
        Play.Do("type MenuManager._setAge 13", "call MenuManager.SetAge");
        Assert.False(m._ageRestriction);
        Play.NoErrors();
    }

    [Fact]
    public void FirstLaunchWalletAndRankThenSavedOnes()
    {
        var m = Menu();
        // First-launch defaults are 100 coins, 5 gems and level 1 with 0 of 100 XP. They show in
        // the texts and are written to prefs straight away.
        Assert.Equal(("100", "5", "1", "0", "100"), (m._totalCoinTxt.text, m._totalGemsTxt.text, m._levelText.text, m._currentXpLevel.text, m._targetLevel.text));
        Assert.Equal((0f, 100f), (m._xpSlider.value, m._xpSlider.maxValue));
        Assert.Equal("5", Play.Get<Gems>()._gemsText.text);
        Assert.Equal((100, 5, 0, 100, 1), (Pref("Coins"), Pref("Gems"), Pref("CurrentXp"), Pref("TargetXp"), Pref("Level")));

        // 150 XP from 0/100: the first 100 reach level 2, the other 50 carry over, and the target
        // becomes 120.
        Play.Do("call MenuManager.AddXp 150");
        Assert.Equal(("2", "50", "120"), (m._levelText.text, m._currentXpLevel.text, m._targetLevel.text));
        Assert.Equal((50f, 120f), (m._xpSlider.value, m._xpSlider.maxValue));

        // Coins and Gems are overridden for this launch, while level 2 and the 50 XP come from
        // what the previous launch saved.
        m = Relaunch("Coins 250", "Gems 40");
        Assert.Equal(("250", "40", "2", "50"), (m._totalCoinTxt.text, m._totalGemsTxt.text, m._levelText.text, m._currentXpLevel.text));
        Assert.Equal("40", Play.Get<Gems>()._gemsText.text);
        Play.NoErrors();
    }

    [Fact]
    public void EachRankUnlocksItsUnitOnce()
    {
        // Launching at level 2 unlocks the shotgun unit: its level is written as 1, the unlock
        // panel shows, and RankProgressed moves to 2.
        var m = Menu("CurrentXp 0", "TargetXp 120", "Level 2");
        Assert.Equal(1, Pref("ShotGunLevel"));
        Assert.True(m._troopUnlockedPanel.activeSelf);
        Assert.Equal("猎枪兵\n解锁", m._unlockedTroopDescription.text);
        Assert.Equal(2, Pref("RankProgressed"));

        // RankProgressed 2 is already saved, so the relaunch shows no unlock panel.
        m = Relaunch();
        Assert.Equal(1, Pref("ShotGunLevel"));
        Assert.False(m._troopUnlockedPanel.activeSelf);

        // Each rank is paired with the pref key of the unit it unlocks. _TroopSprite[i + 1] is
        // that unit's sprite, with index 0 holding the shotgun's.
        var ranks = new[] { (4, "SMGLevel"), (7, "CrossbowLevel"), (10, "BazookaLevel"), (12, "SniperSoldier"), (15, "TaserSoldier"),
            (20, "FlameSoldier"), (23, "JetPlane"), (25, "JetShooter") };
        for (int i = 0; i < ranks.Length; i++)
        {
            m._level = ranks[i].Item1;
            m.NewTroopUnlock();
            // The second call at the same rank must leave the pref at 1.
            m.NewTroopUnlock();
            Assert.Equal(1, Pref(ranks[i].Item2));
            Assert.Same(m._TroopSprite[i + 1], m._troopUnlockedImage.sprite);
        }
        // After rank 25, RankProgressed is 25, and setting the level down to 24 does not lower it.
        m._level = 24;
        m.NewTroopUnlock();
        Assert.Equal(25, Pref("RankProgressed"));
        Play.NoErrors();

        // Level 5 with RankProgressed 2 skips past rank 4 in one match. The SMG is still unlocked,
        // and progress becomes 4.
        Menu("CurrentXp 0", "TargetXp 207", "Level 5", "RankProgressed 2"); // one match rose past rank 4
        Assert.Equal((1, 4), (Pref("SMGLevel"), Pref("RankProgressed")));
        // A saved SMGLevel of 5 is not reset to 1, while progress still advances to 4.
        Menu("CurrentXp 0", "TargetXp 207", "Level 5", "RankProgressed 2", "SMGLevel 5"); // already bought and maxed
        Assert.Equal((5, 4), (Pref("SMGLevel"), Pref("RankProgressed")));
    }

    [Fact]
    public void MissionSceneLevelAndLoad()
    {
        // The LevelUnlocked keys count scenes from 0, so LevelUnlocked2 gives the third scene
        // (button 03) three levels. InfiniteMode 1 marks the previous game as infinite.
        var m = Menu("LevelUnlocked2 3", "InfiniteMode 1"); // the last game was infinite
        Click("Navigation/BtnMissions");
        Assert.True(Open("MissionsPanel"));
        // With no SceneUnlocked saved, four scene buttons are enabled.
        Assert.Equal(4, m._sceneButtons.Count(b => b.interactable));
        Click("MissionsPanel/BtnScene03");
        Assert.True(Open("MissionDetail03"));
        // Opening scene 03 saves SceneSelected 2 and clears InfiniteMode back to 0.
        Assert.Equal((2, 0), (Pref("SceneSelected"), Pref("InfiniteMode")));
        var details = Find("MissionDetail03").GetComponent<MissionDetails>();
        Assert.Equal(3, details._levelsButton.Count(b => b.interactable));
        Click("MissionDetail03/Level03");
        // Level03 saves LevelSelected 3 and gives the third image, index 2, its selected sprite.
        Assert.Equal((3, "Level03Selected"), (Pref("LevelSelected"), details._levelsImg[2].sprite.name));
        // Scene01Open reuses the panel with scene 01's count: one level is enabled and the
        // selection goes back to 1.
        details.Scene01Open(); // the same panel on a scene with fewer levels unlocked
        Assert.Equal((1, 1), (details._levelsButton.Count(b => b.interactable), Pref("LevelSelected")));
        Click("MissionDetail03/BtnPlay");
        Play.NoErrors();
        // Play loads build index 2 after roughly one second.
        Assert.InRange(UntilScene(2), 0.95f, 1.1f); // after the fade
        Assert.Equal("GameScene", Host.ActiveSceneName);
    }

    [Fact]
    public void InfiniteMultiplayerAndTutorialModes()
    {
        // Each entry gives the panel to open first (or null), the mode button, and the expected
        // InfiniteMode. Only the infinite mode goes through its map panel, where scene 05 saves
        // SceneSelected 4.
        foreach (var (open, button, mode) in new[] { ("MissionsPanel/BtnInfiniteMode", "InfiniteMissionMapPanel/BtnInfiniteScene05", 1),
            (null, "MissionsPanel/BtnMultiplayer", 2), (null, "MissionsPanel/BtnTutorial", 3) })
        {
            Menu();
            Click("Navigation/BtnMissions");
            if (open != null) Click(open);
            Click(button);
            Play.NoErrors();
            UntilScene(2);
            Assert.Equal(mode, Pref("InfiniteMode"));
            if (mode == 1) Assert.Equal(4, Pref("SceneSelected"));
        }
    }

    static TroopsUpdate Deck()
    {
        Click("Navigation/BtnTroop");
        Click("TroopsPanel/BtnDeck");
        // Waits 1.1 s before anything in the deck panel is read.
        Play.Do("wait 1.1");
        return TroopsUpdate.Instance;
    }

    [Fact]
    public void UnitStatsUpgradesAndLocks()
    {
        // The 2000 coins pay for the upgrades and the bundle below.
        var m = Menu("Coins 2000");
        var t = Deck();
        Click("Units/PistolSoldier");
        Assert.Equal(("手枪兵", true), (t.TroopDetail.text, t._InfoPanel.activeSelf));
        // At level 1 the pistol soldier has damage 6 of a maximum 15 and health 60 of 90.
        Assert.Equal((6f, 15f, 60f, 90f), (t._damage.value, t._damage.maxValue, t._health.value, t._health.maxValue));
        Assert.Equal("升级 \n'200", t._updatePriceTxt.text);
        // The upgrade costs 200 coins: 2000 falls to 1800, the level becomes 2 and damage rises to
        // 8.
        Click("InfoPanel/BtnUpdate");
        Play.Do("wait 0.2");
        Assert.Equal((1800, 2), (Pref("Coins"), Pref("PistolLevel")));
        Assert.Equal(("1800", 8f), (m._totalCoinTxt.text, t._damage.value));

        // Locked below its rank until a bundle is bought.
        Click("Units/ShotGunSoldier");
        Play.Do("wait 0.1");
        // A fresh launch is at level 1 and the shotgun needs rank 2, so both buttons are off and
        // the price text shows the rank needed.
        Assert.False(t._selectButton.interactable || t._updateButton.interactable);
        Assert.Equal("2级解锁", t._updatePriceTxt.text);
        Click("TroopsPanel/BtnUnlockAllTroops");
        Play.Do("wait 0.1");
        Assert.True(t._selectButton.interactable && t._updateButton.interactable);
        Click("InfoPanel/BtnUpdate");
        // The bundle and this purchase together take the coins from 1800 down to 100, and the
        // shotgun level is now 1.
        Assert.Equal((100, 1), (Pref("Coins"), Pref("ShotGunLevel")));
        Click("InfoPanel/BtnUpdate"); // 200 more than there is
        // Refused: the no-coins popup opens and neither coins nor level change.
        Assert.True(m._noCoinsPopup.activeSelf);
        Assert.Equal((100, 1), (Pref("Coins"), Pref("ShotGunLevel")));

        Click("Units/GrenadeItem");
        Assert.Equal(("手榴弹", 40f), (t.TroopDetail.text, t._damage.maxValue));

        // A saved PistolLevel of 5 is the maximum: the price text shows the maximum label,
        // upgrading is off and selecting is still on.
        Relaunch("PistolLevel 5");
        t = Deck();
        Click("Units/PistolSoldier");
        Play.Do("wait 0.1");
        Assert.Equal(("最大", false, true), (t._updatePriceTxt.text, t._updateButton.interactable, t._selectButton.interactable));
        Play.NoErrors();
    }

    static void AddCard(string unit)
    {
        Click("Units/" + unit);
        Click("InfoPanel/BtnSelect");
        Play.Do("wait 0.1");
    }

    [Fact]
    public void DeckCardsSavedThroughTroopIDAndUnlocks()
    {
        // Level 12 reaches the sniper's rank, which the last AddCard needs. The coins and gems pay
        // for the slots and bundles.
        var m = Menu("Coins 3000", "Gems 200", "CurrentXp 0", "TargetXp 100", "Level 12");
        var t = Deck();
        // The starting deck holds only the pistol card.
        Assert.Equal(new[] { "Pistol(Clone)" }, Cards);
        AddCard("PistolSoldier");
        Assert.Single(Cards); // no twins
        AddCard("ShotGunSoldier");
        AddCard("SMGSoldier");
        AddCard("CrossbowSoldier");
        // After four adds into three slots, the pistol card is no longer in the deck.
        Assert.Equal(new[] { "ShotGun(Clone)", "SMG(Clone)", "CrossBow(Clone)" }, Cards); // at most 3
        // Clicking a card in the deck removes it, which leaves two.
        Click("DeckContent/SMG(Clone)");
        Play.Do("wait 0.1");
        Assert.Equal(2, Cards.Length);

        // Slots: one for gems, one for coins, then the rest for gems.
        Click("DeckPanel/BtnUnlockOneDeck");
        Assert.Equal("成功解锁一个卡槽", Notice);
        Click("DeckPanel/BtnUnlockDeck");
        // From 200 gems and 3000 coins, the two slots cost 50 gems and 500 coins, and DeckLimit
        // rises from 3 to 5.
        Assert.Equal((5, 150, 2500), (Pref("DeckLimit"), Pref("Gems"), Pref("Coins")));
        // There are three lock icons, and the first two go off with the slots just bought.
        Assert.Equal(new[] { false, false, true }, t._lockedDeckIcon.Select(i => i.activeSelf));
        AddCard("BazookaSoldier");
        AddCard("SniperSoldier");
        Assert.Equal(4, Cards.Length);

        Click("DeckPanel/BtnClose");
        // Closing saves the cards by position as troop IDs: ShotGun 1, CrossBow 3, Bazooka 4 and
        // Sniper 5. No fifth key is written.
        Assert.Equal((1, 3, 4, 5), (Pref("Selected01"), Pref("Selected02"), Pref("Selected03"), Pref("Selected04")));
        Assert.False(PlayerPrefs.HasKey("Selected05"));
        Assert.Equal(new List<int> { 1, 3, 4, 5 }, m._selectedTroopsID);
        Play.Do("wait 1.1");
        // After the closing wait, the panel is off and its card objects are cleared.
        Assert.Equal((false, 0), (m._DeckPanel.activeSelf, Cards.Length));

        Click("TroopsPanel/BtnDeck");
        // Reopening rebuilds the cards from the saved IDs in their saved order.
        Assert.Equal(new[] { "ShotGun(Clone)", "CrossBow(Clone)", "Bazooka(Clone)", "Sniper(Clone)" }, Cards);
        Click("DeckPanel/BtnUnlockAllDeck");
        // Buying all slots raises the limit straight to 6 and takes the gems from 150 to 50.
        Assert.Equal((6, 50), (Pref("DeckLimit"), Pref("Gems"))); // all six, not three more
        Assert.All(t._lockedDeckIcon, i => Assert.False(i.activeSelf));
        Click("DeckPanel/BtnUnlockAllDeck");
        // A second try is refused with a notice, and the gems are untouched.
        Assert.Equal(("您已解锁所有卡槽，无需重复解锁", 50), (Notice, Pref("Gems")));

        // Bundles.
        Click("TroopsPanel/BtnUnlockAllTroopsAndJets");
        // The combined bundle takes the coins from 2500 to 612 and sets both flags.
        Assert.Equal((612, 1, 1), (Pref("Coins"), Pref("AllTroopsUnlocked"), Pref("AllJetUnlocked")));
        Click("TroopsPanel/BtnUnlockAllJets");
        // The jets are already owned through the combined bundle, so this is refused and costs
        // nothing.
        Assert.Equal(("您已解锁所有战机，无需重复解锁", 612), (Notice, Pref("Coins")));

        // Refused: once the notice is closed, the store opens on the page that sells what was missing.
        Menu("Coins 100");
        Click("Navigation/BtnTroop");
        Click("TroopsPanel/BtnUnlockAllJets");
        Click("PanelReward/Panel/BtnClose");
        // A purchase short of coins leads to the coins page.
        Assert.True(Open("StorePanel") && Open("CoinsPage") && !Open("NoAdsPage"));
        Click("StorePanel/BtnClose");
        Deck();
        Click("DeckPanel/BtnUnlockOneDeck");
        Click("PanelReward/Panel/BtnClose");
        // A slot paid with gems leads to the no-ads page, and DeckLimit is never written.
        Assert.True(Open("StorePanel") && Open("NoAdsPage") && !Open("CoinsPage"));
        Assert.False(PlayerPrefs.HasKey("DeckLimit"));
        Play.NoErrors();
    }

    [Fact]
    public void StoreBombsAndCoinPacks()
    {
        var m = Menu("Coins 350", "GasBomb 3", "GrenadeBomb 3");
        // Even after NoAdsPanel is called first, the store still opens on the coins page.
        IAPController.Instance.NoAdsPanel();
        Click("Navigation/BtnStore");
        Assert.True(Open("StorePanel") && Open("CoinsPage") && !Open("NoAdsPage"));
        Click("StorePanel/BtnNoAdsTab");
        Assert.True(Open("NoAdsPage") && !Open("CoinsPage"));
        Click("StorePanel/BtnCoinsTab");
        Assert.True(Open("CoinsPage") && !Open("NoAdsPage"));

        // Each gas bomb costs 100 coins. Two clicks take the count from 3 to 5 and the coins from
        // 350 to 150; the third click is at the maximum and spends nothing.
        for (int i = 0; i < 3; i++) Click("CoinsPage/BtnBuyGasBomb");
        Assert.Equal((5, 150), (Pref("GasBomb"), Pref("Coins"))); // the third is past the maximum
        Click("CoinsPage/BtnBuyGrenadeBomb");
        // A grenade costs 100: the coins go from 150 to 50 and the count to 4.
        Assert.Equal((4, 50), (Pref("GrenadeBomb"), Pref("Coins")));
        Assert.Equal(("5", "4", "50"), (m._gasBombCountTxt.text, m._grenadeCountTxt.text, m._totalCoinTxt.text));
        Click("CoinsPage/BtnBuyGrenadeBomb"); // 100 needs more than 50
        Assert.True(m._noCoinsPopup.activeSelf);
        Assert.Equal((4, 50), (Pref("GrenadeBomb"), Pref("Coins")));

        Click("CoinsPage/BtnCoinPack01"); // billing answers unpaid
        Assert.True(m._purchaseFailedPanel.activeSelf);
        Assert.Equal(50, m._totalCoin);
        // Calling each completion handler directly adds the five packs to the wallet: 38000 coins
        // together, taking 50 to 38050.
        Play.Do("call MenuManager.OnCoin01PurchaseComplete", "call MenuManager.OnCoin02PurchaseComplete", "call MenuManager.OnCoin03PurchaseComplete",
            "call MenuManager.OnCoin04PurchaseComplete", "call MenuManager.OnCoin05PurchaseComplete");
        Assert.Equal((38050, "38050"), (Pref("Coins"), m._totalCoinTxt.text));
        Play.NoErrors();
    }

    [Fact]
    public void SettingsVolumesSavedAndQuality()
    {
        var m = Menu();
        Click("Navigation/BtnSettings");
        // The sliders change the volumes at once, but the Music pref is not written yet.
        Play.Do("slide MenuManager._musicSlider 0.3", "slide MenuManager._sFXSlider 0.6", "wait 0.1");
        Assert.Equal((0.3f, 0.6f, false), (m._music.volume, m._sFX.volume, PlayerPrefs.HasKey("Music")));
        // Each quality button is paired with the quality level index it should set.
        foreach (var (button, level) in new[] { ("BtnLowQuality", 0), ("BtnMedQuality", 2), ("BtnHighQuality", 5) })
        {
            Click("SettingsPanel/" + button);
            Assert.Equal(level, QualitySettings.GetQualityLevel());
        }
        // Closing the panel is what writes Music and SFX.
        Click("SettingsPanel/BtnClose");
        Assert.Equal((0.3f, 0.6f), (PlayerPrefs.GetFloat("Music"), PlayerPrefs.GetFloat("SFX")));
        Play.Do("wait 1.1");
        Assert.False(m._settingsPanel.activeSelf);

        // The relaunch restores both sliders from the saved values.
        m = Relaunch();
        Assert.Equal((0.3f, 0.6f), (m._musicSlider.value, m._sFXSlider.value));
        Play.NoErrors();
    }

    [Fact]
    public void LanguagePickedOnceThenToggledEvery3s()
    {
        var m = Menu();
        // A first launch picks Chinese and saves LanguageSetted as 1.
        Assert.Equal(("Chinese", 1), (LocalizationManager.CurrentLanguage, Pref("LanguageSetted")));
        LocalizationManager.CurrentLanguage = "English";
        // Once LanguageSetted is saved, China() leaves the current English in place.
        m.China();
        Assert.Equal("English", LocalizationManager.CurrentLanguage);

        // After the language button the language toggles every 3 s: it is unchanged at 2.9 s,
        // Chinese at 3.1 s and English again at 6.1 s.
        Click("Navigation/BtnLanguage");
        Play.Do("wait 2.9");
        Assert.Equal("English", LocalizationManager.CurrentLanguage);
        Play.Do("wait 0.2");
        Assert.Equal("Chinese", LocalizationManager.CurrentLanguage);
        Play.Do("wait 3");
        Assert.Equal("English", LocalizationManager.CurrentLanguage);
        Play.NoErrors();
    }

    static WheelSpin Spin(int seed)
    {
        // The seed decides where the wheel stops.
        Launch(false, seed);
        var wheel = Play.Get<WheelSpin>();
        Click("LuckyWheelPanel/BtnSpin");
        // The spin button stays off while the wheel turns, and 8 s are allowed for it to stop.
        Assert.False(wheel._spin.interactable);
        Play.Do("wait 8");
        return wheel;
    }

    [Fact]
    public void LuckyWheelSpinsGrantsAndTells()
    {
        var wheel = Spin(1);
        // Once the wheel stops, the spin panel is closed, the button is still off, the notice is
        // at full scale and LuckWheelTime is saved for the timer.
        Assert.Equal((false, false, true, true), (wheel._spinPanel.activeSelf, wheel._spin.interactable, NoticeShown, PlayerPrefs.HasKey("LuckWheelTime")));
        // The notice title is checked, and its body is expected to be a fixed prefix followed by
        // the wheel's own win text.
        Assert.Equal(("恭喜", "您赚了" + Find("LuckyWheelPanel/WinText").GetComponent<Text>().text), (PanelReward.Instance.txt_title.text, Notice));
        Play.NoErrors();
    }

    [Fact]
    public void NavigationQuitAndCloseHandlers()
    {
        var m = Menu();
        // Escape closes each tab's panel within the 1.1 s wait.
        foreach (var (button, panel) in new[] { ("BtnTroop", "TroopsPanel"), ("BtnMissions", "MissionsPanel"), ("BtnStore", "StorePanel"),
            ("BtnSettings", "SettingsPanel"), ("BtnLanguage", "LanguagesPanel") })
        {
            Click("Navigation/" + button);
            Assert.True(Open(panel), panel);
            Play.Do("key escape", "wait 1.1");
            Assert.False(Open(panel), panel);
        }
        Click("Navigation/BtnMain");
        // On the main page Escape opens the exit panel instead.
        Play.Do("key escape", "wait 0.1");
        Assert.True(m._exitPanel.activeSelf);
        Click("ExitPanel/BtnNo");
        Play.Do("wait 1.1");
        Assert.False(m._exitPanel.activeSelf);
        Click("Navigation/BtnQuit"); // on the main page: asks again
        Click("ExitPanel/BtnYes");
        // Yes sets Host.QuitRequested, which is cleared again after the check.
        Assert.True(Host.QuitRequested);
        Host.QuitRequested = false;

        // Level 2 lets the NewTroopUnlock call below show the shotgun panel.
        m._level = 2;
        // Each entry is an opener (a path, a "call" command, or null) and the panel that must then
        // close. A null panel only opens a parent; a null opener closes a panel opened by an
        // earlier entry, here MissionsPanel and StorePanel.
        foreach (var (open, panel) in new[] { ("SetNamePanel/BtnTerms", "TermsPanel"), ("SetNamePanel/BtnConditions", "ConditionsPanel"),
            ("call MenuManager.CheckTutorial", "TutorialPanel"), ("call MenuManager.NewTroopUnlock", "TroopUnlockedPanel"),
            ("call MenuManager.NoCoinPopUp", "NoCoinsPopup"), ("MainPage/BtnVehicle", "VehiclePanel"), ("Navigation/BtnMissions", null),
            ("BtnInfiniteMode", "InfiniteMissionMapPanel"), (null, "MissionsPanel"), ("Navigation/BtnStore", null),
            ("BtnCoinPack01", "PurchaseFailedPanel"), (null, "StorePanel"), ("Navigation/BtnSettings", "SettingsPanel"), ("Navigation/BtnLanguage", "LanguagesPanel") })
        {
            if (open != null && open.StartsWith("call ")) Play.Do(open);
            else if (open != null) Click(open);
            if (panel == null) continue;
            Assert.True(Open(panel), panel);
            // MissionsPanel closes through BtnBack; every other panel closes through BtnClose.
            Click(panel + (panel == "MissionsPanel" ? "/BtnBack" : "/BtnClose"));
            Play.Do("wait 1.1");
            Assert.False(Open(panel), panel);
        }
        Play.NoErrors();
    }

    [Fact]
    public void NoticeShowsAndItsCloseRunsTheCallback()
    {
        Menu();
        int closed = 0;
        var p = PanelReward.Instance;
        // An empty button text gets the default label, and closing the notice runs the callback
        // once.
        p.SetMsgInfo("标题", "内容", "", () => closed++);
        Assert.True(NoticeShown);
        Assert.Equal(("标题", "内容", "领取"), (p.txt_title.text, p.txt_com.text, p.txt_btnTxt.text));
        Click("PanelReward/Panel/BtnClose");
        Assert.False(NoticeShown);
        Assert.Equal(1, closed);
        // With no callback given, closing the notice again leaves the count at 1.
        p.SetMsgInfo("标题", "内容", "确定");
        Assert.Equal("确定", p.txt_btnTxt.text);
        Click("PanelReward/Panel/BtnClose");
        Assert.Equal(1, closed);
        Play.NoErrors();
    }

    [Fact]
    public void SavedSkinDressesAllSixParts()
    {
        // Each skin index is paired with the label its parts should use; skin 0 uses the empty
        // label.
        foreach (var (skin, label) in new[] { (0, ""), (1, "Blue"), (2, "Green"), (3, "Pink"), (4, "Purple"), (5, "Yelllow") })
        {
            Menu("Skins " + skin);
            var parts = Host.Live.SelectMany(g => g.GetComponents<SpriteResolver>()).ToList();
            Assert.Equal(6, parts.Count);
            foreach (var r in parts)
            {
                string part = r.gameObject.name;
                Assert.Equal(label, r.GetLabel());
                // Under skin 0 a part's sprite is named after the part; otherwise the name is
                // "part/label", so part X under skin 1 gives "X/Blue".
                Assert.Equal(skin == 0 ? part : part + "/" + label, r.GetComponent<SpriteRenderer>().sprite.name);
            }
        }
        Play.NoErrors();
    }

    // ---- the rules the menu jobs rest on ----

    [Fact]
    public void AddXpReachingTheTargetExactlyLevelsUpWithNothingLeft()
    {
        var m = Menu();
        // Exactly 100 of 100 XP reaches level 2 with 0 left over and a new target of 120.
        Play.Do("call MenuManager.AddXp 100");
        Assert.Equal((2, 0, 120), (m._level, m._currentXp, m._targetXp));
    }

    [Fact]
    public void CoinAndGemChecksRefuseWithANoticeAndSpendNothing()
    {
        var m = Menu("Coins 500");
        int paid = 0, closed = 0;
        // 501 is more than 500, so the check refuses with a notice, spends nothing, and runs
        // neither callback yet.
        m.CheckCoinsCount(501, () => paid++, () => closed++);
        Assert.Equal(("购买失败", "金币不足", "确定"), (PanelReward.Instance.txt_title.text, Notice, PanelReward.Instance.txt_btnTxt.text));
        Assert.Equal((500, 500, 0, 0), (m._totalCoin, Pref("Coins"), paid, closed));
        // Closing the notice runs the second callback once.
        Click("PanelReward/Panel/BtnClose");
        Assert.Equal(1, closed);
        // Exactly 500 is accepted: the coins fall to 0 and the first callback runs.
        m.CheckCoinsCount(500, () => paid++, () => closed++);
        Assert.Equal((0, "0", 1), (Pref("Coins"), m._totalCoinTxt.text, paid));

        // 6 is more than the default 5 gems, so this is refused the same way.
        m.CheckGemsCount(6, () => paid++, () => closed++);
        Assert.Equal(("绿宝石不足", 5, 1), (Notice, Pref("Gems"), paid));
        Click("PanelReward/Panel/BtnClose");
        Assert.Equal(2, closed);
        // Exactly 5 gems is accepted and leaves 0.
        m.CheckGemsCount(5, () => paid++, () => closed++);
        Assert.Equal((0, "0", 2), (Pref("Gems"), m._totalGemsTxt.text, paid));
        Play.NoErrors();
    }

    [Fact]
    public void CheckNameFindsAListedWordAnywhereCaseSensitively()
    {
        Menu();
        var test = Test.Instance;
        Assert.True(test.CheckName("我是管理员小明")); // a listed word inside a longer name
        Assert.False(test.CheckName("管理")); // a prefix of a word is no word
    }

    [Fact]
    public void WheelGrantsThePrizeOfTheSlotItStopsOn()
    {
        // Slot angle -> prize text, coins, gems, level, XP (from 100 coins, 5 gems, level 1 with 0/100 XP). The seeds
        // stop the wheel on each slot that 20-29 steps can reach.
        var prizes = new Dictionary<int, (string, int, int, int, int)>
        {
            [90] = ("200个金币", 300, 5, 1, 0),
            [135] = ("100点经验值", 100, 5, 2, 0), [180] = ("15个绿宝石", 100, 20, 1, 0), [225] = ("300点经验值", 100, 5, 3, 80),
            [270] = ("10个绿宝石", 100, 15, 1, 0), [315] = ("5个绿宝石", 100, 10, 1, 0),
        };
        var seen = new HashSet<int>();
        // These seeds stop the wheel once on each listed slot, and the seen set proves that all
        // six were reached.
        foreach (int seed in new[] { 14, 1, 5, 13, 2, 8 })
        {
            var wheel = Spin(seed);
            var m = MenuManager.Instance;
            // Rounding lets a float angle such as 134.9999 match its key.
            int angle = Mathf.RoundToInt(wheel.transform.eulerAngles.z);
            Assert.True(prizes.ContainsKey(angle), "stopped between slots at " + angle);
            var text = Find("LuckyWheelPanel/WinText").GetComponent<Text>().text;
            Assert.Equal(prizes[angle], (text, Pref("Coins"), Pref("Gems"), m._level, m._currentXp));
            seen.Add(angle);
        }
        Assert.Equal(new[] { 90, 135, 180, 225, 270, 315 }, seen.OrderBy(a => a));

        // A wheel left a hair under a slot by float error: 135 more degrees reach the full turn, the 100-coin slot.
        Launch(false, 1);
        Play.Get<WheelSpin>().transform.rotation = Quaternion.Euler(0, 0, 224.999f);
        Click("LuckyWheelPanel/BtnSpin");
        Play.Do("wait 8");
        Assert.Equal(("100个金币", 200), (Find("LuckyWheelPanel/WinText").GetComponent<Text>().text, Pref("Coins")));
        Play.NoErrors();
    }

    [Fact]
    public void MissionButtonsFollowTheSavedUnlocks()
    {
        // For 1, 6 and 9 unlocked scenes, the enabled buttons and the "Unlocked" sprites must both
        // match the saved count.
        foreach (int unlocked in new[] { 1, 6, 9 })
        {
            var m = Menu("SceneUnlocked " + unlocked);
            Assert.Equal(unlocked, m._sceneButtons.Count(b => b.interactable));
            Assert.Equal(unlocked, m._sceneImage.Count(i => i.sprite.name.EndsWith("Unlocked")));
        }
        // Keys count from 0: scene 3 (LevelUnlocked2) is set to 0 levels, and scene 2, which has
        // no key, is expected to show 1.
        Menu("SceneUnlocked 9", "LevelUnlocked0 3", "LevelUnlocked2 0", "LevelUnlocked4 10", "LevelUnlocked8 7");
        Click("Navigation/BtnMissions");
        foreach (var (scene, levels) in new[] { (1, 3), (2, 1), (3, 0), (5, 10), (9, 7) })
        {
            Click("MissionsPanel/BtnScene0" + scene);
            var details = Find("MissionDetail0" + scene).GetComponent<MissionDetails>();
            Assert.Equal(levels, details._levelsButton.Count(b => b.interactable));
            Assert.Equal(levels, details._levelsImg.Count(i => i.sprite.name.EndsWith("Unlocked")));
        }
        Play.NoErrors();
    }

    [Fact]
    public void LuckWheelTimerTurnsTheSpinButtonBackOnAfterItsWait()
    {
        var wheel = Spin(1);
        // 8 s plus 50 s after the spin started, the button is still off.
        Play.Do("wait 50"); // the spin ended within the 8 s of Spin
        Assert.False(wheel._spin.interactable);
        // By 68 s the button is back on.
        Play.Do("wait 10");
        Assert.True(wheel._spin.interactable);

        // A wait still running at the next launch keeps the button off until it ends.
        Play.Fresh(1, 1, keepPrefs: true);
        // Keeping the prefs, the saved time is overwritten with the binary DateTime of 30 s ago.
        PlayerPrefs.SetString("LuckWheelTime", DateTime.Now.AddSeconds(-30).ToBinary().ToString());
        Play.Do("wait 0.1");
        wheel = Play.Get<WheelSpin>();
        Assert.False(wheel._spin.interactable);
        // Still off about 55 s after the saved time and on by 61 s, so the wait ends somewhere
        // between the two.
        Play.Do("wait 25");
        Assert.False(wheel._spin.interactable);
        Play.Do("wait 6");
        Assert.True(wheel._spin.interactable);
        Play.NoErrors();
    }
}
