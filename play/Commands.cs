/*
 * Runs a text script against the game, one command per line, acting as a player through buttons,
 * fields, mouse and keys, or printing game state. Run hands each line to Execute and turns any
 * exception into an error line, so a failing command does not end the script. Commands that name
 * objects go through Resolve, which walks a dotted path from a type to a live component or static
 * member, then on through fields, properties and list indexes. Call finds a public method on the
 * resolved owner and converts its text arguments with Layout.Convert.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The typed commands: they act as a player (buttons, text fields, mouse, keys) or look at the game.
public static class Commands
{
    /// <summary>
    /// Lets Resolve and IsStatic see members of every visibility, static or instance, so private
    /// serialized fields can be read.
    /// </summary>
    const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
    /// <summary>
    /// Path types are looked up by simple name in these two assemblies only, and the first match in
    /// GetTypes order wins.
    /// </summary>
    static readonly Assembly[] assemblies = { typeof(MenuManager).Assembly, typeof(Host).Assembly };

    public static void Run(TextReader input, TextWriter output)
    {
        string line;
        // The quit flag is checked before each read, so lines after a quit command are never read.
        while (!Host.QuitRequested && (line = input.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == "" || line.StartsWith("#")) continue;
            output.WriteLine("> " + line);
            // Reflection wraps a method's own exception in an outer one, so the inner message is
            // printed when there is one.
            try { Execute(line, output); }
            catch (Exception e) { output.WriteLine("error: " + (e.InnerException ?? e).Message); }
        }
    }

    public static void Execute(string line, TextWriter output)
    {
        // Splitting only at the first space keeps the raw rest for commands that need spaces: for
        // "type A.B hi there", rest is "A.B hi there" while args is A.B, hi and there.
        var parts = line.Split(' ', 2);
        string rest = parts.Length > 1 ? parts[1].Trim() : "";
        string[] args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (parts[0])
        {
            case "wait": Host.Run(Num(args[0])); break;
            case "call": Call(args[0], args.Skip(1).ToArray(), output); break;
            case "click":
                var button = (Button)Resolve(args[0]);
                // A hidden or non-interactable button is reported instead of clicked.
                if (button.interactable && button.gameObject.activeInHierarchy) button.onClick.Invoke();
                else output.WriteLine(args[0] + " is not interactable");
                break;
            // The text is everything after the path, spaces kept: "A.B hi there" sets "hi there",
            // and a path alone sets an empty string.
            case "type": ((Text)Resolve(args[0])).text = rest.Length > args[0].Length ? rest.Substring(args[0].Length + 1) : ""; break;
            case "toggle": ((Toggle)Resolve(args[0])).isOn = args[1] == "on"; break;
            case "slide": ((Slider)Resolve(args[0])).value = Num(args[1]); break;
            case "show": output.WriteLine(args[0] + " = " + Describe(Resolve(args[0]))); break;
            case "pref":
                // The value is the whole rest after the key, so it may hold spaces, and SetPref
                // picks its stored type; without a value the command only prints.
                if (args.Length > 1) SetPref(args[0], rest.Substring(args[0].Length + 1));
                output.WriteLine(args[0] + " = " + (PlayerPrefs.All.TryGetValue(args[0], out var v) ? v : "(none)"));
                break;
            case "prefs":
                foreach (var kv in PlayerPrefs.All.OrderBy(kv => kv.Key)) output.WriteLine(kv.Key + " = " + kv.Value);
                break;
            case "scene": output.WriteLine(Host.ActiveSceneIndex + " " + Host.ActiveSceneName); break;
            case "objects":
                foreach (var g in Host.Live.Where(g => g.activeInHierarchy && (args.Length == 0 || g.tag == args[0])))
                    output.WriteLine(g.name + " [" + g.tag + "] " + g.transform.position);
                break;
            case "mouse": Host.MoveMouse(Num(args[0]), Num(args[1])); break;
            case "press": Host.PressMouse(); break;
            case "release": Host.ReleaseMouse(); break;
            case "key": Host.PressKey(args[0]); break;
            case "ui": Host.PointerOverUI = args[0] == "on"; break;
            case "phone":
                // apps takes all remaining words, each also split at commas, so "apps a,b c" gives
                // a, b and c; any other subcommand does nothing.
                if (args[0] == "brand") Phone.Brand = args[1];
                else if (args[0] == "apps") Phone.InstalledApps = args.Skip(1).SelectMany(a => a.Split(',', StringSplitOptions.RemoveEmptyEntries)).ToList();
                else if (args[0] == "ad") Phone.NextAd = args[1];
                break;
            case "quit": Host.QuitRequested = true; break;
            default: output.WriteLine("unknown command: " + parts[0]); break;
        }
    }

    /// <summary>
    /// Invariant culture makes 0.5 parse the same under any system locale; bad text throws and Run
    /// reports it.
    /// </summary>
    static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static void SetPref(string key, string value)
    {
        // Tries int, then float, then string: 3 is stored as an int, 3.5 as a float and abc as a
        // string.
        if (int.TryParse(value, out int i)) PlayerPrefs.SetInt(key, i);
        else if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) PlayerPrefs.SetFloat(key, f);
        else PlayerPrefs.SetString(key, value);
    }

    // TYPE.METHOD ARGS: a public method of the live component, as a button or an event calls it.
    static void Call(string target, string[] args, TextWriter output)
    {
        // The last dot splits owner path from method name: LevelManager.SetBotWaves gives owner
        // LevelManager and method SetBotWaves.
        int dot = target.LastIndexOf('.');
        object owner = Resolve(target.Substring(0, dot));
        string name = target.Substring(dot + 1);
        // Resolve returns a Type when only static members are reachable, and the method is then
        // invoked with no instance.
        var type = owner as Type ?? owner.GetType();
        var method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
            .First(m => m.Name == name && m.GetParameters().Count(p => !p.IsOptional) <= args.Length && m.GetParameters().Length >= args.Length);
        var ps = method.GetParameters();
        var values = ps.Select((p, i) => i < args.Length ? Argument(args[i], p.ParameterType) : p.DefaultValue).ToArray();
        var result = method.Invoke(owner is Type ? null : owner, values);
        if (method.ReturnType != typeof(void)) output.WriteLine(name + " = " + Describe(result));
    }

    // A path (TYPE.MEMBER) names a live value; any other text is taken as the parameter's type, as the inspector would.
    static object Argument(string text, Type type) =>
        Layout.Convert(type != typeof(string) && text.Contains('.') && !char.IsDigit(text[0]) && text[0] != '-' ? Resolve(text) : text, type);

    // TYPE[N].MEMBER[.MEMBER...] from the Nth live component of TYPE, or a static member of TYPE.
    public static object Resolve(string path)
    {
        // For GameManager[1]._selectedTroops[0] the type is GameManager with component index 1,
        // then the field is read and its first element taken.
        var segments = path.Split('.');
        var (typeName, index) = Indexed(segments[0]);
        var type = assemblies.SelectMany(a => a.GetTypes()).FirstOrDefault(t => t.Name == typeName)
            ?? throw new ArgumentException("no type " + typeName);
        object current = type;
        if (typeof(Component).IsAssignableFrom(type))
        {
            // Components are gathered from every Host.Live object, subclasses included; without an
            // index the first is taken.
            var live = Host.Live.SelectMany(g => g.GetComponents<Component>()).Where(type.IsInstanceOfType).ToList();
            // With too few live components, the Type is kept only when a next segment names a
            // member of which at least one is static; a bare type, an unknown member or an
            // instance member throws.
            if (live.Count > (index ?? 0)) current = live[index ?? 0];
            else if (segments.Length == 1 || type.GetMember(segments[1], Any).All(m => !IsStatic(m)))
                throw new ArgumentException("no live " + segments[0]);
        }
        foreach (var segment in segments.Skip(1))
        {
            var (member, i) = Indexed(segment);
            var t = current as Type ?? current.GetType();
            var target = current is Type ? null : current;
            var m = t.GetMember(member, Any).FirstOrDefault() ?? throw new ArgumentException("no member " + member + " in " + t.Name);
            current = m is FieldInfo f ? f.GetValue(target) : ((PropertyInfo)m).GetValue(target);
            // An index applies to the value just read: _trenches[2] reads the list, then its third
            // element.
            if (i is int n) current = ((IList)current)[n];
        }
        return current;
    }

    static bool IsStatic(MemberInfo m) => m is FieldInfo f ? f.IsStatic : m is PropertyInfo p && p.GetMethod.IsStatic;

    static (string, int?) Indexed(string s)
    {
        int b = s.IndexOf('[');
        // Takes the digits between the bracket and the last character: Card[3] gives Card and 3.
        return b < 0 ? (s, null) : (s.Substring(0, b), int.Parse(s.Substring(b + 1, s.Length - b - 2)));
    }

    static string Describe(object value)
    {
        switch (value)
        {
            case null: return "null";
            // Unity's overloaded == makes a destroyed object equal null though the reference is
            // not, so this case must precede the component cases.
            case UnityEngine.Object o when o == null: return "null (destroyed)";
            case Text t: return "\"" + t.text + "\"";
            case GameObject g: return g.activeInHierarchy ? "active" : "inactive";
            case Button b: return b.interactable ? "interactable" : "not interactable";
            case Slider s: return s.value.ToString(CultureInfo.InvariantCulture) + " of " + s.maxValue.ToString(CultureInfo.InvariantCulture);
            case Toggle tg: return tg.isOn ? "on" : "off";
            case Image im: return im.sprite == null ? "no sprite" : im.sprite.name;
            case Transform tr: return tr.name + " at " + tr.position;
            case string s: return "\"" + s + "\"";
            case IFormattable f: return f.ToString(null, CultureInfo.InvariantCulture);
            case IList l: return l.Count + " items";
            default: return value.ToString();
        }
    }
}
