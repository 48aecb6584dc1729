/*
 * Checks that the engine substitute behind FrameLoop follows Unity's rules for lifecycle
 * callbacks, deferred and timed destruction, coroutines, Invoke, and Instantiate. EngineProbe
 * writes each callback into one shared static log, prefixed with its object's name, and the tests
 * compare that log with the expected order. The constructor clears the log, and both the
 * constructor and Dispose reset FrameLoop, so each test starts at frame 0 with no live objects.
 * Expected frame counts assume 50 frames per simulated second.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Games.Tests
{
    /// <summary>
    /// Tick and Count are reached only by name through Invoke and StartCoroutine. target, other,
    /// numbers and offset are set in the prefab for the Instantiate test.
    /// </summary>
    public class EngineProbe : MonoBehaviour
    {
        /// <summary>
        /// Static and shared by every probe, so the entries from all objects interleave in the
        /// order the callbacks ran.
        /// </summary>
        public static List<string> log = new List<string>();
        public GameObject target;
        public EngineProbe other;
        public List<int> numbers = new List<int>();
        public Vector3 offset;
        public int hits;
        void Awake() { log.Add(name + ":Awake"); }
        void OnEnable() { log.Add(name + ":OnEnable"); }
        void Start() { log.Add(name + ":Start"); }
        void Update() { log.Add(name + ":Update"); }
        void LateUpdate() { log.Add(name + ":LateUpdate"); }
        void OnDisable() { log.Add(name + ":OnDisable"); }
        void OnDestroy() { log.Add(name + ":OnDestroy"); }
        void Tick() { hits++; }
        IEnumerator Count() { while (true) { hits++; yield return null; } }
    }

    public class EngineTests : System.IDisposable
    {
        public EngineTests() { FrameLoop.Reset(); EngineProbe.log.Clear(); }
        public void Dispose() { FrameLoop.Reset(); }
        static List<string> Log { get { return EngineProbe.log; } }

        [Fact]
        public void LifecycleRunsInUnityOrder()
        {
            var go = new GameObject("a");
            go.AddComponent<EngineProbe>();
            // Awake and OnEnable run inside AddComponent. Start waits for the first frame step and
            // runs before that frame's Update.
            Assert.Equal(new[] { "a:Awake", "a:OnEnable" }, Log);
            FrameLoop.Step();
            Assert.Equal(new[] { "a:Awake", "a:OnEnable", "a:Start", "a:Update", "a:LateUpdate" }, Log);
            Log.Clear();
            go.SetActive(false);
            FrameLoop.Step();
            go.SetActive(true);
            // Start does not run again when the object is re-enabled.
            Assert.Equal(new[] { "a:OnDisable", "a:OnEnable" }, Log);

            var b = new GameObject("b");
            b.transform.SetParent(go.transform);
            go.SetActive(false);
            b.AddComponent<EngineProbe>();
            Log.Clear();
            go.SetActive(true);
            // b was added while its parent was inactive, so its Awake is held back until the
            // parent becomes active, after a's OnEnable.
            Assert.Equal(new[] { "a:OnEnable", "b:Awake", "b:OnEnable" }, Log);
        }

        [Fact]
        public void DestroyTakesEffectAtTheEndOfTheFrame()
        {
            var go = new GameObject("a");
            var p = go.AddComponent<EngineProbe>();
            FrameLoop.Step();
            Log.Clear();
            Object.Destroy(go);
            // Destroy only marks the object: it still compares non-null and can be found until the
            // frame ends.
            Assert.True(go != null && p != null && GameObject.Find("a") == go);
            FrameLoop.Step();
            Assert.Equal(new[] { "a:Update", "a:LateUpdate", "a:OnDisable", "a:OnDestroy" }, Log);
            Assert.True(go == null && p == null && !go && GameObject.Find("a") == null);

            var later = new GameObject("later");
            Object.Destroy(later, 0.1f);
            // With a 0.1 s delay, 4 frames (0.08 s) leave the object alive and 6 frames (0.12 s)
            // remove it.
            FrameLoop.Step(4);
            Assert.True(later);
            FrameLoop.Step(2);
            Assert.False(later);
            var now = new GameObject("now");
            Object.DestroyImmediate(now);
            Assert.True(now == null);
        }

        [Fact]
        public void CoroutinesWaitAsUnityDoes()
        {
            var p = new GameObject("a").AddComponent<EngineProbe>();
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "from disk");
            var seen = new List<string>();
            p.StartCoroutine(Routine(seen, file));
            // A coroutine runs synchronously up to its first yield, before any frame has been
            // stepped.
            Assert.Equal(new[] { "start 0" }, seen);
            Assert.True(FrameLoop.RunUntil(() => seen.Count == 6));
            Assert.Equal(new[] { "start 0", "null 1", "seconds ok", "nested", "end of frame after LateUpdate", "from disk" }, seen);

            p.StartCoroutine("Count");
            FrameLoop.Step(3);
            p.StopCoroutine("Count");
            FrameLoop.Step(3);
            // Starting Count runs its first pass at once (1), three frames add three more (4), and
            // after the stop nothing else is counted.
            Assert.Equal(4, p.hits);
            p.StartCoroutine("Count");
            p.gameObject.SetActive(false);
            p.gameObject.SetActive(true);
            FrameLoop.Step(3);
            // Restarting counts 5, and deactivating the object ends the coroutine, so reactivating
            // does not resume it.
            Assert.Equal(5, p.hits);
        }

        static IEnumerator Routine(List<string> seen, string file)
        {
            seen.Add("start " + Time.frameCount);
            yield return null;
            seen.Add("null " + Time.frameCount);
            float t = Time.time;
            yield return new WaitForSeconds(0.5f);
            // The wait must not end early and may overrun by at most one 0.02 s frame.
            seen.Add(Time.time >= t + 0.5f - 1e-4f && Time.time < t + 0.52f ? "seconds ok" : "seconds at " + (Time.time - t));
            yield return Nested(seen);
            yield return new WaitForEndOfFrame();
            // The last log entry shows whether end-of-frame came after LateUpdate.
            seen.Add("end of frame" + (Log.Last() == "a:LateUpdate" ? " after LateUpdate" : ""));
            var www = new WWW("file://" + file);
            yield return www;
            seen.Add(www.text);
        }
        static IEnumerator Nested(List<string> seen) { yield return null; seen.Add("nested"); }

        [Fact]
        public void InvokeRunsOnTimeUntilCancelled()
        {
            var p = new GameObject("a").AddComponent<EngineProbe>();
            p.InvokeRepeating("Tick", 0.05f, 0.1f);
            FrameLoop.Step(25);
            // The first call is at 0.05 s and then one every 0.1 s. 25 frames make 0.5 s, which
            // gives calls at 0.05, 0.15, 0.25, 0.35 and 0.45, five in all.
            Assert.Equal(5, p.hits);
            Assert.True(p.IsInvoking("Tick"));
            p.CancelInvoke();
            p.Invoke("Tick", 0.1f);
            FrameLoop.Step(20);
            Assert.Equal(6, p.hits);
            Assert.False(p.IsInvoking());
        }

        [Fact]
        public void InstantiateClonesAViewWithReferencesInsideTheClone()
        {
            // Loading the prefab creates no live object and fires no callbacks, as the two checks
            // below show.
            var prefab = Resources.Load<GameObject>("Tests/EngineView");
            var outside = new GameObject("outside");
            prefab.GetComponent<EngineProbe>().target = outside;
            Assert.Null(GameObject.Find("EngineView"));
            Assert.Empty(Log);

            var clone = Object.Instantiate(prefab);
            var p = clone.GetComponent<EngineProbe>();
            Transform leaf = clone.transform.Find("Child/Leaf");
            Assert.Equal("EngineView(Clone)", clone.name);
            // A reference to an object outside the prefab still points at that object, while
            // references inside it are remapped to the clone's own parts and lists are copied.
            Assert.Same(outside, p.target);
            Assert.Same(leaf.GetComponent<EngineProbe>(), p.other);
            Assert.NotSame(prefab.GetComponent<EngineProbe>().other, p.other);
            Assert.Equal(new[] { 1, 2 }, p.numbers);
            Assert.NotSame(prefab.GetComponent<EngineProbe>().numbers, p.numbers);
            Assert.Equal(new Vector3(1, 2, 3), p.offset);
            Assert.Equal(new Vector3(0, 10, 0), leaf.position);
            Assert.Equal(new[] { "EngineView(Clone):Awake", "EngineView(Clone):OnEnable" }, Log);
        }
    }
}
