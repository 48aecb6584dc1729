using UnityEngine;

/// <summary>
/// Calls a function on every frame of its run with the factor (0 to 1) and, on the last call, isFinished.
/// </summary>
public class UGUI_TweenFunc : UGUI_UITweener
{
	public delegate void UpdateFunc(float factor, bool isFinished);
	UpdateFunc func;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		if (func != null) func(factor, isFinished);
	}

	public static UGUI_TweenFunc Begin(GameObject go, float duration, UpdateFunc func)
	{
		UGUI_TweenFunc comp = Begin<UGUI_TweenFunc>(go, duration);
		comp.func = func;
		return comp;
	}

	/// <summary>
	/// Opens a panel: it grows from scale to full size over duration.
	/// </summary>
	public static UGUI_TweenFunc OpenDaskAnim(GameObject go, float duration, float scale)
	{
		go.transform.localScale = Vector3.one * scale;
		return Begin(go, duration, (factor, isFinished) => { go.transform.localScale = Vector3.one * Mathf.Lerp(scale, 1f, factor); });
	}
}
