using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game afresh for a test, as play/ does: empty PlayerPrefs (or the saved ones, for a later launch),
// scene 0, then the scene asked for.
public static class Play
{
    public static void Fresh(int scene = 0, int seed = 1, bool keepPrefs = false)
    {
        Host.Reset();
        foreach (var f in typeof(MenuManager).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
            if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        if (!keepPrefs)
        {
            PlayerPrefs.Path = null;
            PlayerPrefs.DeleteAll();
        }
        Phone.Brand = "Xiaomi";
        Phone.InstalledApps = new() { "com.xiaomi.market" };
        Phone.NextAd = "complete";
        UnityEngine.Random.InitState(seed);
        Scenes.Register();
        Host.LoadScene(0);
        if (scene != 0) Host.LoadScene(scene);
    }

    // Runs typed commands as play/ does and returns what they printed.
    public static string Do(params string[] lines)
    {
        var output = new StringWriter();
        Commands.Run(new StringReader(string.Join("\n", lines)), output);
        return output.ToString();
    }

    public static T Get<T>(int index = 0) where T : Component =>
        Host.Live.SelectMany(g => g.GetComponents<T>()).ElementAt(index);

    public static void NoErrors() => Assert.Empty(Host.Exceptions);

    // Presses a button as a player would: only a clickable one.
    public static void Click(UnityEngine.UI.Button b)
    {
        Assert.True(b.interactable && b.gameObject.activeInHierarchy, b.name + " is not clickable");
        b.onClick.Invoke();
    }

    // What an action printed.
    public static string Logged(Action action)
    {
        var (log, console) = (new StringWriter(), Console.Out);
        Console.SetOut(log);
        try { action(); } finally { Console.SetOut(console); }
        return log.ToString();
    }
}
