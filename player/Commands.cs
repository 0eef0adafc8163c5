// The player's commands: turns typed lines into touches, key presses and button presses, and prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Commands
{
    const float FrameSeconds = 1f / 60f;

    // Runs one command line; answers false once the game has quit.
    public static bool Run(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#")) { return !Engine.QuitRequested; }
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words[0])
            {
                case "press": Press(words); break;
                case "drag": Drag(words); break;
                case "key": Key(words); break;
                case "scroll": Scroll(words); break;
                case "wait": Wait(words.Length > 1 ? Number(words[1]) : 1f); break;
                case "show": Show(); break;
                case "world": World(); break;
                default: Engine.Print("unknown command: " + line); break;
            }
        }
        catch (NotANumber e) { Engine.Print("not a number: " + e.Message); }
        return !Engine.QuitRequested;
    }

    // Lets the game run for the given game time.
    public static void Wait(float seconds)
    {
        int frames = Math.Max(1, (int)Math.Round(seconds / FrameSeconds));
        for (int i = 0; i < frames && !Engine.QuitRequested; i++) { Engine.Frame(); }
    }

    static float Number(string word)
    {
        float number;
        if (!float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) { throw new NotANumber(word); }
        return number;
    }

    // A command's number that isn't one: the command does nothing and says so.
    class NotANumber : Exception
    {
        public NotANumber(string word) : base(word) { }
    }

    // press <Component>.<Method> [argument] [on <path>]
    static void Press(string[] words)
    {
        int dot = words.Length > 1 ? words[1].IndexOf('.') : -1;
        if (dot < 0) { Engine.Print("press what? press <Component>.<Method> [argument] [on <path>]"); return; }
        string typeName = words[1].Substring(0, dot), methodName = words[1].Substring(dot + 1);
        int on = Array.IndexOf(words, "on");
        string argument = words.Length > 2 && on != 2 ? words[2] : null;
        MonoBehaviour target = Engine.AllObjects()
            .SelectMany(o => o.GetComponents<MonoBehaviour>())
            .FirstOrDefault(c => c.GetType().Name == typeName);
        if (target == null) { Engine.Print("no such script in the scene: " + typeName); return; }
        MethodInfo method = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == (argument == null ? 0 : 1));
        if (method == null)
        {
            bool other = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).Any(m => m.Name == methodName);
            Engine.Print(other ? words[1] + (argument == null ? " takes an argument" : " takes no argument") : "no such button: " + words[1]);
            return;
        }
        if (on > 0)
        {
            if (on + 1 >= words.Length) { Engine.Print("on what? on <path>"); return; }
            GameObject selected = Find(words[on + 1]);
            if (selected == null) { return; }
            if (!selected.activeInHierarchy) { Engine.Print("not on screen: " + words[on + 1]); return; }
            EventSystem.current.SetSelectedGameObject(selected);
        }
        object[] args = new object[0];
        if (argument != null)
        {
            Type type = method.GetParameters()[0].ParameterType;
            try { args = new[] { type == typeof(string) ? argument : Convert.ChangeType(argument, type, CultureInfo.InvariantCulture) }; }
            catch (Exception e) when (e is FormatException || e is OverflowException || e is InvalidCastException) { Engine.Print("not a " + type.Name + ": " + argument); return; }
        }
        Engine.Call(target, methodName, args);
        Engine.Frame();
    }

    // drag <x1> <y1> <x2> <y2> [seconds]
    static void Drag(string[] words)
    {
        if (words.Length < 5) { Engine.Print("drag needs x1 y1 x2 y2 [seconds]"); return; }
        Vector3 from = new Vector3(Number(words[1]), Number(words[2]), 0), to = new Vector3(Number(words[3]), Number(words[4]), 0);
        float seconds = words.Length > 5 ? Number(words[5]) : 0.3f;
        int frames = Math.Max(1, (int)Math.Round(seconds / FrameSeconds));
        Input.SetMouse(from, true);
        Engine.Frame();
        for (int i = 1; i <= frames; i++)
        {
            Input.SetMouse(Vector3.Lerp(from, to, (float)i / frames), true);
            Engine.Frame();
        }
        Input.SetMouse(to, false);
        Engine.Frame();
    }

    // key <KeyCode>
    static void Key(string[] words)
    {
        KeyCode key;
        if (words.Length < 2 || !Enum.TryParse(words[1], out key)) { Engine.Print("no such key: " + (words.Length > 1 ? words[1] : "")); return; }
        Input.PressKey(key);
        Engine.Frame();
    }

    // scroll <path> <index>: moves the list so that child stands in the middle of the screen
    static void Scroll(string[] words)
    {
        GameObject list = words.Length > 2 ? Find(words[1]) : null;
        if (list == null) { if (words.Length <= 2) { Engine.Print("scroll needs a list and an index"); } return; }
        int index;
        if (!int.TryParse(words[2], out index) || index < 0 || index >= list.transform.childCount)
        {
            Engine.Print("no item " + words[2] + " in " + words[1]);
            return;
        }
        float middle = Screen.width / 2;
        Vector3 position = list.transform.position;
        position.x += middle - list.transform.GetChild(index).position.x;
        list.transform.position = position;
        Wait(0.1f);
    }

    // Each active UI object (not under a CanvasGroup faded to alpha 0) with a Text (path and text), an Animator (path
    // and its State) or an Image that shows a sprite or a colour other than white (path, sprite name, colour).
    static void Show()
    {
        GameObject canvas = Engine.Roots.FirstOrDefault(o => o.name == Scene.CanvasName);
        foreach (GameObject o in Descendants(canvas).Where(o => o.activeInHierarchy && !FadedOut(o)))
        {
            Text text = o.GetComponent<Text>();
            if (text != null && !string.IsNullOrEmpty(text.text)) { Engine.Print(PathOf(o) + ": " + text.text.Replace("\n", " ")); }
            Animator animator = o.GetComponent<Animator>();
            if (animator != null) { Engine.Print(PathOf(o) + " [State " + animator.GetInteger("State") + "]"); }
            Image image = o.GetComponent<Image>();
            if (image != null && (image.sprite != null || !White(image.color)))
            {
                List<string> looks = new List<string>();
                if (image.sprite != null) { looks.Add("image " + image.sprite.name); }
                if (!White(image.color)) { looks.Add("colour " + string.Join(" ", new[] { image.color.r, image.color.g, image.color.b }.Select(c => c.ToString("0.00", CultureInfo.InvariantCulture)))); }
                Engine.Print(PathOf(o) + " [" + string.Join(", ", looks) + "]");
            }
        }
    }

    static bool White(Color c)
    {
        return c.r == 1f && c.g == 1f && c.b == 1f;
    }

    static bool FadedOut(GameObject o)
    {
        for (Transform t = o.transform; t != null; t = t.parent)
        {
            CanvasGroup group = t.gameObject.GetComponent<CanvasGroup>();
            if (group != null && group.alpha <= 0f) { return true; }
        }
        return false;
    }

    // Each active world object that carries one of the game's scripts, with its position (and health, for enemies),
    // and the scenery the scripts switch: the theme's world (WorldManager.worlds) and the worn accessories, the pebble
    // pile (rockPileWorld), a dead zombie's remains, the roses; and each world text shown (damage numbers, a trap's counter).
    static void World()
    {
        GameObject world = Engine.Roots.FirstOrDefault(o => o.name == Scene.WorldName);
        foreach (GameObject o in Descendants(world).Where(o => o.activeInHierarchy))
        {
            MonoBehaviour script = o.GetComponents<MonoBehaviour>().FirstOrDefault(c => c.GetType().Assembly == typeof(GameManager).Assembly);
            bool scenery = Scene.worldManager.worlds.Contains(o) || o.transform.parent == Scene.weaponManager.accessoryWorldItems.transform
                || o == Scene.gameManager.rockPileWorld || (o.transform.parent != null && o.transform.parent.parent == Scene.gameManager.remainsHolder.transform)
                || Scene.gameManager.roses.Contains(o);
            TextMesh label = o.GetComponent<TextMesh>();
            if (script == null && !scenery && label == null) { continue; }
            Vector3 p = o.transform.position;
            string line = PathOf(o) + (script == null ? "" : " " + script.GetType().Name) + (label == null ? "" : " \"" + label.text + "\"") + " at (" + p.x.ToString("0.00", CultureInfo.InvariantCulture) + ", " + p.y.ToString("0.00", CultureInfo.InvariantCulture) + ")";
            EnemyScript enemy = script as EnemyScript;
            if (enemy != null) { line += " health " + enemy.health; }
            Engine.Print(line);
        }
    }

    static IEnumerable<GameObject> Descendants(GameObject root)
    {
        if (root == null) { yield break; }
        for (int i = 0; i < root.transform.childCount; i++)
        {
            GameObject child = root.transform.GetChild(i).gameObject;
            yield return child;
            foreach (GameObject o in Descendants(child)) { yield return o; }
        }
    }

    // A path: an object's name (the first such, depth-first), then child indexes or names, '/' between them.
    public static GameObject Find(string path)
    {
        string[] parts = path.Split('/');
        GameObject current = Engine.AllObjects().FirstOrDefault(o => o.name == parts[0]);
        for (int i = 1; current != null && i < parts.Length; i++)
        {
            int index;
            Transform t = current.transform;
            if (int.TryParse(parts[i], out index)) { current = index >= 0 && index < t.childCount ? t.GetChild(index).gameObject : null; }
            else { current = Descendants(current).FirstOrDefault(o => o.transform.parent == t && o.name == parts[i]); }
        }
        if (current == null) { Engine.Print("no such object: " + path); }
        return current;
    }

    // The names from the object's root holder down to it; a pool's clone of a clone reads as one "(Clone)".
    public static string PathOf(GameObject o)
    {
        string path = o.name;
        for (Transform t = o.transform.parent; t != null && t.parent != null; t = t.parent) { path = t.gameObject.name + "/" + path; }
        while (path.Contains("(Clone)(Clone)")) { path = path.Replace("(Clone)(Clone)", "(Clone)"); }
        return path;
    }
}
