// Stand-in for NGUI 2.x widgets (UIWidget, UILabel, UISprite and kin, UITexture), UIAtlas, UIPanel, UIRoot, UIAnchor and
// UICamera's statics: they hold their values and sizes; nothing is drawn. One unit is one pixel; sprites and textures are
// 1x1 before their transform's scale (as in NGUI 2.x); a label measures its text in glyphs of half its scale (CJK: one).
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int depth;
    public float alpha { get { return color.a; } set { Color c = color; c.a = value; color = c; } }
    public Transform cachedTransform { get { return transform; } }
    // The widget's size in its own space, before its transform's scale; centred on its position.
    public virtual Vector2 relativeSize { get { return Vector2.one; } }
    public virtual void MakePixelPerfect()
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), p.z);
    }
}

public class UILabel : UIWidget
{
    string mText = "";
    public int lineWidth, maxLineCount;
    public bool supportEncoding = true;
    public string text { get { return mText; } set { if (value != null) mText = value; } }
    public string Text { get { return text; } set { text = value; } }

    // Widest line by maxLineCount lines, wrapped at lineWidth pixels; [rrggbb] and [-] colour codes take no room.
    public override Vector2 relativeSize
    {
        get
        {
            string s = supportEncoding ? Regex.Replace(mText, @"\[([0-9a-fA-F]{6}|-)\]", "") : mText;
            float max = lineWidth > 0 && transform.localScale.x > 0 ? lineWidth / transform.localScale.x : float.MaxValue, widest = 0;
            var widths = new List<float>();
            foreach (string para in s.Split('\n'))
            {
                float w = 0;
                foreach (char c in para)
                {
                    float g = c >= 0x2E80 ? 1f : 0.5f;
                    if (w > 0 && w + g > max) { widths.Add(w); w = 0; }
                    w += g;
                }
                widths.Add(w);
            }
            if (maxLineCount > 0 && widths.Count > maxLineCount) widths.RemoveRange(maxLineCount, widths.Count - maxLineCount);
            foreach (float w in widths) widest = Mathf.Max(widest, w);
            return new Vector2(widest, widths.Count);
        }
    }
}

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName;
    // Scales the sprite to its size in the atlas (a sliced sprite keeps its scale).
    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        UIAtlas.Sprite s = atlas == null || this is UISlicedSprite ? null : atlas.GetSprite(spriteName);
        if (s != null) transform.localScale = new Vector3(s.outer.width, s.outer.height, 1f);
    }
}
public class UISlicedSprite : UISprite { }
public class UIFilledSprite : UISprite { }

public class UITexture : UIWidget
{
    public Material material;
    public Texture mainTexture
    {
        get { return material != null ? material.mainTexture : null; }
        set { if (material == null) material = new Material(Shader.Find("Unlit/Transparent Colored")); material.mainTexture = value; }
    }
}

// A view lists its sprites: "spriteList": [{ "name": "icon", "outer": [0, 0, 32, 32] }].
public class UIAtlas : MonoBehaviour
{
    [System.Serializable]
    public class Sprite
    {
        public string name = "Unity Bug";
        public Rect outer = new Rect(0f, 0f, 1f, 1f);
    }
    public List<Sprite> spriteList = new List<Sprite>();
    internal Sprite GetSprite(string name) { return spriteList.FirstOrDefault(s => s.name == name); }
}

// clipRange: centre x, y and size z, w in the panel's space; a zero size clips to the screen.
public class UIPanel : MonoBehaviour
{
    public Vector4 clipRange;
    public float alpha = 1f;
    public Transform cachedTransform { get { return transform; } }
    internal Vector2 clipSize { get { return clipRange.z > 0 && clipRange.w > 0 ? new Vector2(clipRange.z, clipRange.w) : new Vector2(Screen.width, Screen.height); } }

    // How far content spanning [min, max] (panel space) must move to lie inside the clip area; content larger than the
    // area may move as far as it overhangs.
    internal Vector3 CalculateConstrainOffset(Vector3 min, Vector3 max)
    {
        Vector2 size = clipSize;
        Vector2 over = new Vector2(Mathf.Max(0f, max.x - min.x - size.x), Mathf.Max(0f, max.y - min.y - size.y));
        Vector2 lo = new Vector2(clipRange.x, clipRange.y) - size * 0.5f - over, hi = lo + size + over * 2f;
        Vector3 offset = Vector3.zero;
        if (min.x < lo.x) offset.x += lo.x - min.x; else if (max.x > hi.x) offset.x -= max.x - hi.x;
        if (min.y < lo.y) offset.y += lo.y - min.y; else if (max.y > hi.y) offset.y -= max.y - hi.y;
        return offset;
    }
}

public class UIRoot : MonoBehaviour
{
    public static List<UIRoot> list = new List<UIRoot>();
    public bool automatic = true;
    public int manualHeight = 720;
    public int activeHeight { get { return automatic ? Screen.height : manualHeight; } }
    void OnEnable() { list.Add(this); }
    void OnDisable() { list.Remove(this); }
}

// Each frame puts the object at a side of its widget container (or of the screen, centred on the origin), moved by
// relativeOffsetPixel (this game's NGUI adds it).
public class UIAnchor : MonoBehaviour
{
    public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }
    static readonly int[] sx = { -1, -1, -1, 0, 1, 1, 1, 0, 0 }, sy = { -1, 0, 1, 1, 1, 0, -1, -1, 0 };
    public Side side = Side.Center;
    public UIWidget widgetContainer;
    public Vector2 relativeOffsetPixel;
    void Update()
    {
        Bounds b = widgetContainer != null ? NGUIMath.WorldBounds(widgetContainer) : new Bounds(Vector3.zero, new Vector3(Screen.width, Screen.height, 0f));
        Vector3 p = b.center + new Vector3(sx[(int)side] * b.extents.x + relativeOffsetPixel.x, sy[(int)side] * b.extents.y + relativeOffsetPixel.y, 0f);
        transform.position = new Vector3(p.x, p.y, transform.position.z);
    }
}

// The host sets lastTouchPosition where it touches.
public class UICamera : MonoBehaviour
{
    public delegate void OnScreenResize();
    public static OnScreenResize onScreenResize;
    public static Vector2 lastTouchPosition;
}
