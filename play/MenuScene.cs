/*
 * Builds the Menu scene in code. It first creates the MenuManager with its two audio sources,
 * TroopsUpdate and the other controllers, then each canvas panel with buttons whose clicks call
 * named methods on those controllers. Last, it hands the created texts, sliders, buttons, sprites
 * and panels to MenuManager and TroopsUpdate through Fill. Button targets, method names and field
 * names are given as strings, so they must match the target classes' members by spelling.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Experimental.U2D.Animation;
using UnityEngine.UI;
using static Layout;

// Scene 1 "Menu": the main page (wallet, rank, soldier preview, navigation) and the panels it opens: troops
// and deck, missions with their level panels and the infinite map, store, settings, languages, the lucky
// wheel, the first-launch profile and the popups.
public static class MenuScene
{
    // The deck cards (TroopID 0..9) and the unit pages of the deck, in TroopsUpdate's order.
    static readonly string[] Cards = { "Pistol", "ShotGun", "SMG", "CrossBow", "Bazooka", "Sniper", "Taser", "Flame", "Jet", "JetShooter" };
    /// <summary>
    /// Twelve entries: the ten soldiers in TroopID order, then the grenade at index 10 and the gas
    /// bomb at 11, which the count and price texts below address by index. Each name is also the
    /// TroopsUpdate method its page button calls.
    /// </summary>
    static readonly string[] Units = { "PistolSoldier", "ShotGunSoldier", "SMGSoldier", "CrossbowSoldier", "BazookaSoldier", "SniperSoldier",
        "TaserSoldier", "FlameSoldier", "JetSoldier", "JetShooterSoldier", "GrenadeItem", "GasIteam" };

    public static void Build()
    {
        Add<TroopsSpecs>(Obj("TroopsSpecs"));
        // SensitiveWords.txt is read from the program's base directory while the scene is built,
        // and File.ReadAllText throws if the file is missing.
        Add<Test>(Obj("Test"), ("txt", new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "SensitiveWords.txt")))));

        var managerObj = Obj("MenuManager");
        var manager = Add<MenuManager>(managerObj);
        // The music and SFX sources sit under the manager object and are handed to it later,
        // together with the volume sliders.
        var music = Obj("Music", managerObj).AddComponent<AudioSource>();
        var sfx = Obj("SFX", managerObj).AddComponent<AudioSource>();
        var troopsUpdate = Add<TroopsUpdate>(Obj("TroopsUpdate"));

        var canvas = Obj("Canvas");

        // Main page: profile, wallet, rank, soldier preview and navigation.
        var main = Obj("MainPage", canvas);
        var top = Obj("TopBar", main);
        var playerName = Text("PlayerName", top);
        var coins = Text("Coins", top);
        var gems = Text("Gems", top);
        var levelText = Text("Level", top);
        var xpSlider = Slider("XpSlider", top);
        var currentXp = Text("CurrentXp", top);
        var targetXp = Text("TargetXp", top);
        var gemsCounter = Obj("GemsCounter", top);
        Add<Gems>(gemsCounter, ("_gemsText", Text("Count", gemsCounter)));

        var preview = Obj("SoldierPreview", main);
        // One child per entry of Parts, each with its art and a SpriteResolver; SkinManager
        // receives each part name paired with its resolver.
        var parts = Parts.Select(part =>
        {
            var p = Obj(part, preview);
            Art(p, part);
            return ((string, object))(part, p.AddComponent<SpriteResolver>());
        }).ToArray();
        Add<SkinManager>(preview, parts);

        var nav = Obj("Navigation", main);
        // Each navigation button calls the MenuManager method of the same name and gets a click
        // sound through Nav.
        var btnMain = Nav("BtnMain", nav, manager, "BtnMain");
        var btnTroop = Nav("BtnTroop", nav, manager, "BtnTroop");
        var btnMissions = Nav("BtnMissions", nav, manager, "BtnMissions");
        var btnStore = Nav("BtnStore", nav, manager, "BtnStore");
        var btnSettings = Nav("BtnSettings", nav, manager, "BtnSettings");
        var btnLanguage = Nav("BtnLanguage", nav, manager, "BtnLanguage");
        Nav("BtnQuit", nav, manager, "BtnQuit");
        // The rate button hangs on the main page rather than the navigation bar, and it passes its
        // fixed string to OpenSite.
        Nav("BtnRate", main, manager, "OpenSite", "market://details");

        // Troops: the bundles and the way to the deck.
        var troops = Panel("TroopsPanel", canvas);
        Button("BtnDeck", troops, manager, "BtnDeck");
        Button("BtnUnlockAllJets", troops, troopsUpdate, "UnlockAllJets");
        Button("BtnUnlockAllTroops", troops, troopsUpdate, "UnlockAllTroops");
        Button("BtnUnlockAllTroopsAndJets", troops, troopsUpdate, "UnlockAllTroopsAndJets");
        // BtnQuit also serves as the back action here, as it does after a mission panel's close.
        Button("BtnBack", troops, manager, "BtnQuit");

        // Deck: one page button per unit and item, the unit's info and stats, the chosen cards, locked slots.
        var deck = Panel("DeckPanel", canvas);
        var unitRow = Obj("Units", deck);
        var unitButtons = Units.Select(u => Button(u, unitRow, troopsUpdate, u)).ToList();
        // Indices 10 and 11 are GrenadeItem and GasIteam in Units; each of these buttons gets a
        // count text and a price text.
        var grenadeCount = Text("Count", unitButtons[10].gameObject);
        var grenadePrice = Text("Price", unitButtons[10].gameObject);
        var gasCount = Text("Count", unitButtons[11].gameObject);
        var gasPrice = Text("Price", unitButtons[11].gameObject);

        var stat = Panel("StatPanel", deck);
        var damage = Slider("Damage", stat);
        var shootingSpeed = Slider("ShootingSpeed", stat);
        var health = Slider("Health", stat);
        var mobility = Slider("Mobility", stat);
        Button("BtnClose", stat, troopsUpdate, "CloseStatPanel");

        // The info panel starts hidden, and only its reference goes to TroopsUpdate.
        var info = Obj("InfoPanel", deck, active: false);
        var soldierView = Image("SoldierView", info);
        var troopDetail = Text("TroopDetail", info);
        var update = Button("BtnUpdate", info, troopsUpdate, "updateSoldier");
        var updatePrice = Text("Price", update.gameObject);
        var select = Button("BtnSelect", info, troopsUpdate, "SelectSoldier");
        var selectText = Text("Text", select.gameObject);
        // Opens the stat panel by calling SetActive(true) on its GameObject directly, with no
        // controller in between.
        Button("BtnStats", info, stat, "SetActive", true);

        // The same content object is given to TroopsUpdate under two field names.
        var content = Obj("DeckContent", deck);
        var slots = Obj("LockedSlots", deck);
        // Range(4, 3) yields 4, 5 and 6, so the three icons are LockedSlot4 to LockedSlot6.
        var lockedIcons = Enumerable.Range(4, 3).Select(n => Image("LockedSlot" + n, slots).gameObject).ToList();
        Button("BtnUnlockOneDeck", deck, troopsUpdate, "UnlockOneDeck");
        Button("BtnUnlockAllDeck", deck, troopsUpdate, "UnlockAllDeck");
        Button("BtnUnlockDeck", deck, troopsUpdate, "UnlockDeck", 500);
        Button("BtnClose", deck, manager, "CloseDeck");

        // The select overload's second value is the card's position, so Pistol gets TroopID 0 and
        // JetShooter 9. Each card is wired to its own SelectedTroopButton before it becomes a
        // prefab, and the list becomes TroopsUpdate's _allSoldier.
        var cards = Cards.Select((card, id) =>
        {
            var c = Obj(card);
            c.AddComponent<Image>().sprite = Sprite(card);
            Add<TroopID>(c, ("_troopID", id));
            var button = c.AddComponent<Button>();
            button.onClick.AddPersistentListener(Add<SelectedTroopButton>(c), "BtnClicked");
            return Prefab(c);
        }).ToList();

        // Missions: nine scene buttons, each opening its level panel, the infinite map and the other modes.
        var missions = Panel("MissionsPanel", canvas);
        var sceneButtons = new List<Button>();
        var detailPanels = new List<GameObject>();
        // s runs from 1 to 9 and is written with two digits, so the names are MissionDetail01 to
        // 09, OpenMissionScene01 to 09 and Scene01Open to Scene09Open.
        for (int s = 1; s <= 9; s++)
        {
            var detail = Panel("MissionDetail" + s.ToString("00"), missions);
            var details = Add<MissionDetails>(detail, ("_animator", detail.GetComponent<Animator>()));
            // Ten level buttons per scene, all locked at first: they are not interactable and show
            // the locked sprite. Each click calls SetLevel with its level number, 1 to 10.
            var levels = Enumerable.Range(1, 10).Select(l =>
            {
                var b = Button("Level" + l.ToString("00"), detail, details, "SetLevel", l);
                b.interactable = false;
                b.GetComponent<Image>().sprite = Sprite("LevelLocked");
                return b;
            }).ToList();
            // The same button list serves as both the images and the buttons, and the unlocked and
            // selected sprite lists follow the same level order.
            Set(details, "_levelsImg", levels);
            Set(details, "_levelsButton", levels);
            Set(details, "_unlocked", Enumerable.Range(1, 10).Select(l => Sprite("Level" + l.ToString("00") + "Unlocked")).ToList());
            Set(details, "_selected", Enumerable.Range(1, 10).Select(l => Sprite("Level" + l.ToString("00") + "Selected")).ToList());
            Button("BtnPlay", detail, manager, "LoadGame");
            // Close has two listeners, run in the order they were added: the panel's own Close,
            // then the manager's BtnQuit.
            var close = Button("BtnClose", detail, details, "Close");
            close.onClick.AddPersistentListener(manager, "BtnQuit");

            // A scene button first calls the manager's OpenMissionSceneNN, then its panel's
            // SceneNNOpen. It starts locked, and the list of these buttons goes to the manager
            // twice, as _sceneImage and as _sceneButtons.
            var scene = Button("BtnScene" + s.ToString("00"), missions, manager, "OpenMissionScene" + s.ToString("00"));
            scene.onClick.AddPersistentListener(details, "Scene" + s.ToString("00") + "Open");
            scene.interactable = false;
            scene.GetComponent<Image>().sprite = Sprite("Scene" + s.ToString("00") + "Locked");
            sceneButtons.Add(scene);
            detailPanels.Add(detail);
        }
        var infinite = Panel("InfiniteMissionMapPanel", missions);
        // The argument is zero-based while the name is one-based: BtnInfiniteScene03 passes 2.
        for (int s = 0; s < 9; s++) Button("BtnInfiniteScene" + (s + 1).ToString("00"), infinite, manager, "SelectedSceneForInfiniteMode", s);
        Button("BtnClose", infinite, manager, "CloseInfiniteMissionPanel");
        Button("BtnInfiniteMode", missions, infinite, "SetActive", true);
        Button("BtnMultiplayer", missions, manager, "MultiplayerMode");
        Button("BtnTutorial", missions, manager, "PlayTutorial");
        Button("BtnBack", missions, manager, "CloseMission");

        // Store: coin packs and no-ads pages; billing answers unpaid, so a pack ends in the failed popup.
        var purchaseFailed = Panel("PurchaseFailedPanel", canvas);
        Button("BtnClose", purchaseFailed, manager, "PurchaseFailedPopUpClose");
        var store = Panel("StorePanel", canvas);
        var coinsPage = Obj("CoinsPage", store);
        var noAdsPage = Obj("NoAdsPage", store, active: false);
        // The no-ads page starts inactive, so the coins page is the one showing until a tab is
        // pressed.
        var iap = Add<IAPController>(Obj("IAPController"), ("_storePanel", store), ("_coinsPanel", coinsPage), ("_noAdsPanel", noAdsPage));
        Button("BtnCoinsTab", store, iap, "CoinsPanel");
        Button("BtnNoAdsTab", store, iap, "NoAdsPanel");
        // Five packs, BtnCoinPack01 to BtnCoinPack05, each wired straight to the popup's
        // SetActive.
        for (int p = 1; p <= 5; p++) Button("BtnCoinPack0" + p, coinsPage, purchaseFailed, "SetActive", true);
        Button("BtnBuyGasBomb", coinsPage, manager, "PurchaseGasBomb");
        Button("BtnBuyGrenadeBomb", coinsPage, manager, "PurchaseGrenadeBomb");
        Button("BtnNoAds", noAdsPage, purchaseFailed, "SetActive", true);
        Button("BtnClose", store, manager, "CloseStore");

        var settings = Panel("SettingsPanel", canvas);
        var musicSlider = Slider("MusicSlider", settings, 1f);
        var sfxSlider = Slider("SFXSlider", settings, 1f);
        Button("BtnHighQuality", settings, manager, "HighQuality");
        Button("BtnMedQuality", settings, manager, "MedQuality");
        Button("BtnLowQuality", settings, manager, "LowQuality");
        Button("BtnClose", settings, manager, "CloseSettings");

        var languages = Panel("LanguagesPanel", canvas);
        Add<I2.Loc.ToggleLanguage>(languages);
        Button("BtnClose", languages, manager, "CloseLanguage");

        var vehicle = Panel("VehiclePanel", canvas);
        Button("BtnClose", vehicle, manager, "CloseVehicle");
        Button("BtnVehicle", main, vehicle, "SetActive", true);

        // Lucky wheel: shown on entering the menu; the wheel turns itself.
        var spinPanel = Panel("LuckyWheelPanel", canvas, true);
        var wheel = Obj("Wheel", spinPanel);
        wheel.AddComponent<Image>().sprite = Sprite("Wheel");
        var wheelSpin = Add<WheelSpin>(wheel);
        // LuckWheelTimer reaches _spin through this WheelSpin, so the button set here is the one
        // it turns off while a wait runs.
        Set(wheelSpin, "_spinPanel", spinPanel);
        Set(wheelSpin, "_spin", Button("BtnSpin", spinPanel, wheelSpin, "SpinWheel"));
        Set(wheelSpin, "winText", Text("WinText", spinPanel));
        // Closing sets the wheel panel inactive directly.
        Button("BtnClose", spinPanel, spinPanel, "SetActive", false);
        // The wait between spins is 60 seconds here.
        Add<LuckWheelTimer>(Obj("LuckWheelTimer"), ("_wheelSpin", wheelSpin), ("_waitTime", 60f));
        Button("BtnLuckyWheel", main, spinPanel, "SetActive", true);

        // First launch: name, age and the terms, then the tutorial.
        var terms = Panel("TermsPanel", canvas);
        Button("BtnClose", terms, manager, "CloseTerms");
        var conditions = Panel("ConditionsPanel", canvas);
        Button("BtnClose", conditions, manager, "CloseConditions");
        var namePanel = Panel("SetNamePanel", canvas, true);
        var setName = Text("Text", Obj("NameInput", namePanel));
        var setAge = Text("Text", Obj("AgeInput", namePanel));
        var agreed = Toggle("AgreeToggle", namePanel);
        Button("BtnTerms", namePanel, terms, "SetActive", true);
        Button("BtnConditions", namePanel, conditions, "SetActive", true);
        // Submit calls SetProfileName and then SetAge, and it starts disabled; the manager
        // receives both this button and the agree toggle.
        var submit = Button("BtnSubmit", namePanel, manager, "SetProfileName");
        submit.onClick.AddPersistentListener(manager, "SetAge");
        submit.interactable = false;

        var tutorial = Panel("TutorialPanel", canvas);
        Button("BtnPlayTutorial", tutorial, manager, "PlayTutorial");
        Button("BtnClose", tutorial, manager, "CloseTutorial");

        var troopUnlocked = Panel("TroopUnlockedPanel", canvas);
        var unlockedImage = Image("TroopImage", troopUnlocked);
        var unlockedText = Text("Description", troopUnlocked);
        Button("BtnClose", troopUnlocked, manager, "CloseTroopUnlocked");

        var noCoins = Panel("NoCoinsPopup", canvas);
        Button("BtnStore", noCoins, manager, "BtnStore");
        Button("BtnClose", noCoins, manager, "NoCoinPopUpClose");

        var exit = Panel("ExitPanel", canvas);
        Button("BtnYes", exit, manager, "Quit");
        Button("BtnNo", exit, manager, "BtnQuitNo");

        var fader = Obj("Fader", canvas);
        // The fader goes from black to clear over one second.
        Add<Fader>(fader, ("FadeImage", Image("FadeImage", fader)), ("StartColor", Color.black), ("EndColor", Color.clear), ("Duration", 1f));

        // Hands every menu reference to MenuManager. _sceneImage and _sceneButtons share one list
        // of the nine scene buttons. _TroopSprite skips Pistol, so its index is TroopID minus one:
        // ShotGun, TroopID 1, is at 0. Both bomb limits are 5, both purchase amounts are 100, and
        // the selected-troop list starts empty.
        Fill(manager,
            ("_btnMissionLocked", Enumerable.Range(1, 9).Select(s => Sprite("Scene" + s.ToString("00") + "Locked")).ToList()),
            ("_btnMissionUnlocked", Enumerable.Range(1, 9).Select(s => Sprite("Scene" + s.ToString("00") + "Unlocked")).ToList()),
            ("_TroopSprite", Cards.Skip(1).Select(c => Sprite(c)).ToList()),
            ("_isChina", true),
            ("_main", btnMain), ("_troops", btnTroop), ("_mission", btnMissions), ("_store", btnStore),
            ("_settings", btnSettings), ("_Language", btnLanguage), ("_troopUnlockedImage", unlockedImage),
            ("_sceneImage", sceneButtons), ("_sceneButtons", sceneButtons), ("_missionDetailPanels", detailPanels),
            ("_mainPanel", main), ("_troopsPanel", troops), ("_missionsPanel", missions), ("_InfiniteMissionMapPanel", infinite),
            ("_storePanel", store), ("_settingsPanel", settings), ("_LanguagesPanel", languages), ("_tutorialPanel", tutorial),
            ("_DeckPanel", deck), ("_exitPanel", exit), ("_noCoinsPopup", noCoins), ("_setNamePanel", namePanel),
            ("_VehiclePanel", vehicle), ("_termsPanel", terms), ("_conditionsPanel", conditions),
            ("_purchaseFailedPanel", purchaseFailed), ("_troopUnlockedPanel", troopUnlocked),
            ("_maxGrenadeCount", 5), ("_maxGasCount", 5), ("_gasPurchaseAmmount", 100), ("_grenadePurchaseAmmount", 100),
            ("_totalCoinTxt", coins), ("_totalGemsTxt", gems), ("_currentXpLevel", currentXp), ("_targetLevel", targetXp),
            ("_levelText", levelText), ("_gasBombCountTxt", gasCount), ("_grenadeCountTxt", grenadeCount),
            ("_grenadePurchaseAmmountTxt", grenadePrice), ("_gasPurchaseAmmountTxt", gasPrice),
            ("_playerName", playerName), ("_setName", setName), ("_setAge", setAge), ("_unlockedTroopDescription", unlockedText),
            ("_xpSlider", xpSlider), ("_musicSlider", musicSlider), ("_sFXSlider", sfxSlider),
            ("_submitButton", submit), ("_checkAgreed", agreed), ("_music", music), ("_sFX", sfx),
            ("_selectedTroopsID", new List<int>()));

        // _soldierSprites appends Grenade and GasBomb to the ten cards, giving twelve sprites in
        // the order of Units; the deck limit is 3.
        Fill(troopsUpdate,
            ("_storePanel", store), ("_soldierView", soldierView),
            ("_soldierSprites", Cards.Append("Grenade").Append("GasBomb").Select(n => Sprite(n)).ToList()),
            ("_allSoldier", cards), ("_selectedTroops", new List<GameObject>()), ("_SelectedTroopsObject", new List<GameObject>()),
            ("_lockedDeckIcon", lockedIcons), ("_selectedSoldierContent", content), ("_contentForSelectedTroops", content),
            ("_InfoPanel", info), ("_StatPanel", stat),
            ("_damage", damage), ("_shootingSpeed", shootingSpeed), ("_health", health), ("_mobility", mobility),
            ("_updateButton", update), ("_selectButton", select), ("_updatePriceTxt", updatePrice), ("_selectTxt", selectText),
            ("TroopDetail", troopDetail), ("_deckLimit", 3));
    }

    // A navigation button that also plays the click sound.
    static Button Nav(string name, GameObject parent, UnityEngine.Object target, string method, object arg = null)
    {
        // Nav adds a SoundSystem component to the button's object on top of what Button builds.
        var b = Button(name, parent, target, method, arg);
        Add<SoundSystem>(b.gameObject);
        return b;
    }
}
