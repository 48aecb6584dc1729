/*
 * Builds a room table. It creates seven header buttons with localized captions, laid out per
 * device, then one TableInfoItem row per room in HallInfo.instance.roomlist under ListViewPanel's
 * grid. A header click reaches TableInfoButtonClicked, which sorts currentRooms by that column and
 * rebinds the existing rows to the sorted rooms by position. Lock icons show when the player's
 * chip count is below a room's minBringChip. OnActivate refreshes the icons and also runs whenever
 * the bound player's golds change, through the setGolds setter. The static can*Enter helpers check
 * other room lists with their own rules.
 */
using UnityEngine;
using hs.framework.data.binding;
using hs.framework;
using System.Collections;
using Cyrador.Game;
using System.Collections.Generic;
public class TabelInfoScript : MonoBehaviour {
	public GameObject ListViewPanel;
	public GameObject TableInfo;
	public GameObject TableInfoButton;
	private int counter;
	public GameObject panel;
	/// <summary>
	/// The array is static, so it holds the header buttons of the most recently started instance.
	/// </summary>
	public static GameObject[] tmps = new GameObject[7];
	private string[] buttonName = new string[7];
	private SortTemplate<RoomInfo>  sorttest;
	private List<GameObject> tmproomlist = new List<GameObject>();
	public List<RoomInfo> currentRooms = new List<RoomInfo>();
	public static GameObject InfoButton = null;
	private bool isShowlock = true;
	public List<GameObject> roomlocks = new List<GameObject>();
	/// <summary>
	/// The setter ignores the value; a change of golds serves only as a trigger to refresh the lock
	/// icons.
	/// </summary>
	public long  setGolds{		
		set{
			OnActivate();
		}
	}
	
	
	
	void Awake () {
		// The shared row registry is emptied so that it holds only rows that register in their own
		// Awake after this point.
		TableInfoItem.items.Clear();
		buttonName.SetValue("ID", 0);
		buttonName.SetValue(LangPack.getLang("room_name",""), 1);
		buttonName.SetValue(LangPack.getLang("betleast",""), 2);
		buttonName.SetValue(LangPack.getLang("basechip",""), 3);
		buttonName.SetValue(LangPack.getLang("minboss",""), 4);
		buttonName.SetValue(LangPack.getLang("online",""), 5);
		buttonName.SetValue(LangPack.getLang("state",""), 6);
	}
	
	// Use this for initialization
	void Start () {
		// This is the same List object as roomlist, not a copy. Sorting currentRooms therefore
		// reorders HallInfo.instance.roomlist, and canEnter(n) keeps matching row n.
		currentRooms = HallInfo.instance.roomlist;
		for(int n = 0; n < 7; n++){
			tmps[n] = Instantiate(TableInfoButton ,transform.localPosition , Quaternion.identity) as GameObject;
			BGTools.FindChild(tmps[n] ,"UILabel").GetComponent<UILabel>().text = buttonName[n];
			tmps[n].GetComponent<TableInfoButtonsScript>().index = n;
			tmps[n].transform.parent = panel.transform;
			tmps[n].transform.localScale = new Vector3(1,1,1);
			
		}
		//Iphone
		if(Base.IOS_IPHONE){
			for(int n = 0;n < 7;n ++){
			tmps[n].GetComponentInChildren<UILabel>().cachedTransform.localScale = new Vector3(24,24,1);
			}
			// Headers get fixed positions only on iPhone, iPad or PC; on other platforms they stay
			// where they were instantiated.
			tmps[0].transform.localPosition = new Vector3(-390,72,-1);
			tmps[1].transform.localPosition = new Vector3(-295,72,-1);
			tmps[2].transform.localPosition = new Vector3(-200,72,-1);
			tmps[3].transform.localPosition = new Vector3(-100,72,-1);
			tmps[4].transform.localPosition = new Vector3(-6,72,-1);
			tmps[5].transform.localPosition = new Vector3(90,72,-1);
			tmps[6].transform.localPosition = new Vector3(160,72,-1);
			
		}
		//Ipad
		else if(Base.IOS_IPAD||Base.PC){
			tmps[0].transform.localPosition = new Vector3(-200,-38,0);
			tmps[1].transform.localPosition = new Vector3(-120,-38,0);
			tmps[2].transform.localPosition = new Vector3(-39,-38,0);
			tmps[3].transform.localPosition = new Vector3(20,-38,0);
			tmps[4].transform.localPosition = new Vector3(94,-38,0);
			tmps[5].transform.localPosition = new Vector3(170,-38,0);
			tmps[6].transform.localPosition = new Vector3(230,-38,0);
		}
		int count = 0;
		if(HallInfo.instance.roomlist !=null){
			
			count = HallInfo.instance.roomlist.Count;
			for(int n = 0; n <count;n ++){
				RoomInfo roomInfo = HallInfo.instance.roomlist[n];
				Debug.Log(roomInfo.tableName);
				InfoButton = Instantiate(TableInfo , new Vector3(0,0,0) , Quaternion.identity) as GameObject;
				InfoButton.GetComponent<TableInfoItem>().setRoomInfo(roomInfo);
				InfoButton.GetComponent<TableInfoItem>().index = n ;
				Destroy(InfoButton.GetComponent<UIPanel>());
				InfoButton.transform.parent = ListViewPanel.transform ;
				InfoButton.transform.localScale = new Vector3(1,1,1);
				// Every row starts at the same spot, and the grid reposition requested below lays
				// them out.
				InfoButton.transform.localPosition = new Vector3(0,-90,-1);
				// Rows the player cannot afford show their lock and are collected in roomlocks.
				BGTools.FindChild(InfoButton, "Roomlock").active = !canEnter(n);
				if(BGTools.FindChild(InfoButton, "Roomlock").active)
					roomlocks.Add(InfoButton);
				tmproomlist.Add(InfoButton);
			ListViewPanel.GetComponent<UIGrid>().repositionNow = true;
			}
		}
		// One-way binding from the player's golds to setGolds. OnDestroy removes it.
		Binding.bind(HallInfo.instance.player ,this, DataUtil.Hash("golds", "setGolds")
			,BindingMode.ONE_WAY);
	}
	
