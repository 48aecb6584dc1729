// Stand-in for NGUI 2.x's BetterList<T>, NGUITools (children, widgets, layers) and NGUIMath (widget bounds, colours).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Imitates NGUI's BetterList, NGUITools and NGUIMath over plain Unity transforms: a widget's
/// bounds come from the four corners of its relativeSize, centred on its transform and carried into
/// world or root space.
/// </summary>
public class BetterList<T> : IEnumerable<T>
{
    T[] buffer;
    public int size;
    public delegate int CompareFunc(T left, T right);
    public T this[int i] { get { return buffer[i]; } set { buffer[i] = value; } }
    public IEnumerator<T> GetEnumerator() { for (int i = 0; i < size; i++) yield return buffer[i]; }
    IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    public void Add(T item)
    {
        if (buffer == null || size == buffer.Length) Array.Resize(ref buffer, Math.Max(32, size * 2));
        buffer[size++] = item;
    }
    public bool Contains(T item) { return buffer != null && Array.IndexOf(buffer, item, 0, size) >= 0; }
    public bool Remove(T item)
    {
        int i = buffer == null ? -1 : Array.IndexOf(buffer, item, 0, size);
        if (i >= 0) RemoveAt(i);
        return i >= 0;
    }
    public void RemoveAt(int index)
    {
        if (index < 0 || index >= size) return;
        size--;
        Array.Copy(buffer, index + 1, buffer, index, size - index);
        buffer[size] = default(T);
    }
    public void Clear() { size = 0; }
    // Stable: equal items keep their order.
    public void Sort(CompareFunc comparer)
    {
        for (int i = 1; i < size; i++)
            for (int j = i; j > 0 && comparer(buffer[j - 1], buffer[j]) > 0; j--) { T t = buffer[j]; buffer[j] = buffer[j - 1]; buffer[j - 1] = t; }
    }
}

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent) { return Attach(new GameObject(), parent); }
    public static GameObject AddChild(GameObject parent, GameObject prefab) { return Attach((GameObject)Object.Instantiate(prefab), parent); }
    static GameObject Attach(GameObject go, GameObject parent)
    {
        if (parent == null) return go;
        Transform t = go.transform;
        t.parent = parent.transform;
        t.localPosition = Vector3.zero; t.localRotation = Quaternion.identity; t.localScale = Vector3.one;
        go.layer = parent.layer;
        return go;
    }
    // A new child holding a widget drawn above the others under go.
    public static T AddWidget<T>(GameObject go) where T : UIWidget
    {
        int depth = -1;
        foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true)) depth = Math.Max(depth, w.depth);
        GameObject child = AddChild(go);
        child.name = typeof(T).Name;
        T widget = child.AddComponent<T>();
        widget.depth = depth + 1;
        child.transform.localScale = new Vector3(100f, 100f, 1f);
        return widget;
    }
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        for (Transform t = go == null ? null : go.transform; t != null; t = t.parent)
        {
            T c = t.GetComponent<T>();
            if (c != null) return c;
        }
        return null;
    }
    public static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        foreach (Transform c in go.transform) SetLayer(c.gameObject, layer);
    }
}

public static class NGUIMath
{
    // 0xRRGGBBAA.
    public static Color HexToColor(uint val)
    {
        return new Color(((val >> 24) & 0xFF) / 255f, ((val >> 16) & 0xFF) / 255f, ((val >> 8) & 0xFF) / 255f, (val & 0xFF) / 255f);
    }
    public static Bounds CalculateRelativeWidgetBounds(Transform t) { return CalculateRelativeWidgetBounds(t, t); }
    // The widgets under child (itself included) in root's space; empty at root's origin when there are none.
    public static Bounds CalculateRelativeWidgetBounds(Transform root, Transform child)
    {
        Bounds b = new Bounds(Vector3.zero, Vector3.zero);
        bool any = false;
        foreach (UIWidget w in child.GetComponentsInChildren<UIWidget>())
            foreach (Vector3 corner in Corners(w))
            {
                Vector3 p = root.InverseTransformPoint(corner);
                if (any) b.Encapsulate(p); else b = new Bounds(p, Vector3.zero);
                any = true;
            }
        return b;
    }
    internal static Bounds WorldBounds(UIWidget w)
    {
        Vector3[] c = Corners(w);
        Bounds b = new Bounds(c[0], Vector3.zero);
        foreach (Vector3 p in c) b.Encapsulate(p);
        return b;
    }
    static Vector3[] Corners(UIWidget w)
    {
        Vector2 h = w.relativeSize * 0.5f;
        Transform t = w.transform;
        return new[] { t.TransformPoint(new Vector3(-h.x, -h.y)), t.TransformPoint(new Vector3(-h.x, h.y)), t.TransformPoint(new Vector3(h.x, h.y)), t.TransformPoint(new Vector3(h.x, -h.y)) };
    }
}
