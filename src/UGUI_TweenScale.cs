using UnityEngine;

/// <summary>
/// Scales its object from one local scale to another.
/// </summary>
public class UGUI_TweenScale : UGUI_UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localScale = Vector3.Lerp(from, to, factor);
	}

	public static UGUI_TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		UGUI_TweenScale comp = Begin<UGUI_TweenScale>(go, duration);
		comp.from = go.transform.localScale;
		comp.to = scale;
		return comp;
	}
}
