// Stand-in for Unity's coroutines: Coroutine, WaitForSeconds (game time) and WaitForEndOfFrame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame
    {
    }

    public sealed class Coroutine
    {
        static readonly List<Coroutine> running = new List<Coroutine>();

        MonoBehaviour owner;
        IEnumerator routine;
        internal string name;            // set when started by name (StopCoroutine(name) finds it)
        bool done, atEndOfFrame;
        int resumeFrame;                 // yield null: the next frame after the one it yielded in
        double resumeTime;               // WaitForSeconds: game time to wait for

        // Runs the routine up to its first yield now, as Unity does.
        internal static Coroutine Begin(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Engine.Print($"coroutine {name ?? routine.GetType().Name.Split('>')[0].TrimStart('<')} not started: {owner.name} is inactive");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine, name = name };
            owner.coroutines.Add(c);
            running.Add(c);
            c.Step();
            return c;
        }

        void Step()
        {
            bool more;
            try
            {
                more = routine.MoveNext();
            }
            catch (Exception e)
            {
                Engine.Report(e, owner, name ?? MethodName());
                more = false;
            }
            if (!more || done)
            {
                Finish();
                return;
            }
            object yielded = routine.Current;
            atEndOfFrame = yielded is WaitForEndOfFrame;
            // Outside a frame (a command between frames) the end of the next frame is meant.
            resumeFrame = atEndOfFrame && Engine.inFrame ? Engine.frameCount : Engine.frameCount + 1;
            resumeTime = yielded is WaitForSeconds w ? Engine.time + w.seconds - 1e-9 : 0.0;
        }

        // The iterator's method name from the compiler's type name, e.g. "<DisableAfter>d__5".
        string MethodName()
        {
            string n = routine.GetType().Name;
            int close = n.IndexOf('>');
            return n.StartsWith("<") && close > 1 ? n.Substring(1, close - 1) : n;
        }

        internal void Finish()
        {
            done = true;
            owner.coroutines.Remove(this);
            running.Remove(this);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in owner.coroutines.ToArray()) c.Finish();
        }

        // After Update (endOfFrame false) and at the end of the frame (true): resumes the coroutines that are due.
        internal static void RunDue(bool endOfFrame)
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (c.done || c.atEndOfFrame != endOfFrame) continue;
                if (Engine.frameCount < c.resumeFrame || Engine.time < c.resumeTime) continue;
                c.Step();
            }
        }
    }
}
