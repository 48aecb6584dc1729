/*
 * Opens a recipient list prefab under this object when at least one friend exists, placing it
 * against the parent's offset.
 */
using UnityEngine;

public class CLPopupList : MonoBehaviour {
	private const float animSpeed = 0.5f;
	
	public void OnClick(){
		// Both friend lists count together, so the list opens if either one has entries.
		int friendsAmount = FPanelData.MyFriends.Count + FPanelData.MyCardFriends.Count;
		if(friendsAmount == 0)
			return;
		
		GameObject panel = Instantiate(Resources.Load("FP_EmailRecItemPrefab")) as GameObject;
		panel.transform.parent = transform;
		// Removing the prefab's own UIPanel leaves its widgets to an ancestor panel.
		Destroy(panel.GetComponent<UIPanel>());
		panel.GetComponent<EmailRecItemDriver>().emailRecItemTarget = transform.parent.gameObject;
		panel.transform.localScale = new Vector3(1,1,1);
		// Negating the parent's local x and y cancels its offset, then shifts up 10 and to z of
		// -100.
		panel.transform.localPosition = new Vector3(-panel.transform.parent.localPosition.x,-panel.transform.parent.localPosition.y + 10, -100);
		TweenPosition.Begin(panel, animSpeed, new Vector3(-panel.transform.parent.localPosition.x,-panel.transform.parent.localPosition.y + 10, -100));
	}
}
