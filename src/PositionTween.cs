using UnityEngine;

/// <summary>
/// Slides a panel on the frame loop: SetPositon brings it to showPosition, ReturnPosition sends it to hidePosition.
/// </summary>
public class PositionTween : MonoBehaviour
{
	public Vector3 showPosition;
	public Vector3 hidePosition;
	public float duration = 0.3f;
	Vector3 from, to;
	float time = -1f;

	public void SetPositon() { Play(showPosition); }
	public void ReturnPosition() { Play(hidePosition); }

	void Play(Vector3 target)
	{
		from = transform.localPosition;
		to = target;
		time = 0f;
	}

	void Update()
	{
		if (time < 0f) return;
		time += Time.deltaTime;
		float f = duration > 0f ? Mathf.Clamp01(time / duration) : 1f;
		transform.localPosition = Vector3.Lerp(from, to, f);
		if (f >= 1f) time = -1f;
	}
}
