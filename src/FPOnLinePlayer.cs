/*
 * Shows the hall's online players as a list of rows and switches that list between an all-players
 * view and a friends-only view. Rows are built from HallInfo.instance.onlineListSort, one per uid,
 * and stored in sortOnlineItems; rows for friends are also stored in OnlineFriend. Befirend
 * records which view is shown. AddOnlineItem, OnLineFriendInit and OnClick all read it to decide
 * where each row sits and whether it is visible. Both views share the same row objects and only
 * change their active state and position.
 */
using UnityEngine;
using System.Collections.Generic;
using Cyrador.Game;
using Gamepad;

public class FPOnLinePlayer : MonoBehaviour {
		
		public GameObject tmpObject;

		public List<GameObject> OnlineFriend = new List<GameObject>();
		
		public List<GameObject> OnlinePlayer = new List<GameObject>();

		/// <summary>
		/// Every row, keyed by player uid; the key check in AddOnlineItem keeps one row per player.
		/// </summary>
		protected Dictionary<int,GameObject> sortOnlineItems = new Dictionary<int, GameObject>();
		
		public GameObject listpanel;
	
		private GameObject tmp;

		private UIGrid grid;
		
		/// <summary>
		/// True while the friends-only view is shown; OnLineFriendInit sets it and OnClick clears
		/// it.
		/// </summary>
		private bool Befirend;


		/// <summary>
		/// Rows stack downward 28 units apart, with row i at y = i * -28, so the third row (i = 2)
		/// sits at -56.
		/// </summary>
		static int itemHeight = -28;
		
		void Start () {
				grid = listpanel.GetComponentInChildren<UIGrid>();
				FPanelData.statsMyFriend();
				gameObject.GetComponentInChildren<UISlicedSprite>().spriteName = "hallScene_onlineListActivity";
				if(HallInfo.instance.onlineListSort.Count > 0) {
					processOnlineInit();
				}
		}

		private int onLineListCount; 

		/// <summary>
		/// Destroys every row at once and rebuilds them from the online list, which also recomputes
		/// the friend subset. Befirend is not reset, so a rebuild during the friends view places
		/// rows for that view.
		/// </summary>
		public void processOnlineInit(){
				isOnlineListInited = true;
				int onLineListCount = HallInfo.instance.onlineListSort.Count;
				foreach (var item in sortOnlineItems.Values) {
						GameObject.DestroyImmediate(item);
				}
				sortOnlineItems.Clear();
				OnlineFriend.Clear();
				foreach (KeyValuePair<int, NChatInfo> kvp in HallInfo.instance.onlineListSort) {
						AddOnlineItem(kvp.Value);
				}
				print("onlinecount:::" + onLineListCount);

				// When at least one player is online, the coverflow desk at
				// newcoverflow.currentIndex is marked as centred, provided the CoverFlow object
				// exists and has desks.
				if (onLineListCount > 0) {
						var cover = GameObject.Find("CoverFlow");
						if (cover != null && newcoverflow.currentIndex > -1 && cover.GetComponent<newcoverflow>().desks != null && cover.GetComponent<newcoverflow>().desks.Length > 0) {
								cover.GetComponent<newcoverflow>().desks[newcoverflow.currentIndex].GetComponent<TableShowController>().isCenter = true;		
						}
						
				}
		}

		bool isOnlineListInited = false;

		/// <summary>
		/// Acts only when the friends view is not already shown: it swaps the two tab sprites,
		/// hides every row, then shows the friend rows packed from the top in OnlineFriend order.
		/// </summary>
		public void OnLineFriendInit()
		{
				if (!Befirend) {
						gameObject.GetComponentInChildren<UISlicedSprite>().spriteName = "hallScene_onlineListNonActivity";
						OnLineFriendsScript.friendsObject.GetComponentInChildren<UISlicedSprite>().spriteName = "hallScene_onlineListActivity";
						foreach (var item in sortOnlineItems.Values) {
							item.SetActive(false);
						}
						for (int i = 0; i < OnlineFriend.Count; i++) {
								GameObject gridinit = OnlineFriend[i];
								gridinit.SetActive(true);
								gridinit.transform.localPosition = new Vector3(0f, i * itemHeight, 0f);
						}
						Befirend = true;
				}
		}

		public void AddOnlineItem(NChatInfo tmp){
				if (sortOnlineItems.ContainsKey(tmp.uid)) {
						return;
				}
				GameObject gridinit = Instantiate(tmpObject, this.transform.position, this.transform.rotation) as GameObject;
				Destroy(gridinit.GetComponent<UIPanel>());
				gridinit.GetComponent<FriendInfoitem>().setfriendInfo(tmp);
				gridinit.transform.parent = grid.gameObject.transform;
				gridinit.transform.localScale = new Vector3(1f,1f,1f);
				bool isFriend = FPanelData.isMyFriend(tmp.uid);
				// In the friends view a new row goes just below the current friends, using
				// OnlineFriend.Count before this row is added, and a non-friend row is created
				// hidden; with 2 friends shown, the row lands at y = -56.
				if (Befirend) {
						gridinit.transform.localPosition = new Vector3(0f, OnlineFriend.Count * itemHeight);
						if (!isFriend) {
								gridinit.SetActive(false);	
						}
				} else {
						// In the all view the row goes after every existing row.
						gridinit.transform.localPosition = new Vector3(0f, sortOnlineItems.Count * itemHeight, 0f);
				}
				sortOnlineItems.Add(tmp.uid, gridinit);
				if (isFriend) {
						OnlineFriend.Add(gridinit);	
				}
		}

		/// <summary>
		/// Unknown ids are ignored. A friend's row is also taken out of OnlineFriend. The remaining
		/// rows keep their positions.
		/// </summary>
		public void deleteOnlineItem(int id){
				if (!sortOnlineItems.ContainsKey(id)) {
						return;
				}
				GameObject obj = sortOnlineItems[id];
				if (FPanelData.isMyFriend(id)) {
						OnlineFriend.Remove(obj);	
				}
				GameObject.DestroyImmediate(obj);
				sortOnlineItems.Remove(id);
		}
	
		/// <summary>
		/// Switches back to the all-players view: hides the friend rows, then shows every row and
		/// repositions them one after another in the order the dictionary enumerates them.
		/// </summary>
		void OnClick() {
				
				if(Befirend) {
						gameObject.GetComponentInChildren<UISlicedSprite>().spriteName = "hallScene_onlineListActivity";
						OnLineFriendsScript.friendsObject.GetComponentInChildren<UISlicedSprite>().spriteName = "hallScene_onlineListNonActivity";
						for(int i=0;i < OnlineFriend.Count;i++) {
								GameObject item = OnlineFriend[i];
								item.SetActive(false);
						}
						int count = 0;
						foreach(var item in sortOnlineItems.Values){
								GameObject gridinit = item as GameObject;
								gridinit.SetActive(true);
								gridinit.transform.localPosition = new Vector3(0f,count * itemHeight,0f);
								count ++;
						}
						Befirend = false;					
				}
		}
}
