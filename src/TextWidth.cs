using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fits its Text's RectTransform height to the text laid out at the current width.
/// </summary>
public class TextWidth : MonoBehaviour
{
	public void refashGridHight()
	{
		RectTransform rt = transform as RectTransform;
		rt.sizeDelta = new Vector2(rt.sizeDelta.x, GetComponent<Text>().preferredHeight);
	}
}
