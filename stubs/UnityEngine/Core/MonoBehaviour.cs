// Stand-in for Unity's MonoBehaviour: messages by name, coroutines and Invoke, run by the FrameDriver.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        internal override void Activate()
        {
            if (destroyed) return;
            if (!awoken)
            {
                awoken = true;
                FrameDriver.Register(this);
                Messages.Send(this, "Awake", null);
                if (destroyed || !gameObject.activeInHierarchy) return;
            }
            base.Activate();
        }

        internal override void OnEnabled() { Messages.Send(this, "OnEnable", null); }

        internal override void OnDisabled() { Messages.Send(this, "OnDisable", null); }

        internal void CallDestroy()
        {
            StopAllCoroutines();
            CancelInvoke();
            if (awoken) Messages.Send(this, "OnDestroy", null);
        }

        public static void print(object message) { Debug.Log(message); }

        // ---- coroutines ----
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine);
            coroutines.Add(c);
            c.Step();
            return c;
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Messages.Find(GetType(), methodName);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            object result = m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null);
            return StartCoroutine(result as IEnumerator);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine == null) return;
            routine.done = true;
            coroutines.Remove(routine);
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines) c.done = true;
            coroutines.Clear();
        }

        // ---- Invoke ----
        public void Invoke(string methodName, float time) { FrameDriver.AddInvoke(this, methodName, time); }

        public void CancelInvoke() { FrameDriver.CancelInvokes(this); }
    }

    // Finds and calls a script's message methods by name, private ones and those of base classes included.
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out MethodInfo found)) return found;
            MethodInfo result = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && result == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
                    {
                        if (result == null || m.GetParameters().Length > result.GetParameters().Length) result = m;
                    }
            cache[(type, name)] = result;
            return result;
        }

        internal static bool Send(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = Find(mb.GetType(), name);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                object arg = value;
                if (arg == null && ps[0].ParameterType.IsValueType) arg = Activator.CreateInstance(ps[0].ParameterType);
                else if (arg != null && !ps[0].ParameterType.IsInstanceOfType(arg)) arg = Convert.ChangeType(arg, ps[0].ParameterType);
                args = new[] { arg };
            }
            object result;
            // An exception thrown in a message reaches the caller here with its original stack,
            // while Unity logs exceptions from script messages and carries on.
            try { result = m.Invoke(mb, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
            if (result is IEnumerator routine && mb.gameObject.activeInHierarchy) mb.StartCoroutine(routine);
            return true;
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal object waitingFor;
        internal float resumeAt;
        int yieldFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        // Runs the routine until its next yield; returns with waitingFor set to what it waits on.
        internal void Step()
        {
            waitingFor = null;
            yieldFrame = Time.frameCount;
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                // A throwing routine ends its coroutine and the exception goes on to the caller,
                // while Unity logs it and stops only that coroutine.
                try { more = top.MoveNext(); }
                catch (Exception) { Finish(); throw; }
                if (done) return;
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) { Finish(); return; }
                    continue;
                }
                object y = top.Current;
                if (y is WaitForSecondsRealtime wr) { resumeAt = Time.realtimeSinceStartup + wr.seconds; waitingFor = y; return; }
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                if (y is Coroutine other && other.done) continue;
                if (y is WaitForSeconds ws) resumeAt = Time.time + ws.seconds;
                waitingFor = y;
                return;
            }
        }

        void Finish()
        {
            done = true;
            owner.coroutines.Remove(this);
        }

        internal bool Waits(FramePhase phase)
        {
            object w = waitingFor;
            switch (phase)
            {
                case FramePhase.Fixed: return w is WaitForFixedUpdate;
                case FramePhase.EndOfFrame: return w is WaitForEndOfFrame;
                default:
                    // As in Unity, a yield null resumes on a later frame than the one it was made in.
                    if (w == null) return Time.frameCount > yieldFrame;
                    if (w is WaitForSeconds) return Time.time >= resumeAt - 1e-5f;
                    if (w is Coroutine c) return c.done;
                    if (w is WaitForSecondsRealtime) return Time.realtimeSinceStartup >= resumeAt - 1e-5f;
                    if (w is WaitForFixedUpdate || w is WaitForEndOfFrame) return false;
                    return true;
            }
        }
    }

    internal enum FramePhase { Fixed, Update, EndOfFrame }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// In this stub it derives from YieldInstruction and is timed against Time.realtimeSinceStartup
    /// by Coroutine, whereas Unity's WaitForSecondsRealtime is a CustomYieldInstruction that the
    /// coroutine polls as an enumerator.
    /// </summary>
    public class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }
}
