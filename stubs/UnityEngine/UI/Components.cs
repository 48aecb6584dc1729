// Stand-in for UGUI (UnityEngine.UI) and its canvas types: the components hold their values (text, colour, sprite,
// fill, value...), Button.onClick is a UnityEvent that a host invokes or a pointer click on the Button runs; nothing
// is laid out on screen or drawn.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class Canvas : Behaviour { }
    public class CanvasGroup : Behaviour
    {
        float m_Alpha = 1f;
        public float alpha { get { return m_Alpha; } set { m_Alpha = Mathf.Clamp01(value); } }
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public virtual Material material { get; set; }
    }
    public abstract class MaskableGraphic : Graphic { }

    // preferredWidth/Height: a CJK character is fontSize wide, others half of it; lines are fontSize high and wrap
    // at the RectTransform's width when it has one.
    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
        public int fontSize { get; set; } = 14;
        public FontStyle fontStyle { get; set; }
        public TextAnchor alignment { get; set; }
        float Width(char c) { return c >= 0x2E80 ? fontSize : fontSize * 0.5f; }
        float LineWidth(string line) { float w = 0; foreach (char c in line) w += Width(c); return w; }
        public float preferredWidth { get { float w = 0; foreach (string l in (text ?? "").Split('\n')) w = Math.Max(w, LineWidth(l)); return w; } }
        public float preferredHeight
        {
            get
            {
                RectTransform rt = transform as RectTransform;
                float max = rt == null ? 0 : rt.sizeDelta.x;
                int lines = 0;
                foreach (string l in (text ?? "").Split('\n'))
                    lines += max > 0 ? Math.Max(1, (int)Math.Ceiling(LineWidth(l) / max)) : 1;
                return lines * fontSize;
            }
        }
    }

    public class Image : MaskableGraphic
    {
        float m_FillAmount = 1f;
        public Sprite sprite { get; set; }
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
        public void SetNativeSize()
        {
            RectTransform rt = transform as RectTransform;
            if (sprite != null && rt != null) rt.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }

    public class Selectable : UIBehaviour { }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        /// <summary>
        /// Invokes onClick for every click; UGUI's Button ignores clicks other than the left button
        /// and does nothing while inactive or not interactable.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData) { onClick.Invoke(); }
    }

    public class InputField : Selectable
    {
        public string text { get; set; } = "";
    }

    public class Slider : Selectable
    {
        float m_Value;
        /// <summary>
        /// Always clamped to 0..1 with no onValueChanged; UGUI's Slider clamps to its
        /// minValue..maxValue and raises onValueChanged.
        /// </summary>
        public float value { get { return m_Value; } set { m_Value = Mathf.Clamp01(value); } }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Mask : UIBehaviour { }

    public abstract class BaseMeshEffect : UIBehaviour { }
    public class Shadow : BaseMeshEffect
    {
        public Color effectColor { get; set; } = new Color(0f, 0f, 0f, 0.5f);
        public Vector2 effectDistance { get; set; } = new Vector2(1f, -1f);
    }
    public class Outline : Shadow { }

    public class LayoutElement : UIBehaviour
    {
        public float minWidth { get; set; } = -1f;
        public float minHeight { get; set; } = -1f;
        public float preferredWidth { get; set; } = -1f;
        public float preferredHeight { get; set; } = -1f;
        public float flexibleWidth { get; set; } = -1f;
        public float flexibleHeight { get; set; } = -1f;
    }
}
