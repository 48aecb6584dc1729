using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Passes a UGUI click on its object to onClick, with the object.
/// </summary>
public class EventTriggerListener : MonoBehaviour, IPointerClickHandler
{
	public delegate void VoidDelegate(GameObject go);
	public VoidDelegate onClick;

	public void OnPointerClick(PointerEventData eventData)
	{
		if (onClick != null) onClick(gameObject);
	}
}
