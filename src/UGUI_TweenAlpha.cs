/*
 * Begin starts the fade from the Graphic's current alpha (1 if there is no Graphic), and each
 * update lerps from `from` to `to` by the tweener's factor; an object with no Graphic is left
 * alone.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades the alpha of its object's Graphic (Text, Image...) from one value to another.
/// </summary>
public class UGUI_TweenAlpha : UGUI_UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		Graphic g = GetComponent<Graphic>();
		if (g == null) return;
		Color c = g.color;
		c.a = Mathf.Lerp(from, to, factor);
		g.color = c;
	}

	public static UGUI_TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		Graphic g = go.GetComponent<Graphic>();
		return Begin(go, duration, alpha, g != null ? g.color.a : 1f);
	}

	public static UGUI_TweenAlpha Begin(GameObject go, float duration, float alpha, float from)
	{
		UGUI_TweenAlpha comp = Begin<UGUI_TweenAlpha>(go, duration);
		comp.from = from;
		comp.to = alpha;
		// Sets the start alpha at once, before the first update runs.
		comp.OnUpdate(0f, false);
		return comp;
	}
}
