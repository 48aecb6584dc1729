// Stand-in for Unity's player loop: one frame loop that the Player and the tests step. Each frame, in Unity's order:
// posted actions and scene loads, Start, FixedUpdate (once per fixed step due), Update, Invoke, coroutines,
// LateUpdate, Destroy, end-of-frame coroutines.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class FrameLoop
    {
        internal class Invocation { public MonoBehaviour owner; public string method; public float at, rate; }
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();
        static readonly AutoResetEvent signal = new AutoResetEvent(false);
        static float fixedTime;

        // Thread-safe: runs the action on the main thread at the start of the next frame.
        public static void Post(Action a) { posted.Enqueue(a); signal.Set(); }

        public static void Step(int frames = 1, float deltaTime = 0.02f) { for (int i = 0; i < frames; i++) Frame(deltaTime); }

        // Steps frames until done() holds (true) or maxFrames have run (false); waits a little for posted work.
        public static bool RunUntil(Func<bool> done, int maxFrames = 2000, float deltaTime = 0.02f)
        {
            for (int i = 0; ; i++)
            {
                if (done()) return true;
                if (i >= maxFrames) return false;
                if (posted.IsEmpty) signal.WaitOne(1);
                Frame(deltaTime);
            }
        }

        // Destroys every object and clears the engine's state (time, queues, cached views) between runs.
        internal static int generation; // counts Resets, so that work started before one doesn't answer after it
        public static void Reset()
        {
            generation++;
            foreach (GameObject go in objects.ToArray()) if (go.transform.m_Parent == null) DestroyNow(go);
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); loads.Clear(); doomed.Clear();
            Action a; while (posted.TryDequeue(out a)) { }
            Time.Reset(); Resources.cache.Clear(); PlayerPrefs.data = null; fixedTime = 0f;
        }

        static void Frame(float dt)
        {
            // Time moves by exactly dt each frame, with no real clock, so timing never depends on
            // how long the work takes, unlike Unity's measured deltaTime.
            Time.frameCount++; Time.deltaTime = dt; Time.time += dt;
            for (int n = posted.Count; n > 0 && posted.TryDequeue(out Action a); n--) Call(a);
            // A load finishes in the first frame that allows activation, and this step only
            // destroys the root objects not marked to keep, building nothing itself; in Unity a
            // load spans several frames and brings in the new scene's objects.
            foreach (AsyncOperation op in loads.ToArray())
            {
                op.progress = 0.9f;
                if (!op.allowSceneActivation) continue;
                loads.Remove(op);
                foreach (GameObject go in objects.ToArray()) if (go.transform.m_Parent == null && !go.m_Keep) DestroyNow(go);
                op.progress = 1f; op.isDone = true;
            }
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.m_OnEnabled && !mb.m_Started && !mb.m_Destroyed)
                {
                    mb.m_Started = true;
                    object r = Call(mb, "Start");
                    if (r is IEnumerator) mb.StartCoroutine((IEnumerator)r);
                }
            // Runs FixedUpdate once for each whole fixed step since the last frame: dt 0.05 with
            // fixedDeltaTime 0.02 gives two calls and carries 0.01 over. The 1e-4 slack keeps
            // float error from dropping a step. Unity also caps the steps per frame by a maximum
            // delta time, which is absent here.
            for (; fixedTime + Time.fixedDeltaTime <= Time.time + 1e-4f; fixedTime += Time.fixedDeltaTime)
                foreach (MonoBehaviour mb in behaviours.ToArray()) if (mb.m_OnEnabled && mb.m_Started && !mb.m_Destroyed) Call(mb, "FixedUpdate");
            foreach (MonoBehaviour mb in behaviours.ToArray()) if (mb.m_OnEnabled && mb.m_Started && !mb.m_Destroyed) Call(mb, "Update");
            foreach (Invocation i in invokes.ToArray())
            {
                if (i.owner.m_Destroyed) { invokes.Remove(i); continue; }
                if (i.at > Time.time || !invokes.Contains(i)) continue;
                if (i.rate < 0) invokes.Remove(i); else i.at += Math.Max(i.rate, 1e-4f);
                if (Method(i.owner.GetType(), i.method, -1) == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
                else Call(i.owner, i.method);
            }
            RunCoroutines(false);
            foreach (MonoBehaviour mb in behaviours.ToArray()) if (mb.m_OnEnabled && mb.m_Started && !mb.m_Destroyed) Call(mb, "LateUpdate");
            Reap();
            RunCoroutines(true);
            Reap();
        }

        // ---- coroutines ----
        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine, name = name };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }
        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || co.owner.m_Destroyed) { co.done = true; coroutines.Remove(co); continue; }
                if (Ready(co, endOfFrame)) Advance(co);
            }
        }
        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object w = co.wait;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (w is Coroutine) return ((Coroutine)w).done;
            if (w is WWW) return ((WWW)w).isDone;
            if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
            if (w is WaitForSeconds) return Time.frameCount > co.waitFrame && Time.time >= co.resumeAt;
            // Any other value, WaitForFixedUpdate included, resumes in the next frame's coroutine
            // pass; Unity resumes WaitForFixedUpdate after the next physics step instead.
            return Time.frameCount > co.waitFrame;
        }
        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; break; }
                if (co.done) break;
                if (!more) { co.stack.Pop(); if (co.stack.Count == 0) co.done = true; continue; }
                object y = top.Current;
                if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
                co.wait = y; co.waitFrame = Time.frameCount;
                if (y is WaitForSeconds) co.resumeAt = Time.time + ((WaitForSeconds)y).m_Seconds;
                return;
            }
            coroutines.Remove(co);
        }

        // ---- lifecycle ----
        // Brings a behaviour in line with its object's activation: Awake once active, then OnEnable/OnDisable.
        internal static void Sync(MonoBehaviour mb)
        {
            if (mb.m_Destroyed || mb.m_GO.m_Asset) return;
            if (mb.m_GO.activeInHierarchy && !mb.m_Awoken) { mb.m_Awoken = true; Call(mb, "Awake"); }
            if (mb.m_Destroyed) return;
            bool active = mb.m_GO.activeInHierarchy;
            bool want = active && mb.m_Enabled;
            if (want && !mb.m_OnEnabled) { mb.m_OnEnabled = true; Call(mb, "OnEnable"); }
            else if (!want && mb.m_OnEnabled) { mb.m_OnEnabled = false; Call(mb, "OnDisable"); }
            if (!active) mb.StopAllCoroutines();
        }
        internal static void Refresh(GameObject go)
        {
            if (go.m_Asset || go.m_Destroyed) return;
            foreach (Component c in go.comps.ToArray()) if (c is MonoBehaviour) Sync((MonoBehaviour)c);
            foreach (Transform t in go.transform.children.ToArray()) Refresh(t.gameObject);
        }
        // Puts a finished clone into the scene and wakes it.
        internal static void Adopt(GameObject root)
        {
            foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
            {
                t.gameObject.m_Asset = false; objects.Add(t.gameObject);
                behaviours.AddRange(t.gameObject.comps.OfType<MonoBehaviour>());
            }
            Refresh(root);
        }

        internal static void Doom(Object o, float t) { if (o != null) doomed.Add(new KeyValuePair<Object, float>(o, Time.time + t)); }
        static void Reap()
        {
            foreach (var d in doomed.ToArray())
                if (d.Value <= Time.time) { doomed.Remove(d); DestroyNow(d.Key); }
        }
        internal static void DestroyNow(Object o)
        {
            if (o == null) return;
            if (o is GameObject)
            {
                var go = (GameObject)o;
                Transform[] all = go.GetComponentsInChildren<Transform>(true);
                foreach (Transform t in all) foreach (MonoBehaviour mb in t.gameObject.comps.OfType<MonoBehaviour>().ToArray()) Kill(mb);
                if (go.transform.m_Parent != null) go.transform.m_Parent.children.Remove(go.transform);
                foreach (Transform t in all)
                {
                    t.gameObject.m_Destroyed = true; objects.Remove(t.gameObject);
                    foreach (Component c in t.gameObject.comps) c.m_Destroyed = true;
                }
            }
            else if (o is Transform) Debug.LogError("Destroying the transform component is not allowed.");
            else if (o is Component)
            {
                var c = (Component)o;
                if (c is MonoBehaviour) Kill((MonoBehaviour)c);
                c.m_GO.comps.Remove(c); c.m_Destroyed = true;
            }
            else o.m_Destroyed = true;
        }
        static void Kill(MonoBehaviour mb)
        {
            if (mb.m_OnEnabled) { mb.m_OnEnabled = false; Call(mb, "OnDisable"); }
            if (mb.m_Awoken && !mb.m_Destroyed) { mb.m_Destroyed = true; Call(mb, "OnDestroy"); }
            mb.m_Destroyed = true;
            behaviours.Remove(mb);
        }

        // ---- reflection ----
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        // A method by name on the type or its bases, private ones too; args -1 prefers none, else one parameter.
        internal static MethodInfo Method(Type type, string name, int args)
        {
            string key = type.FullName + ":" + name + ":" + args;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var all = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition).ToArray();
                found = all.FirstOrDefault(m => m.GetParameters().Length == (args < 0 ? 0 : args)) ?? all.FirstOrDefault();
            }
            return methods[key] = found;
        }
        static object Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = Method(mb.GetType(), name, -1);
            return m == null || m.GetParameters().Length != 0 ? null : Call(mb, m, null);
        }
        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }
        static void Call(Action a) { try { a(); } catch (Exception e) { Debug.LogException(e); } }
    }
}
