using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Passes UGUI click, press and release on its object to onClick, onDown and onUp; Get adds it once per object.
/// </summary>
public class UUIEventListener : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
	public delegate void VoidDelegate(GameObject go);
	public VoidDelegate onClick, onDown, onUp;

	public static UUIEventListener Get(GameObject go)
	{
		UUIEventListener listener = go.GetComponent<UUIEventListener>();
		return listener != null ? listener : go.AddComponent<UUIEventListener>();
	}

	public void OnPointerClick(PointerEventData eventData) { if (onClick != null) onClick(gameObject); }
	public void OnPointerDown(PointerEventData eventData) { if (onDown != null) onDown(gameObject); }
	public void OnPointerUp(PointerEventData eventData) { if (onUp != null) onUp(gameObject); }
}
