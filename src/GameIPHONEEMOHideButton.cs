/*
 * Hides its parent on click by moving it far out of view rather than deactivating it.
 */
using UnityEngine;

public class GameIPHONEEMOHideButton : MonoBehaviour {

	private void OnClick()
	{
		gameObject.transform.parent.localPosition = new Vector3(100000,100000, 1);
	}
}
