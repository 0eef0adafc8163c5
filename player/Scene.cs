// The scene: Unity's part of the game. Builds every object, component and datum that the scripts read,
// in the order their Awakes need. No Unity scene file: the objects are made here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CompleteProject;
using UnityEngine;
using UnityEngine.EventSystems;

public static partial class Scene
{
    public const string CanvasName = "Canvas";
    public const string WorldName = "World";

    public static GameObject canvas, world;
    public static DataManager dataManager;
    public static Translator translator;
    public static SoundManager soundManager;
    public static WorldManager worldManager;
    public static GameManager gameManager;
    public static WeaponManager weaponManager;
    public static DamageTexts damageTexts;
    public static GooglePlayCrap googlePlayCrap;

    public static void Build()
    {
        // The managers, in the order their Awakes need.
        dataManager = Manager<DataManager>();
        translator = Manager<Translator>();
        soundManager = Manager<SoundManager>();
        worldManager = Manager<WorldManager>();
        gameManager = Manager<GameManager>();
        weaponManager = Manager<WeaponManager>();
        damageTexts = Manager<DamageTexts>();
        googlePlayCrap = Manager<GooglePlayCrap>();
        Manager<Purchases>();
        new GameObject("EventSystem").AddComponent<EventSystem>();

        world = new GameObject(WorldName);
        canvas = new GameObject(CanvasName);
        BuildData();
        BuildWorld();
        BuildUi();
        FillUnsetFields();
    }

    static T Manager<T>() where T : Component
    {
        return new GameObject(typeof(T).Name).AddComponent<T>();
    }

    // A new object under the parent, with local position (x, y).
    public static GameObject Make(string name, GameObject parent, float x = 0, float y = 0, bool active = true)
    {
        GameObject o = new GameObject(name);
        o.transform.SetParent(parent.transform);
        o.transform.localPosition = new Vector3(x, y, 0);
        o.SetActive(active);
        return o;
    }

    // A new object under the parent carrying a component of type T.
    public static T Make<T>(string name, GameObject parent, float x = 0, float y = 0, bool active = true) where T : Component
    {
        return Make(name, parent, x, y, active).AddComponent<T>();
    }

    // An object named after a script's field, under the parent, set to that field: the object itself for a
    // GameObject field, else a new component of the field's type (Text, Image, Animator, ...) on it.
    static GameObject Bound(Component owner, string field, GameObject parent, float x = 0, float y = 0, bool active = true)
    {
        GameObject o = Make(field, parent, x, y, active);
        Bind(owner, field, o);
        return o;
    }

    static void Bind(Component owner, string field, GameObject o)
    {
        FieldInfo f = owner.GetType().GetField(field, BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
        if (f == null) { Console.Error.WriteLine("scene: " + owner.GetType().Name + " has no field " + field); return; }
        object value = o;
        if (f.FieldType != typeof(GameObject)) { value = o.AddComponent(f.FieldType); }
        f.SetValue(f.IsStatic ? null : owner, value);
    }

    // An object field that the scene leaves unset gets a blank object of its type, named after the field:
    // a screen's part goes under that screen (gameOver... under gameOverScreen), other UI under the canvas.
    // A list the scene leaves unset is empty, as Unity's are.
    static void FillUnsetFields()
    {
        List<MonoBehaviour> scripts = Engine.AllObjects().SelectMany(o => o.GetComponents<MonoBehaviour>())
            .Where(c => c.GetType().Assembly == typeof(GameManager).Assembly).ToList();
        foreach (MonoBehaviour script in scripts)
        {
            foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                Type type = field.FieldType;
                if (field.GetValue(script) != null) { continue; }
                object blank = null;
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) { blank = Activator.CreateInstance(type); }
                else if (type == typeof(Sprite)) { blank = new Sprite(field.Name); }
                else if (type == typeof(AudioClip)) { blank = new AudioClip(field.Name); }
                else if (type == typeof(GameObject)) { blank = Make(field.Name, ParentFor(field.Name)); }
                else if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
                {
                    GameObject o = Make(field.Name, ParentFor(field.Name));
                    blank = type == typeof(Transform) || type == typeof(RectTransform) ? o.transform : o.AddComponent(type);
                }
                if (blank != null) { field.SetValue(script, blank); }
            }
        }
    }

    static GameObject ParentFor(string fieldName)
    {
        GameObject screen = Engine.AllObjects()
            .Where(o => o.name.EndsWith("Screen") && o.name.Length > 6 && fieldName.StartsWith(o.name.Substring(0, o.name.Length - 6)) && fieldName != o.name)
            .OrderByDescending(o => o.name.Length).FirstOrDefault();
        return screen ?? canvas;
    }
}
