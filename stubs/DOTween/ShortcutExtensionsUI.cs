// Stand-in for DOTween's UGUI shortcuts (DG.Tweening): colour, alpha, fill, text, slider value, layout sizes and
// RectTransform anchors of UnityEngine.UI components, tweened on the frame loop.
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static partial class ShortcutExtensions
    {
        public static Tweener DOColor(this Graphic g, Color endValue, float duration) { return C(g, () => g.color, x => g.color = x, endValue, duration); }
        public static Tweener DOFade(this Graphic g, float endValue, float duration) { return Alpha(g, () => g.color, x => g.color = x, endValue, duration); }
        public static Tweener DOFillAmount(this Image i, float endValue, float duration) { return F(i, () => i.fillAmount, x => i.fillAmount = x, endValue, duration); }
        public static Tweener DOColor(this Shadow s, Color endValue, float duration) { return C(s, () => s.effectColor, x => s.effectColor = x, endValue, duration); }
        public static Tweener DOFade(this Shadow s, float endValue, float duration) { return Alpha(s, () => s.effectColor, x => s.effectColor = x, endValue, duration); }
        public static Tweener DOScale(this Shadow s, Vector2 endValue, float duration) { return V(s, () => s.effectDistance, x => s.effectDistance = x, endValue, duration); }
        public static Tweener DOFade(this CanvasGroup c, float endValue, float duration) { return F(c, () => c.alpha, x => c.alpha = x, endValue, duration); }
        public static Tweener DOValue(this Slider s, float endValue, float duration, bool snapping = false) { return F(s, () => s.value, x => s.value = x, endValue, duration, snapping); }
        public static Tweener DOFlexibleSize(this LayoutElement l, Vector2 endValue, float duration, bool snapping = false)
        {
            return V(l, () => new Vector2(l.flexibleWidth, l.flexibleHeight), x => { l.flexibleWidth = x.x; l.flexibleHeight = x.y; }, endValue, duration, snapping);
        }
        public static Tweener DOMinSize(this LayoutElement l, Vector2 endValue, float duration, bool snapping = false)
        {
            return V(l, () => new Vector2(l.minWidth, l.minHeight), x => { l.minWidth = x.x; l.minHeight = x.y; }, endValue, duration, snapping);
        }
        public static Tweener DOPreferredSize(this LayoutElement l, Vector2 endValue, float duration, bool snapping = false)
        {
            return V(l, () => new Vector2(l.preferredWidth, l.preferredHeight), x => { l.preferredWidth = x.x; l.preferredHeight = x.y; }, endValue, duration, snapping);
        }
        public static Tweener DOAnchorPos(this RectTransform r, Vector2 endValue, float duration, bool snapping = false) { return V(r, () => r.anchoredPosition, x => r.anchoredPosition = x, endValue, duration, snapping); }
        public static Tweener DOAnchorPos3D(this RectTransform r, Vector3 endValue, float duration, bool snapping = false)
        {
            return V(r, () => new Vector3(r.anchoredPosition.x, r.anchoredPosition.y, r.localPosition.z), x =>
            {
                r.anchoredPosition = x;
                r.localPosition = new Vector3(r.localPosition.x, r.localPosition.y, x.z);
            }, endValue, duration, snapping);
        }
        public static Tweener DOSizeDelta(this RectTransform r, Vector2 endValue, float duration, bool snapping = false) { return V(r, () => r.sizeDelta, x => r.sizeDelta = x, endValue, duration, snapping); }

        // Types the end text over the start text; with richTextEnabled a <tag> appears whole; with scrambleChars the
        // part not yet typed shows random ones of them.
        public static Tweener DOText(this Text t, string endValue, float duration, bool richTextEnabled = true, string scrambleChars = null)
        {
            // Any non-empty scrambleChars turns scrambling on in this stub, whereas DOTween's
            // DOText also takes a ScrambleMode argument and uses custom scramble characters only
            // when that mode is ScrambleMode.Custom.
            return To(t, () => t.text ?? "", x => t.text = x, endValue ?? "", duration, (a, b, e) =>
            {
                int n = Mathf.Clamp((int)(e * b.Length), 0, b.Length), open = n > 0 ? b.LastIndexOf('<', n - 1) : -1;
                if (richTextEnabled && open >= 0 && b.IndexOf('>', open) >= n) n = b.IndexOf('>', open) + 1;
                var s = new StringBuilder(b.Substring(0, n));
                if (string.IsNullOrEmpty(scrambleChars)) s.Append(a.Length > n ? a.Substring(n) : "");
                else for (int i = n; i < b.Length; i++) s.Append(scrambleChars[UnityEngine.Random.Range(0, scrambleChars.Length)]);
                return s.ToString();
            });
        }
    }
}
