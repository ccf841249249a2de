// Replacement for DOTween (DG.Tweening): a tween that moves one value of its target from its start to its end over a duration (linear ease).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum RotateMode { LocalAxisAdd = 3 }

    public abstract class Tween
    {
        internal readonly Component target;
        readonly float duration;
        readonly Func<Action<float>> startup;
        Action<float> apply;
        float elapsed;
        internal bool killed;

        // startup reads the start value when the tween first runs and returns the setter for a progress 0..1.
        internal Tween(Component target, float duration, Func<Action<float>> startup)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
            TweenRunner.Add(this);
        }

        // Advances by dt seconds; false once the tween has ended or its target is gone.
        internal bool Advance(float dt)
        {
            if (killed || target == null) return false;
            if (apply == null) apply = startup();
            elapsed += dt;
            bool end = elapsed >= duration - 1e-5f;
            apply(end ? 1f : elapsed / duration);
            return !end;
        }
    }

    public sealed class Tweener : Tween
    {
        internal Tweener(Component target, float duration, Func<Action<float>> startup) : base(target, duration, startup) { }
    }

    // The hidden "[DOTween]" object that advances every live tween each frame by Time.deltaTime.
    internal sealed class TweenRunner : MonoBehaviour
    {
        static TweenRunner instance;
        readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween tween)
        {
            // FrameDriver.Reset destroys the object (not its components), so both are checked.
            if (instance == null || instance.gameObject == null)
            {
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<TweenRunner>();
            }
            instance.tweens.Add(tween);
        }

        // Stops the live tweens of a target; returns how many.
        internal static int Kill(Component target)
        {
            if (instance == null || instance.gameObject == null) return 0;
            int count = 0;
            foreach (Tween t in instance.tweens)
                if (!t.killed && ReferenceEquals(t.target, target)) { t.killed = true; count++; }
            instance.tweens.RemoveAll(t => t.killed);
            return count;
        }

        void Update()
        {
            foreach (Tween t in tweens.ToArray())
                if (!t.Advance(Time.deltaTime)) tweens.Remove(t);
        }
    }
}