	void OnDestroy() {
		
		Binding.unbind(HallInfo.instance.player,this);
		
	}
	
	void OnActivate(){
		// The checkbox decides whether lock icons may show at all.
		isShowlock = GameObject.Find("LockedCheckbox").GetComponent<UICheckbox>().isChecked;
		int count =0;
		if(HallInfo.instance.roomlist != null){
			// Rows are paired with rooms by position, so items[n] refers to roomlist[n]. The loop
			// relies on roomlist having at least as many entries as items.
			count = TableInfoItem.items.Count ;
		
			for(int n = 0; n < count; n++){
				RoomInfo roomInfo = HallInfo.instance.roomlist[n];
				TableInfoItem.items[n].ilock.gameObject.active = isShowlock && !canEnter(n);
			}
		}
	}
	
	public void TableInfoButtonClicked(int index){ 
		// This instance is used only for its type, which tells SortTemplate which class to read
		// the named field from.
		RoomInfo roomInfo= new RoomInfo();
		switch(index){
		  case 0:
			// A single counter is shared by all columns, so the direction flips on every click
			// whatever the column. For example, clicking ID sets counter to 1 and sorts ascending;
			// clicking name next sets it to 2 and sorts descending.
			counter++;
			if(counter%2 == 1){
				sorttest = new SortTemplate<RoomInfo>(roomInfo.GetType(),"rid" ,SortOrder.Direction.ASC);
				currentRooms.Sort(sorttest);
			}else{
				sorttest = new SortTemplate<RoomInfo>(roomInfo.GetType(),"rid" ,SortOrder.Direction.DESC);
				currentRooms.Sort(sorttest);
			}	
			break;
			
		  case 1:
			counter ++;
			if(counter % 2 == 1){
					sorttest = new SortTemplate<RoomInfo>(roomInfo.GetType(),"tableName" ,SortOrder.Direction.ASC);
				currentRooms.Sort(sorttest);
			}else{
			sorttest = new SortTemplate<RoomInfo>(roomInfo.GetType(),"tableName" ,SortOrder.Direction.DESC);
			 
			currentRooms.Sort(sorttest);
			}
			break;
			
			
		   case 2:
			counter ++;
			if(counter % 2 == 1)	{
				sorttest = new SortTemplate<RoomInfo>(roomInfo.GetType(),"betLeast" ,SortOrder.Direction.ASC);
				currentRooms.Sort(sorttest);
			}else{
			sorttest = new SortTemplate<RoomInfo>(roomInfo.GetType(),"betLeast" ,SortOrder.Direction.DESC);
			
			currentRooms.Sort(sorttest);
			}
			break;
			
		   case 3:
			counter ++;
			if(counter % 2 == 1){
				sorttest = new SortTemplate<RoomInfo>(roomInfo.GetType(),"baseChip" ,SortOrder.Direction.ASC);
			   currentRooms.Sort(sorttest);
			   }else{
			
			sorttest = new SortTemplate<RoomInfo>(roomInfo.GetType(),"baseChip" ,SortOrder.Direction.DESC);
			
			currentRooms.Sort(sorttest);
			}
			break;
		   case 4:
			counter ++;
			if(counter %2 ==1){
				sorttest = new SortTemplate<RoomInfo>(roomInfo.GetType(),"minbosscoin" ,SortOrder.Direction.ASC);
				currentRooms.Sort(sorttest);	
			}	else{
				sorttest = new SortTemplate<RoomInfo>(roomInfo.GetType(),"minbosscoin" ,SortOrder.Direction.DESC);
				
				currentRooms.Sort(sorttest);	
			}
			break;
		   case 5:
			counter ++;
			if(counter %2 ==1){
				sorttest = new SortTemplate<RoomInfo>(roomInfo.GetType(),"onlineNum" ,SortOrder.Direction.ASC);
				currentRooms.Sort(sorttest);	
			}	else{
				
				sorttest = new SortTemplate<RoomInfo>(roomInfo.GetType(),"onlineNum" ,SortOrder.Direction.DESC);
				
				currentRooms.Sort(sorttest);	
			}
			break;
			
		  // Index 6, the state column, does not sort, but the rows are still rebound and the locks
		  // refreshed.
		  default :break;
		}
		// Rows keep their places; only their bound RoomInfo changes. This needs currentRooms to
		// have at least as many entries as tmproomlist.
		for(int m = 0; m < tmproomlist.Count; m ++){
			GameObject go = tmproomlist[m];
			go.GetComponent<TableInfoItem>().setRoomInfo(currentRooms[m]);
		}
		OnActivate();
	}
	
