// Stand-in only: the host's frame driver (Unity's player loop). One Step() is one frame.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class FrameDriver
    {
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        static readonly List<InvokeCall> invokes = new List<InvokeCall>();
        static readonly List<Action> nextFrame = new List<Action>();
        static float fixedAccumulator;
        internal static int building, buildingAssets;
        internal static readonly List<GameObject> built = new List<GameObject>();

        // Unscaled length of one frame in seconds.
        public static float FrameTime = 1f / 60f;

        // Called on every fixed step after FixedUpdate (the physics stand-in moves bodies here).
        internal static event Action PhysicsStep;

        // Called by Reset (stand-ins that keep state hook here).
        internal static event Action WorldReset;

        class InvokeCall
        {
            public MonoBehaviour target;
            public string method;
            public float at;
        }

        internal static void Register(MonoBehaviour mb) { behaviours.Add(mb); }

        internal static void ScheduleDestroy(Object obj, float delay) { destroys.Add((obj, Time.time + delay)); }

        // Runs an action at the start of the next frame (the Android side's UnitySendMessage answers).
        public static void AtNextFrame(Action action) { nextFrame.Add(action); }

        // Lays out a scene's objects: Awake and OnEnable run after the whole layout, as when Unity loads a scene.
        public static void Build(Action layout)
        {
            building++;
            int first = built.Count;
            try { layout(); }
            finally { building--; }
            if (building > 0) return;
            List<GameObject> made = built.GetRange(first, built.Count - first);
            built.Clear();
            foreach (GameObject go in made)
                if (go != null && go.transform.parent == null) go.Awaken();
            foreach (GameObject go in made)
                if (go != null) go.Awaken();
        }

        // Makes a prefab or other asset: its objects are not in the scene and get no messages until instantiated.
        public static T Asset<T>(Func<T> make)
        {
            buildingAssets++;
            try { return make(); }
            finally { buildingAssets--; }
        }

        // ---- input set by the host before a frame ----
        public static void SetMouse(int button, bool held) { Input.SetButton(button, held); }
        public static void SetMousePosition(Vector3 position) { Input.mousePositionValue = position; }
        public static void SetKey(KeyCode key, bool held) { Input.SetKey(key, held); }

        // Runs frames for the given seconds of unscaled time.
        public static void Run(float seconds)
        {
            int frames = Mathf.CeilToInt(seconds / FrameTime - 1e-4f);
            for (int i = 0; i < frames; i++) Step();
        }

        public static void Steps(int frames)
        {
            for (int i = 0; i < frames; i++) Step();
        }

        // One frame: time, fixed steps, Start and Update, coroutines and Invokes, LateUpdate, end of frame, destroys, scene loads.
        public static void Step()
        {
            Input.BeginFrame();
            Time.unscaledDeltaTime = FrameTime;
            Time.realtimeSinceStartup += FrameTime;
            Time.unscaledTime += FrameTime;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.smoothDeltaTime = Time.deltaTime;
            Time.frameCount++;

            foreach (Action a in Drain(nextFrame)) a();

            fixedAccumulator += Time.deltaTime;
            float frameDelta = Time.deltaTime;
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f && Time.fixedDeltaTime > 0f)
            {
                // As in Unity, deltaTime inside the fixed step is the fixed timestep.
                Time.deltaTime = Time.fixedDeltaTime;
                fixedAccumulator -= Time.fixedDeltaTime;
                // As in Unity, a behaviour enabled since the last frame is started before its first FixedUpdate.
                foreach (MonoBehaviour mb in Running())
                    if (!mb.started && Running(mb)) { mb.started = true; Messages.Send(mb, "Start", null); }
                foreach (MonoBehaviour mb in Running()) Messages.Send(mb, "FixedUpdate", null);
                PhysicsStep?.Invoke();
                ResumeCoroutines(FramePhase.Fixed);
            }
            Time.deltaTime = frameDelta;

            Time.time += Time.deltaTime;

            foreach (MonoBehaviour mb in Running())
                if (!mb.started && Running(mb)) { mb.started = true; Messages.Send(mb, "Start", null); }
            foreach (MonoBehaviour mb in Running())
                if (mb.started && Running(mb)) Messages.Send(mb, "Update", null);
            ResumeCoroutines(FramePhase.Update);
            RunInvokes();
            foreach (MonoBehaviour mb in Running())
                if (mb.started && Running(mb)) Messages.Send(mb, "LateUpdate", null);
            ResumeCoroutines(FramePhase.EndOfFrame);

            foreach (var d in destroys.ToArray())
                if (d.at <= Time.time + 1e-5f)
                {
                    destroys.Remove(d);
                    if (d.obj) d.obj.DestroyNow();
                }
            behaviours.RemoveAll(mb => mb.destroyed);
            SceneManager.LoadPending();
        }

        static List<Action> Drain(List<Action> list)
        {
            List<Action> copy = new List<Action>(list);
            list.Clear();
            return copy;
        }

        static bool Running(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

        static List<MonoBehaviour> Running()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (MonoBehaviour mb in behaviours) if (Running(mb)) list.Add(mb);
            return list;
        }

        static void ResumeCoroutines(FramePhase phase)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.destroyed || mb.coroutines.Count == 0) continue;
                foreach (Coroutine c in mb.coroutines.ToArray())
                    if (!c.done && c.Waits(phase) && !mb.destroyed) c.Step();
            }
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float delay)
        {
            invokes.Add(new InvokeCall { target = target, method = method, at = Time.time + delay });
        }

        internal static void CancelInvokes(MonoBehaviour target)
        {
            invokes.RemoveAll(i => i.target == (object)target);
        }

        static void RunInvokes()
        {
            foreach (InvokeCall call in invokes.ToArray())
            {
                if (call.at > Time.time + 1e-5f || !invokes.Contains(call)) continue;
                invokes.Remove(call);
                if (call.target.destroyed) continue;
                if (call.target.gameObject.activeInHierarchy) Messages.Send(call.target, call.method, null);
            }
        }

        // Clears the world between runs: every object, time, input, PlayerPrefs stays (the host clears those itself).
        public static void Reset()
        {
            foreach (GameObject go in GameObject.Live())
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            GameObject.ClearAll();
            behaviours.Clear();
            destroys.Clear();
            invokes.Clear();
            nextFrame.Clear();
            built.Clear();
            building = buildingAssets = 0;
            fixedAccumulator = 0f;
            FrameTime = 1f / 60f;
            Time.ResetClock();
            Input.ResetAll();
            Resources.Clear();
            SceneManager.ResetScenes();
            WorldReset?.Invoke();
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float smoothDeltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;

        internal static void ResetClock()
        {
            deltaTime = unscaledDeltaTime = smoothDeltaTime = time = unscaledTime = realtimeSinceStartup = 0f;
            frameCount = 0;
            fixedDeltaTime = 0.02f;
            timeScale = 1f;
        }
    }
}
