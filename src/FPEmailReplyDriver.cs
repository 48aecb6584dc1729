/*
 * On click, checks the compose tab's checkbox and hides this object.
 */
using UnityEngine;

public class FPEmailReplyDriver : MonoBehaviour {

	public GameObject WriteEmailTab;
	public void OnClick(){
		UICheckbox uic = WriteEmailTab.GetComponent<UICheckbox>();
		uic.isChecked = true;
		gameObject.SetActive(false);

	}

}
