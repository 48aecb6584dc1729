/*
 * Exposes the static methods of SC_Tween to Lua through SLua. Each static method ending in _s
 * reads its arguments from the Lua stack at l, calls one SC_Tween method, and pushes a true status
 * flag followed by the result. Where SC_Tween has several overloads, the method counts the stack
 * arguments and tests them against each signature in turn. It calls the first one that matches, or
 * pushes false and a message when none does. Any exception is handed to SLua.LuaObject.error, and
 * reg must run before Lua code can reach any of these functions.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GardeVio;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using DG.Tweening.Plugins.Core.PathCore;

/// <summary>
/// Holds only static callbacks plus reg. It derives from SLua.LuaObject but reaches every helper
/// through the full SLua.LuaObject name, and it keeps no fields, so calls share nothing except the
/// Lua state handle passed into each one.
/// </summary>
public class Lua_SC_Tween : SLua.LuaObject {
    /// <summary>
    /// The constructor sets nothing. reg passes null where a constructor would go in
    /// createTypeMetatable, so no constructor is registered for Lua.
    /// </summary>
    public Lua_SC_Tween()
    {
    }

    /// <summary>
    /// The attribute lets this static method be handed to native Lua as a LuaCSFunction, which
    /// ahead-of-time compiled platforms need for native callbacks. setTweener has only one
    /// signature, so its arguments are read by position without counting them first.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int setTweener_s(System.IntPtr l)
    {
        // Every step from reading arguments to pushing results sits inside the try. A bad argument
        // or a failure inside SC_Tween then becomes a Lua-side error through the catch, instead of
        // an exception crossing back into native code.
        try
        {
            UnityEngine.GameObject arg0;
            SLua.LuaObject.checkType<UnityEngine.GameObject>(l, 1, out arg0);
            DG.Tweening.Tweener arg1;
            SLua.LuaObject.checkType<DG.Tweening.Tweener>(l, 2, out arg1);
            GardeVio.EaseType arg2;
            // checkEnum converts the Lua value at index 3 into a GardeVio.EaseType rather than
            // reading it as an object, so the caller passes a value that converts to that enum.
            SLua.LuaObject.checkEnum<GardeVio.EaseType>(l, 3, out arg2);
            System.Object arg3;
            // Index 4 is read as a plain System.Object, so any value the binding can convert is
            // accepted here. Its meaning is left entirely to SC_Tween.setTweener.
            SLua.LuaObject.checkType<System.Object>(l, 4, out arg3);
            System.Object[] arg4;
            // checkParams collects every argument from index 5 up to the top of the stack into one
            // array. A call with exactly four arguments passes an empty array, and a call with
            // seven arguments passes an array of three elements.
            SLua.LuaObject.checkParams<System.Object>(l, 5, out arg4);
            DG.Tweening.Tweener o = SC_Tween.setTweener(arg0,arg1,arg2,arg3,arg4);
            // The leading true is the status flag that every method here pushes before its result.
            // The Lua caller receives two values: the flag, then the tween.
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o);
            // The returned count tells Lua how many values were pushed, and it has to equal the
            // two pushValue calls above. Changing one without the other would hand Lua the wrong
            // number of results.
            return 2;
        }
        catch (System.Exception e)
        {
            // SLua.LuaObject.error reports the caught exception to Lua. Its return value becomes
            // this method's result count, so the catch returns it unchanged.
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Dispatches among ten SC_Tween.DOColor signatures by argument count and argument types.
    /// Branches are tried from top to bottom and the first match is called. The order of this
    /// else-if chain therefore decides which overload a value reaches, and a new overload must be
    /// placed with that in mind.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DOColor_s(System.IntPtr l)
    {
        try
        {
            // lua_gettop gives the number of arguments on the stack. matchType compares that count
            // with the number of types it is given, so the three-argument forms and the
            // four-argument forms further down are never confused with each other.
            int argc = LuaInterface.LuaDLL.lua_gettop(l);
            // matchType checks the arguments from index 1 onward: target type first, then Color,
            // then float. If any argument does not fit, the test fails and control moves on to the
            // next branch.
            if (SLua.LuaObject.matchType(l, argc, 1, typeof(UnityEngine.Camera), typeof(UnityEngine.Color), typeof(System.Single)))
            {
                UnityEngine.Camera arg0;
                UnityEngine.Color arg1;
                System.Single arg2;
                SLua.LuaObject.checkType<UnityEngine.Camera>(l, 1, out arg0);
                // Value-type arguments are read with the non-generic checkType overloads, which
                // are chosen by the type of the out parameter. Here that reads a Color at index 2
                // and a float at index 3.
                SLua.LuaObject.checkType(l, 2, out arg1);
                SLua.LuaObject.checkType(l, 3, out arg2);
                DG.Tweening.Tweener o = SC_Tween.DOColor(arg0,arg1,arg2);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, o);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 1, typeof(UnityEngine.UI.Text), typeof(UnityEngine.Color), typeof(System.Single)))
            {
                UnityEngine.UI.Text arg0;
                UnityEngine.Color arg1;
                System.Single arg2;
                SLua.LuaObject.checkType<UnityEngine.UI.Text>(l, 1, out arg0);
                SLua.LuaObject.checkType(l, 2, out arg1);
                SLua.LuaObject.checkType(l, 3, out arg2);
                DG.Tweening.Tweener o = SC_Tween.DOColor(arg0,arg1,arg2);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, o);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 1, typeof(UnityEngine.Material), typeof(UnityEngine.Color), typeof(System.Single)))
            {
                UnityEngine.Material arg0;
                UnityEngine.Color arg1;
                System.Single arg2;
                SLua.LuaObject.checkType<UnityEngine.Material>(l, 1, out arg0);
                SLua.LuaObject.checkType(l, 2, out arg1);
                SLua.LuaObject.checkType(l, 3, out arg2);
                DG.Tweening.Tweener o = SC_Tween.DOColor(arg0,arg1,arg2);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, o);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 1, typeof(UnityEngine.Light), typeof(UnityEngine.Color), typeof(System.Single)))
            {
                UnityEngine.Light arg0;
                UnityEngine.Color arg1;
                System.Single arg2;
                SLua.LuaObject.checkType<UnityEngine.Light>(l, 1, out arg0);
                SLua.LuaObject.checkType(l, 2, out arg1);
                SLua.LuaObject.checkType(l, 3, out arg2);
                DG.Tweening.Tweener o = SC_Tween.DOColor(arg0,arg1,arg2);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, o);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 1, typeof(UnityEngine.UI.Graphic), typeof(UnityEngine.Color), typeof(System.Single)))
            {
                UnityEngine.UI.Graphic arg0;
                UnityEngine.Color arg1;
                System.Single arg2;
                SLua.LuaObject.checkType<UnityEngine.UI.Graphic>(l, 1, out arg0);
                SLua.LuaObject.checkType(l, 2, out arg1);
                SLua.LuaObject.checkType(l, 3, out arg2);
                DG.Tweening.Tweener o = SC_Tween.DOColor(arg0,arg1,arg2);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, o);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 1, typeof(UnityEngine.SpriteRenderer), typeof(UnityEngine.Color), typeof(System.Single)))
            {
                UnityEngine.SpriteRenderer arg0;
                UnityEngine.Color arg1;
                System.Single arg2;
                SLua.LuaObject.checkType<UnityEngine.SpriteRenderer>(l, 1, out arg0);
                SLua.LuaObject.checkType(l, 2, out arg1);
                SLua.LuaObject.checkType(l, 3, out arg2);
                DG.Tweening.Tweener o = SC_Tween.DOColor(arg0,arg1,arg2);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, o);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 1, typeof(UnityEngine.UI.Outline), typeof(UnityEngine.Color), typeof(System.Single)))
            {
                UnityEngine.UI.Outline arg0;
                UnityEngine.Color arg1;
                System.Single arg2;
                SLua.LuaObject.checkType<UnityEngine.UI.Outline>(l, 1, out arg0);
                SLua.LuaObject.checkType(l, 2, out arg1);
                SLua.LuaObject.checkType(l, 3, out arg2);
                DG.Tweening.Tweener o = SC_Tween.DOColor(arg0,arg1,arg2);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, o);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 1, typeof(UnityEngine.UI.Image), typeof(UnityEngine.Color), typeof(System.Single)))
            {
                UnityEngine.UI.Image arg0;
                UnityEngine.Color arg1;
                System.Single arg2;
                SLua.LuaObject.checkType<UnityEngine.UI.Image>(l, 1, out arg0);
                SLua.LuaObject.checkType(l, 2, out arg1);
                SLua.LuaObject.checkType(l, 3, out arg2);
                DG.Tweening.Tweener o = SC_Tween.DOColor(arg0,arg1,arg2);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, o);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 1, typeof(UnityEngine.Material), typeof(UnityEngine.Color), typeof(System.String), typeof(System.Single)))
            {
                UnityEngine.Material arg0;
                UnityEngine.Color arg1;
                System.String arg2;
                System.Single arg3;
                SLua.LuaObject.checkType<UnityEngine.Material>(l, 1, out arg0);
                SLua.LuaObject.checkType(l, 2, out arg1);
                SLua.LuaObject.checkType(l, 3, out arg2);
                SLua.LuaObject.checkType(l, 4, out arg3);
                DG.Tweening.Tweener o = SC_Tween.DOColor(arg0,arg1,arg2,arg3);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, o);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 1, typeof(UnityEngine.LineRenderer), typeof(Color2), typeof(Color2), typeof(System.Single)))
            {
                UnityEngine.LineRenderer arg0;
                Color2 arg1;
                Color2 arg2;
                System.Single arg3;
                SLua.LuaObject.checkType<UnityEngine.LineRenderer>(l, 1, out arg0);
                // Color2 is a struct, so it is read with checkValueType rather than with a
                // reference-type checkType. Both Color2 values are read, from index 2 and index 3,
                // before the float at index 4.
                SLua.LuaObject.checkValueType<Color2>(l, 2, out arg1);
                SLua.LuaObject.checkValueType<Color2>(l, 3, out arg2);
                SLua.LuaObject.checkType(l, 4, out arg3);
                DG.Tweening.Tweener o = SC_Tween.DOColor(arg0,arg1,arg2,arg3);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, o);
                return 2;
            }
            // This is reached only when no branch matched. Instead of raising an error, the method
            // returns false and a message. A caller that ignores the flag would treat the message
            // as if it were a tween.
            SLua.LuaObject.pushValue(l, false);
            LuaInterface.LuaDLL.lua_pushstring(l, "No matched override function to call");
            // This path also pushes two values, false and the message, so the result keeps the
            // same shape as a successful call.
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Chooses among eight SC_Tween.DOFade forms. Every form takes a target and two floats, so the
    /// type of the first argument alone selects the branch.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DOFade_s(System.IntPtr l)
    {
        try
        {
            int argc = LuaInterface.LuaDLL.lua_gettop(l);
            // For a call such as (someText, 0.5, 1), argc is 3 and both numbers fit the float
            // slots. This first branch matches, and the later branches are never tested.
            if (SLua.LuaObject.matchType(l, argc, 1, typeof(UnityEngine.UI.Text), typeof(System.Single), typeof(System.Single)))
            {
                UnityEngine.UI.Text arg0;
                System.Single arg1;
                System.Single arg2;
                SLua.LuaObject.checkType<UnityEngine.UI.Text>(l, 1, out arg0);
                SLua.LuaObject.checkType(l, 2, out arg1);
                SLua.LuaObject.checkType(l, 3, out arg2);
                DG.Tweening.Tweener o = SC_Tween.DOFade(arg0,arg1,arg2);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, o);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 1, typeof(UnityEngine.UI.Outline), typeof(System.Single), typeof(System.Single)))
            {
                UnityEngine.UI.Outline arg0;
                System.Single arg1;
                System.Single arg2;
                SLua.LuaObject.checkType<UnityEngine.UI.Outline>(l, 1, out arg0);
                SLua.LuaObject.checkType(l, 2, out arg1);
                SLua.LuaObject.checkType(l, 3, out arg2);
                DG.Tweening.Tweener o = SC_Tween.DOFade(arg0,arg1,arg2);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, o);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 1, typeof(UnityEngine.Material), typeof(System.Single), typeof(System.Single)))
            {
                UnityEngine.Material arg0;
                System.Single arg1;
                System.Single arg2;
                SLua.LuaObject.checkType<UnityEngine.Material>(l, 1, out arg0);
                SLua.LuaObject.checkType(l, 2, out arg1);
                SLua.LuaObject.checkType(l, 3, out arg2);
                DG.Tweening.Tweener o = SC_Tween.DOFade(arg0,arg1,arg2);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, o);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 1, typeof(UnityEngine.AudioSource), typeof(System.Single), typeof(System.Single)))
            {
                UnityEngine.AudioSource arg0;
                System.Single arg1;
                System.Single arg2;
                SLua.LuaObject.checkType<UnityEngine.AudioSource>(l, 1, out arg0);
                SLua.LuaObject.checkType(l, 2, out arg1);
                SLua.LuaObject.checkType(l, 3, out arg2);
                DG.Tweening.Tweener o = SC_Tween.DOFade(arg0,arg1,arg2);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, o);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 1, typeof(UnityEngine.CanvasGroup), typeof(System.Single), typeof(System.Single)))
            {
                UnityEngine.CanvasGroup arg0;
                System.Single arg1;
                System.Single arg2;
                SLua.LuaObject.checkType<UnityEngine.CanvasGroup>(l, 1, out arg0);
                SLua.LuaObject.checkType(l, 2, out arg1);
                SLua.LuaObject.checkType(l, 3, out arg2);
                DG.Tweening.Tweener o = SC_Tween.DOFade(arg0,arg1,arg2);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, o);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 1, typeof(UnityEngine.SpriteRenderer), typeof(System.Single), typeof(System.Single)))
            {
                UnityEngine.SpriteRenderer arg0;
                System.Single arg1;
                System.Single arg2;
                SLua.LuaObject.checkType<UnityEngine.SpriteRenderer>(l, 1, out arg0);
                SLua.LuaObject.checkType(l, 2, out arg1);
                SLua.LuaObject.checkType(l, 3, out arg2);
                DG.Tweening.Tweener o = SC_Tween.DOFade(arg0,arg1,arg2);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, o);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 1, typeof(UnityEngine.UI.Image), typeof(System.Single), typeof(System.Single)))
            {
                UnityEngine.UI.Image arg0;
                System.Single arg1;
                System.Single arg2;
                SLua.LuaObject.checkType<UnityEngine.UI.Image>(l, 1, out arg0);
                SLua.LuaObject.checkType(l, 2, out arg1);
                SLua.LuaObject.checkType(l, 3, out arg2);
                DG.Tweening.Tweener o = SC_Tween.DOFade(arg0,arg1,arg2);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, o);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 1, typeof(UnityEngine.UI.Graphic), typeof(System.Single), typeof(System.Single)))
            {
                UnityEngine.UI.Graphic arg0;
                System.Single arg1;
                System.Single arg2;
                SLua.LuaObject.checkType<UnityEngine.UI.Graphic>(l, 1, out arg0);
                SLua.LuaObject.checkType(l, 2, out arg1);
                SLua.LuaObject.checkType(l, 3, out arg2);
                DG.Tweening.Tweener o = SC_Tween.DOFade(arg0,arg1,arg2);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, o);
                return 2;
            }
            // A non-numeric second or third argument, or a target type that no branch lists, such
            // as a plain Transform, ends here with false and the message.
            SLua.LuaObject.pushValue(l, false);
            LuaInterface.LuaDLL.lua_pushstring(l, "No matched override function to call");
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Three targets share the shape target, position, float, bool. The Rigidbody2D form takes a
    /// Vector2 at index 2, where the Transform and Rigidbody forms take a Vector3.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DOMove_s(System.IntPtr l)
    {
        try
        {
            int argc = LuaInterface.LuaDLL.lua_gettop(l);
            // Transform is tested before Rigidbody and Rigidbody2D. The bool at index 4 must be
            // passed, because the four listed types fix the argument count at four.
            if (SLua.LuaObject.matchType(l, argc, 1, typeof(UnityEngine.Transform), typeof(UnityEngine.Vector3), typeof(System.Single), typeof(System.Boolean)))
            {
                UnityEngine.Transform arg0;
                UnityEngine.Vector3 arg1;
                System.Single arg2;
                System.Boolean arg3;
                SLua.LuaObject.checkType<UnityEngine.Transform>(l, 1, out arg0);
                SLua.LuaObject.checkType(l, 2, out arg1);
                SLua.LuaObject.checkType(l, 3, out arg2);
                SLua.LuaObject.checkType(l, 4, out arg3);
                DG.Tweening.Tweener o = SC_Tween.DOMove(arg0,arg1,arg2,arg3);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, o);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 1, typeof(UnityEngine.Rigidbody), typeof(UnityEngine.Vector3), typeof(System.Single), typeof(System.Boolean)))
            {
                UnityEngine.Rigidbody arg0;
                UnityEngine.Vector3 arg1;
                System.Single arg2;
                System.Boolean arg3;
                SLua.LuaObject.checkType<UnityEngine.Rigidbody>(l, 1, out arg0);
                SLua.LuaObject.checkType(l, 2, out arg1);
                SLua.LuaObject.checkType(l, 3, out arg2);
                SLua.LuaObject.checkType(l, 4, out arg3);
                DG.Tweening.Tweener o = SC_Tween.DOMove(arg0,arg1,arg2,arg3);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, o);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 1, typeof(UnityEngine.Rigidbody2D), typeof(UnityEngine.Vector2), typeof(System.Single), typeof(System.Boolean)))
            {
                UnityEngine.Rigidbody2D arg0;
                UnityEngine.Vector2 arg1;
                System.Single arg2;
                System.Boolean arg3;
                SLua.LuaObject.checkType<UnityEngine.Rigidbody2D>(l, 1, out arg0);
                SLua.LuaObject.checkType(l, 2, out arg1);
                SLua.LuaObject.checkType(l, 3, out arg2);
                SLua.LuaObject.checkType(l, 4, out arg3);
                DG.Tweening.Tweener o = SC_Tween.DOMove(arg0,arg1,arg2,arg3);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, o);
                return 2;
            }
            // A three-argument call, with the bool left out, fails all three tests and gets false
            // and the message.
            SLua.LuaObject.pushValue(l, false);
            LuaInterface.LuaDLL.lua_pushstring(l, "No matched override function to call");
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Takes the same three targets as DOMove, but the position is a single float at index 2. The
    /// branches therefore differ only in the type of the first argument.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DOMoveX_s(System.IntPtr l)
    {
        try
        {
            int argc = LuaInterface.LuaDLL.lua_gettop(l);
            // Four arguments are required, for example (transform, 5, 0.3, false). A Transform at
            // index 1 selects this branch before Rigidbody is tried.
            if (SLua.LuaObject.matchType(l, argc, 1, typeof(UnityEngine.Transform), typeof(System.Single), typeof(System.Single), typeof(System.Boolean)))
            {
                UnityEngine.Transform arg0;
                System.Single arg1;
                System.Single arg2;
                System.Boolean arg3;
                SLua.LuaObject.checkType<UnityEngine.Transform>(l, 1, out arg0);
                SLua.LuaObject.checkType(l, 2, out arg1);
                SLua.LuaObject.checkType(l, 3, out arg2);
                SLua.LuaObject.checkType(l, 4, out arg3);
                DG.Tweening.Tweener o = SC_Tween.DOMoveX(arg0,arg1,arg2,arg3);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, o);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 1, typeof(UnityEngine.Rigidbody), typeof(System.Single), typeof(System.Single), typeof(System.Boolean)))
            {
                UnityEngine.Rigidbody arg0;
                System.Single arg1;
                System.Single arg2;
                System.Boolean arg3;
                SLua.LuaObject.checkType<UnityEngine.Rigidbody>(l, 1, out arg0);
                SLua.LuaObject.checkType(l, 2, out arg1);
                SLua.LuaObject.checkType(l, 3, out arg2);
                SLua.LuaObject.checkType(l, 4, out arg3);
                DG.Tweening.Tweener o = SC_Tween.DOMoveX(arg0,arg1,arg2,arg3);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, o);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 1, typeof(UnityEngine.Rigidbody2D), typeof(System.Single), typeof(System.Single), typeof(System.Boolean)))
            {
                UnityEngine.Rigidbody2D arg0;
                System.Single arg1;
                System.Single arg2;
                System.Boolean arg3;
                SLua.LuaObject.checkType<UnityEngine.Rigidbody2D>(l, 1, out arg0);
                SLua.LuaObject.checkType(l, 2, out arg1);
                SLua.LuaObject.checkType(l, 3, out arg2);
                SLua.LuaObject.checkType(l, 4, out arg3);
                DG.Tweening.Tweener o = SC_Tween.DOMoveX(arg0,arg1,arg2,arg3);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, o);
                return 2;
            }
            // Reached when the first argument is none of Transform, Rigidbody or Rigidbody2D, or
            // when the argument count is not four.
            SLua.LuaObject.pushValue(l, false);
            LuaInterface.LuaDLL.lua_pushstring(l, "No matched override function to call");
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Uses the same dispatch as DOMoveX, with the same Transform, Rigidbody, Rigidbody2D order and
    /// the same four-argument shape, but forwards to SC_Tween.DOMoveY.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DOMoveY_s(System.IntPtr l)
    {
        try
        {
            int argc = LuaInterface.LuaDLL.lua_gettop(l);
            if (SLua.LuaObject.matchType(l, argc, 1, typeof(UnityEngine.Transform), typeof(System.Single), typeof(System.Single), typeof(System.Boolean)))
            {
                UnityEngine.Transform arg0;
                System.Single arg1;
                System.Single arg2;
                System.Boolean arg3;
                SLua.LuaObject.checkType<UnityEngine.Transform>(l, 1, out arg0);
                SLua.LuaObject.checkType(l, 2, out arg1);
                SLua.LuaObject.checkType(l, 3, out arg2);
                SLua.LuaObject.checkType(l, 4, out arg3);
                DG.Tweening.Tweener o = SC_Tween.DOMoveY(arg0,arg1,arg2,arg3);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, o);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 1, typeof(UnityEngine.Rigidbody), typeof(System.Single), typeof(System.Single), typeof(System.Boolean)))
            {
                UnityEngine.Rigidbody arg0;
                System.Single arg1;
                System.Single arg2;
                System.Boolean arg3;
                SLua.LuaObject.checkType<UnityEngine.Rigidbody>(l, 1, out arg0);
                SLua.LuaObject.checkType(l, 2, out arg1);
                SLua.LuaObject.checkType(l, 3, out arg2);
                SLua.LuaObject.checkType(l, 4, out arg3);
                DG.Tweening.Tweener o = SC_Tween.DOMoveY(arg0,arg1,arg2,arg3);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, o);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 1, typeof(UnityEngine.Rigidbody2D), typeof(System.Single), typeof(System.Single), typeof(System.Boolean)))
            {
                UnityEngine.Rigidbody2D arg0;
                System.Single arg1;
                System.Single arg2;
                System.Boolean arg3;
                SLua.LuaObject.checkType<UnityEngine.Rigidbody2D>(l, 1, out arg0);
                SLua.LuaObject.checkType(l, 2, out arg1);
                SLua.LuaObject.checkType(l, 3, out arg2);
                SLua.LuaObject.checkType(l, 4, out arg3);
                DG.Tweening.Tweener o = SC_Tween.DOMoveY(arg0,arg1,arg2,arg3);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, o);
                return 2;
            }
            // Returns false and the message when no branch accepts the arguments, as the other
            // overloaded methods do.
            SLua.LuaObject.pushValue(l, false);
            LuaInterface.LuaDLL.lua_pushstring(l, "No matched override function to call");
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// The Rigidbody2D overload is chosen by argument count alone: any three-argument call takes
    /// the first branch. Four-argument calls go through matchType, which picks Transform or
    /// Rigidbody with a Vector3 and a RotateMode.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DORotate_s(System.IntPtr l)
    {
        try
        {
            int argc = LuaInterface.LuaDLL.lua_gettop(l);
            // There is no matchType test here. A three-argument call with a target of another type
            // still reaches checkType for Rigidbody2D, and whatever that throws is reported
            // through the catch rather than as the no-match message.
            if (argc == 3)
            {
                UnityEngine.Rigidbody2D arg0;
                System.Single arg1;
                System.Single arg2;
                SLua.LuaObject.checkType<UnityEngine.Rigidbody2D>(l, 1, out arg0);
                SLua.LuaObject.checkType(l, 2, out arg1);
                SLua.LuaObject.checkType(l, 3, out arg2);
                DG.Tweening.Tweener o = SC_Tween.DORotate(arg0,arg1,arg2);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, o);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 1, typeof(UnityEngine.Transform), typeof(UnityEngine.Vector3), typeof(System.Single), typeof(DG.Tweening.RotateMode)))
            {
                UnityEngine.Transform arg0;
                UnityEngine.Vector3 arg1;
                System.Single arg2;
                DG.Tweening.RotateMode arg3;
                SLua.LuaObject.checkType<UnityEngine.Transform>(l, 1, out arg0);
                SLua.LuaObject.checkType(l, 2, out arg1);
                SLua.LuaObject.checkType(l, 3, out arg2);
                // checkEnum converts index 4 into DG.Tweening.RotateMode rather than reading it as
                // a number.
                SLua.LuaObject.checkEnum<DG.Tweening.RotateMode>(l, 4, out arg3);
                DG.Tweening.Tweener o = SC_Tween.DORotate(arg0,arg1,arg2,arg3);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, o);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 1, typeof(UnityEngine.Rigidbody), typeof(UnityEngine.Vector3), typeof(System.Single), typeof(DG.Tweening.RotateMode)))
            {
                UnityEngine.Rigidbody arg0;
                UnityEngine.Vector3 arg1;
                System.Single arg2;
                DG.Tweening.RotateMode arg3;
                SLua.LuaObject.checkType<UnityEngine.Rigidbody>(l, 1, out arg0);
                SLua.LuaObject.checkType(l, 2, out arg1);
                SLua.LuaObject.checkType(l, 3, out arg2);
                SLua.LuaObject.checkEnum<DG.Tweening.RotateMode>(l, 4, out arg3);
                DG.Tweening.Tweener o = SC_Tween.DORotate(arg0,arg1,arg2,arg3);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, o);
                return 2;
            }
            // Only calls whose argument count is neither three nor a matching four reach this
            // point.
            SLua.LuaObject.pushValue(l, false);
            LuaInterface.LuaDLL.lua_pushstring(l, "No matched override function to call");
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// With a single signature, the arguments are read by position and argc is never checked.
    /// Anything past index 3 is never read.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DOFillAmount_s(System.IntPtr l)
    {
        try
        {
            UnityEngine.UI.Image arg0;
            System.Single arg1;
            System.Single arg2;
            SLua.LuaObject.checkType<UnityEngine.UI.Image>(l, 1, out arg0);
            SLua.LuaObject.checkType(l, 2, out arg1);
            SLua.LuaObject.checkType(l, 3, out arg2);
            DG.Tweening.Tweener o = SC_Tween.DOFillAmount(arg0,arg1,arg2);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Reads a LayoutElement, a Vector2, a float and a bool from indices 1 to 4 and pushes the
    /// tween that SC_Tween.DOFlexibleSize returns. Like the other fixed-signature methods, it does
    /// not check argc.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DOFlexibleSize_s(System.IntPtr l)
    {
        try
        {
            UnityEngine.UI.LayoutElement arg0;
            UnityEngine.Vector2 arg1;
            System.Single arg2;
            System.Boolean arg3;
            SLua.LuaObject.checkType<UnityEngine.UI.LayoutElement>(l, 1, out arg0);
            SLua.LuaObject.checkType(l, 2, out arg1);
            SLua.LuaObject.checkType(l, 3, out arg2);
            SLua.LuaObject.checkType(l, 4, out arg3);
            DG.Tweening.Tweener o = SC_Tween.DOFlexibleSize(arg0,arg1,arg2,arg3);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Has the same argument layout as DOFlexibleSize, a LayoutElement, a Vector2, a float and a
    /// bool, but forwards to SC_Tween.DOMinSize.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DOMinSize_s(System.IntPtr l)
    {
        try
        {
            UnityEngine.UI.LayoutElement arg0;
            UnityEngine.Vector2 arg1;
            System.Single arg2;
            System.Boolean arg3;
            SLua.LuaObject.checkType<UnityEngine.UI.LayoutElement>(l, 1, out arg0);
            SLua.LuaObject.checkType(l, 2, out arg1);
            SLua.LuaObject.checkType(l, 3, out arg2);
            SLua.LuaObject.checkType(l, 4, out arg3);
            DG.Tweening.Tweener o = SC_Tween.DOMinSize(arg0,arg1,arg2,arg3);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Has the same four-argument LayoutElement layout as DOMinSize, forwarding to
    /// SC_Tween.DOPreferredSize and pushing its tween after the true flag.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DOPreferredSize_s(System.IntPtr l)
    {
        try
        {
            UnityEngine.UI.LayoutElement arg0;
            UnityEngine.Vector2 arg1;
            System.Single arg2;
            System.Boolean arg3;
            SLua.LuaObject.checkType<UnityEngine.UI.LayoutElement>(l, 1, out arg0);
            SLua.LuaObject.checkType(l, 2, out arg1);
            SLua.LuaObject.checkType(l, 3, out arg2);
            SLua.LuaObject.checkType(l, 4, out arg3);
            DG.Tweening.Tweener o = SC_Tween.DOPreferredSize(arg0,arg1,arg2,arg3);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Offers two three-argument forms: a Transform with a Vector3, or an Outline with a Vector2.
    /// The first argument's type picks the branch, and the second argument must fit the type that
    /// goes with it.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DOScale_s(System.IntPtr l)
    {
        try
        {
            int argc = LuaInterface.LuaDLL.lua_gettop(l);
            if (SLua.LuaObject.matchType(l, argc, 1, typeof(UnityEngine.Transform), typeof(UnityEngine.Vector3), typeof(System.Single)))
            {
                UnityEngine.Transform arg0;
                UnityEngine.Vector3 arg1;
                System.Single arg2;
                SLua.LuaObject.checkType<UnityEngine.Transform>(l, 1, out arg0);
                SLua.LuaObject.checkType(l, 2, out arg1);
                SLua.LuaObject.checkType(l, 3, out arg2);
                DG.Tweening.Tweener o = SC_Tween.DOScale(arg0,arg1,arg2);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, o);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 1, typeof(UnityEngine.UI.Outline), typeof(UnityEngine.Vector2), typeof(System.Single)))
            {
                UnityEngine.UI.Outline arg0;
                UnityEngine.Vector2 arg1;
                System.Single arg2;
                SLua.LuaObject.checkType<UnityEngine.UI.Outline>(l, 1, out arg0);
                SLua.LuaObject.checkType(l, 2, out arg1);
                SLua.LuaObject.checkType(l, 3, out arg2);
                DG.Tweening.Tweener o = SC_Tween.DOScale(arg0,arg1,arg2);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, o);
                return 2;
            }
            // A Transform passed with a Vector2, or any other target, falls through both tests to
            // this result.
            SLua.LuaObject.pushValue(l, false);
            LuaInterface.LuaDLL.lua_pushstring(l, "No matched override function to call");
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Reads a RectTransform, a Vector2, a float and a bool by position, with no count check, and
    /// forwards them to SC_Tween.DOAnchorPos.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DOAnchorPos_s(System.IntPtr l)
    {
        try
        {
            UnityEngine.RectTransform arg0;
            UnityEngine.Vector2 arg1;
            System.Single arg2;
            System.Boolean arg3;
            SLua.LuaObject.checkType<UnityEngine.RectTransform>(l, 1, out arg0);
            SLua.LuaObject.checkType(l, 2, out arg1);
            SLua.LuaObject.checkType(l, 3, out arg2);
            SLua.LuaObject.checkType(l, 4, out arg3);
            DG.Tweening.Tweener o = SC_Tween.DOAnchorPos(arg0,arg1,arg2,arg3);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Differs from DOAnchorPos only in reading a Vector3 at index 2, and it forwards to
    /// SC_Tween.DOAnchorPos3D.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DOAnchorPos3D_s(System.IntPtr l)
    {
        try
        {
            UnityEngine.RectTransform arg0;
            UnityEngine.Vector3 arg1;
            System.Single arg2;
            System.Boolean arg3;
            SLua.LuaObject.checkType<UnityEngine.RectTransform>(l, 1, out arg0);
            SLua.LuaObject.checkType(l, 2, out arg1);
            SLua.LuaObject.checkType(l, 3, out arg2);
            SLua.LuaObject.checkType(l, 4, out arg3);
            DG.Tweening.Tweener o = SC_Tween.DOAnchorPos3D(arg0,arg1,arg2,arg3);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Uses the same RectTransform, Vector2, float and bool layout as DOAnchorPos, forwarding to
    /// SC_Tween.DOSizeDelta.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DOSizeDelta_s(System.IntPtr l)
    {
        try
        {
            UnityEngine.RectTransform arg0;
            UnityEngine.Vector2 arg1;
            System.Single arg2;
            System.Boolean arg3;
            SLua.LuaObject.checkType<UnityEngine.RectTransform>(l, 1, out arg0);
            SLua.LuaObject.checkType(l, 2, out arg1);
            SLua.LuaObject.checkType(l, 3, out arg2);
            SLua.LuaObject.checkType(l, 4, out arg3);
            DG.Tweening.Tweener o = SC_Tween.DOSizeDelta(arg0,arg1,arg2,arg3);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Reads a UI Slider, two floats and a bool by position and pushes the tween from
    /// SC_Tween.DOValue.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DOValue_s(System.IntPtr l)
    {
        try
        {
            UnityEngine.UI.Slider arg0;
            System.Single arg1;
            System.Single arg2;
            System.Boolean arg3;
            SLua.LuaObject.checkType<UnityEngine.UI.Slider>(l, 1, out arg0);
            SLua.LuaObject.checkType(l, 2, out arg1);
            SLua.LuaObject.checkType(l, 3, out arg2);
            SLua.LuaObject.checkType(l, 4, out arg3);
            DG.Tweening.Tweener o = SC_Tween.DOValue(arg0,arg1,arg2,arg3);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Reads two strings, one at index 2 and one at index 5, with a float and a bool between them.
    /// All five values go to SC_Tween.DOText in stack order.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DOText_s(System.IntPtr l)
    {
        try
        {
            UnityEngine.UI.Text arg0;
            System.String arg1;
            System.Single arg2;
            System.Boolean arg3;
            System.String arg4;
            SLua.LuaObject.checkType<UnityEngine.UI.Text>(l, 1, out arg0);
            SLua.LuaObject.checkType(l, 2, out arg1);
            SLua.LuaObject.checkType(l, 3, out arg2);
            SLua.LuaObject.checkType(l, 4, out arg3);
            // The second string comes last on the stack. A call that stops after the bool still
            // reaches this checkType for index 5.
            SLua.LuaObject.checkType(l, 5, out arg4);
            DG.Tweening.Tweener o = SC_Tween.DOText(arg0,arg1,arg2,arg3,arg4);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Reads an AudioSource and two floats by position and forwards them to SC_Tween.DOPitch.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DOPitch_s(System.IntPtr l)
    {
        try
        {
            UnityEngine.AudioSource arg0;
            System.Single arg1;
            System.Single arg2;
            SLua.LuaObject.checkType<UnityEngine.AudioSource>(l, 1, out arg0);
            SLua.LuaObject.checkType(l, 2, out arg1);
            SLua.LuaObject.checkType(l, 3, out arg2);
            DG.Tweening.Tweener o = SC_Tween.DOPitch(arg0,arg1,arg2);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Offers four forms. The Camera forms take five arguments and the Transform forms take six,
    /// the sixth being a bool. Within each pair, the type at index 3, a Vector3 or a float, picks
    /// between the two forms.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DOShakePosition_s(System.IntPtr l)
    {
        try
        {
            int argc = LuaInterface.LuaDLL.lua_gettop(l);
            // A call (cam, 0.5, Vector3(1,1,0), 10, 90) matches here because index 3 is a Vector3.
            // A call (cam, 0.5, 1, 10, 90) fails this test and takes the next branch.
            if (SLua.LuaObject.matchType(l, argc, 1, typeof(UnityEngine.Camera), typeof(System.Single), typeof(UnityEngine.Vector3), typeof(System.Int32), typeof(System.Single)))
            {
                UnityEngine.Camera arg0;
                System.Single arg1;
                UnityEngine.Vector3 arg2;
                System.Int32 arg3;
                System.Single arg4;
                SLua.LuaObject.checkType<UnityEngine.Camera>(l, 1, out arg0);
                SLua.LuaObject.checkType(l, 2, out arg1);
                SLua.LuaObject.checkType(l, 3, out arg2);
                // Index 4 is read as an Int32. matchType admits it above as typeof(System.Int32),
                // in the same position for all four forms.
                SLua.LuaObject.checkType(l, 4, out arg3);
                SLua.LuaObject.checkType(l, 5, out arg4);
                DG.Tweening.Tweener o = SC_Tween.DOShakePosition(arg0,arg1,arg2,arg3,arg4);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, o);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 1, typeof(UnityEngine.Camera), typeof(System.Single), typeof(System.Single), typeof(System.Int32), typeof(System.Single)))
            {
                UnityEngine.Camera arg0;
                System.Single arg1;
                System.Single arg2;
                System.Int32 arg3;
                System.Single arg4;
                SLua.LuaObject.checkType<UnityEngine.Camera>(l, 1, out arg0);
                SLua.LuaObject.checkType(l, 2, out arg1);
                SLua.LuaObject.checkType(l, 3, out arg2);
                SLua.LuaObject.checkType(l, 4, out arg3);
                SLua.LuaObject.checkType(l, 5, out arg4);
                DG.Tweening.Tweener o = SC_Tween.DOShakePosition(arg0,arg1,arg2,arg3,arg4);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, o);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 1, typeof(UnityEngine.Transform), typeof(System.Single), typeof(UnityEngine.Vector3), typeof(System.Int32), typeof(System.Single), typeof(System.Boolean)))
            {
                UnityEngine.Transform arg0;
                System.Single arg1;
                UnityEngine.Vector3 arg2;
                System.Int32 arg3;
                System.Single arg4;
                System.Boolean arg5;
                SLua.LuaObject.checkType<UnityEngine.Transform>(l, 1, out arg0);
                SLua.LuaObject.checkType(l, 2, out arg1);
                SLua.LuaObject.checkType(l, 3, out arg2);
                SLua.LuaObject.checkType(l, 4, out arg3);
                SLua.LuaObject.checkType(l, 5, out arg4);
                // The bool at index 6 exists only in the Transform forms. It is passed as the last
                // argument to SC_Tween.DOShakePosition.
                SLua.LuaObject.checkType(l, 6, out arg5);
                DG.Tweening.Tweener o = SC_Tween.DOShakePosition(arg0,arg1,arg2,arg3,arg4,arg5);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, o);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 1, typeof(UnityEngine.Transform), typeof(System.Single), typeof(System.Single), typeof(System.Int32), typeof(System.Single), typeof(System.Boolean)))
            {
                UnityEngine.Transform arg0;
                System.Single arg1;
                System.Single arg2;
                System.Int32 arg3;
                System.Single arg4;
                System.Boolean arg5;
                SLua.LuaObject.checkType<UnityEngine.Transform>(l, 1, out arg0);
                SLua.LuaObject.checkType(l, 2, out arg1);
                SLua.LuaObject.checkType(l, 3, out arg2);
                SLua.LuaObject.checkType(l, 4, out arg3);
                SLua.LuaObject.checkType(l, 5, out arg4);
                SLua.LuaObject.checkType(l, 6, out arg5);
                DG.Tweening.Tweener o = SC_Tween.DOShakePosition(arg0,arg1,arg2,arg3,arg4,arg5);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, o);
                return 2;
            }
            // Reached when the target is neither Camera nor Transform, or when the count or the
            // type at index 3 fits no form.
            SLua.LuaObject.pushValue(l, false);
            LuaInterface.LuaDLL.lua_pushstring(l, "No matched override function to call");
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// All four forms take five arguments, so both the first argument's type, Transform or Camera,
    /// and the type at index 3, float or Vector3, are tested. The two Transform forms are tried
    /// before the two Camera forms.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DOShakeRotation_s(System.IntPtr l)
    {
        try
        {
            int argc = LuaInterface.LuaDLL.lua_gettop(l);
            // A float at index 3 selects this branch for a Transform. A Vector3 there moves the
            // test on to the next branch.
            if (SLua.LuaObject.matchType(l, argc, 1, typeof(UnityEngine.Transform), typeof(System.Single), typeof(System.Single), typeof(System.Int32), typeof(System.Single)))
            {
                UnityEngine.Transform arg0;
                System.Single arg1;
                System.Single arg2;
                System.Int32 arg3;
                System.Single arg4;
                SLua.LuaObject.checkType<UnityEngine.Transform>(l, 1, out arg0);
                SLua.LuaObject.checkType(l, 2, out arg1);
                SLua.LuaObject.checkType(l, 3, out arg2);
                SLua.LuaObject.checkType(l, 4, out arg3);
                SLua.LuaObject.checkType(l, 5, out arg4);
                DG.Tweening.Tweener o = SC_Tween.DOShakeRotation(arg0,arg1,arg2,arg3,arg4);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, o);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 1, typeof(UnityEngine.Transform), typeof(System.Single), typeof(UnityEngine.Vector3), typeof(System.Int32), typeof(System.Single)))
            {
                UnityEngine.Transform arg0;
                System.Single arg1;
                UnityEngine.Vector3 arg2;
                System.Int32 arg3;
                System.Single arg4;
                SLua.LuaObject.checkType<UnityEngine.Transform>(l, 1, out arg0);
                SLua.LuaObject.checkType(l, 2, out arg1);
                SLua.LuaObject.checkType(l, 3, out arg2);
                SLua.LuaObject.checkType(l, 4, out arg3);
                SLua.LuaObject.checkType(l, 5, out arg4);
                DG.Tweening.Tweener o = SC_Tween.DOShakeRotation(arg0,arg1,arg2,arg3,arg4);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, o);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 1, typeof(UnityEngine.Camera), typeof(System.Single), typeof(System.Single), typeof(System.Int32), typeof(System.Single)))
            {
                UnityEngine.Camera arg0;
                System.Single arg1;
                System.Single arg2;
                System.Int32 arg3;
                System.Single arg4;
                SLua.LuaObject.checkType<UnityEngine.Camera>(l, 1, out arg0);
                SLua.LuaObject.checkType(l, 2, out arg1);
                SLua.LuaObject.checkType(l, 3, out arg2);
                SLua.LuaObject.checkType(l, 4, out arg3);
                SLua.LuaObject.checkType(l, 5, out arg4);
                DG.Tweening.Tweener o = SC_Tween.DOShakeRotation(arg0,arg1,arg2,arg3,arg4);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, o);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 1, typeof(UnityEngine.Camera), typeof(System.Single), typeof(UnityEngine.Vector3), typeof(System.Int32), typeof(System.Single)))
            {
                UnityEngine.Camera arg0;
                System.Single arg1;
                UnityEngine.Vector3 arg2;
                System.Int32 arg3;
                System.Single arg4;
                SLua.LuaObject.checkType<UnityEngine.Camera>(l, 1, out arg0);
                SLua.LuaObject.checkType(l, 2, out arg1);
                SLua.LuaObject.checkType(l, 3, out arg2);
                SLua.LuaObject.checkType(l, 4, out arg3);
                SLua.LuaObject.checkType(l, 5, out arg4);
                DG.Tweening.Tweener o = SC_Tween.DOShakeRotation(arg0,arg1,arg2,arg3,arg4);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, o);
                return 2;
            }
            // Any six-argument call ends here, because every DOShakeRotation form has exactly five
            // arguments.
            SLua.LuaObject.pushValue(l, false);
            LuaInterface.LuaDLL.lua_pushstring(l, "No matched override function to call");
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Reads a Light and two floats by position and forwards them to SC_Tween.DOIntensity, pushing
    /// the resulting tween.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DOIntensity_s(System.IntPtr l)
    {
        try
        {
            UnityEngine.Light arg0;
            System.Single arg1;
            System.Single arg2;
            SLua.LuaObject.checkType<UnityEngine.Light>(l, 1, out arg0);
            SLua.LuaObject.checkType(l, 2, out arg1);
            SLua.LuaObject.checkType(l, 3, out arg2);
            DG.Tweening.Tweener o = SC_Tween.DOIntensity(arg0,arg1,arg2);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Uses the same Light and two-float layout as DOIntensity, forwarding to
    /// SC_Tween.DOShadowStrength.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DOShadowStrength_s(System.IntPtr l)
    {
        try
        {
            UnityEngine.Light arg0;
            System.Single arg1;
            System.Single arg2;
            SLua.LuaObject.checkType<UnityEngine.Light>(l, 1, out arg0);
            SLua.LuaObject.checkType(l, 2, out arg1);
            SLua.LuaObject.checkType(l, 3, out arg2);
            DG.Tweening.Tweener o = SC_Tween.DOShadowStrength(arg0,arg1,arg2);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Reads a Material, a float, a string and a float. The string at index 3 is passed to
    /// SC_Tween.DOFloat unchanged, between the two floats.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DOFloat_s(System.IntPtr l)
    {
        try
        {
            UnityEngine.Material arg0;
            System.Single arg1;
            System.String arg2;
            System.Single arg3;
            SLua.LuaObject.checkType<UnityEngine.Material>(l, 1, out arg0);
            SLua.LuaObject.checkType(l, 2, out arg1);
            SLua.LuaObject.checkType(l, 3, out arg2);
            SLua.LuaObject.checkType(l, 4, out arg3);
            DG.Tweening.Tweener o = SC_Tween.DOFloat(arg0,arg1,arg2,arg3);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Like DOFloat, but it reads a Vector4 at index 2 and forwards to SC_Tween.DOVector.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DOVector_s(System.IntPtr l)
    {
        try
        {
            UnityEngine.Material arg0;
            UnityEngine.Vector4 arg1;
            System.String arg2;
            System.Single arg3;
            SLua.LuaObject.checkType<UnityEngine.Material>(l, 1, out arg0);
            SLua.LuaObject.checkType(l, 2, out arg1);
            SLua.LuaObject.checkType(l, 3, out arg2);
            SLua.LuaObject.checkType(l, 4, out arg3);
            DG.Tweening.Tweener o = SC_Tween.DOVector(arg0,arg1,arg2,arg3);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Only Transform and Rigidbody forms exist here. A Rigidbody2D call, which DOMoveX and DOMoveY
    /// accept, ends in the no-match result.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DOMoveZ_s(System.IntPtr l)
    {
        try
        {
            int argc = LuaInterface.LuaDLL.lua_gettop(l);
            // Four arguments are required, with the bool at index 4 included, just as in the other
            // move methods.
            if (SLua.LuaObject.matchType(l, argc, 1, typeof(UnityEngine.Transform), typeof(System.Single), typeof(System.Single), typeof(System.Boolean)))
            {
                UnityEngine.Transform arg0;
                System.Single arg1;
                System.Single arg2;
                System.Boolean arg3;
                SLua.LuaObject.checkType<UnityEngine.Transform>(l, 1, out arg0);
                SLua.LuaObject.checkType(l, 2, out arg1);
                SLua.LuaObject.checkType(l, 3, out arg2);
                SLua.LuaObject.checkType(l, 4, out arg3);
                DG.Tweening.Tweener o = SC_Tween.DOMoveZ(arg0,arg1,arg2,arg3);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, o);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 1, typeof(UnityEngine.Rigidbody), typeof(System.Single), typeof(System.Single), typeof(System.Boolean)))
            {
                UnityEngine.Rigidbody arg0;
                System.Single arg1;
                System.Single arg2;
                System.Boolean arg3;
                SLua.LuaObject.checkType<UnityEngine.Rigidbody>(l, 1, out arg0);
                SLua.LuaObject.checkType(l, 2, out arg1);
                SLua.LuaObject.checkType(l, 3, out arg2);
                SLua.LuaObject.checkType(l, 4, out arg3);
                DG.Tweening.Tweener o = SC_Tween.DOMoveZ(arg0,arg1,arg2,arg3);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, o);
                return 2;
            }
            SLua.LuaObject.pushValue(l, false);
            LuaInterface.LuaDLL.lua_pushstring(l, "No matched override function to call");
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Two forms that differ only in the first argument, Transform or Rigidbody. Index 4 is an
    /// AxisConstraint enum and index 5 a nullable Vector3, so five arguments are tested.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DOLookAt_s(System.IntPtr l)
    {
        try
        {
            int argc = LuaInterface.LuaDLL.lua_gettop(l);
            // Leaving out the fifth argument makes argc 4. That fails both five-type tests and
            // ends in the no-match result.
            if (SLua.LuaObject.matchType(l, argc, 1, typeof(UnityEngine.Transform), typeof(UnityEngine.Vector3), typeof(System.Single), typeof(DG.Tweening.AxisConstraint), typeof(System.Nullable<UnityEngine.Vector3>)))
            {
                UnityEngine.Transform arg0;
                UnityEngine.Vector3 arg1;
                System.Single arg2;
                DG.Tweening.AxisConstraint arg3;
                System.Nullable<UnityEngine.Vector3> arg4;
                SLua.LuaObject.checkType<UnityEngine.Transform>(l, 1, out arg0);
                SLua.LuaObject.checkType(l, 2, out arg1);
                SLua.LuaObject.checkType(l, 3, out arg2);
                SLua.LuaObject.checkEnum<DG.Tweening.AxisConstraint>(l, 4, out arg3);
                // checkNullable reads index 5 into a Vector3? value, which SC_Tween.DOLookAt
                // receives as a nullable rather than a plain Vector3.
                SLua.LuaObject.checkNullable<UnityEngine.Vector3>(l, 5, out arg4);
                DG.Tweening.Tweener o = SC_Tween.DOLookAt(arg0,arg1,arg2,arg3,arg4);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, o);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 1, typeof(UnityEngine.Rigidbody), typeof(UnityEngine.Vector3), typeof(System.Single), typeof(DG.Tweening.AxisConstraint), typeof(System.Nullable<UnityEngine.Vector3>)))
            {
                UnityEngine.Rigidbody arg0;
                UnityEngine.Vector3 arg1;
                System.Single arg2;
                DG.Tweening.AxisConstraint arg3;
                System.Nullable<UnityEngine.Vector3> arg4;
                SLua.LuaObject.checkType<UnityEngine.Rigidbody>(l, 1, out arg0);
                SLua.LuaObject.checkType(l, 2, out arg1);
                SLua.LuaObject.checkType(l, 3, out arg2);
                SLua.LuaObject.checkEnum<DG.Tweening.AxisConstraint>(l, 4, out arg3);
                SLua.LuaObject.checkNullable<UnityEngine.Vector3>(l, 5, out arg4);
                DG.Tweening.Tweener o = SC_Tween.DOLookAt(arg0,arg1,arg2,arg3,arg4);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, o);
                return 2;
            }
            // Returns false and the message when the target is neither a Transform nor a
            // Rigidbody, or when the argument count is not five.
            SLua.LuaObject.pushValue(l, false);
            LuaInterface.LuaDLL.lua_pushstring(l, "No matched override function to call");
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Reads a TrailRenderer and three floats by position and forwards them to SC_Tween.DOResize.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DOResize_s(System.IntPtr l)
    {
        try
        {
            UnityEngine.TrailRenderer arg0;
            System.Single arg1;
            System.Single arg2;
            System.Single arg3;
            SLua.LuaObject.checkType<UnityEngine.TrailRenderer>(l, 1, out arg0);
            SLua.LuaObject.checkType(l, 2, out arg1);
            SLua.LuaObject.checkType(l, 3, out arg2);
            SLua.LuaObject.checkType(l, 4, out arg3);
            DG.Tweening.Tweener o = SC_Tween.DOResize(arg0,arg1,arg2,arg3);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Reads a TrailRenderer and two floats by position, one fewer float than DOResize, and
    /// forwards them to SC_Tween.DOTime.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DOTime_s(System.IntPtr l)
    {
        try
        {
            UnityEngine.TrailRenderer arg0;
            System.Single arg1;
            System.Single arg2;
            SLua.LuaObject.checkType<UnityEngine.TrailRenderer>(l, 1, out arg0);
            SLua.LuaObject.checkType(l, 2, out arg1);
            SLua.LuaObject.checkType(l, 3, out arg2);
            DG.Tweening.Tweener o = SC_Tween.DOTime(arg0,arg1,arg2);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Reads a Transform, a Vector3, a float and a bool by position. Unlike DOMove, there is no
    /// dispatch, so only a Transform target is read here.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DOLocalMove_s(System.IntPtr l)
    {
        try
        {
            UnityEngine.Transform arg0;
            UnityEngine.Vector3 arg1;
            System.Single arg2;
            System.Boolean arg3;
            SLua.LuaObject.checkType<UnityEngine.Transform>(l, 1, out arg0);
            SLua.LuaObject.checkType(l, 2, out arg1);
            SLua.LuaObject.checkType(l, 3, out arg2);
            SLua.LuaObject.checkType(l, 4, out arg3);
            DG.Tweening.Tweener o = SC_Tween.DOLocalMove(arg0,arg1,arg2,arg3);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Reads a Transform, a float, a float and a bool by position and forwards them to
    /// SC_Tween.DOLocalMoveX.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DOLocalMoveX_s(System.IntPtr l)
    {
        try
        {
            UnityEngine.Transform arg0;
            System.Single arg1;
            System.Single arg2;
            System.Boolean arg3;
            SLua.LuaObject.checkType<UnityEngine.Transform>(l, 1, out arg0);
            SLua.LuaObject.checkType(l, 2, out arg1);
            SLua.LuaObject.checkType(l, 3, out arg2);
            SLua.LuaObject.checkType(l, 4, out arg3);
            DG.Tweening.Tweener o = SC_Tween.DOLocalMoveX(arg0,arg1,arg2,arg3);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Has the same four-argument Transform layout as DOLocalMoveX, forwarding to
    /// SC_Tween.DOLocalMoveY.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DOLocalMoveY_s(System.IntPtr l)
    {
        try
        {
            UnityEngine.Transform arg0;
            System.Single arg1;
            System.Single arg2;
            System.Boolean arg3;
            SLua.LuaObject.checkType<UnityEngine.Transform>(l, 1, out arg0);
            SLua.LuaObject.checkType(l, 2, out arg1);
            SLua.LuaObject.checkType(l, 3, out arg2);
            SLua.LuaObject.checkType(l, 4, out arg3);
            DG.Tweening.Tweener o = SC_Tween.DOLocalMoveY(arg0,arg1,arg2,arg3);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Has the same four-argument Transform layout as DOLocalMoveX, forwarding to
    /// SC_Tween.DOLocalMoveZ.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DOLocalMoveZ_s(System.IntPtr l)
    {
        try
        {
            UnityEngine.Transform arg0;
            System.Single arg1;
            System.Single arg2;
            System.Boolean arg3;
            SLua.LuaObject.checkType<UnityEngine.Transform>(l, 1, out arg0);
            SLua.LuaObject.checkType(l, 2, out arg1);
            SLua.LuaObject.checkType(l, 3, out arg2);
            SLua.LuaObject.checkType(l, 4, out arg3);
            DG.Tweening.Tweener o = SC_Tween.DOLocalMoveZ(arg0,arg1,arg2,arg3);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Reads a Transform, a Vector3, a float and a RotateMode. This is the same layout as the
    /// Transform branch of DORotate, but with no dispatch.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DOLocalRotate_s(System.IntPtr l)
    {
        try
        {
            UnityEngine.Transform arg0;
            UnityEngine.Vector3 arg1;
            System.Single arg2;
            DG.Tweening.RotateMode arg3;
            SLua.LuaObject.checkType<UnityEngine.Transform>(l, 1, out arg0);
            SLua.LuaObject.checkType(l, 2, out arg1);
            SLua.LuaObject.checkType(l, 3, out arg2);
            SLua.LuaObject.checkEnum<DG.Tweening.RotateMode>(l, 4, out arg3);
            DG.Tweening.Tweener o = SC_Tween.DOLocalRotate(arg0,arg1,arg2,arg3);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Reads a Transform and two floats by position and forwards them to SC_Tween.DOScaleX.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DOScaleX_s(System.IntPtr l)
    {
        try
        {
            UnityEngine.Transform arg0;
            System.Single arg1;
            System.Single arg2;
            SLua.LuaObject.checkType<UnityEngine.Transform>(l, 1, out arg0);
            SLua.LuaObject.checkType(l, 2, out arg1);
            SLua.LuaObject.checkType(l, 3, out arg2);
            DG.Tweening.Tweener o = SC_Tween.DOScaleX(arg0,arg1,arg2);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Has the same three-argument Transform layout as DOScaleX, forwarding to SC_Tween.DOScaleY.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DOScaleY_s(System.IntPtr l)
    {
        try
        {
            UnityEngine.Transform arg0;
            System.Single arg1;
            System.Single arg2;
            SLua.LuaObject.checkType<UnityEngine.Transform>(l, 1, out arg0);
            SLua.LuaObject.checkType(l, 2, out arg1);
            SLua.LuaObject.checkType(l, 3, out arg2);
            DG.Tweening.Tweener o = SC_Tween.DOScaleY(arg0,arg1,arg2);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Has the same three-argument Transform layout as DOScaleX, forwarding to SC_Tween.DOScaleZ.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DOScaleZ_s(System.IntPtr l)
    {
        try
        {
            UnityEngine.Transform arg0;
            System.Single arg1;
            System.Single arg2;
            SLua.LuaObject.checkType<UnityEngine.Transform>(l, 1, out arg0);
            SLua.LuaObject.checkType(l, 2, out arg1);
            SLua.LuaObject.checkType(l, 3, out arg2);
            DG.Tweening.Tweener o = SC_Tween.DOScaleZ(arg0,arg1,arg2);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Reads six arguments by position: a Transform, a Vector3, a float, an Int32, a float and a
    /// bool. It pushes the tween from SC_Tween.DOPunchPosition.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DOPunchPosition_s(System.IntPtr l)
    {
        try
        {
            UnityEngine.Transform arg0;
            UnityEngine.Vector3 arg1;
            System.Single arg2;
            System.Int32 arg3;
            System.Single arg4;
            System.Boolean arg5;
            SLua.LuaObject.checkType<UnityEngine.Transform>(l, 1, out arg0);
            SLua.LuaObject.checkType(l, 2, out arg1);
            SLua.LuaObject.checkType(l, 3, out arg2);
            SLua.LuaObject.checkType(l, 4, out arg3);
            SLua.LuaObject.checkType(l, 5, out arg4);
            SLua.LuaObject.checkType(l, 6, out arg5);
            DG.Tweening.Tweener o = SC_Tween.DOPunchPosition(arg0,arg1,arg2,arg3,arg4,arg5);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Takes the first five of the DOPunchPosition arguments, without the bool, and forwards them
    /// to SC_Tween.DOPunchScale.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DOPunchScale_s(System.IntPtr l)
    {
        try
        {
            UnityEngine.Transform arg0;
            UnityEngine.Vector3 arg1;
            System.Single arg2;
            System.Int32 arg3;
            System.Single arg4;
            SLua.LuaObject.checkType<UnityEngine.Transform>(l, 1, out arg0);
            SLua.LuaObject.checkType(l, 2, out arg1);
            SLua.LuaObject.checkType(l, 3, out arg2);
            SLua.LuaObject.checkType(l, 4, out arg3);
            SLua.LuaObject.checkType(l, 5, out arg4);
            DG.Tweening.Tweener o = SC_Tween.DOPunchScale(arg0,arg1,arg2,arg3,arg4);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Uses the same five-argument layout as DOPunchScale, forwarding to SC_Tween.DOPunchRotation.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DOPunchRotation_s(System.IntPtr l)
    {
        try
        {
            UnityEngine.Transform arg0;
            UnityEngine.Vector3 arg1;
            System.Single arg2;
            System.Int32 arg3;
            System.Single arg4;
            SLua.LuaObject.checkType<UnityEngine.Transform>(l, 1, out arg0);
            SLua.LuaObject.checkType(l, 2, out arg1);
            SLua.LuaObject.checkType(l, 3, out arg2);
            SLua.LuaObject.checkType(l, 4, out arg3);
            SLua.LuaObject.checkType(l, 5, out arg4);
            DG.Tweening.Tweener o = SC_Tween.DOPunchRotation(arg0,arg1,arg2,arg3,arg4);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Both forms are five-argument Transform calls, told apart only by whether index 3 is a
    /// Vector3 or a float.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DOShakeScale_s(System.IntPtr l)
    {
        try
        {
            int argc = LuaInterface.LuaDLL.lua_gettop(l);
            // The Vector3 form is tested first. A call such as (t, 0.5, 1, 10, 90) fails here and
            // matches the float form below.
            if (SLua.LuaObject.matchType(l, argc, 1, typeof(UnityEngine.Transform), typeof(System.Single), typeof(UnityEngine.Vector3), typeof(System.Int32), typeof(System.Single)))
            {
                UnityEngine.Transform arg0;
                System.Single arg1;
                UnityEngine.Vector3 arg2;
                System.Int32 arg3;
                System.Single arg4;
                SLua.LuaObject.checkType<UnityEngine.Transform>(l, 1, out arg0);
                SLua.LuaObject.checkType(l, 2, out arg1);
                SLua.LuaObject.checkType(l, 3, out arg2);
                SLua.LuaObject.checkType(l, 4, out arg3);
                SLua.LuaObject.checkType(l, 5, out arg4);
                DG.Tweening.Tweener o = SC_Tween.DOShakeScale(arg0,arg1,arg2,arg3,arg4);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, o);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 1, typeof(UnityEngine.Transform), typeof(System.Single), typeof(System.Single), typeof(System.Int32), typeof(System.Single)))
            {
                UnityEngine.Transform arg0;
                System.Single arg1;
                System.Single arg2;
                System.Int32 arg3;
                System.Single arg4;
                SLua.LuaObject.checkType<UnityEngine.Transform>(l, 1, out arg0);
                SLua.LuaObject.checkType(l, 2, out arg1);
                SLua.LuaObject.checkType(l, 3, out arg2);
                SLua.LuaObject.checkType(l, 4, out arg3);
                SLua.LuaObject.checkType(l, 5, out arg4);
                DG.Tweening.Tweener o = SC_Tween.DOShakeScale(arg0,arg1,arg2,arg3,arg4);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, o);
                return 2;
            }
            // Reached for any target other than a Transform, or for any count other than five.
            SLua.LuaObject.pushValue(l, false);
            LuaInterface.LuaDLL.lua_pushstring(l, "No matched override function to call");
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Reads seven arguments by position: a Transform, a Vector3 array, a float, two enums, an
    /// Int32 and a nullable Color. It pushes the TweenerCore&lt;Vector3, Path, PathOptions&gt; that
    /// SC_Tween.DOPath returns, rather than a plain Tweener.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DOPath_s(System.IntPtr l)
    {
        try
        {
            UnityEngine.Transform arg0;
            UnityEngine.Vector3[] arg1;
            System.Single arg2;
            DG.Tweening.PathType arg3;
            DG.Tweening.PathMode arg4;
            System.Int32 arg5;
            System.Nullable<UnityEngine.Color> arg6;
            SLua.LuaObject.checkType<UnityEngine.Transform>(l, 1, out arg0);
            // checkArray turns the Lua value at index 2 into a Vector3[]. The length of the array
            // follows whatever the Lua side supplied.
            SLua.LuaObject.checkArray<UnityEngine.Vector3>(l, 2, out arg1);
            SLua.LuaObject.checkType(l, 3, out arg2);
            // Indices 4 and 5 are two different enums, PathType and then PathMode. Swapping them
            // on the Lua side gives values of the wrong enum.
            SLua.LuaObject.checkEnum<DG.Tweening.PathType>(l, 4, out arg3);
            SLua.LuaObject.checkEnum<DG.Tweening.PathMode>(l, 5, out arg4);
            SLua.LuaObject.checkType(l, 6, out arg5);
            // Index 7 is read as a nullable Color, which SC_Tween.DOPath receives as Color?.
            SLua.LuaObject.checkNullable<UnityEngine.Color>(l, 7, out arg6);
            DG.Tweening.Core.TweenerCore<UnityEngine.Vector3, Path, PathOptions> o = SC_Tween.DOPath(arg0,arg1,arg2,arg3,arg4,arg5,arg6);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Has the same seven-argument layout and the same TweenerCore result type as DOPath,
    /// forwarding to SC_Tween.DOLocalPath.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DOLocalPath_s(System.IntPtr l)
    {
        try
        {
            UnityEngine.Transform arg0;
            UnityEngine.Vector3[] arg1;
            System.Single arg2;
            DG.Tweening.PathType arg3;
            DG.Tweening.PathMode arg4;
            System.Int32 arg5;
            System.Nullable<UnityEngine.Color> arg6;
            SLua.LuaObject.checkType<UnityEngine.Transform>(l, 1, out arg0);
            SLua.LuaObject.checkArray<UnityEngine.Vector3>(l, 2, out arg1);
            SLua.LuaObject.checkType(l, 3, out arg2);
            SLua.LuaObject.checkEnum<DG.Tweening.PathType>(l, 4, out arg3);
            SLua.LuaObject.checkEnum<DG.Tweening.PathMode>(l, 5, out arg4);
            SLua.LuaObject.checkType(l, 6, out arg5);
            SLua.LuaObject.checkNullable<UnityEngine.Color>(l, 7, out arg6);
            DG.Tweening.Core.TweenerCore<UnityEngine.Vector3, Path, PathOptions> o = SC_Tween.DOLocalPath(arg0,arg1,arg2,arg3,arg4,arg5,arg6);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Takes any UnityEngine.Component and pushes the Int32 that SC_Tween.DOComplete returns. The
    /// second value is a number here, not a tween.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DOComplete_s(System.IntPtr l)
    {
        try
        {
            UnityEngine.Component arg0;
            SLua.LuaObject.checkType<UnityEngine.Component>(l, 1, out arg0);
            System.Int32 o = SC_Tween.DOComplete(arg0);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Reads a Component and a bool, then pushes the Int32 result of SC_Tween.DOKill after the true
    /// flag.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DOKill_s(System.IntPtr l)
    {
        try
        {
            UnityEngine.Component arg0;
            System.Boolean arg1;
            SLua.LuaObject.checkType<UnityEngine.Component>(l, 1, out arg0);
            SLua.LuaObject.checkType(l, 2, out arg1);
            System.Int32 o = SC_Tween.DOKill(arg0,arg1);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// SC_Tween.TweenerKill returns nothing, so only the true flag is pushed. The return count is 1
    /// to match that single push.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int TweenerKill_s(System.IntPtr l)
    {
        try
        {
            DG.Tweening.Tweener arg0;
            System.Boolean arg1;
            SLua.LuaObject.checkType<DG.Tweening.Tweener>(l, 1, out arg0);
            SLua.LuaObject.checkType(l, 2, out arg1);
            SC_Tween.TweenerKill(arg0,arg1);
            SLua.LuaObject.pushValue(l, true);
            return 1;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Reads one Component and pushes the Int32 from SC_Tween.DOFlip.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DOFlip_s(System.IntPtr l)
    {
        try
        {
            UnityEngine.Component arg0;
            SLua.LuaObject.checkType<UnityEngine.Component>(l, 1, out arg0);
            System.Int32 o = SC_Tween.DOFlip(arg0);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Reads a Component, a float and a bool by position, then pushes the Int32 from
    /// SC_Tween.DOGoto.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DOGoto_s(System.IntPtr l)
    {
        try
        {
            UnityEngine.Component arg0;
            System.Single arg1;
            System.Boolean arg2;
            SLua.LuaObject.checkType<UnityEngine.Component>(l, 1, out arg0);
            SLua.LuaObject.checkType(l, 2, out arg1);
            SLua.LuaObject.checkType(l, 3, out arg2);
            System.Int32 o = SC_Tween.DOGoto(arg0,arg1,arg2);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Unlike the neighbouring control methods, which take a Component, this one takes a Tweener at
    /// index 1. It pushes the Int32 from SC_Tween.DOPause.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DOPause_s(System.IntPtr l)
    {
        try
        {
            DG.Tweening.Tweener arg0;
            SLua.LuaObject.checkType<DG.Tweening.Tweener>(l, 1, out arg0);
            System.Int32 o = SC_Tween.DOPause(arg0);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Reads one Component and pushes the Int32 from SC_Tween.DOPlay.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DOPlay_s(System.IntPtr l)
    {
        try
        {
            UnityEngine.Component arg0;
            SLua.LuaObject.checkType<UnityEngine.Component>(l, 1, out arg0);
            System.Int32 o = SC_Tween.DOPlay(arg0);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Reads one Component and pushes the Int32 from SC_Tween.DOPlayBackwards.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DOPlayBackwards_s(System.IntPtr l)
    {
        try
        {
            UnityEngine.Component arg0;
            SLua.LuaObject.checkType<UnityEngine.Component>(l, 1, out arg0);
            System.Int32 o = SC_Tween.DOPlayBackwards(arg0);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Reads one Component and pushes the Int32 from SC_Tween.DOPlayForward.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DOPlayForward_s(System.IntPtr l)
    {
        try
        {
            UnityEngine.Component arg0;
            SLua.LuaObject.checkType<UnityEngine.Component>(l, 1, out arg0);
            System.Int32 o = SC_Tween.DOPlayForward(arg0);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Reads one Component and pushes the Int32 from SC_Tween.DORestart.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DORestart_s(System.IntPtr l)
    {
        try
        {
            UnityEngine.Component arg0;
            SLua.LuaObject.checkType<UnityEngine.Component>(l, 1, out arg0);
            System.Int32 o = SC_Tween.DORestart(arg0);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Reads one Component and pushes the Int32 from SC_Tween.DORewind.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DORewind_s(System.IntPtr l)
    {
        try
        {
            UnityEngine.Component arg0;
            SLua.LuaObject.checkType<UnityEngine.Component>(l, 1, out arg0);
            System.Int32 o = SC_Tween.DORewind(arg0);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Reads one Component and pushes the Int32 from SC_Tween.DOTogglePause, with the same
    /// two-value shape as the other control methods.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int DOTogglePause_s(System.IntPtr l)
    {
        try
        {
            UnityEngine.Component arg0;
            SLua.LuaObject.checkType<UnityEngine.Component>(l, 1, out arg0);
            System.Int32 o = SC_Tween.DOTogglePause(arg0);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o);
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }

    /// <summary>
    /// Installs every callback into the Lua table for SC_Tween. getTypeTable opens the table, each
    /// addMember adds one function, and createTypeMetatable finishes it, so the three steps must
    /// stay in this order. A new _s method is not visible from Lua until it gets its own addMember
    /// line here.
    /// </summary>
    public static void reg(System.IntPtr l)
    {
        SLua.LuaObject.getTypeTable(l, "SC_Tween");
        // addMember takes the Lua name from the method itself and drops the _s suffix, so
        // setTweener_s is called from Lua as SC_Tween.setTweener. Renaming a method here changes
        // its name on the Lua side.
        SLua.LuaObject.addMember(l, setTweener_s);
        SLua.LuaObject.addMember(l, DOColor_s);
        SLua.LuaObject.addMember(l, DOFade_s);
        SLua.LuaObject.addMember(l, DOMove_s);
        SLua.LuaObject.addMember(l, DOMoveX_s);
        SLua.LuaObject.addMember(l, DOMoveY_s);
        SLua.LuaObject.addMember(l, DORotate_s);
        SLua.LuaObject.addMember(l, DOFillAmount_s);
        SLua.LuaObject.addMember(l, DOFlexibleSize_s);
        SLua.LuaObject.addMember(l, DOMinSize_s);
        SLua.LuaObject.addMember(l, DOPreferredSize_s);
        SLua.LuaObject.addMember(l, DOScale_s);
        SLua.LuaObject.addMember(l, DOAnchorPos_s);
        SLua.LuaObject.addMember(l, DOAnchorPos3D_s);
        SLua.LuaObject.addMember(l, DOSizeDelta_s);
        SLua.LuaObject.addMember(l, DOValue_s);
        SLua.LuaObject.addMember(l, DOText_s);
        SLua.LuaObject.addMember(l, DOPitch_s);
        SLua.LuaObject.addMember(l, DOShakePosition_s);
        SLua.LuaObject.addMember(l, DOShakeRotation_s);
        SLua.LuaObject.addMember(l, DOIntensity_s);
        SLua.LuaObject.addMember(l, DOShadowStrength_s);
        SLua.LuaObject.addMember(l, DOFloat_s);
        SLua.LuaObject.addMember(l, DOVector_s);
        SLua.LuaObject.addMember(l, DOMoveZ_s);
        SLua.LuaObject.addMember(l, DOLookAt_s);
        SLua.LuaObject.addMember(l, DOResize_s);
        SLua.LuaObject.addMember(l, DOTime_s);
        SLua.LuaObject.addMember(l, DOLocalMove_s);
        SLua.LuaObject.addMember(l, DOLocalMoveX_s);
        SLua.LuaObject.addMember(l, DOLocalMoveY_s);
        SLua.LuaObject.addMember(l, DOLocalMoveZ_s);
        SLua.LuaObject.addMember(l, DOLocalRotate_s);
        SLua.LuaObject.addMember(l, DOScaleX_s);
        SLua.LuaObject.addMember(l, DOScaleY_s);
        SLua.LuaObject.addMember(l, DOScaleZ_s);
        SLua.LuaObject.addMember(l, DOPunchPosition_s);
        SLua.LuaObject.addMember(l, DOPunchScale_s);
        SLua.LuaObject.addMember(l, DOPunchRotation_s);
        SLua.LuaObject.addMember(l, DOShakeScale_s);
        SLua.LuaObject.addMember(l, DOPath_s);
        SLua.LuaObject.addMember(l, DOLocalPath_s);
        SLua.LuaObject.addMember(l, DOComplete_s);
        SLua.LuaObject.addMember(l, DOKill_s);
        SLua.LuaObject.addMember(l, TweenerKill_s);
        SLua.LuaObject.addMember(l, DOFlip_s);
        SLua.LuaObject.addMember(l, DOGoto_s);
        SLua.LuaObject.addMember(l, DOPause_s);
        SLua.LuaObject.addMember(l, DOPlay_s);
        SLua.LuaObject.addMember(l, DOPlayBackwards_s);
        SLua.LuaObject.addMember(l, DOPlayForward_s);
        SLua.LuaObject.addMember(l, DORestart_s);
        SLua.LuaObject.addMember(l, DORewind_s);
        SLua.LuaObject.addMember(l, DOTogglePause_s);
        // null is passed where a constructor would go, and typeof(SC_Tween) ties the finished
        // table to the C# type. This call comes after the last addMember so that every function is
        // in the table before it is closed.
        SLua.LuaObject.createTypeMetatable(l, null, typeof(SC_Tween));
    }
}
