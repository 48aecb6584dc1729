/*
 * Switches the mail panel between the inbox list and the open-mail view and keeps the inbox grid
 * laid out. The mail view starts hidden in Awake. Clicking, unchecking the tab and a refresh all
 * go back to the list.
 */
using UnityEngine;
using elvevex.mobile.uiframework;

public class FPInboxDriver : MonoBehaviour {
     public GameObject EmailItemPrefab;
     public UIGrid  FPanelListGrid;
     public GameObject InboxList;
     public GameObject LookEmailObj;
     public GameObject WriteEmailTab;
    public void Awake(){
		LookEmailObj.SetActive(false);
	}
    public void OnClick() {
        InboxList.SetActive(true);
		LookEmailObj.SetActive(false);    	
    }
    /// <summary>
    /// An unchecked tab hides the open mail and flags the grid for repositioning; a checked tab
    /// only logs.
    /// </summary>
    public void OnActivate() {
        if (GetComponent<UICheckbox>().isChecked) {
            Debug.Log("FPanelRefresh.OnActivate");
        } else {
			LookEmailObj.SetActive(false);
            FPanelListGrid.GetComponent<UIGrid>().repositionNow = true;
        }
    }

    /// <summary>
    /// Creates one item for each entry of FPanelData.EmailList, named EmailItemPrefab_0,
    /// EmailItemPrefab_1 and so on. Each item loses its UIPanel, is parented under the grid and
    /// matches the grid's active state.
    /// </summary>
    private void CopyGameObject() {
        if (FPanelData.EmailList.Count == 0) {
            return;
        }
        int MailCnt = FPanelData.EmailList.Count;
        Debug.Log("FPanelData.EmailList.Count=" + MailCnt);
        for (int i = 0; i < MailCnt; ++i) {
            GameObject obj = Instantiate(EmailItemPrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            obj.name = "EmailItemPrefab_" + i;
            Destroy(obj.GetComponent<UIPanel>());
            obj.transform.parent = FPanelListGrid.transform;
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.transform.localPosition = new Vector3(0, 0, -1);
            obj.SetActive(FPanelListGrid.gameObject.active);
        }
        FPanelListGrid.GetComponent<UIGrid>().repositionNow = true;
    }
    public void refreshInboxList() {
		if (FPanelData.EmailList == null){
			return;
			}
		if (!InboxList.active){
			InboxList.SetActive(true);
			}
		LookEmailObj.SetActive(false);
    }
    public void refreshNative(FPEmail delOne) {
        InboxList.SetActive(true);
       FPanelListGrid.repositionNow=true;
    }
    private void Destroy() {
    }
}
