using UnityEngine;

/// <summary>
/// Sits on a panel whose own collider is the backdrop behind its content: NGUI's OnClick reaching it is a click
/// outside the content, passed on to OnReceive.
/// </summary>
public class ClickOutsideEvent : MonoBehaviour
{
	public delegate void callback();
	public event callback OnReceive;

	void OnClick()
	{
		if (OnReceive != null) OnReceive();
	}
}
