// Stand-in for DOTween (DG.Tweening, Demigiant): Tween, Tweener, Sequence, their settings, and the
// DOTween statics; tweens advance each frame from the engine's Updated hook over game time
// (Time.deltaTime, or Time.unscaledDeltaTime after SetUpdate(true)). Eases are accepted and run linear.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// DOTween's Ease has many more members; only these four exist here.
    /// </summary>
    public enum Ease { Linear, InCubic, OutCubic, InFlash }

    public enum LoopType { Restart, Yoyo }

    public abstract class Tween
    {
        internal UnityEngine.Object target;
        internal float duration, time;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool unscaled, autoKill = true, started, completed, killed;
        internal TweenCallback onComplete;
        internal Sequence parent;

        internal Tween() { DOTween.active.Add(this); }

        internal bool TargetGone => (object)target != null && target == null;
        internal float FullDuration => duration * Math.Max(loops, 1);

        internal virtual void Begin() { }
        internal abstract void Apply(float p);

        // Puts the tween at time t, firing OnComplete when it first reaches its end.
        internal void Goto(float t)
        {
            time = t;
            if (killed) return;
            if (!started) { started = true; Begin(); }
            bool end = loops >= 0 && t >= duration * loops - 1e-4f;
            int loop;
            float p;
            if (end || duration <= 0) { loop = Math.Max(loops, 1) - 1; p = 1; }
            else { loop = (int)(t / duration + 1e-4f); p = Math.Max(t / duration - loop, 0); }
            if (loopType == LoopType.Yoyo && loop % 2 == 1) p = 1 - p;
            Apply(p);
            if (end && !completed) { completed = true; onComplete?.Invoke(); }
        }
    }

    public sealed class Tweener : Tween
    {
        readonly Func<Action<float>> begin;
        Action<float> set;

        // begin runs when the tween starts: it reads the start value and returns the setter for progress 0..1.
        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
        }

        internal override void Begin() => set = begin();
        internal override void Apply(float p) => set(p);
    }

    public sealed class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();

        public Sequence Append(Tween t) => Insert(duration, t);

        public Sequence Insert(float atPosition, Tween t)
        {
            t.parent = this;
            items.Add(new KeyValuePair<float, Tween>(atPosition, t));
            duration = Math.Max(duration, atPosition + t.FullDuration);
            return this;
        }

        internal override void Apply(float p)
        {
            float now = p * duration;
            foreach (var item in items)
            {
                Tween t = item.Value;
                float local = now - item.Key;
                if ((local < 0 && !t.started) || t.TargetGone) continue;
                t.Goto(Math.Max(local, 0));
            }
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();

        static DOTween() { Engine.Updated += Step; }

        public static Sequence Sequence() => new Sequence();

        static void Step()
        {
            foreach (Tween t in active.ToArray())
            {
                if (t.killed || t.parent != null || t.TargetGone) { active.Remove(t); continue; }
                if (t.completed) continue;
                try { t.Goto(t.time + (t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime)); }
                catch (Exception e) { Engine.LogException(e); t.killed = true; }
                if (t.completed && t.autoKill) { t.killed = true; active.Remove(t); }
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// DOTween eases a tween that is never given SetEase with its default ease, OutQuad; here
        /// that tween runs linear like every other.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween => t;

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.unscaled = isIndependentUpdate;
            return t;
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            t.autoKill = autoKillOnCompletion;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}
