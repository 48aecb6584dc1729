// Stand-in for DOTween's shortcut extensions (DG.Tweening.ShortcutExtensions): each tweens one property of its target
// (Transform, Rigidbody, Camera, Material, Light, renderers, AudioSource) and the control calls act on a target's tweens.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static partial class ShortcutExtensions
    {
        // ---- the tween makers the shortcuts share ----
        internal static Tweener To<V>(object target, Func<V> get, Action<V> set, V end, float d, Func<V, V, float, V> lerp)
        {
            Tweener t = TweenManager.Add(new Tweener(), target, d);
            V start = default(V);
            t.begin = () => start = get();
            t.apply = e => set(e == 1f ? end : lerp(start, end, e));
            return t;
        }
        internal static Tweener F(object target, Func<float> get, Action<float> set, float end, float d, bool snap = false)
        {
            return To(target, get, x => set(snap ? Mathf.Round(x) : x), end, d, (a, b, e) => a + (b - a) * e);
        }
        internal static Tweener V(object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float d, bool snap = false)
        {
            return To(target, get, v => set(snap ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v), end, d, Vector3.LerpUnclamped);
        }
        internal static Tweener C(object target, Func<Color> get, Action<Color> set, Color end, float d)
        {
            return To(target, get, set, end, d, (a, b, e) => a + (b - a) * e);
        }
        internal static Tweener Alpha(object target, Func<Color> get, Action<Color> set, float end, float d)
        {
            return F(target, () => get().a, a => { Color c = get(); c.a = a; set(c); }, end, d);
        }
        static Tweener Axis(object target, Func<Vector3> get, Action<Vector3> set, int axis, float end, float d, bool snap = false)
        {
            return F(target, () => { Vector3 v = get(); return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }, f =>
            {
                Vector3 v = get();
                if (axis == 0) v.x = f; else if (axis == 1) v.y = f; else v.z = f;
                set(v);
            }, end, d, snap);
        }
        // Fast turns each axis the short way, FastBeyond360 by the full difference; the AxisAdd modes add the angles.
        static Tweener Rot(object target, Func<Quaternion> get, Action<Quaternion> set, Vector3 end, float d, RotateMode mode)
        {
            Tweener t = TweenManager.Add(new Tweener(), target, d);
            Quaternion q0 = Quaternion.identity;
            Vector3 from = Vector3.zero, by = Vector3.zero;
            t.begin = () =>
            {
                q0 = get(); from = q0.eulerAngles; by = mode == RotateMode.FastBeyond360 ? end - from : end;
                if (mode == RotateMode.Fast) by = new Vector3(Short(end.x - from.x), Short(end.y - from.y), Short(end.z - from.z));
            };
            t.apply = e => set(mode == RotateMode.WorldAxisAdd ? Quaternion.Euler(by * e) * q0 : mode == RotateMode.LocalAxisAdd ? q0 * Quaternion.Euler(by * e)
                : Quaternion.Euler(e == 1f ? end : from + by * e));
            return t;
        }
        static float Short(float a) { return Mathf.Repeat(a + 180f, 360f) - 180f; }
        // Shakes and punches move away from the start and come back to it exactly at the end.
        static Tweener Wobble(object target, Func<Vector3> get, Action<Vector3> set, float d, Func<float, Vector3> offset)
        {
            Tweener t = TweenManager.Add(new Tweener(), target, d);
            Vector3 start = Vector3.zero;
            t.begin = () => start = get();
            t.apply = e => set(e == 1f ? start : start + offset(e));
            return t;
        }
        static Tweener Shake(object target, Func<Vector3> get, Action<Vector3> set, float d, Vector3 strength)
        {
            // vibrato and randomness are ignored here: every apply picks a fresh random offset per
            // axis, scaled by strength and shrunk linearly to zero at the end. DOTween instead
            // uses vibrato as the number of shakes and randomness as the spread of their
            // directions.
            return Wobble(target, get, set, d, e => Vector3.Scale(strength, new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f))) * (1f - e));
        }
        static Tweener Punch(object target, Func<Vector3> get, Action<Vector3> set, float d, Vector3 punch, int vibrato, float elasticity)
        {
            return Wobble(target, get, set, d, e =>
            {
                float s = Mathf.Sin(e * Mathf.PI * Math.Max(vibrato, 1));
                return punch * ((s < 0f ? s * Mathf.Clamp01(elasticity) : s) * (1f - e));
            });
        }
        static Vector3 Euler(Transform t) { return t.localRotation.eulerAngles; }
        static Vector3 All(float f) { return new Vector3(f, f, f); }
        static TweenerCore<Vector3, Path, PathOptions> PathTo(object target, Func<Vector3> get, Action<Vector3> set, Vector3[] path, float d, PathType type, PathMode mode)
        {
            var t = TweenManager.Add(new TweenerCore<Vector3, Path, PathOptions>(), target, d);
            t.endValue = new Path(type, path); t.plugOptions.mode = mode;
            t.begin = () => { var wps = new Vector3[path.Length + 1]; wps[0] = get(); path.CopyTo(wps, 1); t.endValue.wps = wps; };
            t.apply = e => set(t.endValue.GetPoint(e));
            return t;
        }
        static Tweener LookAt(object target, Transform tr, Vector3 towards, float d, AxisConstraint axis)
        {
            Vector3 dir = towards - tr.position, cur = tr.eulerAngles;
            Vector3 e = dir.magnitude == 0f ? cur : new Vector3(-Mathf.Asin(dir.y / dir.magnitude) * Mathf.Rad2Deg, Mathf.Atan2(dir.x, dir.z) * Mathf.Rad2Deg, 0f);
            if (axis != AxisConstraint.None) e = new Vector3(axis == AxisConstraint.X ? e.x : cur.x, axis == AxisConstraint.Y ? e.y : cur.y, axis == AxisConstraint.Z ? e.z : cur.z);
            return Rot(target, () => tr.rotation, q => tr.rotation = q, e, d, RotateMode.Fast);
        }

        // ---- Transform ----
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) { return V(t, () => t.position, v => t.position = v, endValue, duration, snapping); }
        public static Tweener DOMoveX(this Transform t, float endValue, float duration, bool snapping = false) { return Axis(t, () => t.position, v => t.position = v, 0, endValue, duration, snapping); }
        public static Tweener DOMoveY(this Transform t, float endValue, float duration, bool snapping = false) { return Axis(t, () => t.position, v => t.position = v, 1, endValue, duration, snapping); }
        public static Tweener DOMoveZ(this Transform t, float endValue, float duration, bool snapping = false) { return Axis(t, () => t.position, v => t.position = v, 2, endValue, duration, snapping); }
        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) { return V(t, () => t.localPosition, v => t.localPosition = v, endValue, duration, snapping); }
        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false) { return Axis(t, () => t.localPosition, v => t.localPosition = v, 0, endValue, duration, snapping); }
        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false) { return Axis(t, () => t.localPosition, v => t.localPosition = v, 1, endValue, duration, snapping); }
        public static Tweener DOLocalMoveZ(this Transform t, float endValue, float duration, bool snapping = false) { return Axis(t, () => t.localPosition, v => t.localPosition = v, 2, endValue, duration, snapping); }
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) { return Rot(t, () => t.rotation, q => t.rotation = q, endValue, duration, mode); }
        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) { return Rot(t, () => t.localRotation, q => t.localRotation = q, endValue, duration, mode); }
        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) { return V(t, () => t.localScale, v => t.localScale = v, endValue, duration); }
        public static Tweener DOScaleX(this Transform t, float endValue, float duration) { return Axis(t, () => t.localScale, v => t.localScale = v, 0, endValue, duration); }
        public static Tweener DOScaleY(this Transform t, float endValue, float duration) { return Axis(t, () => t.localScale, v => t.localScale = v, 1, endValue, duration); }
        public static Tweener DOScaleZ(this Transform t, float endValue, float duration) { return Axis(t, () => t.localScale, v => t.localScale = v, 2, endValue, duration); }
        /// <summary>
        /// The up argument is ignored here, while DOTween uses it as the up direction of the final
        /// rotation.
        /// </summary>
        public static Tweener DOLookAt(this Transform t, Vector3 towards, float duration, AxisConstraint axisConstraint = AxisConstraint.None, Vector3? up = null) { return LookAt(t, t, towards, duration, axisConstraint); }
        public static Tweener DOPunchPosition(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f, bool snapping = false)
        {
            return Punch(t, () => t.localPosition, v => t.localPosition = snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v, duration, punch, vibrato, elasticity);
        }
        public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f) { return Punch(t, () => t.localScale, v => t.localScale = v, duration, punch, vibrato, elasticity); }
        public static Tweener DOPunchRotation(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f) { return Punch(t, () => Euler(t), v => t.localRotation = Quaternion.Euler(v), duration, punch, vibrato, elasticity); }
        public static Tweener DOShakePosition(this Transform t, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool snapping = false)
        {
            return Shake(t, () => t.localPosition, v => t.localPosition = snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v, duration, strength);
        }
        public static Tweener DOShakePosition(this Transform t, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false) { return t.DOShakePosition(duration, All(strength), vibrato, randomness, snapping); }
        public static Tweener DOShakeRotation(this Transform t, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f) { return Shake(t, () => Euler(t), v => t.localRotation = Quaternion.Euler(v), duration, strength); }
        public static Tweener DOShakeRotation(this Transform t, float duration, float strength = 90f, int vibrato = 10, float randomness = 90f) { return t.DOShakeRotation(duration, All(strength), vibrato, randomness); }
        public static Tweener DOShakeScale(this Transform t, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f) { return Shake(t, () => t.localScale, v => t.localScale = v, duration, strength); }
        public static Tweener DOShakeScale(this Transform t, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f) { return t.DOShakeScale(duration, All(strength), vibrato, randomness); }
        /// <summary>
        /// resolution and gizmoColor are ignored and pathMode is only stored, while DOTween uses
        /// resolution to subdivide curved paths.
        /// </summary>
        public static TweenerCore<Vector3, Path, PathOptions> DOPath(this Transform t, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            return PathTo(t, () => t.position, v => t.position = v, path, duration, pathType, pathMode);
        }
        public static TweenerCore<Vector3, Path, PathOptions> DOLocalPath(this Transform t, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            return PathTo(t, () => t.localPosition, v => t.localPosition = v, path, duration, pathType, pathMode);
        }

        // ---- Camera: its transform shakes; the background colour fades ----
        public static Tweener DOColor(this Camera c, Color endValue, float duration) { return C(c, () => c.backgroundColor, x => c.backgroundColor = x, endValue, duration); }
        public static Tweener DOShakePosition(this Camera c, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f) { return Shake(c, () => c.transform.localPosition, v => c.transform.localPosition = v, duration, strength); }
        public static Tweener DOShakePosition(this Camera c, float duration, float strength = 3f, int vibrato = 10, float randomness = 90f) { return c.DOShakePosition(duration, All(strength), vibrato, randomness); }
        public static Tweener DOShakeRotation(this Camera c, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f) { return Shake(c, () => Euler(c.transform), v => c.transform.localRotation = Quaternion.Euler(v), duration, strength); }
        public static Tweener DOShakeRotation(this Camera c, float duration, float strength = 90f, int vibrato = 10, float randomness = 90f) { return c.DOShakeRotation(duration, All(strength), vibrato, randomness); }

        // ---- Rigidbody and Rigidbody2D: they move their transform ----
        public static Tweener DOMove(this Rigidbody r, Vector3 endValue, float duration, bool snapping = false) { return r.transform.DOMove(endValue, duration, snapping).Retarget(r); }
        public static Tweener DOMoveX(this Rigidbody r, float endValue, float duration, bool snapping = false) { return r.transform.DOMoveX(endValue, duration, snapping).Retarget(r); }
        public static Tweener DOMoveY(this Rigidbody r, float endValue, float duration, bool snapping = false) { return r.transform.DOMoveY(endValue, duration, snapping).Retarget(r); }
        public static Tweener DOMoveZ(this Rigidbody r, float endValue, float duration, bool snapping = false) { return r.transform.DOMoveZ(endValue, duration, snapping).Retarget(r); }
        public static Tweener DORotate(this Rigidbody r, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) { return r.transform.DORotate(endValue, duration, mode).Retarget(r); }
        public static Tweener DOLookAt(this Rigidbody r, Vector3 towards, float duration, AxisConstraint axisConstraint = AxisConstraint.None, Vector3? up = null) { return LookAt(r, r.transform, towards, duration, axisConstraint); }
        /// <summary>
        /// Sets transform.position and keeps its z, where DOTween moves the body with
        /// Rigidbody2D.MovePosition.
        /// </summary>
        public static Tweener DOMove(this Rigidbody2D r, Vector2 endValue, float duration, bool snapping = false)
        {
            Transform t = r.transform;
            return V(r, () => t.position, v => t.position = new Vector3(v.x, v.y, t.position.z), endValue, duration, snapping);
        }
        public static Tweener DOMoveX(this Rigidbody2D r, float endValue, float duration, bool snapping = false) { return r.transform.DOMoveX(endValue, duration, snapping).Retarget(r); }
        public static Tweener DOMoveY(this Rigidbody2D r, float endValue, float duration, bool snapping = false) { return r.transform.DOMoveY(endValue, duration, snapping).Retarget(r); }
        /// <summary>
        /// Sets transform.rotation to a pure z turn, where DOTween turns the body with
        /// Rigidbody2D.MoveRotation.
        /// </summary>
        public static Tweener DORotate(this Rigidbody2D r, float endValue, float duration) { return F(r, () => r.transform.eulerAngles.z, a => r.transform.rotation = Quaternion.Euler(0f, 0f, a), endValue, duration); }
        static Tweener Retarget(this Tweener t, object target) { t.target = target; return t; }

        // ---- Material, Light, renderers, sound ----
        public static Tweener DOColor(this Material m, Color endValue, float duration) { return C(m, () => m.color, x => m.color = x, endValue, duration); }
        public static Tweener DOColor(this Material m, Color endValue, string property, float duration) { return C(m, () => m.GetColor(property), x => m.SetColor(property, x), endValue, duration); }
        public static Tweener DOFade(this Material m, float endValue, float duration) { return Alpha(m, () => m.color, x => m.color = x, endValue, duration); }
        public static Tweener DOFloat(this Material m, float endValue, string property, float duration) { return F(m, () => m.GetFloat(property), x => m.SetFloat(property, x), endValue, duration); }
        public static Tweener DOVector(this Material m, Vector4 endValue, string property, float duration)
        {
            return To(m, () => m.GetVector(property), x => m.SetVector(property, x), endValue, duration, (a, b, e) => (Color)a + ((Color)b - (Color)a) * e);
        }
        public static Tweener DOColor(this Light l, Color endValue, float duration) { return C(l, () => l.color, x => l.color = x, endValue, duration); }
        public static Tweener DOIntensity(this Light l, float endValue, float duration) { return F(l, () => l.intensity, x => l.intensity = x, endValue, duration); }
        public static Tweener DOShadowStrength(this Light l, float endValue, float duration) { return F(l, () => l.shadowStrength, x => l.shadowStrength = x, endValue, duration); }
        public static Tweener DOColor(this SpriteRenderer s, Color endValue, float duration) { return C(s, () => s.color, x => s.color = x, endValue, duration); }
        public static Tweener DOFade(this SpriteRenderer s, float endValue, float duration) { return Alpha(s, () => s.color, x => s.color = x, endValue, duration); }
        public static Tweener DOColor(this LineRenderer r, Color2 startValue, Color2 endValue, float duration)
        {
            return To(r, () => startValue, x => { r.startColor = x.ca; r.endColor = x.cb; }, endValue, duration,
                (a, b, e) => new Color2(a.ca + (b.ca - a.ca) * e, a.cb + (b.cb - a.cb) * e));
        }
        public static Tweener DOResize(this TrailRenderer r, float toStartWidth, float toEndWidth, float duration)
        {
            return To(r, () => new Vector2(r.startWidth, r.endWidth), x => { r.startWidth = x.x; r.endWidth = x.y; }, new Vector2(toStartWidth, toEndWidth), duration, (a, b, e) => a + (b - a) * e);
        }
        public static Tweener DOTime(this TrailRenderer r, float endValue, float duration) { return F(r, () => r.time, x => r.time = x, endValue, duration); }
        public static Tweener DOFade(this AudioSource a, float endValue, float duration) { return F(a, () => a.volume, x => a.volume = x, endValue, duration); }
        public static Tweener DOPitch(this AudioSource a, float endValue, float duration) { return F(a, () => a.pitch, x => a.pitch = x, endValue, duration); }

        // ---- control of a target's tweens: each returns how many tweens it acted on ----
        public static int DOComplete(this Component target) { return TweenManager.Each(target, t => { t.Complete(); return true; }); }
        public static int DOKill(this Component target, bool complete = false) { return TweenManager.Each(target, t => { t.Kill(complete); return true; }); }
        public static int DOFlip(this Component target) { return TweenManager.Each(target, t => { t.Flip(); return true; }); }
        public static int DOGoto(this Component target, float to, bool andPlay = false) { return TweenManager.Each(target, t => { t.Goto(to, andPlay); return true; }); }
        public static int DOPlay(this Component target) { return TweenManager.Each(target, t => { bool was = t.playing; t.Play(); return !was; }); }
        public static int DOPlayBackwards(this Component target) { return TweenManager.Each(target, t => { bool was = t.backwards && t.playing; t.PlayBackwards(); return !was; }); }
        public static int DOPlayForward(this Component target) { return TweenManager.Each(target, t => { bool was = !t.backwards && t.playing; t.PlayForward(); return !was; }); }
        public static int DORestart(this Component target) { return TweenManager.Each(target, t => { t.Restart(); return true; }); }
        public static int DORewind(this Component target) { return TweenManager.Each(target, t => { t.Rewind(); return true; }); }
        public static int DOTogglePause(this Component target) { return TweenManager.Each(target, t => { t.TogglePause(); return true; }); }
    }
}
