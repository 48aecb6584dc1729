/*
 * Builds and maintains a list of online-player rows from HallInfo.instance.onlineListSort, with
 * one instantiated row per uid held in sortOnlineItems and the rows of friends also held in
 * OnlineFriend. processOnlineInit rebuilds everything, while AddOnlineItem and deleteOnlineItem
 * change single rows. Befirend records whether the friends-only view is showing: OnLineFriendInit
 * switches to it by hiding every row and restacking friends, and OnPress switches back. Each
 * change sets modify so that LateUpdate later asks the grid to reposition.
 */
using System.Collections.Generic;
using hs.framework;

using UnityEngine;
using Cyrador.Game;

public class OnLinePlayerScript : MonoBehaviour{

	public List<GameObject> OnlinePlayer = new List<GameObject>();
	public List<GameObject> OnlineFriend = new List<GameObject>();
	/// <summary>
	/// Rows are keyed by uid. OnlineFriend refers to the same GameObjects, so a removed row has to
	/// leave both collections.
	/// </summary>
	protected Dictionary<int, GameObject> sortOnlineItems = new Dictionary<int, GameObject>();
	public UIGrid grid;
	public GameObject tmpObject;
	public GameObject listpanel;
	private bool modify = false;
	private GameObject tmp;
	private FPCardFrInfo tmpCardFriend;
	private FPCardFrInfo tmpFriend;
	private bool Befirend = false;
	private bool isOnlineListInited = false;
	private int onLineListCount = 0;

	/// <summary>
	/// This is the vertical step between rows in grid-local space. Row n sits at y = n * -28, so
	/// the fourth row (n = 3) is at -84.
	/// </summary>
	static private int itemHeight = -28;

	// Use this for initialization
	void Start () {
		FPanelData.statsMyFriend();		
		gameObject.GetComponentInChildren<UISlicedSprite>().spriteName = "hallScene_onlineListActivity";
		if(HallInfo.instance.onlineListSort.Count>0){
			processOnlineInit();
		}
	}
	// Update is called once per frame
	void Update () {

	}
	
	void Awake (){
	}
	/// <summary>
	/// When no username is set, this fills onlineListSort with 200 generated entries keyed 0 to
	/// 199. Dictionary.Add throws if any of those keys already exists.
	/// </summary>
	static private void getFakeValue(){
		
		if(UserData.username == null){
			for(int n = 0; n< 200;n ++){
				NChatInfo info1 = new NChatInfo();
				info1.nickname = "name"+n;
				info1.uid = n;
				info1.username = "uname"+n;
				info1.level = n;
				HallInfo.instance.onlineListSort.Add(n,info1);
			}
		}
	}
	void LateUpdate(){
		
		// A reposition is requested only on frames whose count is a multiple of 100. A burst of
		// changes therefore costs one grid reposition, but a change may wait up to 99 frames.
		if(modify && Time.frameCount % 100 == 0){
			modify = false;
			listpanel.GetComponentInChildren<UIGrid>().repositionNow = true;
		}
		
	}
	public void processOnlineInit(){
		isOnlineListInited = true;
		int count = HallInfo.instance.onlineListSort.Count;
		// Old rows are destroyed immediately, so they are gone from the grid in the same frame,
		// before the new rows are parented to it.
		foreach ( GameObject go in sortOnlineItems.Values ){
				DestroyImmediate(go);
		}
		sortOnlineItems.Clear();
		OnlineFriend.Clear();
		int row = 0;
		foreach( KeyValuePair<int, NChatInfo> pair in HallInfo.instance.onlineListSort ){
			NChatInfo info =pair.Value;
			tmp = Instantiate(tmpObject, transform.position, transform.rotation) as GameObject;
			if(info == null)continue;
			// Dictionary.Add throws if two entries share a uid.
			sortOnlineItems.Add(info.uid ,tmp);
			tmp.GetComponent<FriendInfoitem>().setfriendInfo(info);
			tmp.transform.parent = grid.transform ;
			// The row counter advances only for non-null entries, so there are no gaps in the
			// stacking.
			tmp.transform.localPosition = new Vector3(0,row * itemHeight,0);
			tmp.transform.localScale = new Vector3(1,1,1);
			if(FPanelData.isMyFriend(info.uid)){
				OnlineFriend.Add(tmp);
			}
			row ++ ;
			// This is evaluated after every row, so the final state follows the final count: the
			// component is disabled once more than 10 rows exist and enabled otherwise.
			if (sortOnlineItems.Count > 10) {
				GameObject.Find("FriendSelectPlane").GetComponent<UWhereToStopOnChild>().enabled =false; //stop
			}
			else{
				GameObject.Find("FriendSelectPlane").GetComponent<UWhereToStopOnChild>().enabled =true;	//unstop
			}
		}
		modify = true;
		// A rebuild shows every row. If the friends view was showing, Befirend is cleared first
		// because OnLineFriendInit only acts when it is false; the friends view is then reapplied.
		if(Befirend){
			Befirend = false;
			OnLineFriendInit();
		}
		print("onlinecount:::"+count);
		if(count>0){
			GameObject coverflow = GameObject.Find("CoverFlow");
			// Each link is checked before desks[currentIndex] is indexed: the object exists, the
			// index is non-negative and desks is non-empty.
			if(coverflow!=null && newcoverflow.currentIndex > -1 && coverflow.GetComponent<newcoverflow>().desks!=null && coverflow.GetComponent<newcoverflow>().desks.Length>0){
				coverflow.GetComponent<newcoverflow>().desks[newcoverflow.currentIndex].GetComponent<TableShowController>().isCenter = true;
			}
		}
	}
	
