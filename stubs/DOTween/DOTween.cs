// Stand-in for DOTween (DG.Tweening): tweens that run on the engine stand-in's frame clock
// (Engine.AfterUpdate, Time.deltaTime). Only the members the game's scripts call.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    /// <summary>
    /// Imitates the parts of DOTween the game calls. Each tween registers itself with TweenManager
    /// when it is created, and TweenManager moves the top-level tweens on once a frame through
    /// GoTo, which renders the eased value, steps the loops and fires the callbacks. A sequence
    /// drives its children from its own clock.
    /// </summary>
    public delegate void TweenCallback();

    /// <summary>
    /// Only four of DOTween's eases exist here, and Eval treats any value it does not name as
    /// OutQuad.
    /// </summary>
    public enum Ease { Linear, InSine, OutQuad, InOutQuad }
    public enum PathType { Linear, CatmullRom }
    /// <summary>Only steers orientation along a path in DOTween; accepted and ignored here.</summary>
    public enum PathMode { Ignore, Full3D }
    /// <summary>
    /// Only None exists in this stub, whereas DOTween's AxisConstraint also has per-axis values.
    /// </summary>
    public enum AxisConstraint { None }

    /// <summary>A tween or a sequence: its clock, loops (Restart), ease and callbacks.</summary>
    public abstract class Tween
    {
        /// <summary>
        /// Nothing in this stub ever calls onPause, because it has no pause. DOTween calls onPause
        /// when a playing tween is paused.
        /// </summary>
        public TweenCallback onComplete, onPause;
        /// <summary>False once killed, or once completed (completed tweens are killed).</summary>
        public bool active { get; private set; }
        public bool playedOnce { get; private set; }
        /// <summary>Time elapsed within the current loop.</summary>
        public float position { get; private set; }

        internal float duration, elapsed;
        internal int loops = 1;
        internal Ease ease = Ease.OutQuad;
        internal Object target;
        internal Sequence parent;
        int completedLoops;
        bool complete;

        internal Tween(Object target, float duration)
        {
            this.target = target;
            this.duration = Math.Max(0, duration);
            active = true;
            TweenManager.Add(this);
        }

        public int CompletedLoops() { return completedLoops; }
        public bool IsComplete() { return complete; }

        /// <summary>Stops the tween for good; with complete, it first jumps to its end (finite loops).</summary>
        public void Kill(bool complete = false)
        {
            if (!active) return;
            if (complete && loops >= 0) GoTo(Span);
            active = false;
            Killed();
        }

        /// <summary>Length of all loops (an endless tween counts one loop, as inside a sequence).</summary>
        internal float Span { get { return duration * Math.Max(loops, 1); } }

        protected virtual void Startup() { }
        /// <summary>Puts the target where the tween is at this time within a loop.</summary>
        protected abstract void Render(float time);
        /// <summary>Back to the start of a loop (Restart).</summary>
        protected virtual void Rewind() { }
        protected virtual void Killed() { }

        internal void Reset()
        {
            elapsed = position = 0;
            completedLoops = 0;
            complete = false;
            Rewind();
        }

        /// <summary>Moves the tween to this much time since its start.</summary>
        internal void GoTo(float total)
        {
            if (!active || complete) return;
            if (!ReferenceEquals(target, null) && target == null) { Kill(); return; }
            if (!playedOnce) { playedOnce = true; Startup(); }
            elapsed = total;
            while (!complete && elapsed >= (completedLoops + 1) * duration)
            {
                position = duration;
                Render(duration);
                if (!active) return;
                completedLoops++;
                if (duration <= 0 || loops >= 0 && completedLoops >= Math.Max(loops, 1)) complete = true;
                else Rewind();
            }
            if (complete)
            {
                TweenManager.Call(onComplete);
                if (parent == null) active = false;
                return;
            }
            position = elapsed - completedLoops * duration;
            Render(position);
        }

        internal static float Eval(Ease e, float x)
        {
            if (x >= 1) return 1;
            switch (e)
            {
                case Ease.Linear: return x;
                case Ease.InSine: return 1 - (float)Math.Cos(x * Math.PI / 2);
                case Ease.InOutQuad: return x < 0.5f ? 2 * x * x : 1 - 2 * (1 - x) * (1 - x);
                default: return x * (2 - x); // OutQuad, the default ease
            }
        }
    }

    /// <summary>A tween of one value: the start is read when it first plays, the end is fixed.</summary>
    public class Tweener : Tween
    {
        readonly Func<Action<float>> begin;
        Action<float> set;
        internal bool closePath;

        internal Tweener(Object target, float duration, Func<Action<float>> begin) : base(target, duration)
        {
            this.begin = begin;
        }

        /// <summary>Path options: closePath returns to the start; the axis locks are accepted (None is all the code uses).</summary>
        public Tweener SetOptions(bool closePath, AxisConstraint lockPosition = AxisConstraint.None, AxisConstraint lockRotation = AxisConstraint.None)
        {
            this.closePath = closePath;
            return this;
        }

        protected override void Startup() { set = begin(); }
        protected override void Render(float time) { set(Eval(ease, duration > 0 ? time / duration : 1)); }
    }

    /// <summary>Tweens and callbacks one after another on one clock.</summary>
    public sealed class Sequence : Tween
    {
        class Item
        {
            internal float at;
            internal Tween tween;
            internal TweenCallback callback;
        }

        readonly List<Item> items = new List<Item>();
        float rendered = -1;

        internal Sequence() : base(null, 0) { ease = Ease.Linear; }

        public Sequence Append(Tween t)
        {
            t.parent = this;
            items.Add(new Item { at = duration, tween = t });
            duration += t.Span;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            items.Add(new Item { at = duration, callback = callback });
            return this;
        }

        protected override void Render(float time)
        {
            float t = duration > 0 ? Eval(ease, time / duration) * duration : time;
            foreach (Item it in items)
            {
                if (it.at > t) break;
                if (it.callback != null) { if (it.at > rendered) TweenManager.Call(it.callback); }
                else it.tween.GoTo(Math.Min(t - it.at, it.tween.Span));
                if (!active) return;
            }
            rendered = t;
        }

        protected override void Rewind()
        {
            rendered = -1;
            for (int i = items.Count - 1; i >= 0; i--) if (items[i].tween != null) items[i].tween.Reset();
        }

        protected override void Killed()
        {
            foreach (Item it in items) if (it.tween != null) it.tween.Kill();
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence() { return new Sequence(); }
    }

    /// <summary>Runs the top-level tweens once a frame, after Update and coroutines.</summary>
    static class TweenManager
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static bool hooked;
        static int lastFrame;

        internal static void Add(Tween t)
        {
            if (!hooked) { hooked = true; Engine.AfterUpdate += Tick; }
            CheckReset();
            tweens.Add(t);
        }

        // Engine.Reset starts the frame count again: tweens of the old world are dropped.
        static void CheckReset()
        {
            if (Time.frameCount < lastFrame) tweens.Clear();
            lastFrame = Time.frameCount;
        }

        static void Tick()
        {
            CheckReset();
            foreach (Tween t in tweens.ToArray())
                if (t.active && t.parent == null) t.GoTo(t.elapsed + Time.deltaTime);
            tweens.RemoveAll(t => !t.active || t.parent != null);
        }

        internal static int Kill(Object target)
        {
            int n = 0;
            foreach (Tween t in tweens.ToArray())
                if (t.active && t.parent == null && ReferenceEquals(t.target, target)) { t.Kill(); n++; }
            return n;
        }

        /// <summary>A callback that throws is reported and the tween goes on, as DOTween's safe mode does.</summary>
        internal static void Call(TweenCallback callback)
        {
            if (callback == null) return;
            try { callback(); }
            catch (Exception e) { Debug.LogWarning("DOTween: an error inside a tween callback was caught: " + e); }
        }
    }

    public static class TweenSettings
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        /// <summary>Restart loops; -1 loops forever.</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        /// <summary>The object DOKill finds the tween by (a sequence has none until given one).</summary>
        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target as Object; return t; }
    }

    public static class TweenShortcuts
    {
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
        {
            return new Tweener(t, duration, () => { Vector3 a = t.position; return e => t.position = Vector3.LerpUnclamped(a, endValue, e); });
        }

        public static Tweener DOMoveY(this Transform t, float endValue, float duration)
        {
            return Axis(t, 1, false, endValue, duration);
        }

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration)
        {
            return Axis(t, 0, true, endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration)
        {
            return Axis(t, 1, true, endValue, duration);
        }

        static Tweener Axis(Transform t, int axis, bool local, float endValue, float duration)
        {
            return new Tweener(t, duration, () =>
            {
                float a = (local ? t.localPosition : t.position)[axis];
                return e =>
                {
                    Vector3 p = local ? t.localPosition : t.position;
                    p[axis] = Mathf.LerpUnclamped(a, endValue, e);
                    if (local) t.localPosition = p; else t.position = p;
                };
            });
        }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            return new Tweener(t, duration, () => { Vector3 a = t.localScale; return e => t.localScale = Vector3.LerpUnclamped(a, endValue, e); });
        }

        public static Tweener DOScale(this Transform t, float endValue, float duration)
        {
            return DOScale(t, Vector3.one * endValue, duration);
        }

        /// <summary>Turns to these Euler angles, each axis the short way round.</summary>
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration)
        {
            return new Tweener(t, duration, () =>
            {
                Vector3 a = t.eulerAngles, d = endValue - a;
                for (int i = 0; i < 3; i++)
                {
                    float x = d[i] % 360;
                    d[i] = x > 180 ? x - 360 : x < -180 ? x + 360 : x;
                }
                return e => t.rotation = Quaternion.Euler(a + d * e);
            });
        }

        public static Tweener DOColor(this Graphic g, Color endValue, float duration)
        {
            return new Tweener(g, duration, () => { Color a = g.color; return e => g.color = Color.Lerp(a, endValue, e); });
        }

        /// <summary>From the current position through the waypoints, at even speed along the path.</summary>
        public static Tweener DOPath(this Transform t, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10)
        {
            return Path(t, false, path, duration, pathType, resolution);
        }

        public static Tweener DOLocalPath(this Transform t, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10)
        {
            return Path(t, true, path, duration, pathType, resolution);
        }

        static Tweener Path(Transform t, bool local, Vector3[] path, float duration, PathType type, int resolution)
        {
            Vector3[] way = (Vector3[])path.Clone();
            Tweener tw = null;
            tw = new Tweener(t, duration, () =>
            {
                Vector3 start = local ? t.localPosition : t.position;
                List<Vector3> line = Polyline(start, way, type, Math.Max(1, resolution), tw.closePath);
                float[] cum = new float[line.Count];
                for (int i = 1; i < line.Count; i++) cum[i] = cum[i - 1] + Vector3.Distance(line[i - 1], line[i]);
                return e =>
                {
                    float d = Mathf.Clamp01(e) * cum[cum.Length - 1];
                    int i = 1;
                    while (i < cum.Length - 1 && cum[i] < d) i++;
                    float seg = i < cum.Length ? cum[i] - cum[i - 1] : 0;
                    Vector3 p = seg > 0 ? Vector3.LerpUnclamped(line[i - 1], line[i], (d - cum[i - 1]) / seg) : line[Math.Min(i, line.Count - 1)];
                    if (local) t.localPosition = p; else t.position = p;
                };
            });
            return tw;
        }

        static List<Vector3> Polyline(Vector3 start, Vector3[] way, PathType type, int resolution, bool closed)
        {
            List<Vector3> pts = new List<Vector3> { start };
            pts.AddRange(way);
            if (closed) pts.Add(start);
            int n = pts.Count;
            Func<int, Vector3> at = k => closed && n > 2 ? pts[k < 0 ? k + n - 1 : k >= n ? k - n + 1 : k] : pts[Math.Max(0, Math.Min(n - 1, k))];
            List<Vector3> line = new List<Vector3> { start };
            for (int i = 0; i + 1 < n; i++)
            {
                if (type == PathType.Linear) { line.Add(pts[i + 1]); continue; }
                Vector3 p0 = at(i - 1), p1 = pts[i], p2 = pts[i + 1], p3 = at(i + 2);
                for (int s = 1; s <= resolution; s++)
                {
                    float u = s / (float)resolution, u2 = u * u, u3 = u2 * u;
                    line.Add(0.5f * (2 * p1 + (p2 - p0) * u + (2 * p0 - 5 * p1 + 4 * p2 - p3) * u2 + (3 * p1 - p0 - 3 * p2 + p3) * u3));
                }
            }
            return line;
        }

        /// <summary>Kills the running tweens whose target is this object (not those inside sequences).</summary>
        public static int DOKill(this Component target)
        {
            // DOTween's DOKill also takes a complete flag that jumps the tweens to their end
            // first. This stub has no such flag and only kills, so their onComplete never fires.
            return TweenManager.Kill(target);
        }
    }
}
