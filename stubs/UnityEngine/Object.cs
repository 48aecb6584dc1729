// Stand-in for UnityEngine.Object, GameObject, Component and Behaviour: names, Unity's "== null" after Destroy,
// components, activation, Find, SendMessage by reflection, Instantiate as a deep clone; no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_Destroyed;
        string m_Name = "";
        public virtual string name { get { return m_Name; } set { m_Name = value; } }
        public HideFlags hideFlags { get; set; }

        static bool Dead(Object o) { return (object)o == null || o.m_Destroyed; }
        public static implicit operator bool(Object o) { return !Dead(o); }
        public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && Dead(this); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object obj, float t = 0f) { FrameLoop.Doom(obj, t); }
        public static void DestroyObject(Object obj, float t = 0f) { FrameLoop.Doom(obj, t); }
        /// <summary>
        /// allowDestroyingAssets is not passed on here. Unity refuses to destroy an asset when that
        /// flag is false and logs an error instead.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets = false) { FrameLoop.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
            if (go != null) go.transform.root.gameObject.m_Keep = true;
        }
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in FrameLoop.objects)
                if (go.activeInHierarchy) { Component c = go.GetComponent(type); if (c != null) return c; }
            return null;
        }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object o = Instantiate(original);
            Transform t = o is GameObject ? ((GameObject)o).transform : o is Component ? ((Component)o).transform : null;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return o;
        }
        // Clones a GameObject with its children and components (a Component clones its GameObject), copying what
        // Unity serializes and re-pointing references inside the clone; Awake/OnEnable run once the clone is whole.
        public static Object Instantiate(Object original)
        {
            if (Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (!(original is GameObject) && !(original is Component))
            {
                Object copy = (Object)original.MemberwiseClone();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>();
            GameObject root = CloneTree(src, null, map);
            foreach (var pair in map.ToArray())
                if (pair.Key is Component && !(pair.Key is Transform)) Serial.CopyFields(pair.Key, pair.Value, map);
            root.name = src.name + "(Clone)";
            root.transform.localPosition = src.transform.position; root.transform.localRotation = src.transform.rotation;
            FrameLoop.Adopt(root);
            return (Object)map[original];
        }
        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name, true);
            go.m_Active = src.m_Active; go.layer = src.layer;
            if (src.transform is RectTransform) { go.UseRect(); ((RectTransform)go.transform).sizeDelta = ((RectTransform)src.transform).sizeDelta; }
            Transform t = go.transform, s = src.transform;
            t.localPosition = s.localPosition; t.localRotation = s.localRotation; t.localScale = s.localScale;
            if (parent != null) { t.m_Parent = parent; parent.children.Add(t); }
            map[src] = go; map[s] = t;
            foreach (Component c in src.comps)
                if (!(c is Transform))
                {
                    var n = (Component)Activator.CreateInstance(c.GetType(), true);
                    n.m_GO = go; go.comps.Add(n); map[c] = n;
                    if (c is Behaviour) ((Behaviour)n).m_Enabled = ((Behaviour)c).m_Enabled;
                }
            foreach (Transform child in s.children) CloneTree(child.gameObject, t, map);
            return go;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool m_Active = true, m_Keep, m_Asset;
        public int layer { get; set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        // An asset (a view loaded by Resources, or a clone being built) is not in the scene: no lifecycle, not found.
        internal GameObject(string name, bool asset)
        {
            this.name = name; m_Asset = asset;
            comps.Add(new Transform { m_GO = this });
            if (!asset) FrameLoop.objects.Add(this);
        }
        public Transform transform { get { return (Transform)comps[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_Active; } }
        public bool activeInHierarchy { get { return m_Active && (transform.m_Parent == null || transform.m_Parent.gameObject.activeInHierarchy); } }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        public void SetActive(bool value)
        {
            if (m_Active == value) return;
            m_Active = value;
            FrameLoop.Refresh(this);
        }
        internal void UseRect()
        {
            Transform old = transform;
            if (old is RectTransform) return;
            var rt = new RectTransform { m_GO = this, m_Parent = old.m_Parent, localPosition = old.localPosition, localRotation = old.localRotation, localScale = old.localScale };
            rt.children.AddRange(old.children);
            foreach (Transform c in rt.children) c.m_Parent = rt;
            if (old.m_Parent != null) old.m_Parent.children[old.m_Parent.children.IndexOf(old)] = rt;
            comps[0] = rt;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type) == null) AddComponent(r.m_Type);
            if (type == typeof(RectTransform)) { UseRect(); return transform; }
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GO = this; comps.Add(c);
            if (!m_Asset && c is MonoBehaviour) { FrameLoop.behaviours.Add((MonoBehaviour)c); FrameLoop.Sync((MonoBehaviour)c); }
            return c;
        }
        public Component GetComponent(Type type) { foreach (Component c in comps) if (type.IsInstanceOfType(c)) return c; return null; }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public T[] GetComponents<T>() { return comps.OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            if (includeInactive || activeInHierarchy) Collect(transform, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(Transform t, bool inactive, List<T> list)
        {
            list.AddRange(t.gameObject.comps.OfType<T>());
            foreach (Transform c in t.children) if (inactive || c.gameObject.m_Active) Collect(c, inactive, list);
        }

        // "A/B" finds B under an A; a leading '/' asks for A at the root.
        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject go in FrameLoop.objects)
            {
                if (!go.activeInHierarchy) continue;
                Transform t = go.transform; int i = parts.Length - 1;
                while (i >= 0 && t != null && t.gameObject.name == parts[i]) { t = t.m_Parent; i--; }
                if (i < 0 && (!name.StartsWith("/") || t == null)) return go;
            }
            return null;
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        { Message(new[] { this }, methodName, value, options); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            var list = new List<GameObject>();
            for (Transform t = transform; t != null; t = t.m_Parent) list.Add(t.gameObject);
            Message(list, methodName, value, options);
        }
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            var list = new List<GameObject>();
            foreach (Transform t in GetComponentsInChildren<Transform>()) list.Add(t.gameObject);
            Message(list, methodName, value, options);
        }
        static void Message(IEnumerable<GameObject> targets, string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (GameObject go in targets.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (MonoBehaviour mb in go.comps.OfType<MonoBehaviour>().ToArray())
                {
                    MethodInfo m = FrameLoop.Method(mb.GetType(), methodName, value != null ? 1 : -1);
                    if (m == null || mb.m_Destroyed) continue;
                    received = true;
                    object r = FrameLoop.Call(mb, m, m.GetParameters().Length == 0 ? null : new[] { value });
                    if (r is IEnumerator) mb.StartCoroutine((IEnumerator)r);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        internal GameObject m_GO;
        public GameObject gameObject { get { return m_GO; } }
        public Transform transform { get { return m_GO.transform; } }
        public override string name { get { return m_GO.name; } set { m_GO.name = value; } }
        public Component GetComponent(Type type) { return m_GO.GetComponent(type); }
        public T GetComponent<T>() { return m_GO.GetComponent<T>(); }
        public T[] GetComponents<T>() { return m_GO.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return m_GO.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_GO.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { m_GO.SendMessage(methodName, value, options); }
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { m_GO.SendMessageUpwards(methodName, value, options); }
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { m_GO.BroadcastMessage(methodName, value, options); }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;
        public bool enabled
        {
            get { return m_Enabled; }
            set { if (m_Enabled == value) return; m_Enabled = value; if (this is MonoBehaviour) FrameLoop.Sync((MonoBehaviour)this); }
        }
        public bool isActiveAndEnabled { get { return m_Enabled && m_GO.activeInHierarchy; } }
    }
}
