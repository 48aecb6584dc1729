/*
 * Holds no state: each call passes its target and arguments unchanged to the DOTween extension
 * method of the same name and returns what that returns. The tween calls return the Tweener (the
 * two path calls, the TweenerCore with path options). The control calls act on the tweens whose
 * target is the given component and return DOTween's count. DOPause takes a Tweener rather than a
 * component and works out its own 0 or 1, and TweenerKill returns nothing. Only setTweener goes
 * elsewhere, to SC_LuaTween.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// DOTween's shortcuts as static calls, for Lua (Lua_SC_Tween) and C#: each makes the tween that
/// target.DOxxx(...) makes and returns it; the control calls return how many tweens they acted on.
/// </summary>
[SLua.CustomLuaClass]
public static class SC_Tween
{
    /// <summary>Sets the ease and the Lua completion callback: SC_LuaTween's body.</summary>
    public static Tweener setTweener(GameObject go, Tweener t, GardeVio.EaseType easeType = GardeVio.EaseType.Linear, object luafuc = null, params object[] args)
    {
        // Passes every argument through unchanged and returns SC_LuaTween's result; leaving out
        // the ease gives Linear, and leaving out luafuc gives no callback.
        return SC_LuaTween.setTweener(go, t, easeType, luafuc, args);
    }

    public static Tweener DOColor(Camera target, Color endValue, float duration) { return target.DOColor(endValue, duration); }
    public static Tweener DOColor(Text target, Color endValue, float duration) { return target.DOColor(endValue, duration); }
    /// <summary>
    /// Without a property name DOTween tweens the material's main color; the overload with property
    /// picks a named shader color instead.
    /// </summary>
    public static Tweener DOColor(Material target, Color endValue, float duration) { return target.DOColor(endValue, duration); }
    public static Tweener DOColor(Light target, Color endValue, float duration) { return target.DOColor(endValue, duration); }
    /// <summary>
    /// Image derives from Graphic, so a call with an Image resolves to the Image overload below;
    /// any other Graphic lands here.
    /// </summary>
    public static Tweener DOColor(Graphic target, Color endValue, float duration) { return target.DOColor(endValue, duration); }
    public static Tweener DOColor(SpriteRenderer target, Color endValue, float duration) { return target.DOColor(endValue, duration); }
    public static Tweener DOColor(Outline target, Color endValue, float duration) { return target.DOColor(endValue, duration); }
    public static Tweener DOColor(Image target, Color endValue, float duration) { return target.DOColor(endValue, duration); }
    public static Tweener DOColor(Material target, Color endValue, string property, float duration) { return target.DOColor(endValue, property, duration); }
    /// <summary>
    /// Color2 carries a pair of colors, the line's start and end color; the tween runs from
    /// startValue to endValue, so the caller supplies both.
    /// </summary>
    public static Tweener DOColor(LineRenderer target, Color2 startValue, Color2 endValue, float duration) { return target.DOColor(startValue, endValue, duration); }
    public static Tweener DOFade(Text target, float endValue, float duration) { return target.DOFade(endValue, duration); }
    public static Tweener DOFade(Outline target, float endValue, float duration) { return target.DOFade(endValue, duration); }
    public static Tweener DOFade(Material target, float endValue, float duration) { return target.DOFade(endValue, duration); }
    /// <summary>
    /// On an AudioSource the fade tweens its volume.
    /// </summary>
    public static Tweener DOFade(AudioSource target, float endValue, float duration) { return target.DOFade(endValue, duration); }
    /// <summary>
    /// On a CanvasGroup the fade tweens its alpha, which covers every graphic under it.
    /// </summary>
    public static Tweener DOFade(CanvasGroup target, float endValue, float duration) { return target.DOFade(endValue, duration); }
    public static Tweener DOFade(SpriteRenderer target, float endValue, float duration) { return target.DOFade(endValue, duration); }
    public static Tweener DOFade(Image target, float endValue, float duration) { return target.DOFade(endValue, duration); }
    public static Tweener DOFade(Graphic target, float endValue, float duration) { return target.DOFade(endValue, duration); }
    /// <summary>
    /// snapping true rounds every tweened value to whole numbers as it moves, e.g. for pixel-exact
    /// positions.
    /// </summary>
    public static Tweener DOMove(Transform target, Vector3 endValue, float duration, bool snapping) { return target.DOMove(endValue, duration, snapping); }
    public static Tweener DOMove(Rigidbody target, Vector3 endValue, float duration, bool snapping) { return target.DOMove(endValue, duration, snapping); }
    /// <summary>
    /// The 2D rigidbody takes a Vector2, so only x and y move.
    /// </summary>
    public static Tweener DOMove(Rigidbody2D target, Vector2 endValue, float duration, bool snapping) { return target.DOMove(endValue, duration, snapping); }
    public static Tweener DOMoveX(Transform target, float endValue, float duration, bool snapping) { return target.DOMoveX(endValue, duration, snapping); }
    public static Tweener DOMoveX(Rigidbody target, float endValue, float duration, bool snapping) { return target.DOMoveX(endValue, duration, snapping); }
    public static Tweener DOMoveX(Rigidbody2D target, float endValue, float duration, bool snapping) { return target.DOMoveX(endValue, duration, snapping); }
    public static Tweener DOMoveY(Transform target, float endValue, float duration, bool snapping) { return target.DOMoveY(endValue, duration, snapping); }
    public static Tweener DOMoveY(Rigidbody target, float endValue, float duration, bool snapping) { return target.DOMoveY(endValue, duration, snapping); }
    public static Tweener DOMoveY(Rigidbody2D target, float endValue, float duration, bool snapping) { return target.DOMoveY(endValue, duration, snapping); }
    /// <summary>
    /// A Rigidbody2D turns about a single axis, so the end value is one angle rather than a vector.
    /// </summary>
    public static Tweener DORotate(Rigidbody2D target, float endValue, float duration) { return target.DORotate(endValue, duration); }
    /// <summary>
    /// mode decides how the end rotation is reached, e.g. by the shortest way or by turning past
    /// 360 degrees.
    /// </summary>
    public static Tweener DORotate(Transform target, Vector3 endValue, float duration, RotateMode mode) { return target.DORotate(endValue, duration, mode); }
    public static Tweener DORotate(Rigidbody target, Vector3 endValue, float duration, RotateMode mode) { return target.DORotate(endValue, duration, mode); }
    public static Tweener DOFillAmount(Image target, float endValue, float duration) { return target.DOFillAmount(endValue, duration); }
    public static Tweener DOFlexibleSize(LayoutElement target, Vector2 endValue, float duration, bool snapping) { return target.DOFlexibleSize(endValue, duration, snapping); }
    public static Tweener DOMinSize(LayoutElement target, Vector2 endValue, float duration, bool snapping) { return target.DOMinSize(endValue, duration, snapping); }
    public static Tweener DOPreferredSize(LayoutElement target, Vector2 endValue, float duration, bool snapping) { return target.DOPreferredSize(endValue, duration, snapping); }
    public static Tweener DOScale(Transform target, Vector3 endValue, float duration) { return target.DOScale(endValue, duration); }
    /// <summary>
    /// For an Outline, DOTween's scale tweens the effect distance, which is why it takes a Vector2.
    /// </summary>
    public static Tweener DOScale(Outline target, Vector2 endValue, float duration) { return target.DOScale(endValue, duration); }
    /// <summary>
    /// Moves the anchored position; DOAnchorPos3D below also moves z.
    /// </summary>
    public static Tweener DOAnchorPos(RectTransform target, Vector2 endValue, float duration, bool snapping) { return target.DOAnchorPos(endValue, duration, snapping); }
    public static Tweener DOAnchorPos3D(RectTransform target, Vector3 endValue, float duration, bool snapping) { return target.DOAnchorPos3D(endValue, duration, snapping); }
    public static Tweener DOSizeDelta(RectTransform target, Vector2 endValue, float duration, bool snapping) { return target.DOSizeDelta(endValue, duration, snapping); }
    public static Tweener DOValue(Slider target, float endValue, float duration, bool snapping) { return target.DOValue(endValue, duration, snapping); }
    /// <summary>
    /// The text is revealed up to endValue over the duration; richTextEnabled lets tags in endValue
    /// count as markup rather than letters.
    /// </summary>
    public static Tweener DOText(Text target, string endValue, float duration, bool richTextEnabled, string scrambleChars) { return target.DOText(endValue, duration, richTextEnabled, scrambleChars); }
    public static Tweener DOPitch(AudioSource target, float endValue, float duration) { return target.DOPitch(endValue, duration); }
    public static Tweener DOShakePosition(Camera target, float duration, Vector3 strength, int vibrato, float randomness) { return target.DOShakePosition(duration, strength, vibrato, randomness); }
    /// <summary>
    /// A float strength shakes every axis by the same amount; the Vector3 overloads give each axis
    /// its own. vibrato is how many shakes, randomness how far they stray in direction.
    /// </summary>
    public static Tweener DOShakePosition(Camera target, float duration, float strength, int vibrato, float randomness) { return target.DOShakePosition(duration, strength, vibrato, randomness); }
    public static Tweener DOShakePosition(Transform target, float duration, Vector3 strength, int vibrato, float randomness, bool snapping) { return target.DOShakePosition(duration, strength, vibrato, randomness, snapping); }
    public static Tweener DOShakePosition(Transform target, float duration, float strength, int vibrato, float randomness, bool snapping) { return target.DOShakePosition(duration, strength, vibrato, randomness, snapping); }
    public static Tweener DOShakeRotation(Transform target, float duration, float strength, int vibrato, float randomness) { return target.DOShakeRotation(duration, strength, vibrato, randomness); }
    public static Tweener DOShakeRotation(Transform target, float duration, Vector3 strength, int vibrato, float randomness) { return target.DOShakeRotation(duration, strength, vibrato, randomness); }
    public static Tweener DOShakeRotation(Camera target, float duration, float strength, int vibrato, float randomness) { return target.DOShakeRotation(duration, strength, vibrato, randomness); }
    public static Tweener DOShakeRotation(Camera target, float duration, Vector3 strength, int vibrato, float randomness) { return target.DOShakeRotation(duration, strength, vibrato, randomness); }
    public static Tweener DOIntensity(Light target, float endValue, float duration) { return target.DOIntensity(endValue, duration); }
    public static Tweener DOShadowStrength(Light target, float endValue, float duration) { return target.DOShadowStrength(endValue, duration); }
    public static Tweener DOFloat(Material target, float endValue, string property, float duration) { return target.DOFloat(endValue, property, duration); }
    public static Tweener DOVector(Material target, Vector4 endValue, string property, float duration) { return target.DOVector(endValue, property, duration); }
    public static Tweener DOMoveZ(Transform target, float endValue, float duration, bool snapping) { return target.DOMoveZ(endValue, duration, snapping); }
    public static Tweener DOMoveZ(Rigidbody target, float endValue, float duration, bool snapping) { return target.DOMoveZ(endValue, duration, snapping); }
    /// <summary>
    /// A null up leaves the up direction to DOTween's default; axisConstraint can keep the turn
    /// about one axis.
    /// </summary>
    public static Tweener DOLookAt(Transform target, Vector3 towards, float duration, AxisConstraint axisConstraint, Vector3? up) { return target.DOLookAt(towards, duration, axisConstraint, up); }
    public static Tweener DOLookAt(Rigidbody target, Vector3 towards, float duration, AxisConstraint axisConstraint, Vector3? up) { return target.DOLookAt(towards, duration, axisConstraint, up); }
    /// <summary>
    /// Tweens the trail's start and end widths together over one duration.
    /// </summary>
    public static Tweener DOResize(TrailRenderer target, float toStartWidth, float toEndWidth, float duration) { return target.DOResize(toStartWidth, toEndWidth, duration); }
    public static Tweener DOTime(TrailRenderer target, float endValue, float duration) { return target.DOTime(endValue, duration); }
    /// <summary>
    /// Unlike DOMove above, snapping may be left out here and is then false.
    /// </summary>
    public static Tweener DOLocalMove(Transform target, Vector3 endValue, float duration, bool snapping = false) { return target.DOLocalMove(endValue, duration, snapping); }
    public static Tweener DOLocalMoveX(Transform target, float endValue, float duration, bool snapping = false) { return target.DOLocalMoveX(endValue, duration, snapping); }
    public static Tweener DOLocalMoveY(Transform target, float endValue, float duration, bool snapping = false) { return target.DOLocalMoveY(endValue, duration, snapping); }
    public static Tweener DOLocalMoveZ(Transform target, float endValue, float duration, bool snapping = false) { return target.DOLocalMoveZ(endValue, duration, snapping); }
    public static Tweener DOLocalRotate(Transform target, Vector3 endValue, float duration, RotateMode mode) { return target.DOLocalRotate(endValue, duration, mode); }
    public static Tweener DOScaleX(Transform target, float endValue, float duration) { return target.DOScaleX(endValue, duration); }
    public static Tweener DOScaleY(Transform target, float endValue, float duration) { return target.DOScaleY(endValue, duration); }
    public static Tweener DOScaleZ(Transform target, float endValue, float duration) { return target.DOScaleZ(endValue, duration); }
    /// <summary>
    /// The punch swings to punch and back; elasticity in 0..1 sets how far it bounces back past the
    /// start.
    /// </summary>
    public static Tweener DOPunchPosition(Transform target, Vector3 punch, float duration, int vibrato, float elasticity, bool snapping) { return target.DOPunchPosition(punch, duration, vibrato, elasticity, snapping); }
    public static Tweener DOPunchScale(Transform target, Vector3 punch, float duration, int vibrato, float elasticity) { return target.DOPunchScale(punch, duration, vibrato, elasticity); }
    public static Tweener DOPunchRotation(Transform target, Vector3 punch, float duration, int vibrato, float elasticity) { return target.DOPunchRotation(punch, duration, vibrato, elasticity); }
    public static Tweener DOShakeScale(Transform target, float duration, Vector3 strength, int vibrato, float randomness) { return target.DOShakeScale(duration, strength, vibrato, randomness); }
    public static Tweener DOShakeScale(Transform target, float duration, float strength, int vibrato, float randomness) { return target.DOShakeScale(duration, strength, vibrato, randomness); }
    /// <summary>
    /// resolution only matters for curved path types; gizmoColor null leaves the editor's path
    /// drawing at DOTween's default.
    /// </summary>
    public static TweenerCore<Vector3, Path, PathOptions> DOPath(Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution, Color? gizmoColor) { return target.DOPath(path, duration, pathType, pathMode, resolution, gizmoColor); }
    public static TweenerCore<Vector3, Path, PathOptions> DOLocalPath(Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution, Color? gizmoColor) { return target.DOLocalPath(path, duration, pathType, pathMode, resolution, gizmoColor); }
    /// <summary>
    /// Counts, like the calls below, come from DOTween: how many tweens of that target were acted
    /// on.
    /// </summary>
    public static int DOComplete(Component target) { return target.DOComplete(); }
    /// <summary>
    /// complete true first jumps each tween to its end state, so its end values and callbacks apply
    /// before the kill.
    /// </summary>
    public static int DOKill(Component target, bool complete) { return target.DOKill(complete); }
    /// <summary>
    /// Acts on one Tweener rather than on a target's tweens, so there is no count to return.
    /// </summary>
    public static void TweenerKill(Tweener target, bool complete) { target.Kill(complete); }
    public static int DOFlip(Component target) { return target.DOFlip(); }
    /// <summary>
    /// to is a time in seconds into the tween; andPlay false leaves it paused there.
    /// </summary>
    public static int DOGoto(Component target, float to, bool andPlay) { return target.DOGoto(to, andPlay); }
    /// <summary>
    /// IsPlaying is read before Pause, so the result tells whether this call stopped anything: a
    /// tween already paused gives 0, a running one 1.
    /// </summary>
    public static int DOPause(Tweener target) { bool was = target.IsPlaying(); target.Pause(); return was ? 1 : 0; }
    public static int DOPlay(Component target) { return target.DOPlay(); }
    public static int DOPlayBackwards(Component target) { return target.DOPlayBackwards(); }
    public static int DOPlayForward(Component target) { return target.DOPlayForward(); }
    public static int DORestart(Component target) { return target.DORestart(); }
    /// <summary>
    /// Rewind sends the tweens back to their start and leaves them paused, where DORestart plays
    /// them again.
    /// </summary>
    public static int DORewind(Component target) { return target.DORewind(); }
    public static int DOTogglePause(Component target) { return target.DOTogglePause(); }
}
