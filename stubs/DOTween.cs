// Stand-in for the DOTween tween package (DG.Tweening): a small tween engine that the engine loop advances once a frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, OutQuad, OutBack, OutElastic, OutBounce, InBounce }

    public enum LoopType { Restart, Yoyo }

    public enum PathType { CatmullRom }

    public abstract class Tween
    {
        internal object id, target;
        internal Ease ease;
        internal float delay, elapsed;
        internal int loops = 1; // -1: forever
        internal LoopType loopType;
        internal TweenCallback onComplete;
        internal bool playing = true, started, completed, killed;

        internal abstract float Duration { get; } // one loop, without the delay
        internal virtual void Startup() { }
        internal abstract void Render(float eased);

        // Puts the tween at `time` seconds after it was made (delay included); true once every loop is done.
        internal bool Goto(float time)
        {
            if (time < delay) return false;
            if (!started) { started = true; Startup(); }
            float t = time - delay, d = Duration, f = 1;
            bool done = loops >= 0 && t >= d * loops;
            int loop = 0;
            if (done) loop = loops - 1;
            else if (d > 0) { loop = (int)Math.Floor(t / d); f = (t - loop * d) / d; }
            if (loopType == LoopType.Yoyo && loop % 2 == 1) f = 1 - f;
            Render(Eases.Evaluate(ease, f));
            if (done && !completed) { completed = true; if (onComplete != null) onComplete(); }
            return done;
        }
    }

    public class Tweener : Tween
    {
        readonly float duration;
        internal Action startup, makeFrom;
        internal Action<float> apply;

        internal Tweener(float duration) { this.duration = duration; ease = Ease.OutQuad; }
        internal override float Duration { get { return duration; } }
        internal override void Startup() { startup(); }
        internal override void Render(float eased) { apply(eased); }
    }

    public class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();
        float duration;

        internal Sequence() { ease = Ease.Linear; }
        internal override float Duration { get { return duration; } }

        internal override void Render(float eased)
        {
            foreach (var item in items) item.Value.Goto(eased * duration - item.Key);
        }

        // Moves the tween into this sequence, to start when everything appended before it has ended.
        public Sequence Append(Tween t)
        {
            DOTween.active.Remove(t);
            items.Add(new KeyValuePair<float, Tween>(duration, t));
            duration += t.delay + t.Duration * Math.Max(t.loops, 1);
            return this;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();

        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
        { return Make(getter, setter, endValue, duration, Lerp); }
        public static Tweener To(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        { return Make(getter, setter, endValue, duration, LerpV3); }
        public static Tweener To(Func<Vector4> getter, Action<Vector4> setter, Vector4 endValue, float duration)
        { return Make(getter, setter, endValue, duration, (a, b, f) => new Vector4(Lerp(a.x, b.x, f), Lerp(a.y, b.y, f), Lerp(a.z, b.z, f), Lerp(a.w, b.w, f))); }
        public static Tweener To(Func<Color> getter, Action<Color> setter, Color endValue, float duration)
        { return Make(getter, setter, endValue, duration, LerpColor); }
        public static Tweener To(Func<Color32> getter, Action<Color32> setter, Color32 endValue, float duration)
        { return Make(getter, setter, endValue, duration, (a, b, f) => new Color32(LerpByte(a.r, b.r, f), LerpByte(a.g, b.g, f), LerpByte(a.b, b.b, f), LerpByte(a.a, b.a, f))); }

        public static Sequence Sequence() { return Add(new Sequence()); }

        /// <summary>
        /// Real DOTween.Kill returns the number of tweens killed; this stub returns nothing.
        /// </summary>
        public static void Kill(object targetOrId, bool complete = false)
        {
            foreach (var t in Find(targetOrId))
            {
                active.Remove(t);
                t.killed = true;
                if (complete && t.loops >= 0) t.Goto(t.delay + t.Duration * t.loops);
            }
        }

        /// <summary>
        /// Real DOTween.Pause and Play return how many tweens they reached; these stub versions
        /// return nothing.
        /// </summary>
        public static void Pause(object targetOrId) { foreach (var t in Find(targetOrId)) t.playing = false; }

        public static void Play(object targetOrId) { foreach (var t in Find(targetOrId)) t.playing = true; }

        // The engine loop calls this on a fresh start.
        internal static void KillAll()
        {
            foreach (var t in active) t.killed = true;
            active.Clear();
        }

        // The engine loop calls this once a frame.
        internal static void Tick(float dt)
        {
            foreach (var t in active.ToArray())
            {
                if (t.killed || !t.playing) continue;
                t.elapsed += dt;
                if (t.Goto(t.elapsed)) { t.killed = true; active.Remove(t); }
            }
        }

        static List<Tween> Find(object targetOrId)
        {
            if (targetOrId == null) return new List<Tween>();
            return active.FindAll(t => Equals(t.id, targetOrId) || ReferenceEquals(t.target, targetOrId));
        }

        internal static T Add<T>(T t) where T : Tween { active.Add(t); return t; }

        // A tween from the value read when it starts (after its delay) to endValue.
        internal static Tweener Make<T>(Func<T> get, Action<T> set, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            T start = default(T), end = endValue;
            var tw = new Tweener(duration);
            tw.startup = () => start = get();
            tw.apply = f => set(lerp(start, end, f));
            tw.makeFrom = () => { start = end; end = get(); set(start); };
            return Add(tw);
        }

        internal static float Lerp(float a, float b, float f) { return a + (b - a) * f; }
        static byte LerpByte(byte a, byte b, float f) { return (byte)Math.Round(Math.Clamp(Lerp(a, b, f), 0f, 255f)); }
        internal static Vector3 LerpV3(Vector3 a, Vector3 b, float f) { return new Vector3(Lerp(a.x, b.x, f), Lerp(a.y, b.y, f), Lerp(a.z, b.z, f)); }
        internal static Color LerpColor(Color a, Color b, float f) { return new Color(Lerp(a.r, b.r, f), Lerp(a.g, b.g, f), Lerp(a.b, b.b, f), Lerp(a.a, b.a, f)); }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T Play<T>(this T t) where T : Tween { t.playing = true; return t; }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops < 0 ? -1 : Math.Max(loops, 1);
            t.loopType = loopType;
            return t;
        }

        // Jumps to endValue now and tweens back to the value it had.
        public static Tweener From(this Tweener t)
        {
            if (t.makeFrom == null) throw new NotSupportedException("From() is not supported on this tween");
            t.makeFrom();
            t.started = true;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
        { return DOTween.Make(() => t.position, v => t.position = v, endValue, duration, DOTween.LerpV3).SetTarget(t); }

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.Make(() => t.localPosition, v => t.localPosition = snapping
                ? new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z)) : v,
                endValue, duration, DOTween.LerpV3).SetTarget(t);
        }

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration)
        {
            return DOTween.Make(() => t.localPosition.y, y => { Vector3 p = t.localPosition; p.y = y; t.localPosition = p; },
                endValue, duration, DOTween.Lerp).SetTarget(t);
        }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        { return DOTween.Make(() => t.localScale, v => t.localScale = v, endValue, duration, DOTween.LerpV3).SetTarget(t); }

        public static Tweener DOScale(this Transform t, float endValue, float duration)
        { return t.DOScale(new Vector3(endValue, endValue, endValue), duration); }

        // Turns each angle the short way round.
        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration)
        {
            return DOTween.Make(() => t.localEulerAngles, v => t.localEulerAngles = v, endValue, duration,
                (a, b, f) => new Vector3(a.x + Wrap(b.x - a.x) * f, a.y + Wrap(b.y - a.y) * f, a.z + Wrap(b.z - a.z) * f)).SetTarget(t);
        }

        // Moves the world position at even speed along a Catmull-Rom curve from where it is through the waypoints.
        public static Tweener DOPath(this Transform t, Vector3[] path, float duration, PathType pathType)
        {
            var line = new List<Vector3>();
            var dist = new List<float>();
            var tw = new Tweener(duration);
            tw.startup = () =>
            {
                var pts = new List<Vector3>();
                if (path.Length == 0 || Vector3.Distance(t.position, path[0]) > 1e-4f) pts.Add(t.position);
                pts.AddRange(path);
                line.Add(pts[0]);
                for (int i = 0; i + 1 < pts.Count; i++)
                    for (int s = 1; s <= 10; s++)
                        line.Add(CatmullRom(pts[Math.Max(i - 1, 0)], pts[i], pts[i + 1], pts[Math.Min(i + 2, pts.Count - 1)], s / 10f));
                dist.Add(0);
                for (int i = 1; i < line.Count; i++) dist.Add(dist[i - 1] + Vector3.Distance(line[i - 1], line[i]));
            };
            tw.apply = f =>
            {
                float d = Math.Clamp(f, 0f, 1f) * dist[dist.Count - 1];
                int i = 1;
                while (i < line.Count && dist[i] < d) i++;
                if (i == line.Count) t.position = line[i - 1];
                else t.position = dist[i] > dist[i - 1] ? DOTween.LerpV3(line[i - 1], line[i], (d - dist[i - 1]) / (dist[i] - dist[i - 1])) : line[i];
            };
            tw.target = t;
            return DOTween.Add(tw);
        }

        public static Tweener DOColor(this Camera c, Color endValue, float duration)
        { return DOTween.Make(() => c.backgroundColor, v => c.backgroundColor = v, endValue, duration, DOTween.LerpColor).SetTarget(c); }

        /// <summary>
        /// Real DOKill returns the number of tweens killed; this stub returns nothing.
        /// </summary>
        public static void DOKill(this Transform t, bool complete = false) { DOTween.Kill(t, complete); }
        public static void DOPause(this Transform t) { DOTween.Pause(t); }
        public static void DOPlay(this Transform t) { DOTween.Play(t); }

        static float Wrap(float a) { a %= 360f; return a > 180f ? a - 360f : a < -180f ? a + 360f : a; }

        static Vector3 CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float s)
        {
            return 0.5f * (2f * p1 + (p2 - p0) * s + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (s * s) + (3f * p1 - p0 - 3f * p2 + p3) * (s * s * s));
        }
    }

    static class Eases
    {
        internal static float Evaluate(Ease e, float f)
        {
            switch (e)
            {
                case Ease.Linear: return f;
                case Ease.OutQuad: return f * (2f - f); // DOTween's default ease
                case Ease.OutBack: { const float s = 1.70158f; f -= 1f; return f * f * ((s + 1f) * f + s) + 1f; }
                case Ease.OutElastic:
                    return f <= 0f ? 0f : f >= 1f ? 1f : (float)(Math.Pow(2, -10 * f) * Math.Sin((f * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
                case Ease.OutBounce: return Bounce(f);
                case Ease.InBounce: return 1f - Bounce(1f - f);
                default: return f;
            }
        }

        static float Bounce(float f)
        {
            const float n = 7.5625f, d = 2.75f;
            if (f < 1f / d) return n * f * f;
            if (f < 2f / d) { f -= 1.5f / d; return n * f * f + 0.75f; }
            if (f < 2.5f / d) { f -= 2.25f / d; return n * f * f + 0.9375f; }
            f -= 2.625f / d; return n * f * f + 0.984375f;
        }
    }
}
