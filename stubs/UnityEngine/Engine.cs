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

        // Unity's start-up: Awake for every script on an object active in the hierarchy, in scene order, then Start.
        public static void Start()
        {
            started = true;
            foreach (GameObject go in roots.ToArray())
                if (go.activeInHierarchy)
                    WakeTree(go);
            StartNewScripts();
        }

        // Start for each enabled script on an active object that has not had it yet.
        static void StartNewScripts()
        {
            foreach (MonoBehaviour mb in ActiveScripts())
            {
                if (!mb.started && Runs(mb))
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
        }

        // One frame of 1/60 s: Start for new scripts, FixedUpdate + physics for each 0.02 s step that is due,
        // Update, coroutines, end-of-frame coroutines.
        public static void Frame()
        {
            inFrame = true;
            frameCount++;
            time = frameCount * FrameTime;
            Input.BeginFrame();
            StartNewScripts();

            int due = frameCount * 5 / 6;            // steps of 0.02 s that fit in frameCount / 60 s
            while (fixedSteps < due)
            {
                fixedSteps++;
                Time.deltaTime = (float)FixedTime;
                foreach (MonoBehaviour mb in ActiveScripts())
                    if (mb.started && Runs(mb)) Call(mb, "FixedUpdate");
                Physics2DWorld.Step((float)FixedTime);
            }
            Time.deltaTime = (float)FrameTime;

            foreach (MonoBehaviour mb in ActiveScripts())
                if (mb.started && Runs(mb)) Call(mb, "Update");

            Coroutine.RunDue(false);
            Coroutine.RunDue(true);
            inFrame = false;
        }

        // Invokes a method of a script (a message, or a pressed button's) by name and argument count, if the script
        // has one, printing what it throws as Unity's console does.
        public static void Call(MonoBehaviour target, string method, params object[] args)
        {
            MethodInfo m = FindMethod(target.GetType(), method, args.Length);
            if (m == null) return;
            try
            {
                m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException, target, method);
            }
        }

        internal static void Report(Exception e, MonoBehaviour target, string method)
        {
            Print($"Exception: {e.GetType().Name}: {e.Message} ({target.GetType().Name}.{method})");
        }

        // A method declared on the type or a base class, any visibility, with that many parameters.
        internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            for (Type t = type; t != null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMember(name, MemberTypes.Method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.GetParameters().Length == parameterCount)
                        return m;
            return null;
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
                    Call(mb, "Awake");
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
    }

    public static class Time
    {
        // 1/60 s in Update, 0.02 s in FixedUpdate.
        public static float deltaTime { get; internal set; } = (float)Engine.FrameTime;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print(message.ToString());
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