	public void OnLineFriendInit() {
		// The guard makes repeated calls do nothing while the friends view is already showing.
		if(!Befirend){
			gameObject.GetComponentInChildren<UISlicedSprite>().spriteName = "hallScene_onlineListNonActivity";
			OnLineFriendsScript.friendsObject.GetComponentInChildren<UISlicedSprite>().spriteName = "hallScene_onlineListActivity";
			foreach ( GameObject go in sortOnlineItems.Values ){
				go.SetActive(false);
			}
			for(int n =0; n < OnlineFriend.Count; n ++){
				GameObject friendRow = OnlineFriend[n];
				friendRow.SetActive(true);
				// Friends are restacked from the top in list order, so the third friend (n = 2)
				// lands at y = -56 whatever its row in the full list.
				friendRow.transform.localPosition = new Vector3(0,n * itemHeight,0);
			}
			modify = true;
			Befirend = true;
		}   
	}
	public void AddOnlineItem(NChatInfo tmp){
		// A uid that already has a row is ignored, which keeps the Dictionary.Add below from
		// throwing.
		if(sortOnlineItems.ContainsKey(tmp.uid))return;
		GameObject eachOnlinePlayer = Instantiate(tmpObject, transform.position, transform.rotation) as GameObject;
		eachOnlinePlayer.GetComponent<FriendInfoitem>().setfriendInfo(tmp);
		eachOnlinePlayer.transform.parent = grid.transform ;
		eachOnlinePlayer.transform.localScale = new Vector3(1,1,1);
		modify = true;
		bool isFriend = FPanelData.isMyFriend(tmp.uid);
		// While the friends view is showing, the new row is not positioned and non-friend rows are
		// hidden. In the full view it goes after the existing rows: with 5 rows it lands at 5 *
		// -28 = -140.
		if(Befirend){
			if(!isFriend){
				eachOnlinePlayer.SetActive(false);
			}
		}else{
			eachOnlinePlayer.transform.localPosition = new Vector3(0,sortOnlineItems.Count * itemHeight,0);
		}
		// The row is added only after its position is computed, so that Count was still the new
		// row's index.
		sortOnlineItems.Add(tmp.uid,eachOnlinePlayer);
		if(isFriend){
			OnlineFriend.Add(eachOnlinePlayer);
		}
	}

	public void deleteOnlineItem(int id) {
		if(!sortOnlineItems.ContainsKey(id)) return;
		GameObject eachOnlinePlayer = sortOnlineItems[id];
		// The row is removed from OnlineFriend only when the uid is currently a friend.
		if(FPanelData.isMyFriend(id))
			OnlineFriend.Remove(eachOnlinePlayer);
		Destroy(eachOnlinePlayer);
		sortOnlineItems.Remove(id);
		// Destroy takes effect at the end of the frame. The modify flag lets LateUpdate reposition
		// the grid to close the gap.
		modify = true;
	}
	void OnPress(bool pressed){
		// The view switches on release only.
		if(pressed)return;
		if(Befirend){
			gameObject.GetComponentInChildren<UISlicedSprite>().spriteName = "hallScene_onlineListActivity";
			OnLineFriendsScript.friendsObject.GetComponentInChildren<UISlicedSprite>().spriteName = "hallScene_onlineListNonActivity";
			
			for(int n =0; n < OnlineFriend.Count; n ++){
				OnlineFriend[n].SetActive(false);
			}
			int row = 0;
			// Every row is shown again and restacked in the dictionary's enumeration order.
			foreach ( GameObject go in sortOnlineItems.Values ){
				go.SetActive(true);
				go.transform.localPosition = new Vector3(0,row * itemHeight,0);
				row ++;
			}
			modify = true;
			Befirend = false;
		}
	}
}