	/// <summary>
	/// A room can be entered when chip is at least minBringChip: chip 500 against a minimum of 500
	/// returns true.
	/// </summary>
	public static bool canEnter(int index){
		if(HallInfo.instance.player.chip >= HallInfo.instance.roomlist[index].minBringChip)
			return true;
		return false;
	}
	public static bool canBaccEnter(int index){
		if(HallInfo.instance.player.chip >= HallInfo.instance.baccRoomlist[index].minBringChip)
			return true;
		return false;
	}
	public static bool canRouEnter(int index){
		Debug.LogError ("rouRoomlist__"+HallInfo.instance.rouRoomlist.Count+"/index__"+index);
		if(HallInfo.instance.player.chip >= HallInfo.instance.rouRoomlist[index].minBringChip)
			return true;
		return false;
	}
	public static bool canBastEnter(int index){
		// An out-of-range index returns false. Otherwise golds have to be strictly greater than
		// minGoldValue. Tiers 0 and 1 need nothing more, tier 2 needs vip or seniorVip, tier 3
		// needs seniorVip, and any other index is false.
		if(HallBastRoomEvent.Bast_RoomInfo.Count <= index)return false;
		if(HallInfo.instance.player.chip>System.Convert.ToInt64(HallBastRoomEvent.Bast_RoomInfo[index].minGoldValue))
		{
			switch(index)
			{
			case 0:return true;
			case 1:return true;
			case 2:
				if((HallInfo.instance.player.vip>0)||(HallInfo.instance.player.seniorVip>0))
					return true;
				else return false;
			case 3:
				if((HallInfo.instance.player.seniorVip>0))
					return true;
				else return false;
			default : return false;
			}
		}
		else
			return false;
	}
	/// <summary>
	/// Scans the quick-join table for gameid, whose entries map a config id to a [start, end] gold
	/// range. Id 4 has no upper bound. The first match in Hashtable enumeration order is returned,
	/// and 0 when nothing matches. For example, with 1500 golds an entry 2 -&gt; [1000, 5000]
	/// returns 2.
	/// </summary>
	public static int canQuickEnter(string gameid){
		long gold = HallInfo.instance.player.golds;
		Hashtable quickJoin = HallInfo.instance.quickJoin[gameid] as Hashtable;
		foreach ( System.Collections.DictionaryEntry quickJoinConfig in quickJoin )
		{
			ArrayList curConfig = (ArrayList)quickJoinConfig.Value;
			int configId = System.Convert.ToInt32(quickJoinConfig.Key);
			long startOfCondition = System.Convert.ToInt64(curConfig[0]);
			long endOfCondition = System.Convert.ToInt64(curConfig[1]);			
			if(configId == 4){
				if(gold >= startOfCondition){
					return configId;
				}
			}else{
				if(gold >= startOfCondition && gold <= endOfCondition){
					return configId;
				}
			}	
		}
		return 0;
	}
}
