// Stand-in for Unity's MonoBehaviour and the coroutine yield types: coroutines, Invoke/InvokeRepeating, print;
// the lifecycle itself is run by FrameLoop.
using System;
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken, m_OnEnabled, m_Started;

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return FrameLoop.Start(this, routine, null); }
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            var m = FrameLoop.Method(GetType(), methodName, value != null ? 1 : -1);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return FrameLoop.Start(this, (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }), methodName);
        }
        public void StopCoroutine(string methodName) { FrameLoop.coroutines.ForEach(c => { if (c.owner == this && c.name == methodName) c.done = true; }); }
        public void StopCoroutine(IEnumerator routine) { FrameLoop.coroutines.ForEach(c => { if (c.owner == this && c.routine == routine) c.done = true; }); }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopAllCoroutines() { FrameLoop.coroutines.ForEach(c => { if (c.owner == this) c.done = true; }); }

        public void Invoke(string methodName, float time) { FrameLoop.invokes.Add(new FrameLoop.Invocation { owner = this, method = methodName, at = Time.time + time, rate = -1f }); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { FrameLoop.invokes.Add(new FrameLoop.Invocation { owner = this, method = methodName, at = Time.time + time, rate = repeatRate }); }
        public void CancelInvoke() { FrameLoop.invokes.RemoveAll(i => i.owner == this); }
        public void CancelInvoke(string methodName) { FrameLoop.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
        public bool IsInvoking() { return FrameLoop.invokes.Exists(i => i.owner == this); }
        public bool IsInvoking(string methodName) { return FrameLoop.invokes.Exists(i => i.owner == this && i.method == methodName); }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    // A running coroutine: a stack of nested IEnumerators and what the top one waits for.
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal readonly System.Collections.Generic.Stack<IEnumerator> stack = new System.Collections.Generic.Stack<IEnumerator>();
        internal object wait;
        internal int waitFrame;
        internal float resumeAt;
        internal bool done;
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        internal string scene;
    }
}
