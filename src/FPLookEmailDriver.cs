/*
 * Clicking hides the inbox list and shows the open-mail view.
 */
using UnityEngine;
using elvevex.mobile.uiframework;

public class FPLookEmailDriver : MonoBehaviour {

     public GameObject InboxList;
     public GameObject LookEmailObj;
    public void OnClick() {
		InboxList.SetActive(false);
		LookEmailObj.SetActive(true);
    }
}
