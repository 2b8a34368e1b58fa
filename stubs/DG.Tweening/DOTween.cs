// Stand-in for the DOTween tweening plugin: the delegates, enums and the DOTween class that
// keeps the running tweens and advances them once per frame from the engine's loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
    public delegate void TweenCallback();

    public enum Ease { Linear, InQuad, OutQuad, InCirc, OutBounce }

    public enum PathType { Linear, CatmullRom }

    // Only changes how a path tween would orient its target, which this stand-in does not do.
    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        static DOTween()
        {
            EngineHost.FrameUpdate += Update;
            EngineHost.Resetting += Clear;
        }

        /// <summary>Tweens an int from the getter's value (read when the tween starts) to endValue.</summary>
        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            int start = 0;
            return Add(new Tweener(null, duration,
                () => start = getter(),
                p => setter((int)Math.Round(start + (endValue - start) * (double)p))));
        }

        internal static Tweener Add(Tweener tween)
        {
            tweens.Add(tween);
            return tween;
        }

        static void Update()
        {
            // A copy, because callbacks may start new tweens; those wait for the next frame.
            foreach (Tween tween in tweens.ToArray())
                tween.Step();
            tweens.RemoveAll(t => !t.IsActive);
        }

        static void Clear()
        {
            foreach (Tween tween in tweens)
                tween.Kill();
            tweens.Clear();
        }

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InQuad: return t * t;
                case Ease.InCirc: return 1f - (float)Math.Sqrt(1f - t * t);
                case Ease.OutBounce: return OutBounce(t);
                default: return t * (2f - t); // OutQuad
            }
        }

        static float OutBounce(float t)
        {
            const float n = 7.5625f, d = 2.75f;
            if (t < 1f / d) return n * t * t;
            if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
            if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
            t -= 2.625f / d;
            return n * t * t + 0.984375f;
        }
    }
}
