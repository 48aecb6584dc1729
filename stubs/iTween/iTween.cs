// Stand-in for iTween: MoveTo/ScaleTo/RotateTo add an iTween component to the object that the frame loop runs, read
// from a Hashtable (position or path or x/y/z, scale, rotation, time, delay, easetype, islocal, movetopath, oncomplete...).
using System;
using System.Collections;
using DG.Tweening;
using DG.Tweening.Plugins.Core.PathCore;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, easeInQuart, easeOutQuart, easeInOutQuart,
        easeInQuint, easeOutQuint, easeInOutQuint, easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
        easeInCirc, easeOutCirc, easeInOutCirc, linear, spring, bounce, easeInBounce, easeOutBounce, easeInOutBounce,
        easeInBack, easeOutBack, easeInOutBack, elastic, easeInElastic, easeOutElastic, easeInOutElastic, punch
    }
    // The same curves as DOTween's eases (spring ~ OutBack, punch ~ OutElastic).
    static readonly Ease[] curves =
    {
        Ease.InQuad, Ease.OutQuad, Ease.InOutQuad, Ease.InCubic, Ease.OutCubic, Ease.InOutCubic, Ease.InQuart, Ease.OutQuart, Ease.InOutQuart,
        Ease.InQuint, Ease.OutQuint, Ease.InOutQuint, Ease.InSine, Ease.OutSine, Ease.InOutSine, Ease.InExpo, Ease.OutExpo, Ease.InOutExpo,
        Ease.InCirc, Ease.OutCirc, Ease.InOutCirc, Ease.Linear, Ease.OutBack, Ease.OutBounce, Ease.InBounce, Ease.OutBounce, Ease.InOutBounce,
        Ease.InBack, Ease.OutBack, Ease.InOutBack, Ease.OutElastic, Ease.InElastic, Ease.OutElastic, Ease.InOutElastic, Ease.OutElastic
    };
    public static class Defaults
    {
        public static bool isLocal;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, new Hashtable { { "position", position }, { "time", time } }); }
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
    public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, new Hashtable { { "scale", scale }, { "time", time } }); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }
    // Re-enables the object's paused tweens.
    public static void Resume(GameObject target) { foreach (iTween t in target.GetComponents<iTween>()) t.enabled = true; }

    string type;
    Hashtable args;
    bool isLocal, running;
    float time = 1f, delay, elapsed;
    Ease ease = Ease.OutExpo;
    Vector3 from, to;
    Path path;

    // A new tween of a kind replaces the object's running one of that kind.
    static void Launch(GameObject target, string type, Hashtable args)
    {
        foreach (iTween old in target.GetComponents<iTween>()) if (old.type == type) { old.type = null; Destroy(old); }
        iTween t = target.AddComponent<iTween>();
        t.type = type;
        t.args = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
        t.isLocal = t.args.ContainsKey("islocal") ? (bool)t.args["islocal"] : Defaults.isLocal;
        // Keys such as speed, looptype, onstart and onupdate are never read here, while iTween
        // honours them.
        t.time = t.Num("time", 1f); t.delay = t.Num("delay", 0f);
        object e = t.args["easetype"];
        if (e != null) t.ease = curves[e is string ? (int)Enum.Parse(typeof(EaseType), (string)e, true) : Convert.ToInt32(e)];
    }
    float Num(string key, float byDefault) { return args[key] == null ? byDefault : Convert.ToSingle(args[key]); }
    Vector3 Target(string key, Vector3 current)
    {
        object v = args[key];
        if (v is Vector3) return (Vector3)v;
        if (v is Transform) return type == "move" ? (isLocal ? ((Transform)v).localPosition : ((Transform)v).position) : type == "scale" ? ((Transform)v).localScale : ((Transform)v).eulerAngles;
        return new Vector3(Num("x", current.x), Num("y", current.y), Num("z", current.z));
    }
    Vector3 Value
    {
        get { return type == "move" ? (isLocal ? transform.localPosition : transform.position) : type == "scale" ? transform.localScale : (isLocal ? transform.localRotation : transform.rotation).eulerAngles; }
        set
        {
            if (type == "move") { if (isLocal) transform.localPosition = value; else transform.position = value; }
            else if (type == "scale") transform.localScale = value;
            else if (isLocal) transform.localRotation = Quaternion.Euler(value); else transform.rotation = Quaternion.Euler(value);
        }
    }

    void Begin()
    {
        running = true;
        from = Value;
        Vector3[] points = args["path"] as Vector3[];
        if (type == "move" && points != null)
        {
            bool fromHere = args["movetopath"] == null || (bool)args["movetopath"];
            Vector3[] wps = points;
            if (fromHere) { wps = new Vector3[points.Length + 1]; wps[0] = from; points.CopyTo(wps, 1); }
            path = new Path(PathType.CatmullRom, wps);
            to = wps[wps.Length - 1];
        }
        else to = Target(type == "move" ? "position" : type, from);
    }

    void Update()
    {
        if (type == null) return;
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        if (!running) Begin();
        float f = time <= 0f ? 1f : Mathf.Clamp01((elapsed - delay) / time);
        if (f >= 1f) { Value = to; Finish(); return; }
        float e = Tween.Evaluate(ease, f);
        if (path != null) Value = path.GetPoint(e);
        else if (type == "rotate") Value = from + new Vector3(Turn(to.x - from.x), Turn(to.y - from.y), Turn(to.z - from.z)) * e;
        else Value = Vector3.LerpUnclamped(from, to, e);
    }
    static float Turn(float a) { return Mathf.Repeat(a + 180f, 360f) - 180f; }   // the short way round
    void Finish()
    {
        type = null;
        Destroy(this);
        string method = args["oncomplete"] as string;
        if (method == null) return;
        GameObject receiver = args["oncompletetarget"] as GameObject ?? gameObject;
        receiver.SendMessage(method, args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
    }
}
