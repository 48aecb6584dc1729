/*
 * Shows a popup with another player's profile, avatar and social buttons, with at most one open at
 * a time, held in the static insance. newUserInfo closes any open popup, builds a new one with a
 * zoom-in tween, then stores the uid or username that Start uses to request the avatar image and
 * the profile JSON. requestSuccessed fills the labels and requestSuccessedTexture fades the avatar
 * in. The mail, friend and chat buttons act through UIButtonHelper events and then close the popup
 * through OnPress.
 */
using UnityEngine;
using System.Collections;
using Cyrador;
using Cyrador.Game;
using Cyrador.Utils;
public class UserInfoPanel : MonoBehaviour,BGIRequestResult {
	public static UserInfoPanel insance;
	private static GameObject userinfopanelres;
	private Hashtable info;
	/// <summary>
	/// When above zero, this gold amount is shown instead of the server's golds.
	/// </summary>
	private long _addGolds = 0;
	public string _nickname;
	public int _uid;
	public string _username;
	#region 继续申明变量
	public GameObject headBg;//头像背景
	public GameObject levelProgress;//等级进度条
	public UILabel loseLabel;//输局数
	public UILabel bossLabel;//成为boss次数
	public UILabel winLabel;//赢得局数
	public UILabel winPLabel;//胜率
	public UISprite vipSprite;//vip
	public UILabel maxGoldLabel;//最高金币数
	public UILabel maxbossLabel;//一轮中成为最高的boss的次数
	public UIButtonHelper addFriend;
	public UIButtonHelper addChat;
	public UIButtonHelper addmail;
	#endregion
	void BGIRequestResult.requestSuccessed(string responeStr,int requestTag){
		print("########"+responeStr);
		// Only the profile request uses tag 1; the add-friend report uses tag 0, so its reply
		// stops here.
		if(requestTag != 1){
			return;
		}
		Hashtable hash = MiniJSON.jsonDecode(responeStr) as Hashtable;
		// Kept for OnFriendClick, which adds this profile to the local friend data.
		info = hash;
		UILabel moneyLabel = BGTools.FindChild(gameObject,"MoneyLabel").GetComponent<UILabel>();
		moneyLabel.text=(_addGolds>0?NumberUtil.formatLongNumber(_addGolds+"",0) : NumberUtil.formatLongNumber(hash["golds"].ToString(),0));
		
		UILabel playerLevelLabel = BGTools.FindChild(gameObject,"PlayerLevelLabel").GetComponent<UILabel>();
		playerLevelLabel.Text = "Lv."+hash["level"].ToString();
		
		UILabel playerNameLabel = BGTools.FindChild(gameObject,"PlayerNameLabel").GetComponent<UILabel>();
		playerNameLabel.Text = hash["nickname"].ToString();
		insance._nickname = hash["nickname"].ToString();
		insance._uid = int.Parse( hash["uid"].ToString());
		string level = hash["level"].ToString();
		long exps = long.Parse(hash["exps"].ToString());
		long save=exps;
		// Progress within the current level comes from getexp thresholds: level 5 starts at 400
		// and level 6 at 1000, so 700 exps shows "300/600" and a half-full slider.
		long next = getexp(int.Parse(level) + 1)- getexp(int.Parse(level));
		save -= getexp(int.Parse(level));				
		//label等级
		UILabel progressLabel = BGTools.FindChild(gameObject,"LevelLabel").GetComponent<UILabel>();
		progressLabel.Text = save+"/"+next;
		levelProgress.GetComponent<UISlider>().sliderValue = (float)save/(float)next;
		int rounds = int.Parse(hash["rounds"].ToString());
		int wins = int.Parse(hash["wins"].ToString());
		int loss = rounds- wins;
		winLabel.Text = NumberUtil.formatAddDou(hash["wins"].ToString());
		loseLabel.Text = ""+loss;
		// Zero rounds show 0.00% instead of dividing; 3 wins in 4 rounds show 75.00%.
		winPLabel.Text = (rounds > 0 ? (float)wins/(float)rounds*100 : 0f).ToString("0.00") + "%";
		bossLabel.Text = NumberUtil.formatAddDou(hash["bosses"].ToString());
		maxbossLabel.Text = NumberUtil.formatAddDou(hash["upbosses"].ToString());
		maxGoldLabel.Text = NumberUtil.formatAddDou(hash["maxgolds"].ToString());
		
		// Any non-zero vip switches the sprite; otherwise the prefab's sprite stays.
		int _vip = int.Parse((string)hash["vip"]);
		if(_vip!= 0)
			vipSprite.spriteName = "VIP";
	}
	
