using UnityEngine;

/// <summary>
/// Passes NGUI's OnClick on its object to click, with the object.
/// </summary>
public class ButttonEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public VoidDelegate click;

	void OnClick()
	{
		if (click != null) click(gameObject);
	}
}
