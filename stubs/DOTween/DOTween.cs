// Stand-in for DOTween (DG.Tweening): a small working tween engine, driven each frame by a hidden "[DOTween]" object.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T value);

    /// <summary>
    /// Only four eases exist here, while DOTween has many more such as InQuad and InOutSine; Unset
    /// and OutQuad both use OutQuad's curve.
    /// </summary>
    public enum Ease { Unset, Linear, OutQuad, OutElastic }
    /// <summary>
    /// No Incremental member, which DOTween's LoopType has.
    /// </summary>
    public enum LoopType { Restart, Yoyo }
    /// <summary>
    /// No ErrorsOnly member, which DOTween's LogBehaviour has.
    /// </summary>
    public enum LogBehaviour { Default, Verbose }
    public enum ScrambleMode { None, Numerals }

    // Time t given to Goto counts from the moment the tween is reached (top level: created), delay included.
    public abstract class Tween
    {
        internal float delay, duration, elapsed, lastT, seqStart;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease;
        internal bool unscaled, started, done, killed, paused, autoKill = true;
        internal UnityEngine.Object target;
        internal TweenCallback onStart, onComplete;
        internal TweenCallback<int> onWaypointChange;

        internal float Span => loops < 0 ? float.PositiveInfinity : delay + duration * loops;
        internal bool TargetDestroyed => target is not null && target == null;

        /// <summary>
        /// Takes no complete argument, unlike DOTween's Kill(bool complete = false), and never
        /// jumps the tween to its end.
        /// </summary>
        public void Kill() => killed = true;
        public bool IsPlaying() => !killed && !paused && !done;

        internal void Goto(float t)
        {
            lastT = t;
            if (!started && t < delay) return;
            if (!started) { started = true; Startup(); onStart?.Invoke(); }
            float p = Math.Max(0f, t - delay), local;
            bool end = duration <= 0 || (loops >= 0 && p >= duration * loops);
            if (duration <= 0) local = 0;
            else if (end) local = loopType == LoopType.Yoyo && loops % 2 == 0 ? 0 : duration;
            else
            {
                int n = (int)(p / duration);
                local = p - n * duration;
                if (loopType == LoopType.Yoyo && n % 2 == 1) local = duration - local;
            }
            Render(local);
            if (end && !done) { done = true; onComplete?.Invoke(); }
            else if (!end) done = false;
        }

        internal void Restart()
        {
            elapsed = lastT = 0;
            started = done = paused = false;
            DOTween.Add(this);
        }

        internal float Fraction(float local)
        {
            if (duration <= 0) return 1;
            float f = local / duration;
            switch (ease)
            {
                case Ease.Linear: return f;
                case Ease.OutElastic:
                    return f <= 0 ? 0 : f >= 1 ? 1 : (float)(Math.Pow(2, -10 * f) * Math.Sin((f * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
                default: return f * (2 - f);
            }
        }

        internal abstract void Startup();
        internal abstract void Render(float local);
    }

    internal sealed class ValueTween<T> : Tween
    {
        private readonly DOGetter<T> getter;
        private readonly DOSetter<T> setter;
        private readonly Func<T, T, float, T> lerp;
        private T from;
        private readonly T to;

        internal ValueTween(DOGetter<T> getter, DOSetter<T> setter, T to, float duration, Func<T, T, float, T> lerp)
        {
            this.getter = getter; this.setter = setter; this.to = to; this.duration = duration; this.lerp = lerp;
        }

        internal override void Startup() { if (!TargetDestroyed) from = getter(); }
        internal override void Render(float local) { if (!TargetDestroyed) setter(lerp(from, to, Fraction(local))); }
    }

    public sealed class Sequence : Tween
    {
        private readonly List<Tween> items = new List<Tween>();
        private float lastStart, lastPos;

        internal Sequence() { }

        private Sequence Insert(float at, Tween t)
        {
            DOTween.tweens.Remove(t);
            t.seqStart = at;
            items.Add(t);
            duration = Math.Max(duration, at + t.Span);
            return this;
        }

        public Sequence Append(Tween t) { lastStart = duration; return Insert(duration, t); }
        public Sequence Join(Tween t) => Insert(lastStart, t);
        public Sequence AppendInterval(float interval) { duration += interval; return this; }

        public Sequence PrependInterval(float interval)
        {
            foreach (var t in items) t.seqStart += interval;
            duration += interval;
            lastStart += interval;
            return this;
        }

        internal override void Startup() { }

        // Forward: children in order; backward (yoyo): in reverse, so the earliest child's value wins.
        internal override void Render(float p)
        {
            bool back = p < lastPos;
            lastPos = p;
            for (int k = 0; k < items.Count; k++)
            {
                var t = items[back ? items.Count - 1 - k : k];
                float ct = Math.Clamp(p - t.seqStart, 0f, t.Span);
                if (ct != t.lastT || (!t.started && p >= t.seqStart)) t.Goto(ct);
            }
        }
    }

    internal sealed class DOTweenDriver : MonoBehaviour
    {
        private void Update() => DOTween.Step();

        private void OnDestroy()
        {
            if (ReferenceEquals(DOTween.driver, this)) DOTween.KillAll();
        }
    }

    public static class DOTween
    {
        /// <summary>
        /// Nothing here reads either setting, whereas DOTween uses logBehaviour to choose which
        /// messages it logs.
        /// </summary>
        public static bool showUnityEditorReport;
        public static LogBehaviour logBehaviour;

        internal static readonly List<Tween> tweens = new List<Tween>();
        internal static DOTweenDriver driver;

        /// <summary>
        /// Returns nothing and takes no options, unlike DOTween's Init, which takes recycling,
        /// safe-mode and log settings and returns a settings object.
        /// </summary>
        public static void Init()
        {
            if (driver != null) return;
            var go = new GameObject("[DOTween]");
            driver = go.AddComponent<DOTweenDriver>();
            UnityEngine.Object.DontDestroyOnLoad(go);
        }

        internal static T Add<T>(T t) where T : Tween
        {
            Init();
            if (!tweens.Contains(t)) tweens.Add(t);
            return t;
        }

        internal static Tween Value<T>(UnityEngine.Object target, DOGetter<T> getter, DOSetter<T> setter, T to, float duration, Func<T, T, float, T> lerp)
            => Add(new ValueTween<T>(getter, setter, to, duration, lerp) { target = target });

        /// <summary>
        /// Returns a plain Tween, while DOTween's To returns a typed TweenerCore.
        /// </summary>
        public static Tween To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
            => Value(null, getter, setter, endValue, duration, Lerp);

        public static Tween To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
            => Value(null, getter, setter, endValue, duration, (a, b, f) => (int)Math.Round(a + (b - a) * (double)f));

        public static Tween To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
            => Value(null, getter, setter, endValue, duration, Lerp);

        public static Tween To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
            => Value(null, getter, setter, endValue, duration,
                (a, b, f) => new Color(Lerp(a.r, b.r, f), Lerp(a.g, b.g, f), Lerp(a.b, b.b, f), Lerp(a.a, b.a, f)));

        public static Sequence Sequence() => Add(new Sequence());

        /// <summary>
        /// Returns nothing, while DOTween's KillAll returns how many tweens it killed.
        /// </summary>
        public static void KillAll(bool complete = false)
        {
            foreach (var t in tweens.ToArray())
            {
                if (complete && !t.killed && t.loops >= 0) t.Goto(t.Span);
                t.killed = true;
            }
            tweens.RemoveAll(t => t.killed);
        }

        internal static float Lerp(float a, float b, float f) => a + (b - a) * f;
        internal static Vector3 Lerp(Vector3 a, Vector3 b, float f) => new Vector3(Lerp(a.x, b.x, f), Lerp(a.y, b.y, f), Lerp(a.z, b.z, f));

        // Tweens made during this step start on the next one.
        internal static void Step()
        {
            foreach (var t in tweens.ToArray())
            {
                if (t.killed || t.paused || !tweens.Contains(t)) continue;
                if (t.TargetDestroyed) { t.killed = true; continue; }
                try
                {
                    t.elapsed += t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
                    t.Goto(t.elapsed);
                    if (t.done) { if (t.autoKill) t.killed = true; else t.paused = true; }
                }
                catch (Exception e)
                {
                    t.killed = true;
                    Debug.LogException(e);
                }
            }
            tweens.RemoveAll(t => t.killed);
        }
    }
}
