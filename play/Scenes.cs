/*
 * Registers the three scenes by index with Host, each with the method that builds it, after fixing
 * the localization languages to English and Chinese. Scene 0 builds the start manager, the reward
 * panel, the phone-message receiver and the ads manager.
 */
using UnityEngine;
using static Layout;

// The build settings: scene 0 (the start), 1 "Menu" and 2 "GameScene".
public static class Scenes
{
    public static void Register()
    {
        // Clearing first keeps the list at exactly these two languages if Register runs more than
        // once.
        I2.Loc.LocalizationManager.Languages.Clear();
        I2.Loc.LocalizationManager.Languages.AddRange(new[] { "English", "Chinese" });
        Host.RegisterScene(0, "Start", BuildStart);
        Host.RegisterScene(1, "Menu", MenuScene.Build);
        Host.RegisterScene(2, "GameScene", GameScene.Build);
    }

    // The start scene: the loader and the objects that persist across scenes (notice panel, phone bridge, ads).
    static void BuildStart()
    {
        Add<StartManager>(Obj("StartManager"), ("MaxTime", 2f));

        var canvas = Obj("PanelReward");
        var panel = Panel("Panel", canvas, true);
        // A zero scale makes the panel invisible while it stays active.
        panel.transform.localScale = Vector3.zero;
        var reward = Add<PanelReward>(canvas,
            ("txt_title", Text("Title", panel)), ("txt_com", Text("Content", panel)),
            ("txt_btnTxt", Text("ButtonText", panel)), ("_panelReward", panel));
        Button("BtnClose", panel, reward, "Btn_Close");

        var receiver = Obj(Phone.ReceiverName);
        Add<receiveObj>(receiver,
            ("btn", Text("Tip", receiver)), ("btn2", Text("Tip2", receiver)),
            ("_panelCheckAppStore", Panel("PanelCheckAppStore", receiver, true)),
            ("_panelAdLoading", Panel("PanelAdLoading", receiver)));

        Add<UnityAdsManager>(Obj("UnityAdsManager"));
    }
}
