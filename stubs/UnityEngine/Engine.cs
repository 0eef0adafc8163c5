// Stand-in for Unity's player loop: the scene's roots, the lifecycle messages (Awake, Start, Update, FixedUpdate)
// found by name, the frame clock, and printing; plus Time, Debug and Application.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    // Host API (not Unity's): the player and tests drive the game through this class.
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static bool started, inFrame;
        internal static int frameCount;          // frames run so far (the current one, inside Frame)
        internal static int fixedSteps;          // physics steps run so far
        internal static double time;             // game time in seconds
        internal const double FrameTime = 1.0 / 60.0;
        internal const double FixedTime = 0.02;

        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        // Every printed line goes here (a field: the tests set it by reflection).
        public static TextWriter Output = Console.Out;

        public static void Print(string line) => Output.WriteLine(line);

        public static List<GameObject> Roots => roots;

        public static bool QuitRequested { get; internal set; }

        // Depth-first in scene order, inactive objects included.
        public static IEnumerable<GameObject> AllObjects()
        {
            var stack = new Stack<Transform>();
            for (int i = roots.Count - 1; i >= 0; i--) stack.Push(roots[i].transform);
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                yield return t.gameObject;
                for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
            }
        }

        // Unity's start-up: Awake for every script on an object active in the hierarchy, in scene order.
        public static void Start()
        {
            if (started) return;
            started = true;
            foreach (GameObject go in roots.ToArray())
                if (go.activeInHierarchy)
                    WakeTree(go);
        }

        // One frame of 1/60 s: Start for new scripts, FixedUpdate + physics for each 0.02 s step that is due,
        // Update, coroutines, end-of-frame coroutines.
        public static void Frame()
        {
            if (!started) Start();
            inFrame = true;
            try
            {
                frameCount++;
                time = frameCount * FrameTime;
                Input.BeginFrame();

                List<MonoBehaviour> scripts = ActiveScripts();
                foreach (MonoBehaviour mb in scripts)
                {
                    if (!mb.started && Runs(mb))
                    {
                        mb.started = true;
                        Send(mb, "Start");
                    }
                }

                int due = frameCount * 5 / 6;            // steps of 0.02 s that fit in frameCount / 60 s
                while (fixedSteps < due)
                {
                    fixedSteps++;
                    Time.deltaTime = (float)FixedTime;
                    foreach (MonoBehaviour mb in ActiveScripts())
                        if (mb.started && Runs(mb)) Send(mb, "FixedUpdate");
                    Physics2DWorld.Step((float)FixedTime);
                }
                Time.deltaTime = (float)FrameTime;

                foreach (MonoBehaviour mb in ActiveScripts())
                    if (mb.started && Runs(mb)) Send(mb, "Update");

                Coroutine.RunDue(false);
                Coroutine.RunDue(true);
            }
            finally
            {
                inFrame = false;
            }
        }

        // Invokes a method of a script by name and argument count (any visibility; arguments converted to the
        // parameter types), printing an exception as Unity's console does.
        public static object Call(MonoBehaviour target, string method, object[] args)
        {
            args = args ?? new object[0];
            MethodInfo m = FindMethod(target.GetType(), method, args.Length);
            if (m == null)
            {
                Print($"No method {target.GetType().Name}.{method} taking {args.Length} argument(s).");
                return null;
            }
            try
            {
                ParameterInfo[] ps = m.GetParameters();
                var converted = new object[args.Length];
                for (int i = 0; i < args.Length; i++)
                    converted[i] = args[i] == null || ps[i].ParameterType.IsInstanceOfType(args[i])
                        ? args[i]
                        : Convert.ChangeType(args[i], ps[i].ParameterType, System.Globalization.CultureInfo.InvariantCulture);
                return m.Invoke(target, converted);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException, target, method);
            }
            catch (Exception e) when (e is InvalidCastException || e is FormatException || e is OverflowException || e is ArgumentException)
            {
                Report(e, target, method);
            }
            return null;
        }

        internal static void Report(Exception e, MonoBehaviour target, string method)
        {
            Print($"Exception: {e.GetType().Name}: {e.Message} ({target.GetType().Name}.{method})");
        }

        // A method declared on the type or a base class, any visibility, with that many parameters.
        internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            var key = (type, name, parameterCount);
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == parameterCount && !m.IsGenericMethodDefinition)
                    {
                        found = m;
                        break;
                    }
            methods[key] = found;
            return found;
        }

        // Sends a message (if the script has that method), printing what it throws.
        internal static void Send(MonoBehaviour mb, string message, object argument = null)
        {
            MethodInfo m = FindMethod(mb.GetType(), message, argument == null ? 0 : 1);
            if (m == null) return;
            try
            {
                m.Invoke(mb, argument == null ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException, mb, message);
            }
        }

        static bool Runs(MonoBehaviour mb) => mb.enabled && mb.gameObject.activeInHierarchy;

        // Objects active in the hierarchy, depth-first in scene order (inactive subtrees skipped), as a snapshot.
        internal static List<GameObject> ActiveObjects()
        {
            var list = new List<GameObject>();
            var stack = new Stack<Transform>();
            for (int i = roots.Count - 1; i >= 0; i--) stack.Push(roots[i].transform);
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                if (!t.gameObject.activeSelf) continue;
                list.Add(t.gameObject);
                for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
            }
            return list;
        }

        static List<MonoBehaviour> ActiveScripts()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in ActiveObjects())
                foreach (Component c in go.components)
                    if (c is MonoBehaviour mb && mb.enabled) list.Add(mb);
            return list;
        }

        // Awake for the scripts of an object that is now active in the hierarchy (once each), then its active children.
        static void WakeTree(GameObject go)
        {
            foreach (Component c in new List<Component>(go.components))
            {
                if (c is MonoBehaviour mb && !mb.awoken && go.activeInHierarchy)
                {
                    mb.awoken = true;
                    Send(mb, "Awake");
                }
            }
            foreach (Transform child in go.transform)
                if (child.gameObject.activeInHierarchy) WakeTree(child.gameObject);
        }

        // An object has left the active part of the hierarchy: the coroutines of its scripts (and its children's) stop.
        static void StopTree(GameObject go)
        {
            foreach (Component c in go.components)
                if (c is MonoBehaviour mb) Coroutine.StopAll(mb);
            foreach (Transform child in go.transform)
                StopTree(child.gameObject);
        }

        // Called after SetActive, SetParent or Instantiate: wakes or stops what changed.
        internal static void ActiveMayHaveChanged(GameObject go, bool wasActiveInHierarchy)
        {
            bool now = go.activeInHierarchy;
            if (!started || now == wasActiveInHierarchy) return;
            if (now) WakeTree(go);
            else StopTree(go);
        }

        internal static void ComponentAdded(MonoBehaviour mb)
        {
            if (started && mb.gameObject.activeInHierarchy)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
        }
    }

    public static class Time
    {
        // 1/60 s in Update, 0.02 s in FixedUpdate.
        public static float deltaTime { get; internal set; } = (float)Engine.FrameTime;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print(message == null ? "Null" : message.ToString());
        public static void LogWarning(object message) => Log(message);
        public static void LogError(object message) => Log(message);
    }

    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        IPhonePlayer = 8,
        Android = 11
    }

    public static class Application
    {
        // The game is an Android game.
        public static RuntimePlatform platform => RuntimePlatform.Android;

        public static void OpenURL(string url) => Engine.Print("url: " + url);

        public static void Quit() => Engine.QuitRequested = true;
    }
}
