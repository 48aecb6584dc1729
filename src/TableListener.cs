/*
 * Forwards a released press on this object upward as OnTableClick.
 */
using UnityEngine;

public class TableListener : MonoBehaviour {
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	void OnPress (bool pressed)
	{
		if (pressed) {
			return;
		}
		SendMessageUpwards ("OnTableClick");
	}
	
	
	
	 
}
