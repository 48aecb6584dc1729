/*
 * Builds the friend list for one sort tab, ordered by golds, by level or unsorted, with online
 * friends moved to the front. OnActivate resets the scroll position and clipping, clears old rows,
 * picks the sort from the checkbox's object name and hooks a drag-finished handler; refreshList
 * then orders the data and builds the first page. Rows are created in pages of Maxlen, flagpage
 * counts the pages built, and later pages come from the drag handlers. refreshNative removes one
 * friend and fills the gap, and setFriendsList fills the shared lists from the platform friends
 * config.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using Cyrador.Game;

public class FPanelFriendRefresh : MonoBehaviour {

	public GameObject FPanelFriendPrefab;
	
	public UIGrid FPanelListViewGrid;
		
	public GameObject FriendInfo;
	
	public FriendSort _friendSortType;

	public static FPanelFriendRefresh intance = null;

	#region system var

	/// <summary>
	/// Row objects built so far, in build order.
	/// </summary>
	public ArrayList prefabsList = new ArrayList();

	/// <summary>
	/// Holds a reference to one of the FPanelData lists, not a copy, so removals from those lists
	/// change it too.
	/// </summary>
	private ArrayList _tempList = new ArrayList();

	private bool is_OnActivate = false;

	public SpringPanel springPanel;

	public UIDraggablePanel dragePanel;

	public enum FriendSort {
	       None,
	       Level,
	       Golds
	}
	#endregion

	#region page define
	int Maxlen = 10;

	public int Count{get;set;}
	
	/// <summary>
	/// Counts qualifying drag ends; a page loads on every second one.
	/// </summary>
	private int flag = 0;

	private int toataLen = 0;

	private int toatalPages = 0;

	private int flagpage = 0;

	private int flagPageLen = 0;

	ArrayList tempList {
		get {
			return this._tempList;
		}
		set {
			this._tempList = value;
		}
	}
	#endregion
	
	public void Awake(){}
	
	public void OnActivate(){
		is_OnActivate = false;

		// add negative point. //最上面第一条Item的位置改变了一点点。
		GameObject grid = FPanelListViewGrid.transform.parent.gameObject;
		// The list parent gets a fixed position and the clip offsets are reset to 0 with the clip
		// size kept, so the first item starts at the same spot each time.
		grid.transform.localPosition = new Vector3(-217, -87,0);
		UIPanel panel = grid.GetComponent<UIPanel>();
		Vector4 vct = panel.clipRange;
		panel.clipRange = new Vector4(0,0,vct.z,vct.w);
		//end add .

		if(this._friendSortType == FriendSort.None && prefabsList.Count>0) 
			return ;
		// cleanData removes both drag handlers first, so only the one added below stays
		// subscribed, even after repeated activation.
		cleanData();
		if(GetComponent<UICheckbox>().isChecked) {
			if(transform.name == "CheckboxGolds") {
								
				_friendSortType = FriendSort.Golds;
				dragePanel.onDragFinished += AsynLoadFriendGoldsList;

			} else if(transform.name == "CheckboxLevel") {
				
				_friendSortType = FriendSort.Level;
				dragePanel.onDragFinished += AsynLoadFriendLevelList;
			}
		}

		if(!GetComponent<UICheckbox>().isChecked) 	return;
		refreshList ();
		
	}
	
	
	public void refreshList() {
		is_OnActivate = true;

		if(_friendSortType == FriendSort.Golds)	{
			FPanelData.MySortedFriends.Sort(new goldsSort());
			tempList = FPanelData.MySortedFriends;
		}			
		else if(_friendSortType == FriendSort.Level) {
			FPanelData.MySortedFriends.Sort(new levelSort());
			tempList = FPanelData.MySortedFriends;
		}
		else if(this._friendSortType == FriendSort.None){
			tempList = FPanelData.MyFriends;
		}
		
		if(tempList == null)
			return ;

		//在线的排在前面.
		lineOfTempList();



		int to = tempList.Count;
		toataLen = to;
		// The page count rounds up: 23 friends give 22 / 10 + 1 = 3 pages, and an empty list gives
		// 1 page that builds no rows.
		toatalPages = (toataLen-1) / Maxlen + 1;
	
		FlagePage();
	}


	/// <summary>
	/// Moves online friends ahead of offline ones by swapping each offline entry with the next
	/// online entry after it. The offline order can change: [offA, onB, offC, onD] becomes [onB,
	/// onD, offC, offA].
	/// </summary>
	public void lineOfTempList(){
		for (var i = 0; i < tempList.Count; i++){
			FPCardFrInfo tmp = (FPCardFrInfo)tempList[i];
			if (!HallInfo.instance.onlineListSort.ContainsKey(int.Parse(tmp.uid))) {
				for (var j = i + 1; j < tempList.Count; j++) {
					FPCardFrInfo jtmp = (FPCardFrInfo)tempList[j];
					if (HallInfo.instance.onlineListSort.ContainsKey(int.Parse(jtmp.uid))) {
						object temp = tempList[i];
						tempList[i] = tempList[j];
						tempList[j] = temp;
						break;
					}
				}
				
			}
		}
	}

	private  class goldsSort : IComparer {
		public int Compare(object x, object y) {
			// Golds are compared as 64-bit numbers, and the result is negated so larger amounts
			// come first.
			return -Convert.ToInt64 (((FPCardFrInfo)x).golds).CompareTo (Convert.ToInt64 (((FPCardFrInfo)y).golds));
		}
	}
	
	private  class levelSort : IComparer {
		public int Compare(object x, object y) {
			// The negated difference puts higher levels first: it is positive when x has the lower
			// level.
			return -(Convert.ToInt32 (((FPCardFrInfo)x).level) - Convert.ToInt32 (((FPCardFrInfo)y).level));
		}
	}

	/// <summary>
	/// Runs when a drag ends while the spring panel is active, and stops the spring. A target y
	/// between -87 and -86, around the -87 that OnActivate gives the list parent, is ignored. Other
	/// drag ends are counted, and every second one builds the next page.
	/// </summary>
	void AsynLoadFriendGoldsList() {
				if(springPanel.enabled) {
						springPanel.enabled = false;
						if(springPanel.target.y > -87 && springPanel.target.y < -86)	return;
			flag++;
						if(flag==2) {
							FlagePage();
								flag =0;
				}
		}
	}
	
	
	void AsynLoadFriendLevelList() {
				if(springPanel.enabled) {
						springPanel.enabled = false;
						if(springPanel.target.y > -87 && springPanel.target.y < -86)	return;
			flag++;
						if(flag==2) {
							FlagePage();
								flag =0;
				}
		}
	}

	/// <summary>
	/// Builds rows for tempList indices len through toatallen - 1. Each row sits 76 units below the
	/// one before it, and all rows join one radio group under the grid, so only one stays checked.
	/// </summary>
	void CopyFriendList(int len,int  toatallen) {
		for(int i= len;i < toatallen;i++) {
			GameObject gridinit = Instantiate (FPanelFriendPrefab,new Vector3(0,0, 0),Quaternion.identity)  as GameObject;
			gridinit.name = "FP_FriendItem_" + i;
			prefabsList.Add(gridinit);
			FPCardFrInfo cardInfo = (FPCardFrInfo)tempList[i];
			
			FPanelFriendItemValue FPvalue = gridinit.GetComponent<FPanelFriendItemValue>();
			if(FPvalue != null) {
				FPvalue.FriendInfo = FriendInfo;
				FPvalue.friendType = FPanelFriendItemValue.FriendType.MyFriend;
				FPvalue.cardFriends = cardInfo;
				FPvalue.index = i;				
			}else {
				
				Debug.LogWarning("FPvalue is null ");
			}
			
			UICheckbox friendUICheckbox = gridinit.GetComponent<UICheckbox> ();
			
			UnityEngine.Object.Destroy(gridinit.GetComponent<UIPanel>());
			
			friendUICheckbox.radioButtonRoot = FPanelListViewGrid.transform;
			friendUICheckbox.transform.parent = FPanelListViewGrid.transform;
			friendUICheckbox.transform.localScale = new Vector3(1f,1f,1f);
			gridinit.transform.localPosition = new Vector3(0,-76 * i,-1);
			
		}
	}
	
	/// <summary>
	/// Builds the next page: a full page of Maxlen rows while more pages follow, otherwise the
	/// remainder on the last page. With 23 friends the calls cover 0-10, 10-20 and 20-23, and later
	/// calls do nothing.
	/// </summary>
	void FlagePage() {
		if(flagpage+1 < toatalPages) {
			flagPageLen = (flagpage +1)*Maxlen;
			CopyFriendList(flagpage*Maxlen,flagPageLen);
			flagpage ++;
		}
		else if(flagpage +1 == toatalPages) {
			CopyFriendList(flagpage*Maxlen,toataLen);
			flagpage ++;
		}
	}

	

	/// <summary>
	/// 刷新此界面，好友的界面。
	/// </summary>
	/// <param name="delOne">Del one.</param>
	public void refreshNative(FPCardFrInfo delOne){
		if(this.prefabsList == null)
			return;
		FPanelData.MyFriends.Remove(delOne);
		FPanelData.MySortedFriends.Remove(delOne);
		FPanelData.MyCardFriends.Remove(delOne);
		FPanelData.statsMyFriend();
		foreach(GameObject obj in this.prefabsList){
			FPanelFriendItemValue instance = obj.GetComponent<FPanelFriendItemValue>();
			if(delOne.Equals(instance.cardFriends)){
				this.prefabsList.Remove(obj);
				GameObject.DestroyImmediate(obj);
				// After the row is destroyed, one row is built for index built - 1, which now
				// holds the entry that followed the last built row. With 10 of 23 rows built,
				// index 9 now holds the former eleventh friend. When every row was already built,
				// the check fails and nothing is added.
				int built = Math.Min(flagpage*Maxlen, toataLen);
				if(tempList != null && built <= tempList.Count)	CopyFriendList(built-1, built);
				break;
			}
		}
		if(tempList != null) {
			toataLen = tempList.Count;
			toatalPages = (toataLen-1) / Maxlen + 1;
		}
		//位置下移。
		FrameDelayCall.Add(()=>{
			this.FPanelListViewGrid.repositionNow = true;
			},10);
	}

	/// <summary>
	/// Clears the shared lists and refills MyFriends from the platformfriends JSON array.
	/// MySortedFriends becomes a shallow copy, so sorting it leaves MyFriends in config order.
	/// </summary>
	public static void setFriendsList() {
				
		if(FPanelData.MyFriends != null)	FPanelData.MyFriends.Clear ();
		else FPanelData.MyFriends = new ArrayList ();
		
		if(FPanelData.MySortedFriends != null)	FPanelData.MySortedFriends.Clear ();
				
				string json = UserData.configs["platformfriends"].ToString();
				ArrayList friend = (ArrayList)MiniJSON.jsonDecode(json);
		
				int len = friend.Count;
				for(int i=0;i <len;i++)
				{
						FPCardFrInfo one = new FPCardFrInfo();
						one.fromObject(friend[i]);
						FPanelData.MyFriends.Add(one);
				}		

		FPanelData.MySortedFriends = (ArrayList)FPanelData.MyFriends.Clone();
	}
	
	/// <summary>
	/// Destroys the built rows, drops the tempList reference, resets the paging counters (including
	/// Maxlen back to 10) and unsubscribes both drag handlers.
	/// </summary>
	void cleanData() {
		foreach (GameObject item in prefabsList)
		{
			GameObject.Destroy(item);
		}
		prefabsList.Clear();
		if(tempList != null)	tempList = null;
		toataLen = 0; toatalPages = 0; flagpage = 0;
		flagPageLen = 0; Maxlen = 10; flag = 0;
		dragePanel.onDragFinished -= AsynLoadFriendGoldsList;
		dragePanel.onDragFinished -= AsynLoadFriendLevelList;
		Debug.Log("FPanelRefresh.OnActivate. clean data=  " + _friendSortType );
	}

	void OnClick() {
	}
}
