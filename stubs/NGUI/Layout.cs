// Stand-in for NGUI 2.x's layout and scrolling (UIGrid, UITable, UIDraggablePanel, UIDragPanelContents, SpringPanel,
// UIDraggableCamera, UIDragCamera): children are laid out by cell or by their widgets' size; a drag (the host's OnPress
// and OnDrag(Vector2 delta) messages, one unit a pixel) moves the panel and its clip, springing back within bounds.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// Children in rows of maxPerLine (0: one line), cellWidth apart to the right and cellHeight down; on Start and when
// repositionNow is set.
public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }
    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine;
    public float cellWidth = 200f, cellHeight = 200f;
    public bool repositionNow, sorted, hideInactive = true;
    bool mStarted;

    void Start() { mStarted = true; Reposition(); }
    void Update() { if (repositionNow) { repositionNow = false; Reposition(); } }
    void Reposition()
    {
        if (!mStarted) { repositionNow = true; return; }
        int x = 0, y = 0;
        foreach (Transform t in Children(transform, sorted, hideInactive))
        {
            float z = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * x, -cellHeight * y, z) : new Vector3(cellWidth * y, -cellHeight * x, z);
            if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
        }
    }
    internal static List<Transform> Children(Transform parent, bool sorted, bool hideInactive)
    {
        List<Transform> list = parent.Cast<Transform>().Where(t => !hideInactive || t.gameObject.activeSelf).ToList();
        if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        return list;
    }
}

// Children in rows of `columns` (0: one row), each column as wide and each row as tall as its largest child (by its
// widgets), padding around each; the first row at the top going down (or at the bottom going up).
public class UITable : MonoBehaviour
{
    public enum Direction { Down, Up }
    public int columns;
    public Direction direction = Direction.Down;
    public Vector2 padding;
    public bool repositionNow, sorted, hideInactive = true;
    bool mStarted;

    void Start() { mStarted = true; Reposition(); }
    void LateUpdate() { if (repositionNow) { repositionNow = false; Reposition(); } }
    public void Reposition()
    {
        if (!mStarted) { repositionNow = true; return; }
        List<Transform> list = UIGrid.Children(transform, sorted, hideInactive);
        int n = list.Count, cols = columns > 0 ? columns : Math.Max(n, 1);
        var bounds = new Bounds[n];
        float[] colW = new float[cols], rowH = new float[(n + cols - 1) / cols];
        for (int i = 0; i < n; i++)
        {
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(list[i]);
            Vector3 s = list[i].localScale;
            bounds[i] = b = new Bounds(Vector3.Scale(b.center, s), Vector3.Scale(b.size, s));
            colW[i % cols] = Mathf.Max(colW[i % cols], b.size.x);
            rowH[i / cols] = Mathf.Max(rowH[i / cols], b.size.y);
        }
        float x = 0, y = 0;
        for (int i = 0; i < n; i++)
        {
            Bounds b = bounds[i];
            float top = y + padding.y, py = direction == Direction.Down ? -top - b.max.y : top - b.min.y;
            list[i].localPosition = new Vector3(x + padding.x - b.min.x, py, list[i].localPosition.z);
            x += colW[i % cols] + padding.x * 2f;
            if ((i + 1) % cols == 0) { x = 0; y += rowH[i / cols] + padding.y * 2f; }
        }
    }
}

[RequireComponent(typeof(UIPanel))]
public class UIDraggablePanel : MonoBehaviour
{
    public enum DragEffect { None, Momentum, MomentumAndSpring }
    public delegate void OnDragFinished();
    public DragEffect dragEffect = DragEffect.MomentumAndSpring;
    public bool restrictWithinPanel = true;
    // Drag amount per axis (0 locks the axis).
    public Vector3 scale = Vector3.one;
    public float momentumAmount = 35f;
    public Vector3 currentMomentum;
    public OnDragFinished onDragFinished;
    bool mPressed;

