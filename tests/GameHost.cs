// Loads a fresh copy of the player, the game's scripts and the engine stand-in for one test, so every test starts
// from Unity's clean state (the scripts keep much in statics), builds the player's scene and drives it with its commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Text.RegularExpressions;

public sealed class GameHost : IDisposable
{
    static readonly string folder = Path.GetDirectoryName(typeof(GameHost).Assembly.Location);
    readonly AssemblyLoadContext context;
    readonly StringWriter output = new StringWriter();
    readonly bool ownPrefs;
    int seen;

    public readonly string PrefsFile;

    // A launch of the game; the same prefs file as an earlier host's continues its progress. A new one may start
    // after a completed tutorial: with the one key that the tutorial's end saves (GameManager.EndGame), and with the
    // `saved` progress under the keys the game itself saves, an int or a string each (DataManager's and
    // WeaponManager's names): "C1" experience, "D1" wave record, "B4" coins, "W1".."W4" the arsenal's weapons,
    // "hasPurchasedSecondWeaponSlot" a bought slot, "WeaponPerks1".. each weapon's perk levels as letters.
    public GameHost(string prefsFile = null, bool afterTutorial = false, Dictionary<string, object> saved = null)
    {
        ownPrefs = prefsFile == null;
        PrefsFile = prefsFile ?? NewPrefsFile();
        if (afterTutorial || saved != null)
        {
            IEnumerable<string> keys = (saved ?? new Dictionary<string, object>()).Select(e => (e.Value is string ? "s\t" : "i\t") + e.Key + "\t" + e.Value);
            File.WriteAllLines(PrefsFile, new[] { "i\tCompletedTutorial\t1" }.Concat(keys));
        }
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", PrefsFile);
        context = new Isolated();
        foreach (string name in new[] { "UnityStubs", "Slingshot", "Player" }) { context.LoadFromAssemblyName(new AssemblyName(name)); }
        Type("UnityEngine.Engine").GetField("Output").SetValue(null, output);
        Type("UnityEngine.Random").GetMethod("InitState").Invoke(null, new object[] { 1 });
        Type("Scene").GetMethod("Build").Invoke(null, null);
        Type("UnityEngine.Engine").GetMethod("Start").Invoke(null, null);
    }

    // Runs the player's commands, one a line, and answers what they printed.
    public string Run(params string[] lines)
    {
        MethodInfo run = Type("Commands").GetMethod("Run");
        foreach (string line in lines) { run.Invoke(null, new object[] { line }); }
        string all = output.ToString();
        string printed = all.Substring(seen);
        seen = all.Length;
        return printed;
    }

    // Everything printed since the launch.
    public string Output { get { return output.ToString(); } }

    // A prefs file of its own for a test that launches the game more than once on it; the test deletes it.
    public static string NewPrefsFile()
    {
        return Path.Combine(Path.GetTempPath(), "slingshot-" + Guid.NewGuid().ToString("N") + ".prefs");
    }

    // The int, and the string, that this launch's PlayerPrefs hold under the key.
    public int Pref(string key)
    {
        return (int)CallStatic("UnityEngine.PlayerPrefs", "GetInt", key);
    }

    public string PrefString(string key)
    {
        return (string)CallStatic("UnityEngine.PlayerPrefs", "GetString", key);
    }

    // How many times the part was printed.
    public static int Count(string printed, string part)
    {
        return Regex.Matches(printed, Regex.Escape(part)).Count;
    }

    // The zombies (and the tutorial's dummies) that `world` printed: path, place and health.
    public static List<(string path, float x, float y, float health)> Zombies(string world)
    {
        return Regex.Matches(world, @"(\S+) EnemyScript at \((-?[\d.]+), (-?[\d.]+)\) health (-?[\d.]+)")
            .Select(m => (m.Groups[1].Value, Float(m.Groups[2].Value), Float(m.Groups[3].Value), Float(m.Groups[4].Value))).ToList();
    }

    static float Float(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    // Shoots with the slingshot at the nearest zombie walking on the ground within reach of the scene's drags
    // (Scene.World.cs): from the right, "drag 400 400 100 350" hits a zombie at x 1.5..7.5 and "drag 400 400 100 300"
    // at x 5.5..10.5, mostly in the head; the left side mirrored. Answers what the drag printed, or null if none was
    // in reach.
    public string ShootAtAZombie()
    {
        foreach (var z in Zombies(Run("world")).OrderBy(z => Math.Abs(z.x)))
        {
            if (Math.Abs(z.y) < 0.05f && Math.Abs(z.x) >= 1.5f && Math.Abs(z.x) <= 10.5f)
            {
                string dy = Math.Abs(z.x) <= 5.5f ? "350" : "300";
                return Run(z.x > 0 ? "drag 400 400 100 " + dy : "drag 1520 400 1820 " + dy);
            }
        }
        return null;
    }

    // Plays a game with the slingshot as a player watching the screen: shoots at a zombie in reach, else waits a
    // moment; until `until` is printed (or 400 turns). Answers what was printed.
    public string Play(string until)
    {
        string printed = "";
        for (int i = 0; i < 400 && !printed.Contains(until); i++)
        {
            string shot = ShootAtAZombie();
            printed += shot == null ? Run("wait 0.25") : shot + Run("wait 0.3");
        }
        return printed;
    }

    public Type Type(string name)
    {
        return context.Assemblies.Select(a => a.GetType(name)).First(t => t != null);
    }

    // A static field or property of a type of this launch.
    public object Static(string typeName, string member)
    {
        Type type = Type(typeName);
        FieldInfo field = type.GetField(member, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
        return field != null ? field.GetValue(null) : type.GetProperty(member).GetValue(null);
    }

    // Calls a static method of a type of this launch (a service stand-in's test hook, say).
    public object CallStatic(string typeName, string method, params object[] args)
    {
        return Type(typeName).GetMethod(method).Invoke(null, args);
    }

    public void Dispose()
    {
        context.Unload();
        if (ownPrefs && File.Exists(PrefsFile)) { File.Delete(PrefsFile); }
    }

    // Loads the player's own assemblies afresh; the framework's are shared.
    sealed class Isolated : AssemblyLoadContext
    {
        public Isolated() : base(true) { }

        protected override Assembly Load(AssemblyName name)
        {
            bool own = name.Name == "Player" || name.Name == "Slingshot" || name.Name == "UnityStubs";
            return own ? LoadFromAssemblyPath(Path.Combine(folder, name.Name + ".dll")) : null;
        }
    }
}
