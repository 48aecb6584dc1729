/*
 * Destroys the object assigned to destroyObj when clicked.
 */
using UnityEngine;

public class FPEmailSiderDriver : MonoBehaviour {
	public GameObject destroyObj;
	public void OnClick(){
		Destroy(destroyObj);
	}
}
