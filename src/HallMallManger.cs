/*
 * Runs the hall item shop: it parses a JSON item payload into a shop list and an owned-item list
 * of FPPropInfo, builds one prefab row per entry under two grids, and switches between the grids
 * with two tab buttons. Awake publishes the instance as intance, routes HallMenu's item red-dot
 * count into the tab badge, and binds the player's golds and stones to the two labels. Start wires
 * the buttons, fires the list request and polls FPanelData.ProplistStr through diamondCallback
 * until data arrives. Buying and activating post HTTP requests whose callbacks re-fetch the owned
 * list, play tweens and update shared HallInfo counters. The spinner in load and the pending
 * request id in handlerid are shared state, and deletLoading clears both.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using Cyrador.Game;
using hs.framework.data.binding;
using DG.Tweening;

public class HallMallManger : MonoBehaviour {
	
	
	public UUIEventListener backButt;
	
	public GameObject boxImage;
	
	public UUIEventListener propButt;						// 商城
	public UUIEventListener myProp;							// 我的道具
	
	public Text  golds;										//金币
	public Text  stones;									//钻石
	public Text  discountPrice;							// 优惠价
	
	public Transform      propGrid;								// 道具列表
	public Transform 	  myPropGrid;							// 我的道具列表
	public GameObject     panel;
	public Transform      buyPropAnimation;						// 购买道具的动画			
	public HallProplistInfo currentPropScript;					// 当前选中的道具		
	
	/// <summary>
	/// Assigned in Awake; diamondCallback returns early while it is null.
	/// </summary>
	public static HallMallManger intance = null;
	
	public Image myPropHot;  			//我的道具提示红点
	/// <summary>
	/// Raised by buySeniorViplistener after it hands over to the shop panel; nothing in this class
	/// lowers it again.
	/// </summary>
	public static bool IsRest;			//判断VIP返回剩余时间更新
	public GameObject noMypropTip;      //暂无道具
	
	public GameObject hall_proplistItem;
	
	#region 大厅道具小红点提示
	/// <summary>
	/// Written by HallMenu._callBack. Any count above zero shows the red dot, and zero or less
	/// hides it. Writes are dropped when myPropHot is unassigned.
	/// </summary>
	public int SetPropPointNum
	{
		set
		{
			if(null == myPropHot) 
			{
				return;
			}
			myPropHot.enabled = value > 0;
		}
	}
	#endregion

	#region 金币与钻石数绑定
	/// <summary>
	/// These two setters are the targets of the binding made in Awake; the bound value is turned
	/// into its decimal string and passed through NumberUtil.formatAddDou before display.
	/// </summary>
	public long SetGolds
	{
		set                
		{
			golds.text = NumberUtil.formatAddDou(value.ToString());
		}
	}

	public long SetStones
	{
		set                
		{
			stones.text = NumberUtil.formatAddDou(value.ToString());
		}
	}
	#endregion


	/// <summary>
	/// Shop entries in display order: count_card rows with pid 31 or 39, then package rows with pid
	/// 7 or 8, then every card row. diamondObj holds one row per entry at the same index.
	/// </summary>
	private List<FPPropInfo> diamondList = new List<FPPropInfo>();   	    // 所有的钻石道具列表
	/// <summary>
	/// Owned entries in display order: amount rows with pid 31 or 39 and a positive amount, then
	/// every smile row, then every diamond row. myDiamondObj mirrors it by index.
	/// </summary>
	public List<FPPropInfo> myDiamondList = new List<FPPropInfo>();			// 所有的我的道具列表			

	/// <summary>
	/// Filled from all_card and used only to override Purpose for owned pid 30. It is replaced only
	/// when a non-empty all_card arrives, so otherwise the old contents survive.
	/// </summary>
	public List<FPPropInfo> myCardsDetailList = new List<FPPropInfo>();

	public List<HallProplistInfo> diamondObj = new List<HallProplistInfo>();	  // 钻石道具列表
	public List<HallProplistInfo> myDiamondObj = new List<HallProplistInfo>();    // 我的道具列表
	
	private GameObject load;
	/// <summary>
	/// Id of the pending purchase request. Only BuyDiamondReq sets it, so deletLoading can cancel
	/// only that request.
	/// </summary>
	private int handlerid = 0;
	
	void Awake()
	{
		intance = this;
		// HallMenu invokes this static delegate whenever its item count changes, so the tab badge
		// follows the hall badge; a newer instance overwrites the delegate.
		HallMenu._callBack = (int num)=>{ SetPropPointNum = num; };
		
		// The hash pairs each source field with a setter on this object: golds goes to SetGolds
		// and stones goes to SetStones.
		Binding.bind(HallInfo.instance.player,this,DataUtil.Hash("golds","SetGolds","stones","SetStones"));
	}
	// Use this for initialization
	void Start () {



		propButt.onClick += proplistener;
		myProp.onClick += myProplistener;
		backButt.onClick += backlistener;
		// Stays hidden until diamondCallback decodes a JSON table.
		panel.SetActive(false);

		HallStartAllPointUrl.DiamondListUrl ();						// 发起钻石道具请求
		
		// diamondCallback reads FPanelData.ProplistStr and takes no argument. The first read comes
		// two seconds after Start, and it reschedules itself while the string is still null.
		FrameDelayCall.AddTime (()=>{
			diamondCallback();
		},2f);
		
		showLoading();
		
	}
	
	public void showLoading(){
		// Removes any earlier spinner and cancels a pending purchase before showing a new spinner
		// centred on this panel.
		deletLoading ();
		///显示loading
		load = FPAlertDialog.showloading (transform,Vector3.zero);
	}
	
	void OnDestroy(){
		// Each button is null-checked because it may already be destroyed during teardown.
		if (propButt != null) {		
			propButt.onClick -= proplistener;
		}
		if (myProp != null) {
			myProp.onClick -= myProplistener;
		}
		if (backButt != null) {
			backButt.onClick -= backlistener;
		}


		
	}
	
	
	void backlistener( GameObject obj )
	{
		SoundsManager.Tap ();
		
		// Only hides the panel; the lists, rows and bindings stay as they are.
		gameObject.SetActive (false);
	}
	
	
	// 道具列表（钻石）
	public void proplistener( GameObject obj )
	{
		SoundsManager.Tap ();

		// The clicked tab and the other tab get opposite flags and colours; myProplistener repeats
		// this with the roles swapped.
		BGTools.changeButtUI(obj.transform,false,new Color(0.92156863f,0.9647059f,0.99215686f));
		BGTools.changeButtUI(myProp.transform,true,new Color(1,0.99215686f,0.9372549f));

		// The grids' parents are toggled, so only one list is visible at a time.
		myPropGrid.parent.gameObject.SetActive(false);
		propGrid.parent.gameObject.SetActive(true);

		// The grid layout is run again once its container is active.
		propGrid.GetComponent<UpdateGrid_WidthOrHight> ().gridlayoutGroup ();
		
	}
	
	// 我的道具列表
	void myProplistener( GameObject obj )
	{
		SoundsManager.Tap ();
		
		BGTools.changeButtUI(obj.transform,false,new Color(0.92156863f,0.9647059f,0.99215686f));
		BGTools.changeButtUI(propButt.transform,true,new Color(1,0.99215686f,0.9372549f));
		
		myPropGrid.parent.gameObject.SetActive(true);
		propGrid.parent.gameObject.SetActive(false);


		myPropGrid.GetComponent<UpdateGrid_WidthOrHight> ().gridlayoutGroup ();

		// The empty-list tip is shown only when there are no owned rows at all.
		if(myDiamondObj.Count>0)
		{
			noMypropTip.SetActive(false);
		}else{
			noMypropTip.SetActive(true);
		}

	}
	
	// 购买道具（高级VIP）
	void buySeniorViplistener( GameObject obj )
	{

		SoundsManager.Tap ();
		// Acts only while a HallShopManger instance exists. It moves this panel back, moves the
		// shop panel in, opens it and simulates a click on its chip tab, then raises IsRest.
		if (HallShopManger.intance)
		{

			transform.GetComponent<PositionTween>().ReturnPosition();    //道具返回
			
			HallShopManger.intance.GetComponent<PositionTween>().SetPositon(); //PositionTween 购买界面
			
			HallShopManger.intance.showPanel(true);
			HallShopManger.intance.listener(HallShopManger.intance.buyChipButt.gameObject);   //2以上vip返回
			IsRest = true;  //判断VIP返回剩余时间更新

		}
	}

	void OpenShopPanel(GameObject obj)
	{
		// Dialog callback from BuyDiamondReq when stones are short; it broadcasts the shop-panel
		// event with argument 2.
		API.Broadcast("ComEvent::SHOW_SHOPPANEL", 2);
	}
	
	// 减少转圈的特效
	void deletLoading(){
		// Safe to call repeatedly: each part runs only while there is something to clear.
		if(load!=null){
			DestroyImmediate(load);
			load=null;
		}
		if(handlerid>0){
			BGHttpRequest.cancelRequest(handlerid);
			handlerid = 0;
		}
	}
	
	
	// 发起道具商城请求
	public void  DiamondListReqUrl()
	{
		string url = Configs.HttpServerUrl + "/main/purpose.php?sessionKey=" + UserData.sessionKey;
		Debug.LogError ("DiamondListReq----"+Configs.HttpServerUrl + "/main/purpose.php");
	}

	// 发起我的道具商城请求
	public void  RefashMyDiamondListReq()
	{
		string url = Configs.HttpServerUrl + "/main/purpose.php?sessionKey=" + UserData.sessionKey;
		Debug.LogError ("myDiamondListUrl----"+Configs.HttpServerUrl + "/main/purpose.php");
		// The raw reply goes to MyDiamondCallback, which re-parses only the owned list. The
		// request id is not stored, so deletLoading does not cancel this request.
		BGHttpRequest.simpleRequest(MyDiamondCallback,BGHttpRequest.RequestType.TEXT, url, false,false);
		// The old spinner is destroyed directly rather than through deletLoading, so a pending
		// purchase request is not cancelled. The new spinner covers only the owned-item list.
		if(load!=null){
			DestroyImmediate(load);
		}
		load = FPAlertDialog.showloading (myPropGrid.parent,Vector3.zero);
	}
	
	// 处理钻石道具的回调
	
	public void diamondCallback()
	{
		// Every attempt, including each retry, clears the old spinner (also cancelling a pending
		// purchase) and shows a fresh one.
		deletLoading ();

		if (intance == null) {
			return;
		}
		load = FPAlertDialog.showloading (intance.transform,Vector3.zero);


		// Retries after a delay of 200 while either the payload string or the row prefab is
		// missing.
		if( FPanelData.ProplistStr == null || hall_proplistItem ==null ) { // 没有数据
			FrameDelayCall.Add( ()=>
			                   {
				diamondCallback();
			},200);
			return;
		}

		deletLoading ();


		string diamondStr = FPanelData.ProplistStr;
				
		
		// An empty string, or JSON that is not an object, ends the call quietly with the panel
		// still hidden.
		if (string.IsNullOrEmpty (diamondStr)) {//没有数据
			return;
		}
		
		Hashtable retTable = MiniJSON.jsonDecode (diamondStr) as Hashtable;
		
		if (retTable == null) {//没有数据
			return;
		}

		// Shown as soon as the JSON decodes to a table, even if props_new turns out to be missing.
		panel.SetActive(true);

		Hashtable shopInfoTable = retTable ["props_new"] as Hashtable;
		
		if (shopInfoTable==null) {//没有商城道具信息
			
			return;
		}


		ArrayList cardList = shopInfoTable["card"] as ArrayList;
		ArrayList packagelist = shopInfoTable["package"] as ArrayList;
		ArrayList count_cardlist = shopInfoTable ["count_card"] as ArrayList;
		ArrayList  _myCardsDetaillist = shopInfoTable ["all_card"] as ArrayList;
		// The shop list must be built before the owned list, because ShowMyDiamondItems copies
		// Purpose from diamondObj by pid.
		ProcessDiamondListData (cardList,packagelist,count_cardlist);
		// The owned-item arrays sit at the top level of the reply, beside props_new rather than
		// inside it.
		ArrayList  myDiamondData = retTable ["diamond"] as ArrayList;
		ArrayList  mySimleData = retTable ["smile"]  as  ArrayList;
		ArrayList  myPaoguanData = retTable ["amount"] as ArrayList;
		ProcessMyDiamondListData (myDiamondData,mySimleData,myPaoguanData,_myCardsDetaillist);


		// Selects the shop tab only when at least one shop row was built; otherwise the tab state
		// is left unchanged.
		if (diamondObj.Count > 0)
		{
			proplistener(propButt.gameObject);
		}
	}
	
	// 处理我的钻石道具的回调
	void MyDiamondCallback(System.Object Data)
	{
		// A null reply reissues the whole request after a delay of 200, so a server that keeps
		// failing is retried indefinitely.
		if( Data == null || hall_proplistItem ==null ) { // 没有数据
			FrameDelayCall.Add( ()=>
			                   {
				RefashMyDiamondListReq();
			},200);
			return;
		}
		
		deletLoading ();

		string diamondStr = Data.ToString ();		
		
		Hashtable retTable = MiniJSON.jsonDecode (diamondStr) as Hashtable;
		
		if (retTable == null) {//没有数据
			return;
		}
		
		Hashtable shopInfoTable = retTable ["props_new"] as Hashtable;

		// props_new is optional here. Without it all_card is null, and myCardsDetailList keeps its
		// earlier contents.
		ArrayList _myCardsDetaillist = shopInfoTable != null ? shopInfoTable ["all_card"] as ArrayList : null;
		ArrayList  myDiamondData = retTable ["diamond"] as ArrayList;
		ArrayList  mySimleData = retTable ["smile"]  as  ArrayList; 
		ArrayList  myPaoguanData = retTable ["amount"] as ArrayList;
		ProcessMyDiamondListData (myDiamondData,mySimleData,myPaoguanData,_myCardsDetaillist);
	}
	
	// 解析钻石道具列表
	void ProcessDiamondListData(ArrayList cardList,ArrayList packagelist,ArrayList count_cardlist)
	{
		
		// Rebuilt from scratch in three passes. The order of the passes is the display order of
		// the rows.
		diamondList.Clear ();

		//套餐信息
		if (count_cardlist != null && count_cardlist.Count > 0){
			for (int i=0;i<count_cardlist.Count;i++)
			{
				FPPropInfo _diamondInfo = new FPPropInfo();
				// Each count_card entry must be a table holding every key read below; only pid 31
				// and pid 39 are kept.
				Hashtable countTable=count_cardlist[i] as Hashtable;
				_diamondInfo.Pid = countTable["pid"].ToString();
				if(_diamondInfo.Pid == "31" || _diamondInfo.Pid == "39"){
					_diamondInfo.Pid = countTable["pid"].ToString();
					_diamondInfo.Pchips = countTable["pchips"].ToString();
					_diamondInfo.Pstones = countTable["pstones"].ToString();
					_diamondInfo.Poristones = countTable["poristones"].ToString();
					_diamondInfo.Bonuscharms = countTable["bonuscharms"].ToString();
					_diamondInfo.Bonuschips = countTable["bonuschips"].ToString();
					_diamondInfo.Timelen = countTable["timelen"].ToString();
					_diamondInfo.Purpose = countTable["purpose"].ToString();
					diamondList.Add(_diamondInfo);
				}
			}
		}

		if (packagelist != null && packagelist.Count > 0)
		{
			for (int i = 0; i<packagelist.Count; i++)
			{
				Hashtable cardTable = packagelist[i] as Hashtable;
				if( cardTable != null )
				{
					FPPropInfo _diamondInfo = new FPPropInfo();
					_diamondInfo.Pid = cardTable["pid"].ToString();

					// Package entries are kept only for pid 7 or 8. Purpose goes through
					// Convert.ToString, so a null value becomes an empty string instead of
					// throwing.
					if(_diamondInfo.Pid == "7" || _diamondInfo.Pid == "8" ){

						_diamondInfo.Pchips = cardTable["pchips"].ToString();
						_diamondInfo.Pstones = cardTable["pstones"].ToString();
						_diamondInfo.Poristones = cardTable["poristones"].ToString();
						_diamondInfo.Bonuscharms = cardTable["bonuscharms"].ToString();
						_diamondInfo.Bonuschips = cardTable["bonuschips"].ToString();
						_diamondInfo.Timelen = cardTable["timelen"].ToString();
						_diamondInfo.Purpose = Convert.ToString(cardTable["purpose"]);
						diamondList.Add(_diamondInfo);
					}

				}
			}
		}

		if( cardList != null && cardList.Count > 0 )
		{
			for( int i = 0; i < cardList.Count; i++ ) 
			{
				Hashtable cardTable = cardList[i] as Hashtable;
				if( cardTable != null )
				{
					FPPropInfo _diamondInfo = new FPPropInfo();
					_diamondInfo.Pid = cardTable["pid"].ToString();
					_diamondInfo.Pchips = cardTable["pchips"].ToString();
					_diamondInfo.Pstones = cardTable["pstones"].ToString();
					_diamondInfo.Poristones = cardTable["poristones"].ToString();
					_diamondInfo.Bonuscharms = cardTable["bonuscharms"].ToString();
					_diamondInfo.Bonuschips = cardTable["bonuschips"].ToString();

					//新砸蛋 入池有首次获得 - 领取数量限制标记

					if(cardTable.ContainsKey("first_bonus")){
						_diamondInfo.FirstBonus = cardTable["first_bonus"].ToString();
					}else{
						_diamondInfo.FirstBonus = "0";
					}


					_diamondInfo.Timelen = cardTable["timelen"].ToString();
					diamondList.Add(_diamondInfo);
				}
			}

		}
		 

		
		// The UI rows are rebuilt at once from the new list.
		ShowDiamondItems();
	}
	
	
	
	// 解析我的钻石道具列表
	void ProcessMyDiamondListData(ArrayList myDiamondData,ArrayList mySimleData,ArrayList myPaoguanData,ArrayList _myCardsDetaillist)
	{
		myDiamondList.Clear ();

		if( myPaoguanData != null && myPaoguanData.Count > 0 ) 
		{
			for( int i = 0; i < myPaoguanData.Count; i++ ) 
			{
				Hashtable myPaoguanTable = myPaoguanData[i] as Hashtable;
				// int.Parse throws on a non-numeric amount. For example, amount "0" is skipped;
				// amount "3" is kept with pid 31, but dropped with pid 5 by the pid check below.
				if(myPaoguanTable != null && myPaoguanTable.ContainsKey("amount") && int.Parse(myPaoguanTable["amount"].ToString())>0)
				{
					FPPropInfo _diamondInfo = new FPPropInfo();
					_diamondInfo.Pid = myPaoguanTable["pid"].ToString();
					_diamondInfo.Amount  = myPaoguanTable["amount"].ToString();
					if(_diamondInfo.Pid == "31" || _diamondInfo.Pid == "39"){
						myDiamondList.Add(_diamondInfo);
					}
				}
			}
		}

		if( mySimleData != null && mySimleData.Count > 0 ) 
		{
			for( int i = 0; i < mySimleData.Count; i++ ) 
			{
				// Smile entries are kept for any pid and carry only pid and deadline.
				FPPropInfo _diamondInfo = new FPPropInfo();
				Hashtable mySimleTable = mySimleData[i] as Hashtable;
				_diamondInfo.Pid = mySimleTable["pid"].ToString();
				_diamondInfo.Deadline  = mySimleTable["deadline"].ToString();

				myDiamondList.Add(_diamondInfo);
			}
		}

		if( myDiamondData != null && myDiamondData.Count > 0 ) 
		{
			for( int i = 0; i < myDiamondData.Count; i++ ) 
			{
				Hashtable myDiamondTable = myDiamondData[i] as Hashtable;
				if( myDiamondTable != null )
				{
					FPPropInfo _diamondInfo = new FPPropInfo();
					_diamondInfo.Upid = myDiamondTable["upid"].ToString();
					_diamondInfo.Uid = myDiamondTable["uid"].ToString();
					_diamondInfo.Pid = myDiamondTable["pid"].ToString();
					_diamondInfo.Bonuschips = myDiamondTable["bonuschips"].ToString();
					_diamondInfo.Bonuscharms = myDiamondTable["bonuscharms"].ToString();
					_diamondInfo.Type  = myDiamondTable["type"].ToString();
					_diamondInfo.Createdate  = myDiamondTable["createdate"].ToString();
					_diamondInfo.Deadline  = myDiamondTable["deadline"].ToString();
					_diamondInfo.Usertime  = myDiamondTable["usetime"].ToString();
					_diamondInfo.Amount  = myDiamondTable["amount"].ToString();
					_diamondInfo.Status  = myDiamondTable["status"].ToString();
					myDiamondList.Add(_diamondInfo);
				}
			}

		}

		// The list is cleared only when a non-empty replacement is present.
		if (_myCardsDetaillist != null && _myCardsDetaillist.Count > 0) {
			myCardsDetailList.Clear();
			int listCount = _myCardsDetaillist.Count;
			for( int i = 0; i < listCount; i++ ) 
			{
				Hashtable cardTable = _myCardsDetaillist[i] as Hashtable;
				if( cardTable != null )
				{
					FPPropInfo _diamondInfo = new FPPropInfo();
					_diamondInfo.Pid = cardTable["pid"].ToString();
					_diamondInfo.Pchips = cardTable["pchips"].ToString();
					_diamondInfo.Pstones = cardTable["pstones"].ToString();
					_diamondInfo.Poristones = cardTable["poristones"].ToString();
					_diamondInfo.Bonuscharms = cardTable["bonuscharms"].ToString();
					_diamondInfo.Bonuschips = cardTable["bonuschips"].ToString();
					// purpose is optional in all_card and stays unset when absent.
					if (cardTable.ContainsKey("purpose")){
						_diamondInfo.Purpose =  Convert.ToString(cardTable["purpose"]);
					}
					myCardsDetailList.Add(_diamondInfo);
				}
			}
		}


		Debug.Log ("myPaoguanData----->" + (myPaoguanData == null ? 0 : myPaoguanData.Count) + "myDiamondData=" + (myDiamondData == null ? 0 : myDiamondData.Count));
		ShowMyDiamondItems ();
	}

	//查找钻石道具抛光卡
	bool findPolishCard(){
		bool _findPolishCard = false;
		for (int i=0; i<myDiamondObj.Count; i++) {
			if(myDiamondObj[i].fpPropInfo.Pid == "31"){
				_findPolishCard = true;
				break;
			}
		}
		return _findPolishCard;
	}

	//查找钻石信息  钻石里面的抛光卡
	private FPPropInfo FindPolishCard(){
		FPPropInfo _fpPropInfo = null;
		for (int i=0; i<diamondList.Count; i++) {
			if(diamondList[i].Pid == "31"){
				_fpPropInfo =diamondList[i];
				break;
			}
		}
		return _fpPropInfo;
	}

	// 显示钻石道具
	void ShowDiamondItems()
	{
		foreach (HallProplistInfo item in diamondObj){
			// DestroyImmediate removes the old children right away, so the layout pass at the end
			// of this method does not count them.
			DestroyImmediate(item.gameObject);//内存
		}
		diamondObj.Clear ();
		
		for( int i = 0; i < diamondList.Count; i++ ) 
		{			
			GameObject obj = GameObject.Instantiate(hall_proplistItem) as GameObject;//改成动态加载资源

			// The Lua script is bound before the row is configured.
			LuaHelper.bindingLua(obj,"hall/HallProplistInfo.lua");

			obj.transform.SetParent(propGrid);
			// SetParent keeps world transforms by default, so the scale is reset to one under the
			// grid.
			obj.transform.localScale = Vector3.one;
			
			
			HallProplistInfo df = obj.GetComponent<HallProplistInfo>();

			// Marked as a shop row; it shares its index with the diamondList entry.
			df._propType = HallProplistInfo.propType.MallProp;
			df.fpPropInfo = diamondList[i];
			
			diamondObj.Add(df);
		}
		//道具入池位置有问题
		propGrid.GetComponent<UpdateGrid_WidthOrHight> ().gridlayoutGroup ();
	}
	
	
	// 显示我的钻石道具
	void ShowMyDiamondItems()
	{
		foreach (HallProplistInfo item in myDiamondObj){
			DestroyImmediate(item.gameObject);//内存回收
		}
		myDiamondObj.Clear ();
		
		for( int i = 0; i < myDiamondList.Count; i++ ) 
		{
			GameObject obj = GameObject.Instantiate(hall_proplistItem) as GameObject;//改成动态加载资源

			LuaHelper.bindingLua(obj,"hall/HallProplistInfo.lua");

			obj.transform.SetParent(myPropGrid);
			obj.transform.localScale = Vector3.one;

			HallProplistInfo df = obj.GetComponent<HallProplistInfo>();
			df._propType = HallProplistInfo.propType.MyProp;
			df.fpPropInfo = myDiamondList[i];


			myDiamondObj.Add(df);		
		}
			
		myPropGrid.GetComponent<UpdateGrid_WidthOrHight> ().gridlayoutGroup ();

		// 设置我的道具列表项的详情

		for(int i=0;i<myDiamondObj.Count;i++)
		{
			FPPropInfo myPropInfo=myDiamondObj[i].fpPropInfo;
			for(int j=0;j<diamondObj.Count;j++)
			{
				FPPropInfo propInfo= diamondObj[j].fpPropInfo;
				if(myPropInfo.Pid==propInfo.Pid)
				{
					myPropInfo.Purpose = propInfo.Purpose;
				}
			}
			//因节日或活动显示加成信息
			if(myPropInfo.Pid=="30")
			{
				for(int j=0 ;j<myCardsDetailList.Count;j++)
				{
					FPPropInfo _cardPropInfo = myCardsDetailList[j];
					if(myPropInfo.Pid==_cardPropInfo.Pid)
					{
						myPropInfo.Purpose = _cardPropInfo.Purpose;
						break;
					}
				}
			}
		}
	}
	
	
	// 克隆对象
	private GameObject CloneObj( Transform parent , string name )
	{
		// The resource is loaded by name on each call, and the clone is placed at its parent's
		// origin at unit scale.
		GameObject obj = Instantiate(Resources.Load(name)) as GameObject;
		obj.transform.SetParent(parent);
		obj.transform.localScale = Vector3.one;
		obj.transform.localPosition = Vector3.zero;
		return obj;
	}
	
	// 购买道具
	public void  BuyDiamondReq(FPPropInfo _propInfo,GameObject currPropObj)
	{
		if (_propInfo == null) {
			return;
		}

		#region  金额不足 弹出商城提示
		// Pstones is parsed as Int64 and compared with the local balance. With stones 50 and
		// Pstones "80", only the pay_fail dialog appears, and its callback opens the shop.
		if (HallInfo.instance.player.stones < Convert.ToInt64(_propInfo.Pstones)) {
			FPAlertDialog.showDialog (gameObject, OpenShopPanel, FPAlertDialog.AlertStyle.Message, LangPack.getLang ("pay_fail"));

			return;
		}
		#endregion

		string url = Configs.HttpServerUrl + "/main/stones_golds.php?ac=diamond&pid="+_propInfo.Pid +"&sk="+UserData.sessionKey;

		Debuger.LogError ("BuyDiamondReq="+Configs.HttpServerUrl + "/main/stones_golds.php?ac=diamond&pid="+_propInfo.Pid);
		// The request id is kept in handlerid so that deletLoading, for example through
		// showLoading, can cancel it.
		handlerid = BGHttpRequest.simpleRequest(Data=>{
			#region 购买失败改变UI状态
			// A null reply only removes the spinner; nothing else changes.
			if(Data==null){
				deletLoading();
				return;
			}
			#endregion
			deletLoading ();
			string retData = Data.ToString ();
			
			
			if (string.IsNullOrEmpty (retData)) {//没有数据
				return;
			}
			
			Hashtable retTable = MiniJSON.jsonDecode (retData) as Hashtable;
			
			if (retTable!=null) {

				// "0" counts as success and "1" shows pay_fail; any other value is ignored.
				string ret = retTable ["ret"].ToString ();

				if(ret == "0"){//buy success

					// Pids 18 to 21 and 31 raise propPointNum, which HallMenu's binding shows as
					// its red dot and passes on to this panel's badge.
					if( _propInfo.Pid == "18" || _propInfo.Pid == "19" ||_propInfo.Pid == "20" || _propInfo.Pid == "21" ) {//buy Tip icon
						HallInfo.instance.pointInfo.propPointNum += 1;
					} else if (_propInfo.Pid == "31") {
						HallInfo.instance.pointInfo.propPointNum += 1;
					}
					RefashMyDiamondListReq();//刷新
					
					
					string golds = "-" + _propInfo.Pstones;
					// The text starts with "-", so TextAnim uses the minus prefab; for Pstones
					// "80" it shows "-80" rising beside the stones label.
					TextAnim(stones.transform.parent,new Vector3(150,-23,0),new Vector3(150,30,0),golds);
					
					// The balance is reduced locally only after the server reports success.
					HallInfo.instance.player.stones -= Convert.ToInt64(_propInfo.Pstones);//扣钻

					GameIPHONEMessageShowBoard.showBoard(LangPack.getLang("pay_success_props"));

					// An icon prefab for this pid flies from the bought row to a fixed point.
					GameObject currPropUIObj = currentPropUI(_propInfo.Pid);
					
					buyPropAnim(currPropUIObj,currPropObj);

					API.Broadcast("ComEvent::RESET_PLAYERINFO", string.Empty);


				}else if(ret=="1"){

					FPAlertDialog.showDialog (gameObject, null, FPAlertDialog.AlertStyle.Message, LangPack.getLang ("pay_fail"));
				}

			}
				
			
		},BGHttpRequest.RequestType.TEXT,url,false,false);

		string messages = Localization.instance.Get("NetworkAnomaly1");
		Transform tra = GameObject.Find("SCGUI/HallPanel").transform;
		// The spinner is shown after the request is issued, so it can receive the real handlerid.
		load =  FPAlertDialog.showloading (tra,Vector2.zero,null,messages,false,handlerid,true); 

	}

	//购买道具减少特效动画
	public void TextAnim(Transform parent, Vector3 startPos , Vector3 endPos ,string text)
	{
	
		Transform trans = null;
		// "+" is checked first. Text containing neither sign builds nothing and returns.
		if (text.Contains("+")) {
			trans = CloneObj(parent,"AddNumTextAnim").transform;
		} else if (text.Contains ("-")) {
			trans = CloneObj(parent,"JianNumTextAnim").transform;
		}

		if( null == trans ) 
		{
			return;
		}

		trans.localScale = new Vector3 (0.6f, 0.6f, 0.6f);
		
		trans.GetComponent<Text>().text = text;
		trans.localPosition = startPos;
		
		UGUI_TweenAlpha.Begin(trans.gameObject, 0.5f,1,0);
		
		// The label moves to endPos over 0.5 s. After a delay of 20 it moves 30 units higher over
		// another 0.5 s and is then destroyed.
		trans.DOLocalMove(endPos,0.5f).OnComplete(()=>
		                                                    {
			
			FrameDelayCall.Add(()=>
			                   {
				// Unity objects destroyed in the meantime compare equal to null, so these checks
				// stop the chain when the label is already gone.
				if( null == trans )
				{
					return;
				}
				trans.DOLocalMove(new Vector3(endPos.x,endPos.y + 30,0),0.5f).OnComplete(()=>
				                                                                     {
					if( null == trans )
					{
						return;
					}
					DestroyImmediate(trans.gameObject);
					trans = null;
				});
				
				UGUI_TweenAlpha.Begin(trans.gameObject, 0.4f,0,1);
				
			},20);
			
			
		});
	}
	
	
	// 购买道具结束的动画
	private void buyPropAnim(GameObject obj, GameObject currPropObj)
	{
		if(null == currPropObj)
		{
			return;
		}
		
		// The start point is the row's position plus the grid offset, moved down 75. A row at y
		// -200 in a grid at y 100 starts at (-350, -175).
		float posY = currPropObj.transform.localPosition.y + propGrid.localPosition.y - 75;
		float posX = -350;
		Vector3 startPos = new Vector3(posX,posY,0);
		
		obj.transform.localPosition = startPos;
		// The icon's "Text" child is hidden while it flies.
		obj.transform.FindChild("Text").GetComponent<Text>().gameObject.SetActive(false);
		
		Vector3 endPos = new Vector3(-160,130,0);//发光效果动画
		
		
		
		obj.transform.DOLocalMove(endPos,0.5f).OnComplete(()=>
		                                                  {
			FrameDelayCall.Add(()=>
			                   {
				if( null != obj )
				{
					DestroyImmediate(obj);
				}
				
			},20);
			
		});
	}
	
	
	// 发起购买钻石道具请求
	public void ActiveDiamondReq( FPPropInfo _propInfo )
	{
		if (_propInfo == null) {
			return;
		}
		string url =Configs.HttpServerUrl + "/main/purpose.php?ac=activeCard&sk="+UserData.sessionKey;
		
		BGHttpRequest.simpleRequest(data=>{
			
			// Any non-null reply counts as success. The overlay plays, propPointNum drops by one
			// but never below zero, and the owned list is re-fetched.
			if (data == null) {
				return;
			}

			PolishingCard();

			if (HallInfo.instance.pointInfo.propPointNum > 0){
				HallInfo.instance.pointInfo.propPointNum -=1;
			}
			RefashMyDiamondListReq ();

		}, BGHttpRequest.RequestType.TEXT, url, false,false);
		
	}
	
	public void PolishingCard(){
		// Spawned as a sibling of this panel and stretched to the root canvas size.
		GameObject  polishingGameObj = (GameObject)Instantiate(Resources.Load("ActiveCaiDiamondPrefab"));
		polishingGameObj.transform.parent = transform.parent;
		polishingGameObj.transform.localPosition = Vector3.zero;
		polishingGameObj.transform.localScale = Vector3.one;
		float rootW = UGUI_RootHelper.intance.mRootWidth;
		float rootH = UGUI_RootHelper.intance.mRootHight;
		polishingGameObj.GetComponent<RectTransform> ().sizeDelta = new Vector2(rootW, rootH);//拉伸铺满整个屏幕
	}

	
	/// <summary>
	/// A coroutine that plays the card sound after one second.
	/// </summary>
	IEnumerator delaySound()
	{
		yield return new WaitForSeconds(1.0f);
		SoundsManager.PolishCardSound();
		
		
	}
	
	
	// 显示道具UI
	private GameObject currentPropUI(string pid)
	{
		GameObject currPropUIObj;
		
		// The prefab is chosen by pid; for example, pid "31" loads PropUIPrefab/propImage_31. It
		// is parented to this panel and sized 90×90.
		string path = "PropUIPrefab/propImage_" + pid;
		
		currPropUIObj = CloneObj(transform,path);

		((RectTransform)currPropUIObj.GetComponent<RectTransform> ()).sizeDelta = new Vector2(90, 90);
		
		
		return currPropUIObj;
	}

}
