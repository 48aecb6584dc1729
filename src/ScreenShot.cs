using UnityEngine;

/// <summary>
/// Start and Update are empty, so this component does nothing.
/// </summary>
public class ScreenShot : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	int i;
	// Update is called once per frame
	void Update () {
	}
}