    public UIPanel panel { get { return GetComponent<UIPanel>(); } }
    // The content's widgets, in the panel's space.
    Bounds bounds { get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform); } }

    public void Press(bool pressed)
    {
        mPressed = pressed;
        if (pressed)
        {
            currentMomentum = Vector3.zero;
            SpringPanel sp = GetComponent<SpringPanel>();
            if (sp != null) sp.enabled = false;
            return;
        }
        if (restrictWithinPanel && dragEffect == DragEffect.MomentumAndSpring) RestrictWithinBounds(false);
        if (onDragFinished != null) onDragFinished();
    }
    // Past the bounds a spring panel drags at half speed.
    public void Drag(Vector2 delta)
    {
        Vector3 offset = Vector3.Scale(new Vector3(delta.x, delta.y, 0f), scale);
        Bounds b = bounds;
        if (restrictWithinPanel && dragEffect == DragEffect.MomentumAndSpring && panel.CalculateConstrainOffset(b.min, b.max).sqrMagnitude > 1e-6f) offset *= 0.5f;
        MoveRelative(offset);
        currentMomentum = Vector3.Lerp(currentMomentum, currentMomentum + offset * (0.01f * momentumAmount), 0.67f);
        if (restrictWithinPanel && dragEffect != DragEffect.MomentumAndSpring) RestrictWithinBounds(true);
    }
    // Momentum carries the content on after a drag, dying away.
    void LateUpdate()
    {
        if (mPressed || currentMomentum == Vector3.zero || dragEffect == DragEffect.None) return;
        float keep = (float)Math.Exp(-9f * Time.deltaTime);
        MoveRelative(currentMomentum * ((1f - keep) * 6f));
        currentMomentum = currentMomentum.sqrMagnitude < 1e-4f ? Vector3.zero : currentMomentum * keep;
        if (restrictWithinPanel) RestrictWithinBounds(false);
    }
    // Moves the content, keeping the clip area in place.
    void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        UIPanel p = panel;
        Vector4 cr = p.clipRange;
        p.clipRange = new Vector4(cr.x - relative.x, cr.y - relative.y, cr.z, cr.w);
    }
    bool RestrictWithinBounds(bool instant)
    {
        Bounds b = bounds;
        Vector3 c = panel.CalculateConstrainOffset(b.min, b.max);
        if (c.sqrMagnitude <= 1e-6f) return false;
        if (instant || dragEffect != DragEffect.MomentumAndSpring) MoveRelative(c);
        else SpringPanel.Begin(gameObject, transform.localPosition + c, 13f);
        currentMomentum = Vector3.zero;
        return true;
    }
    // The content's top-left corner to the clip area's, on the axes that drag.
    public void ResetPosition()
    {
        Bounds b = bounds;
        UIPanel p = panel;
        Vector2 size = p.clipSize;
        MoveRelative(new Vector3(scale.x != 0f ? p.clipRange.x - size.x * 0.5f - b.min.x : 0f, scale.y != 0f ? p.clipRange.y + size.y * 0.5f - b.max.y : 0f, 0f));
        currentMomentum = Vector3.zero;
    }
}

// Passes the host's press and drag on a row to the draggable panel.
public class UIDragPanelContents : MonoBehaviour
{
    public UIDraggablePanel draggablePanel;
    void Start() { if (draggablePanel == null) draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject); }
    void OnPress(bool pressed) { if (enabled && draggablePanel != null) draggablePanel.Press(pressed); }
    void OnDrag(Vector2 delta) { if (enabled && draggablePanel != null) draggablePanel.Drag(delta); }
}

// Springs the panel to target (moving its clip with it), then disables itself.
public class SpringPanel : MonoBehaviour
{
    public Vector3 target;
    public float strength = 10f;
    void Update()
    {
        Vector3 before = transform.localPosition, after = Vector3.Lerp(before, target, 1f - (float)Math.Exp(-strength * Time.deltaTime));
        if ((after - target).sqrMagnitude < 0.01f) { after = target; enabled = false; }
        transform.localPosition = after;
        UIPanel p = GetComponent<UIPanel>();
        if (p != null) p.clipRange = new Vector4(p.clipRange.x - (after.x - before.x), p.clipRange.y - (after.y - before.y), p.clipRange.z, p.clipRange.w);
    }
    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos; sp.strength = strength; sp.enabled = true;
        return sp;
    }
}

// A camera dragged by its UIDragCamera rows: it moves against the drag.
public class UIDraggableCamera : MonoBehaviour
{
    public Vector2 scale = Vector2.one;
    bool mPressed;
    public void Press(bool isPressed) { mPressed = isPressed; }
    public void Drag(Vector2 delta) { if (mPressed) transform.localPosition -= new Vector3(delta.x * scale.x, delta.y * scale.y, 0f); }
}

public class UIDragCamera : MonoBehaviour
{
    public UIDraggableCamera draggableCamera;
    void Start() { if (draggableCamera == null) draggableCamera = NGUITools.FindInParents<UIDraggableCamera>(gameObject); }
    void OnPress(bool isPressed) { if (enabled && draggableCamera != null) draggableCamera.Press(isPressed); }
    void OnDrag(Vector2 delta) { if (enabled && draggableCamera != null) draggableCamera.Drag(delta); }
}
