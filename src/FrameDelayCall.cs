// The game's delayed calls (from their callers): a call runs once, some frames or seconds of the frame loop after it
// was added, unless removed first or its owner is destroyed by then. Calls due in the same frame run in the order
// added. A kept "FrameDelayCall" object runs them each frame. Lua reaches it too (the main script's update check).
using System.Collections.Generic;
using UnityEngine;

[SLua.CustomLuaClass]
public static class FrameDelayCall
{
    public delegate void DelayCall();

    public class CallObj
    {
        internal DelayCall call;
        internal MonoBehaviour owner;
        internal bool owned;
        internal int frame;
        internal float time;
    }

    class Runner : MonoBehaviour
    {
        void Update() { run(); }
    }

    static readonly List<CallObj> calls = new List<CallObj>();
    static Runner runner;

    /// <summary>Runs call frames frames from now (1: the next frame). The two flags are false in every caller and change nothing.</summary>
    public static CallObj Add(DelayCall call, int frames, MonoBehaviour owner = null, bool flag1 = false, bool flag2 = false)
    {
        return add(new CallObj { call = call, owner = owner, owned = owner != null, frame = Time.frameCount + frames, time = float.MinValue });
    }

    /// <summary>Runs call seconds from now, at the earliest in the next frame.</summary>
    public static CallObj AddTime(DelayCall call, float seconds, MonoBehaviour owner = null, bool flag1 = false, bool flag2 = false)
    {
        return add(new CallObj { call = call, owner = owner, owned = owner != null, frame = Time.frameCount + 1, time = Time.time + seconds });
    }

    /// <summary>Drops a call that has not run yet; null or a finished call is nothing to drop.</summary>
    public static void remove(CallObj call)
    {
        calls.Remove(call);
    }

    static CallObj add(CallObj c)
    {
        // A new runner starts a new run of the frame loop: calls left from an earlier one are dropped.
        if (runner == null)
        {
            calls.Clear();
            runner = new GameObject("FrameDelayCall").AddComponent<Runner>();
            Object.DontDestroyOnLoad(runner.gameObject);
        }
        calls.Add(c);
        return c;
    }

    static void run()
    {
        foreach (CallObj c in calls.ToArray())
        {
            if (!calls.Contains(c) || Time.frameCount < c.frame || Time.time < c.time) continue;
            calls.Remove(c);
            if (!c.owned || c.owner != null) c.call();
        }
    }
}
