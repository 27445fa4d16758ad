/*
 * Builds scene objects in code the way the editor would. Obj makes a named GameObject with
 * optional parent, local position, tag and active state; Add and Fill attach components and set
 * their fields by name through Set, and Convert adapts each given value to the member's type. The
 * sprite, collider and UI helpers all start from Obj, so every object they make is placed the same
 * way. Commands converts script arguments through Convert too, so both follow the same rules.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// What the Unity editor does for a scene: creates objects, adds components and fills their inspector
// fields (private serialized ones too). Art is blank placeholders.
public static class Layout
{
    public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, string tag = null, bool active = true)
    {
        var go = new GameObject(name);
        if (tag != null) go.tag = tag;
        // Parenting keeps local values and the local position is set afterwards, so x and y are
        // relative to the parent when there is one; activation comes last.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    // The six body parts that SkinManager dresses.
    public static readonly string[] Parts = { "Head", "Body", "Left_Hand", "Right_Hand", "Left_Leg", "Right_Leg" };

    public static T Add<T>(GameObject go, params (string field, object value)[] fields) where T : Component
    {
        var c = go.AddComponent<T>();
        Fill(c, fields);
        return c;
    }

    public static void Fill(object target, params (string field, object value)[] fields)
    {
        // Entries are set in the order given, so a repeated name keeps its last value.
        foreach (var (field, value) in fields) Set(target, field, value);
    }

    // Sets a field or property by name, whatever its visibility, as the inspector does.
    public static void Set(object target, string field, object value)
    {
        const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        // Each class is searched with DeclaredOnly because a base class's private fields are not
        // returned when asking the derived type; the most derived match wins, fields before
        // properties.
        for (var t = target.GetType(); t != null; t = t.BaseType)
        {
            var f = t.GetField(field, all | BindingFlags.DeclaredOnly);
            if (f != null) { f.SetValue(target, Convert(value, f.FieldType)); return; }
            var p = t.GetProperty(field, all | BindingFlags.DeclaredOnly);
            if (p != null) { p.SetValue(target, Convert(value, p.PropertyType)); return; }
        }
        throw new ArgumentException(target.GetType().Name + " has no field " + field);
    }

    public static object Convert(object value, Type type)
    {
        // Null, and values already of the target type, pass through unchanged.
        if (value == null || type.IsInstanceOfType(value)) return value;
        // Any IList fills an array, converting each element, so GameObjects can become a Transform
        // array through GetComponent.
        if (type.IsArray && value is System.Collections.IList list)
        {
            var arr = Array.CreateInstance(type.GetElementType(), list.Count);
            for (int i = 0; i < list.Count; i++) arr.SetValue(Convert(list[i], type.GetElementType()), i);
            return arr;
        }
        // A generic target is created empty and given each converted item, typed by its first type
        // argument.
        if (type.IsGenericType && value is System.Collections.IList items)
        {
            var l = (System.Collections.IList)Activator.CreateInstance(type);
            foreach (var item in items) l.Add(Convert(item, type.GetGenericArguments()[0]));
            return l;
        }
        // Between GameObjects and components the conversion uses GetComponent or gameObject, so a
        // Button can fill an Image field on the same object.
        if (value is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
        if (value is Component c && type == typeof(GameObject)) return c.gameObject;
        if (value is Component c2 && typeof(Component).IsAssignableFrom(type)) return c2.GetComponent(type);
        // Enums parse from their name, such as Rifle_Soldier.
        if (type.IsEnum) return Enum.Parse(type, value.ToString());
        // Anything else goes through ChangeType in invariant culture: int 1 becomes 1f for a float
        // field, and the text 0.5 becomes 0.5.
        return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
    }

    public static GameObject Prefab(GameObject go) => Host.MakePrefab(go);

    public static Sprite Sprite(string name) => new Sprite(name);

    public static SpriteRenderer Art(GameObject go, string sprite) => Add<SpriteRenderer>(go, ("sprite", Sprite(sprite)));

    public static BoxCollider2D Box(GameObject go, float width, float height)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        return box;
    }

    public static Text Text(string name, GameObject parent, string text = "", bool active = true)
    {
        var t = Obj(name, parent, active: active).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static Image Image(string name, GameObject parent, bool active = true) => Obj(name, parent, active: active).AddComponent<Image>();

    public static Button Button(string name, GameObject parent, UnityAction onClick = null, bool active = true)
    {
        var b = Obj(name, parent, active: active).AddComponent<Button>();
        // Each button gets an Image on its object, which Convert can supply to Image fields.
        b.gameObject.AddComponent<Image>();
        if (onClick != null) b.onClick.AddListener(onClick);
        return b;
    }

    // A button wired in the inspector to a public method of an object, with an optional argument.
    public static Button Button(string name, GameObject parent, UnityEngine.Object target, string method, object arg = null, bool active = true)
    {
        var b = Button(name, parent, (UnityAction)null, active);
        b.onClick.AddPersistentListener(target, method, arg);
        return b;
    }

    public static Slider Slider(string name, GameObject parent, float value = 0, float max = 1)
    {
        var s = Obj(name, parent).AddComponent<Slider>();
        // The maximum is set before the value because a slider clamps its value to its range: with
        // the default maximum of 1, a value of 1000 would end up as 1.
        s.maxValue = max;
        s.value = value;
        return s;
    }

    public static Toggle Toggle(string name, GameObject parent) => Obj(name, parent).AddComponent<Toggle>();

    // A UI panel with the closing animator that the menus drive.
    public static GameObject Panel(string name, GameObject parent, bool active = false)
    {
        // Panels start inactive unless asked otherwise.
        var p = Obj(name, parent, active: active);
        p.AddComponent<Image>();
        p.AddComponent<Animator>();
        return p;
    }
}
