/*
 * Shows the player's card-friend list, ranked by gold. Awake hides the panel, shows a loading
 * overlay and schedules goodfriendsList. That method re-schedules itself until
 * FPanelData.MyCardFriends is filled. It then builds one Lua-bound item per friend under
 * friendGrid and reads back the grid's spacing and height. OnDestroy clears the static intance, so
 * pending delayed calls see null and stop.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using LuaInterface;
using System;
using System.Collections.Generic;
using Cyrador.Game;
using Cyrador.Simulation.Game;
using BestHTTP;

public class HallFriendManger : MonoBehaviour {
	//需要定位的控件：Panel,Grid,Bakck
	private class goldsSort : IComparer{
		public int Compare(System.Object x, System.Object y)
		{
			// Descending by golds: 500 against 200 compares as 1, which is negated to -1, so 500
			// sorts first.
			return -Convert.ToInt64(((FPCardFrInfo)x).golds).CompareTo(Convert.ToInt64(((FPCardFrInfo)y).golds));
		}
	}
	private class levelSort : IComparer{
		public int Compare(System.Object x, System.Object y)
		{
			// Descending by level: levels 3 and 7 give -(3-7) = 4, so 7 sorts first.
			return -(Convert.ToInt32(((FPCardFrInfo)x).level) - Convert.ToInt32(((FPCardFrInfo)y).level));
		}
	}
	public static HallFriendManger intance = null;
	
	public EventTriggerListener backbutt;
	public Transform friendGrid;
	public GameObject fri_panel;
	public List<FriendItemPrefab> friendItemlist = new List<FriendItemPrefab>();
	public float spaceing;
	public float currentHight;
	public GameObject boximage;
	public GameObject noFriTip;
	public GameObject friendlistItem;
	
	void Awake ()
	{
		intance = this;
		ShowPanel (false);
		
		// Deferred first load; the null check skips it if the panel was destroyed in the meantime.
		FrameDelayCall.AddTime(delegate(){
			if(intance != null)
				intance.goodfriendsList();
		}, 2);

		intance.showLoading ();
	}
	void OnDestroy(){
		// Clearing intance lets the delayed callbacks see that the panel is gone.
		intance = null;
		if(backbutt != null)
			backbutt.onClick -= closelistener;
	}
	void Start ()
    {
		if(backbutt != null)
			backbutt.onClick += closelistener;
    }

	private GameObject load;
	int handlerid;
	public void showLoading ()
	{
		deletLoading ();
		load = FPAlertDialog.showloading (transform, Vector3.zero);
		
	}

	public void ShowPanel(bool isShow)
	{
		// Removes any loading overlay before the panel is toggled.
		deletLoading ();
		fri_panel.SetActive(isShow);
	}
	
	public void goodfriendsList()
	{
		if (intance == null)
		{
			return;
		}
		if (friendlistItem == null) {
			return;		
		}

		deletLoading ();
		load = FPAlertDialog.showloading (transform, Vector3.zero);

		// When friend data is not ready, this retries through FrameDelayCall with the overlay
		// still up. It keeps retrying until the list is non-null or the panel is destroyed.
		if (FPanelData.MyCardFriends == null)
		{
			FrameDelayCall.Add(delegate(){
				if(intance != null)
					intance.goodfriendsList();
			}, 200);
			return;
		}
		//remove all prefabs but username
		foreach (FriendItemPrefab frr in friendItemlist)
		{
			// The item whose uid matches the player's own stays in the scene, but Clear still
			// drops it from friendItemlist.
			if(!frr.uid.Equals(HallInfo.instance.player.uid.ToString()))
				Destroy(frr.gameObject);
		}
		friendItemlist.Clear();
		
		intance.ShowPanel (true);
		
		int card_Fr_num = FPanelData.MyCardFriends.Count;
		if (card_Fr_num > 0) {
			noFriTip.SetActive (false);
		} else {
			noFriTip.SetActive (true);
			noFriTip.transform.FindChild ("Text").GetComponent<Text>().text = Localization.instance.Get ("noFriendTip");
		}
		// The sort reorders the shared MyCardFriends in place, and each info gets its rank written
		// back, so rank 1 is the richest friend.
		FPanelData.MyCardFriends.Sort (new goldsSort ());
		for (int i = 0; i < card_Fr_num; i++)
		{
			FPCardFrInfo info = (FPCardFrInfo)FPanelData.MyCardFriends[i];

			info.rank = (i + 1).ToString();
			
			GameObject friendListItem = GameObject.Instantiate(friendlistItem) as GameObject;
			LuaHelper.bindingLua(friendListItem,"hall/Hallfriendlistitem.lua");
			
			friendListItem.transform.parent = friendGrid;
			friendListItem.transform.localScale = Vector3.one;
			friendListItem.transform.localPosition=Vector3.zero;
			
			FriendItemPrefab item = friendListItem.transform.GetComponent<FriendItemPrefab>();
			
			item.uid = info.uid;
			friendItemlist.Add(item);

			item.cardFriends = info;
        }
		// Once all items are parented, the grid is re-laid out and its spacing and total height
		// are copied into the public fields.
		UpdateGrid_WidthOrHight item1 = friendGrid.GetComponent<UpdateGrid_WidthOrHight>();
		item1.refashGrid (0);
		spaceing = item1.currentSpacing;
		currentHight = item1.gridSubTotaHight;

		// The overlay is removed through a delayed call rather than at once.
		FrameDelayCall.AddTime (delegate() {
			deletLoading ();
		}, 0.5f);
	}
	
	private void closelistener(GameObject obj)
	{
		SoundsManager.Tap ();
		deletLoading ();
		Destroy(this.gameObject);
	}

	public void RefashFriendRanks () {
	}

	/// <summary>
	/// Destroys the overlay immediately and cancels a tracked request when handlerid is positive.
	/// </summary>
	public void deletLoading () {
		if (load != null) {
			DestroyImmediate (load);
			load = null;
		}
		if (handlerid > 0) {
			BGHttpRequest.cancelRequest (handlerid);
			handlerid = 0;
		}
	}
}
