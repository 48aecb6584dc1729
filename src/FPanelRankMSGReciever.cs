/*
 * Shows the world ranking by level or by golds in a grid. All rows are rebuilt whenever a checkbox
 * handler runs while its checkbox is checked. Each rebuild destroys the previous rows and then
 * creates one row per ranking entry in a single pass, without paging.
 */
using UnityEngine;
using System.Collections;

public class FPanelRankMSGReciever : MonoBehaviour {

	public UnityEngine.GameObject CheckboxGolds;
	
	public UnityEngine.GameObject CheckboxLevel;
	
	public UnityEngine.GameObject FPanelFriendPrefab;
	
	public UIGrid FPanelListViewGrid;
	
	public UnityEngine.GameObject _friendInfo;
	
	readonly ArrayList prefabsList = new ArrayList();
	
	/// <summary>
	/// Returns without change when the level checkbox exists and is unchecked; a missing checkbox
	/// component does not stop the rebuild.
	/// </summary>
	public void OnMyFRLevelChecked()
	{
		UICheckbox LevelChkb = CheckboxLevel.GetComponent<UICheckbox>();
		if (LevelChkb != null)
		{
			if(!LevelChkb.isChecked)
			{
				return;
			}
		}
		Debug.Log("level is checked ");
		cleanData();
		genGridView(FPanelData.worldRankLevel, FPanelData.worldRankLevel.Count);
	}
	
	public void OnMyFRGoldsChecked()
	{
		UICheckbox GoldsChkb = CheckboxGolds.GetComponent<UICheckbox>();
		if (GoldsChkb != null)
		{
			if(!GoldsChkb.isChecked)
			{
				return;
			}
		}
		Debug.Log("golds is checked ");
		cleanData();
		genGridView(FPanelData.worldRanksGolds,FPanelData.worldRanksGolds.Count);
	}
	
	/// <summary>
	/// Each row gets type Player and its list index. Rows stack 76 units apart (index 3 sits at y =
	/// -228) and join one radio group under the grid.
	/// </summary>
	void genGridView(ArrayList friends,int len) {
		for(int i= 0;i < len;i++) {
			GameObject gridinit = Instantiate (FPanelFriendPrefab,new Vector3(0,0, 0),Quaternion.identity)  as GameObject;
			prefabsList.Add(gridinit);
			Cyrador.Game.FriendInfo fInfo = (Cyrador.Game.FriendInfo)friends[i];
			FPanelFriendItemValue FPvalue = gridinit.GetComponent<FPanelFriendItemValue>();
			if(FPvalue != null ) {
				FPvalue.friendType = FPanelFriendItemValue.FriendType.Player;
				FPvalue.FriendInfo = _friendInfo; FPvalue.FInfo = fInfo;
				FPvalue.index = i;
			}
			UICheckbox friendUICheckbox = gridinit.GetComponent<UICheckbox>();
			
			GameObject.Destroy(gridinit.GetComponent<UIPanel>());
			
			friendUICheckbox.radioButtonRoot = FPanelListViewGrid.transform;
			friendUICheckbox.transform.parent = FPanelListViewGrid.transform;
			gridinit.transform.localScale = new Vector3(1f,1f,1f);
			
			gridinit.transform.localPosition = new Vector3(0,-76 * i,-1);
		}
	}
	
	/// <summary>
	/// Destroy is deferred in Unity, so old rows can remain until the frame ends while the new ones
	/// are being created.
	/// </summary>
	void cleanData() {
		for(int i=0;i<prefabsList.Count;i++) {
			GameObject.Destroy(prefabsList[i] as GameObject);
		}
		prefabsList.Clear();
		Debug.Log("FPanelRefresh.OnActivate");
	}
}
