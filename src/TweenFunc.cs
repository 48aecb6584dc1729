using UnityEngine;

/// <summary>
/// NGUI tween that calls a function on every frame of its run with the factor (0 to 1) and, on the last call,
/// isFinished. The Dask animations open a panel from a smaller scale, or shrink it and destroy it.
/// </summary>
public class TweenFunc : UITweener
{
	public delegate void UpdateFunc(float factor, bool isFinished);
	UpdateFunc func;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		if (func != null) func(factor, isFinished);
	}

	public static TweenFunc Begin(GameObject go, float duration, UpdateFunc func)
	{
		TweenFunc comp = Begin<TweenFunc>(go, duration);
		comp.func = func;
		return comp;
	}

	public static TweenFunc OpenDaskAnimation(GameObject go, float duration, float scale)
	{
		go.transform.localScale = Vector3.one * scale;
		return Begin(go, duration, (factor, isFinished) => { go.transform.localScale = Vector3.one * Mathf.Lerp(scale, 1f, factor); });
	}

	public static TweenFunc CloseDaskAnimation(GameObject go, float duration, float scale)
	{
		return Begin(go, duration, (factor, isFinished) =>
		{
			go.transform.localScale = Vector3.one * Mathf.Lerp(1f, scale, factor);
			if (isFinished) Destroy(go);
		});
	}
}
