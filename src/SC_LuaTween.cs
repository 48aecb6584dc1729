/*
 * Exposes tween helpers to Lua scripts through SLua, building each tween with SC_Tween or iTween
 * on a GameObject's transform, CanvasGroup or materials. The DO methods all pass their new Tweener
 * through setTweener, which sets its ease and, when a Lua function is given, makes that function
 * run on completion with the GameObject put before the extra arguments. IDoLoaclMove instead turns
 * a Lua table into an iTween hashtable, using GetPaths to turn a path table into Vector3 points.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

[SLua.CustomLuaClass]
public static class SC_LuaTween
{

    /// <summary>
    /// The ease is cast by numeric value, so GardeVio.EaseType members must line up with
    /// DG.Tweening's Ease. When luafuc is given, args becomes a new array with go first, e.g. args
    /// (1, "a") gives the Lua call (go, 1, "a"); any earlier onComplete on t is replaced.
    /// </summary>
    internal static Tweener setTweener(GameObject go, Tweener t,GardeVio.EaseType easeType = GardeVio.EaseType.Linear,object luafuc=null,params object[] args) {
        t.easeType = (Ease)easeType;
        if (luafuc != null)
        {
            List<object> argList = args.ToList();
            argList.Insert(0, go);
            args = argList.ToArray();
            t.onComplete = () =>
            {
                // The cast happens only when the tween completes, so a luafuc that is not an
                // SLua.LuaFunction fails then, not at setup.
                SLua.LuaFunction lua = (SLua.LuaFunction)luafuc;
                lua.call(args);
            };
        }
        return t;
    }

    public static Tweener DOLocalMove(GameObject go, Vector3 endValue, float duration, bool snapping = false, GardeVio.EaseType easeType = GardeVio.EaseType.Linear, object luafuc = null, params object[] args)
    {
        Tweener t = SC_Tween.DOLocalMove(go.transform, endValue, duration, false);
        return setTweener(go, t, easeType, luafuc, args);
    }
    public static Tweener DOScale(GameObject go, Vector3 endValue, float duration, bool snapping = false, GardeVio.EaseType easeType = GardeVio.EaseType.Linear, object luafuc = null, params object[] args)
    {
        Tweener t = SC_Tween.DOScale(go.transform, endValue, duration);
        return setTweener(go, t, easeType, luafuc, args);
    }

    public static Tweener DOLocalRotate(GameObject go, Vector3 endValue, float duration, bool snapping = false, GardeVio.EaseType easeType = GardeVio.EaseType.Linear, object luafuc = null, params object[] args)
    {
        Tweener t = SC_Tween.DOLocalRotate(go.transform, endValue, duration, RotateMode.Fast);
        return setTweener(go, t, easeType, luafuc, args);
    }

    public static Tweener DOFade(GameObject go, float endValue, float duration, bool snapping = false, GardeVio.EaseType easeType = GardeVio.EaseType.Linear, object luafuc = null, params object[] args)
    {
        CanvasGroup cg = go.GetComponent<CanvasGroup>();
        Tweener t = SC_Tween.DOFade(cg, endValue, duration);
        return setTweener(go, t, easeType, luafuc, args);
    }


    public static Tweener DOColor(GameObject go, Color endColor, float duration, bool snapping = false, GardeVio.EaseType easeType = GardeVio.EaseType.Linear, object luafuc = null, params object[] args)
    {
        MeshRenderer mr = go.GetComponent<MeshRenderer>();

        // Starts one tween per material, each with the same completion callback, so luafuc runs
        // once per material; only the last tween is returned, and with no materials the result is
        // null.
        Material[] mats = mr.materials;
        for (int i = 0; i < mats.Length; i++)
        {
            Tweener t = SC_Tween.DOColor(mats[i], endColor,duration);
            t = setTweener(go, t, easeType, luafuc, args);
            if (i == mats.Length - 1)
                return t;
        }
  
        return null;
    }

    public static void IDoLoaclMove(GameObject go, SLua.LuaTable table)
    {
        // isLocal is set only around MoveTo and then reset to false, whatever it held before.
        iTween.Defaults.isLocal = true;

        System.Collections.Hashtable moveArgs = new System.Collections.Hashtable();
        if(table != null)
        {
            foreach (SLua.LuaTable.TablePair pair in table)
            {
                if (pair.key.ToString() == "easetype")
                {
                    moveArgs[pair.key.ToString()] = (iTween.EaseType) System.Convert.ToInt32(pair.value);
                    continue;
                }
                if (pair.key.ToString() == "path")
                {
                    moveArgs[pair.key.ToString()] = SC_LuaTween.GetPaths(pair.value as SLua.LuaTable);
                    continue;
                }
                
                moveArgs[pair.key.ToString()] = pair.value;
            }
        }

        iTween.MoveTo(go, moveArgs);

        iTween.Defaults.isLocal = false;
    }

    public static Vector3[] GetPaths(SLua.LuaTable table)
    {
        if (table == null)
            return null;

        // Sized by table.length() and filled in enumeration order; every value must be a Vector3.
        Vector3[] vectors = new Vector3[table.length()];
        int i = 0;
        foreach (SLua.LuaTable.TablePair pair in table)
        {
             vectors[i] =(Vector3)pair.value;
            i += 1;
        }

        return vectors;
    }
}
