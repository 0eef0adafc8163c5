// Loads a fresh copy of the player, the game's scripts and the engine stand-in for one test, so every test starts
// from Unity's clean state (the scripts keep much in statics), builds the player's scene and drives it with its commands.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;

public sealed class GameHost : IDisposable
{
    static readonly string folder = Path.GetDirectoryName(typeof(GameHost).Assembly.Location);
    readonly AssemblyLoadContext context;
    readonly StringWriter output = new StringWriter();
    readonly bool ownPrefs;
    int seen;

    public readonly string PrefsFile;

    // A launch of the game; the same prefs file as an earlier host's continues its progress. A new one may start
    // after a completed tutorial: with the one key that the tutorial's end saves (GameManager.EndGame).
    public GameHost(string prefsFile = null, bool afterTutorial = false)
    {
        ownPrefs = prefsFile == null;
        PrefsFile = prefsFile ?? Path.Combine(Path.GetTempPath(), "slingshot-" + Guid.NewGuid().ToString("N") + ".prefs");
        if (afterTutorial) { File.WriteAllText(PrefsFile, "i\tCompletedTutorial\t1\n"); }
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
