// Stand-in for the DOTween tweening plugin: a tween and its fluent settings.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        readonly UnityEngine.Object target;
        readonly bool hasTarget;
        readonly float duration;
        float delay;
        float elapsed;
        bool started;
        Ease ease = Ease.OutQuad;
        bool isIndependentUpdate;
        TweenCallback onUpdate;
        TweenCallback onComplete;

        internal bool IsActive { get; private set; } = true;

        protected Tween(UnityEngine.Object target, float duration)
        {
            this.target = target;
            hasTarget = !ReferenceEquals(target, null);
            this.duration = duration;
        }

        public Tween SetEase(Ease ease) { this.ease = ease; return this; }

        /// <summary>True runs the tween on unscaled time, so it goes on while Time.timeScale is 0.</summary>
        public Tween SetUpdate(bool isIndependentUpdate) { this.isIndependentUpdate = isIndependentUpdate; return this; }

        public Tween SetDelay(float delay) { this.delay = delay; return this; }

        public Tween OnUpdate(TweenCallback action) { onUpdate = action; return this; }

        public Tween OnComplete(TweenCallback action) { onComplete = action; return this; }

        public CustomYieldInstruction WaitForCompletion() { return new WaitForTween(this); }

        /// <summary>Reads the start values; called on the first update after the delay.</summary>
        protected abstract void Begin();

        /// <summary>Sets the target to the eased progress p (0 at the start, 1 at the end).</summary>
        protected abstract void Apply(float p);

        internal void Kill() { IsActive = false; }

        internal void Step()
        {
            if (!IsActive) return;
            if (hasTarget && target == null) { Kill(); return; }

            elapsed += isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime;
            if (elapsed < delay) return;

            float t = duration > 0f ? Mathf.Clamp01((elapsed - delay) / duration) : 1f;
            try
            {
                if (!started) { started = true; Begin(); }
                Apply(DOTween.Evaluate(ease, t));
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                Kill();
                return;
            }

            Call(onUpdate);
            if (t >= 1f)
            {
                Kill();
                Call(onComplete);
            }
        }

        static void Call(TweenCallback callback)
        {
            if (callback == null) return;
            try { callback(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        sealed class WaitForTween : CustomYieldInstruction
        {
            readonly Tween tween;
            public WaitForTween(Tween tween) { this.tween = tween; }
            public override bool keepWaiting { get { return tween.IsActive; } }
        }
    }

    /// <summary>A tween that reads its start with one action and applies its progress with another.</summary>
    public sealed class Tweener : Tween
    {
        readonly Action begin;
        readonly Action<float> apply;

        internal Tweener(UnityEngine.Object target, float duration, Action begin, Action<float> apply)
            : base(target, duration)
        {
            this.begin = begin;
            this.apply = apply;
        }

        protected override void Begin() { begin(); }

        protected override void Apply(float p) { apply(p); }
    }
}
