using UnityEngine;

/// <summary>
/// Base of the UGUI tweens: plays once over duration on the frame loop, eased by method, then disables itself and
/// calls onFinished (which may start it again through Begin).
/// </summary>
public abstract class UGUI_UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
	public delegate void OnFinished(UGUI_UITweener tween);

	public Method method = Method.Linear;
	public float duration = 1f;
	public OnFinished onFinished;
	float mTime;

	void Update()
	{
		mTime += Time.deltaTime;
		float t = duration > 0f ? Mathf.Clamp01(mTime / duration) : 1f;
		OnUpdate(Ease(t), t >= 1f);
		if (t < 1f) return;
		OnFinished finished = onFinished;
		onFinished = null;
		enabled = false;
		if (finished != null) finished(this);
	}

	float Ease(float t)
	{
		switch (method)
		{
			case Method.EaseIn: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
			case Method.EaseOut: return Mathf.Sin(t * Mathf.PI / 2f);
			case Method.EaseInOut: return t - Mathf.Sin(t * 2f * Mathf.PI) / (2f * Mathf.PI);
			default: return t;
		}
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	/// <summary>
	/// Restarts the object's tween of type T (added when missing) over duration.
	/// </summary>
	public static T Begin<T>(GameObject go, float duration) where T : UGUI_UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.duration = duration;
		comp.mTime = 0f;
		comp.onFinished = null;
		comp.enabled = true;
		return comp;
	}
}