	void BGIRequestResult.requestFail(int requestTag){
		print("Pic test fail:");
	}
	
	
	void BGIRequestResult.requestSuccessedTexture(Texture texure,int requestTag){
		UITexture tex = NGUITools.AddWidget<UITexture>(gameObject);
		Vector3 pos = headBg.transform.localPosition;
		// The avatar sits on headBg's floored position at z -20, one depth above it, and fades
		// from transparent to full alpha over one second.
		tex.gameObject.transform.localPosition = new Vector3(Mathf.Floor(pos.x),Mathf.Floor(pos.y),-20);
		tex.material = new Material(Shader.Find("Unlit/Transparent Colored"));
		tex.material.mainTexture = texure;
		tex.transform.localScale = new Vector3(50,50,0);
		tex.gameObject.transform.parent = gameObject.transform;		
		tex.depth = headBg.GetComponent<UISprite>().depth+1;
		tex.alpha = 0;
		TweenAlpha.Begin(tex.gameObject,1,1);		
	}
	#region 响应点击按钮事件。
	void OnEnable(){
		addmail.clickListener += OnMailClick;
		addChat.clickListener += OnChatClick;
		addFriend.clickListener += OnFriendClick;
	}
	
	// This is used to unregister the event 
	void OnDisable()
	{
		addmail.clickListener -= OnMailClick;
		addChat.clickListener -= OnChatClick;
		addFriend.clickListener -= OnFriendClick;
		iTween.Resume(gameObject);
	}
	/**
	 * 如果是庄，则没有发送邮件
	 * */
	void Awake(){
		// Mail is hidden for the banker, add-friend is shown only in game, and chat is shown in
		// game or in the hall.
		addmail.gameObject.SetActive(!Global.isBanker());
		//增加好友
		addFriend.gameObject.SetActive(Global.isInGame());
		//聊天
		addChat.gameObject.SetActive(Global.isInGame()||Global.isInHall());
	}
	/// <summary>
	/// Awake runs inside Instantiate, before newUserInfo assigns _uid or _username, so the requests
	/// that need them are made here.
	/// </summary>
	void Start(){
		// A username, when given, takes priority over the uid for both the avatar and the profile
		// lookup.
		string avatarUrl = _username != null ? Configs.HttpServerAvatarUrl+_username : Configs.HttpServerAvatarUrlUid+_uid;
		BGHttpRequest.newRequest(this,BGHttpRequest.RequestType.IMAGE,avatarUrl,1,20.0f, false,false);
		Debug.Log("头像地址:"+avatarUrl);
		if(_username!=null){
			if(FPanelData.isMyFriend(_username)){
				addFriend.gameObject.SetActive(false);
			}
			BGHttpRequest.newRequest(this,BGHttpRequest.RequestType.TEXT,Configs.UserInfo+"?type=username&username="+_username,1,20.0f, false,false);	
		}else{
			if(FPanelData.isMyFriend(_uid)){
				addFriend.gameObject.SetActive(false);
			}
			BGHttpRequest.newRequest(this,BGHttpRequest.RequestType.TEXT,Configs.UserInfo+"?type=uid&uid="+_uid,1,20.0f, false,false);
		}	
		// Chat stays hidden when no popup is registered in insance.
		if(insance == null){
			addChat.gameObject.SetActive(false);
		}
	}	
	/**
	 * 
	 * 发送邮件
	 * */
	private void OnMailClick(){
		// Loads the email panel prefab for the platform, places it under "Panel", fills it as a
		// new mail addressed to this player and closes the popup.
		CyradorStat.setPoint("ClickSendMail","社交");
		GameObject fpemail=null;
		if (Base.IOS_IPHONE) {
			fpemail = Instantiate(Resources.Load("Profabs/FunctionPanel-IOS/FPanel-Email/FPanel-Email")) as GameObject;
			fpemail.transform.parent = GameObject.Find("Panel").transform;
			fpemail.transform.localPosition = new Vector3 (1024, 0, -200);
		} else if (Base.IOS_IPAD || Base.PC) {
			fpemail = Instantiate(Resources.Load("Profabs/FunctionPanel/FPanel-Email/FPanel-Email")) as GameObject;
			fpemail.transform.parent = GameObject.Find("Panel").transform;
			fpemail.transform.localPosition = new Vector3 (0, 0, -200);
		}
		fpemail.transform.localScale = new Vector3(1,1,1);
		FPEmailStartDr fpe = fpemail.GetComponent<FPEmailStartDr>();
		FPEmail fpmail = new FPEmail();
		fpmail.username = insance._username;
		fpmail.fromid = insance._uid+"";
		fpmail.nickname = insance._nickname;
		fpmail.title = insance._nickname;
		fpe.fpMail = fpmail;
		fpe.fpanelType = FPEmailStartDr.FPanelType.WriteEmail;
		OnPress(true);
	}
	
