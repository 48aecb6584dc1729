// Stand-in for DOTween's core (DG.Tweening): tweens run on the frame loop by a hidden "[DOTween]" behaviour, eased per
// Ease, ending exactly on their end value, then calling onComplete once and killing themselves.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    // Numbered as DOTween's: 0 Unset (the default, OutQuad), 1 Linear, then In/Out/InOut of each curve.
    public enum Ease
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo, InCirc, OutCirc, InOutCirc,
        InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce
    }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }
    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }
    public enum AxisConstraint { None = 0, X = 2, Y = 4, Z = 8, W = 16 }

    public struct Color2
    {
        public Color ca, cb;
        public Color2(Color ca, Color cb) { this.ca = ca; this.cb = cb; }
    }

    public abstract class Tween
    {
        public object target;
        public Ease easeType = Ease.Unset;
        public TweenCallback onComplete;
        internal float duration, elapsed;
        internal bool playing = true, backwards, started, completed, killed;
        internal Action begin;           // reads the start values, on the first update
        internal Action<float> apply;    // sets the value at an eased position, 1 = the end value exactly

        public bool IsActive() { return !killed; }
        public bool IsPlaying() { return !killed && playing; }
        public void Kill(bool complete = false)
        {
            if (killed) return;
            if (complete) Complete();
            killed = true;
            TweenManager.tweens.Remove(this);
        }
        public void Complete() { if (!killed) { backwards = false; Goto(duration); } }
        public void Pause() { playing = false; }
        public void Play() { if (!killed) playing = true; }
        public void PlayBackwards() { backwards = true; Play(); }
        public void PlayForward() { backwards = false; Play(); }
        public void Flip() { backwards = !backwards; }
        public void TogglePause() { if (playing) Pause(); else Play(); }
        public void Goto(float to, bool andPlay = false) { if (killed) return; playing = andPlay; Seek(to); }
        public void Rewind() { if (!killed) { playing = false; backwards = false; Seek(0f); } }
        public void Restart() { if (!killed) { backwards = false; completed = false; Seek(0f); playing = true; } }

        internal void Update(float dt)
        {
            object o = target;
            if (o is UnityEngine.Object && (UnityEngine.Object)o == null) { Kill(); return; }
            if (playing) Seek(elapsed + (backwards ? -dt : dt));
        }
        void Seek(float to)
        {
            if (!started) { started = true; begin(); }
            elapsed = Mathf.Clamp(to, 0f, duration);
            apply(elapsed >= duration ? 1f : Evaluate(easeType, elapsed / duration));
            if (backwards ? elapsed > 0f : elapsed < duration) return;
            playing = false;
            if (backwards || completed) return;
            completed = true;
            if (onComplete != null) onComplete();
            Kill();
        }

        // Penner's curves: Out and InOut are built from each In curve.
        internal static float Evaluate(Ease ease, float t)
        {
            if (ease == Ease.Unset) ease = Ease.OutQuad;
            if (ease == Ease.Linear) return t;
            int curve = ((int)ease - 2) / 3, kind = ((int)ease - 2) % 3;
            if (kind == 0) return In(curve, t);
            if (kind == 1) return 1f - In(curve, 1f - t);
            return t < 0.5f ? In(curve, 2f * t) / 2f : 1f - In(curve, 2f - 2f * t) / 2f;
        }
        static float In(int curve, float t)
        {
            switch (curve)
            {
                case 0: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
                case 1: case 2: case 3: case 4: return Mathf.Pow(t, curve + 1);
                case 5: return t <= 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
                case 6: return 1f - Mathf.Sqrt(1f - t * t);
                case 7: return t <= 0f || t >= 1f ? t : -Mathf.Pow(2f, 10f * (t - 1f)) * Mathf.Sin((t - 1.075f) * 2f * Mathf.PI / 0.3f);
                // InBack uses DOTween's default overshoot of 1.70158 as its constant, but Evaluate
                // builds InOutBack by mirroring this curve, while DOTween's InOutBack multiplies
                // the overshoot by 1.525, so the stub's InOut swing is smaller than the library's.
                case 8: return t * t * (2.70158f * t - 1.70158f);
                default:
                    float u = 1f - t;   // bounce: the Out curve mirrored
                    float b = u < 1 / 2.75f ? 7.5625f * u * u : u < 2 / 2.75f ? 7.5625f * (u -= 1.5f / 2.75f) * u + 0.75f
                        : u < 2.5f / 2.75f ? 7.5625f * (u -= 2.25f / 2.75f) * u + 0.9375f : 7.5625f * (u -= 2.625f / 2.75f) * u + 0.984375f;
                    return 1f - b;
            }
        }
    }

    public class Tweener : Tween { }

    // The tweens that the frame loop advances; the runner is made again after a scene reset destroyed it.
    internal class TweenManager : MonoBehaviour
    {
        static TweenManager runner;
        internal static readonly List<Tween> tweens = new List<Tween>();

        internal static T Add<T>(T t, object target, float duration) where T : Tween
        {
            if (runner == null)
            {
                tweens.Clear();
                var go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                runner = go.AddComponent<TweenManager>();
            }
            t.target = target; t.duration = Math.Max(duration, 0f);
            tweens.Add(t);
            return t;
        }
        void Update()
        {
            foreach (Tween t in tweens.ToArray())
                try { if (!t.killed) t.Update(Time.deltaTime); } catch (Exception e) { Debug.LogException(e); }
        }
        // Applies a control to every tween of the target; returns how many it changed.
        internal static int Each(object target, Func<Tween, bool> act)
        {
            int n = 0;
            foreach (Tween t in tweens.ToArray()) if (!t.killed && t.target == target && act(t)) n++;
            return n;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }
}

namespace DG.Tweening.Core
{
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        public T2 endValue;
        public TPlugOptions plugOptions;
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct PathOptions
    {
        public PathMode mode;
    }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
    // Waypoints walked at even speed: straight segments (Linear) or a Catmull-Rom curve through them.
    public class Path
    {
        public PathType type;
        public Vector3[] wps;
        public Path(PathType type, Vector3[] waypoints) { this.type = type; wps = waypoints; }

        // The point at fraction t of the path's length (segments measured as chords).
        public Vector3 GetPoint(float t)
        {
            if (wps.Length == 1 || t <= 0f) return wps[0];
            if (t >= 1f) return wps[wps.Length - 1];
            float total = 0f;
            for (int i = 1; i < wps.Length; i++) total += Vector3.Distance(wps[i - 1], wps[i]);
            float d = t * total;
            for (int i = 1; i < wps.Length; i++)
            {
                float len = Vector3.Distance(wps[i - 1], wps[i]);
                if (d > len && i < wps.Length - 1) { d -= len; continue; }
                float u = len > 0f ? d / len : 1f;
                if (type == PathType.Linear) return Vector3.LerpUnclamped(wps[i - 1], wps[i], u);
                Vector3 p0 = wps[Math.Max(i - 2, 0)], p1 = wps[i - 1], p2 = wps[i], p3 = wps[Math.Min(i + 1, wps.Length - 1)];
                return 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (u * u) + (3f * p1 - p0 - 3f * p2 + p3) * (u * u * u));
            }
            return wps[wps.Length - 1];
        }
    }
}