	/**
	 * 
	 * 加为好友
	 * */
	private void OnFriendClick(){
		// If the player is already a friend, nothing is sent and the popup just closes.
		if(!FPanelData.isMyFriend(_username)){
			CyradorStat.setPoint("ClickAddGameFriend","社交");
			GameObject.Find("Socket").GetComponent<BlackJackSocketHandler>().sendBeFriend(_username);
			FPanelData.addFriend(info);
			BGHttpRequest.newRequest(this,BGHttpRequest.RequestType.TEXT,Configs.HttpServerUrl+"/main/purpose.php?ac=drop&cmd=addfriend&sk="+UserData.sessionKey,0,20.0f, false,false);
		}
		OnPress(true);
	}
	
	/**
	 * 
	 * 进入聊天
	 * */
	private void OnChatClick(){
		// An empty nickname leaves the popup open; requestSuccessed sets it once the profile
		// arrives.
		if(insance._nickname == string.Empty){
			return;
		}
		CyradorStat.setPoint("ClickChat","社交");
		OnPress(true);
	}

	/// <summary>
	/// Total exps needed to reach level nlevel, with k = nlevel - 1. A k of 0 or less gives 0. A k
	/// up to 40 gives ((k-1)/4 + 1) * 100 * k, so k = 40 gives 40000. A higher k gives ((k-41)/4 +
	/// 2) * 1000 * k, so k = 41 gives 82000. Integer division raises the multiplier every four
	/// levels.
	/// </summary>
	int getexp(int nlevel){

		int n_sum=0;
		nlevel -= 1;
		if(nlevel>0)
		{
			if(nlevel<41)
			{
				n_sum=((nlevel-1)/4+1)*100*nlevel;
			}
			else
			{
				n_sum=((nlevel-40-1)/4+2)*1000*nlevel;
			}
		}
		return n_sum;

	}

	void Update(){
		
	}
	/// <summary>
	/// An already open popup is closed and a new one built, so its lookup runs in Start.
	/// </summary>
	public static void newUserInfo(int uid, long nowGolds = 0){
		createPanel();
		insance._uid = uid;
		insance._addGolds = nowGolds;
	}
	public static void newUserInfo(string username, long nowGolds = 0){
		createPanel();
		insance._username = username;
		insance._addGolds = nowGolds;
	}
	/// <summary>
	/// Closes the popup by destroying this object and clearing insance; does nothing once insance
	/// is null.
	/// </summary>
	void OnPress(bool pres){
		if(insance!=null){
			iTween.Resume(gameObject);
			Destroy(gameObject);
			insance = null;
		}
	}
	/// <summary>
	/// Closes any open popup first, loads the UserInfo prefab once and caches it, then creates the
	/// new instance.
	/// </summary>
	private static UserInfoPanel createPanel(){
		if(insance != null){
			insance.OnPress(true);
		}
		if(userinfopanelres == null){
			userinfopanelres = Resources.Load("UserInfo") as GameObject;
		}
		insance = (Instantiate(userinfopanelres,new Vector3(0,0,-100),Quaternion.identity) as GameObject).GetComponent<UserInfoPanel> ();
		insance.name = "UserInfoP";
		
		Vector3 from;
		Vector3 to;
		// In the hall the popup ends up under TablePanel, on its layer, moving to (0,-30,50);
		// elsewhere it goes under Panel and moves to (0,0,-100).
		if(Global.isInHall()){
			if(HallInfo.instance.roomlist.Count == 1){
				insance.transform.parent = GameObject.Find("Panel").transform;
				from = new Vector3(UICamera.lastTouchPosition.x - Screen.width/2, UICamera.lastTouchPosition.y - Screen.height/2 , -100);
				to = new Vector3(0,0,-100);
			}
			insance.transform.parent = GameObject.Find("TablePanel").transform;
			NGUITools.SetLayer(insance.gameObject,insance.transform.parent.gameObject.layer);
			from = new Vector3(UICamera.lastTouchPosition.x - Screen.width/2, UICamera.lastTouchPosition.y - Screen.height/2 , 60);
			to = new Vector3(0,-30,50);
		}else{
			insance.transform.parent = GameObject.Find("Panel").transform;
			// The start point is the last touch relative to the screen centre: a touch at
			// (800,600) on a 1024x768 screen gives (288,216).
			from = new Vector3(UICamera.lastTouchPosition.x - Screen.width/2, UICamera.lastTouchPosition.y - Screen.height/2 , -100);
			to = new Vector3(0,0,-100);
		}
		insance.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
		insance.transform.localPosition = from;
		
		// isLocal makes the move and scale tweens use local coordinates, and it is reset
		// afterwards so later iTween calls are not affected.
		iTween.Defaults.isLocal = true;
		TweenAlpha.Begin(insance.gameObject,1,1,0);
		iTween.MoveTo(insance.gameObject,to,0.4f);
		iTween.ScaleTo(insance.gameObject,new Vector3(1,1,1),0.4f);
		
		iTween.Defaults.isLocal = false;
		
		return insance;
	}
	#endregion
}
