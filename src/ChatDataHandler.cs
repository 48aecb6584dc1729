/*
 * Connects a chat socket to the game UI. The first instance subscribes to the shared hall socket's
 * receive, connect and disconnect events, logs in once connected, and sends each incoming pack by
 * type to a handler. Each handler decodes the body and then broadcasts it, shows it on a board or
 * seat bubble, or updates the online-player table and room head counts. Outgoing chat, private
 * messages and status reports come through API listeners registered in Start, are wrapped into
 * packs by send, and are queued while connected is 0. The connected field goes from 0 to 1 on
 * connect and to 2 once the online list arrives, and Update sends queued packs only at 2.
 */
using UnityEngine;
using System.Collections;
using System;
using FluorineFx;
using FluorineFx.IO;
using FluorineFx.AMF3;
using System.Collections.Generic;
using Cyrador.Game;

public class ChatDataHandler : MonoBehaviour
{
		
		/// <summary>
		/// Refreshed on every Awake; GameObject.Find returns null when the button is absent, so
		/// users null-check it first.
		/// </summary>
		public static UnityEngine.GameObject OnlinePlayer;
		
		
		/// <summary>
		/// Seconds between idle packs; Update reloads its countdown from this after each ping.
		/// </summary>
		public static float PINGTIME = 10f;
		
		/// <summary>
		/// Packs built while connected is 0, kept in order; Update sends the oldest one per frame
		/// once connected reaches 2.
		/// </summary>
		private readonly List<NDataPack> offlinemsgs = new List<NDataPack> ();
		
		public static NChatMsg[] chatInfo = new NChatMsg[3];
		/// <summary>
		/// First instance to wake; only it subscribes to the socket, so each socket event is
		/// handled once.
		/// </summary>
		private static ChatDataHandler onlyone;
		
		void Awake ()
		{
				if (onlyone != null) {
						findHallObject ();
						return;
				} else {
						onlyone = this;
						// Requires an object named hall_socket(Clone) carrying a ByteSocketHanler
						// when the first instance wakes, otherwise this line throws.
						socket = UnityEngine.GameObject.Find ("hall_socket(Clone)").GetComponent<ByteSocketHanler> ();			
						socket.OnReceive += onReceive;
						socket.onSocketDisconnect += onSocketDisconnect;
						socket.onSocketConnect += onSocketConnect;
					
				}
				findHallObject ();
		}

		public void findHallObject ()
		{
				OnlinePlayer = GameObject.Find ("OnlinePlayerButton");
		}
		
		/// <summary>
		/// 0 = offline, 1 = socket open and login sent, 2 = online list received.
		/// </summary>
		public int connected = 0;
		private ByteSocketHanler socket;
		private int talk;
		private string tmpPrivate;
		private string tmpworld;
		
		// Use this for initialization
		void Start ()
		{
				// Later instances only refresh OnlinePlayer in Awake and do nothing here.
				if (onlyone != this)
						return;
				// Connects only if the socket isn't open yet; delayConnect waits first, and the
				// connect event then triggers the login in onSocketConnect.
				if (!socket.isConnected) {            
						StartCoroutine (delayConnect ()); 
			
				}
		
				// arg1 is the text and arg2 the chat type; Convert.ToByte throws for values
				// outside 0–255.
				API.AddListener3 ("ComEvent::GAME_CHAT_SEND_PUBLIC", (arg1,arg2) => {
						string value = Convert.ToString (arg1);
						byte type = Convert.ToByte (arg2);
						Debuger.LogError ("GAME_CHAT_SEND_PUBLIC---" + value + "/_type:" + type);
						CHAT_SEND_MESSAGE (value, type);
		
				});
				
				
				// Despite the event name, this sends: it forwards target id, name, nickname and
				// text as a private message.
				API.AddListener4 ("ComEvent::GAME_CHAT_RECEIVE_PRIVATE", (arg1,arg2,arg3,arg4) => {		
						int toid = Convert.ToInt32 (arg1);
						String toname = arg2.ToString ();
						String tonick = arg3.ToString ();
						String msg = arg4.ToString ();
						Debuger.LogError ("GAME_CHAT_SEND_PRIVATE---" + msg + "/" + toid + "/" + toname);
						PRIVATE_SEND_MESSAGE (toid, toname, tonick, msg);
				});
				
				// A gameid of 0 or below makes the status report mark the player offline.
				API.AddListener2 ("ComEvent::GAME_CHAT_CHANGE_INFO_DATA", (arg1) => {
						int gameid = Convert.ToInt32 (arg1);
						CHAT_CHANGE_INFO (gameid);
				});
				
		}
		
		IEnumerator delayConnect ()
		{
				yield return new WaitForSeconds(4);
				socket.connectServer ();
				Debuger.LogError ("ChatDataHandler-----------------");
		}
		          
		/// <summary>
		/// Starts at 10, so the first idle pack goes out about ten seconds after start.
		/// </summary>
		private float deltatime = 10f;
		
		// Update is called once per frame
		void Update ()
		{
				// Frame-time countdown; at PINGTIME 10 and 60 fps, IDLE runs roughly every 600
				// frames. While offline each idle pack is queued like any other send.
				if (deltatime > 0f)
						deltatime -= Time.deltaTime;
				else {
						deltatime = ChatDataHandler.PINGTIME;
						IDLE ();
				}
		
		
				// Sends at most one queued pack per frame, oldest first, and waits for state 2,
				// which is set when the server's online list arrives.
				if (connected > 1) {
						if (offlinemsgs.Count > 0) {
								socket.send (offlinemsgs [0]);
								offlinemsgs.RemoveAt (0);
						}
				}
		
		}
		
		
	
	
	
		public void onSocketConnect ()
		{
				Debuger.Log ("Chat login!!");
				// Set before sending login so the login pack goes out directly instead of into the
				// queue.
				connected = 1;
				
				ChatLogin login = new ChatLogin ();
				// shortpkey must be JSON with nn, uid, un and key; a missing key throws on
				// ToString and a non-numeric uid throws in int.Parse.
				Hashtable data = MiniJSON.jsonDecode (UserData.shortpkey) as Hashtable;
				login.nickname = data ["nn"].ToString ();
				login.uid = int.Parse (data ["uid"].ToString ());
				login.username = data ["un"].ToString ();
				login.pkey = (string)data ["key"];
				
				send (ChatProtocol.UPID_CHAT_LOGIN, login);
				
		}

		/// <summary>
		/// Wraps body with cmd cast to short (values above 32767 wrap); body may be null, as IDLE
		/// passes. Queues instead of sending while connected is 0.
		/// </summary>
		public void send (int cmd, NDataObject body)
		{
				NDataPack pack = new NDataPack ((short)cmd, 0, body);
		
				if (connected == 0) {
						offlinemsgs.Add (pack);
						return;
				}
		
				this.socket.send (pack);
		}
		
		public void onSocketDisconnect ()
		{
				// Back to 0, so later sends queue and Update stops sending the queue.
				if (connected != 0) {
						connected = 0;
				}
		
		}
		
	
		public void onReceive (NDataPack pack)
		{
				// A null pack is ignored, as is any type not listed below.
				if (pack == null) {
						return;
				}
		
				switch (pack.type ()) {
				
				case ChatProtocol.UPID_CHAT_MSG://聊天消息，广播
						CHAT_MSG (pack.body () ,pack);
						break;
				
				case ChatProtocol.UPID_CHAT_LOGIN://登陆
		
						CHAT_LOGIN (pack.body ());
						break;
				
				case ChatProtocol.UPID_CHANGE_INFO://通知用户信息改变
						UPID_CHANGE_INFO (pack);
						break;
				
				case ChatProtocol.UPID_CHANGE_ROOM_INFO:
						UPID_CHANGE_ROOM_INFO (pack);
						break;
				case ChatProtocol.UPID_CHAT_NOTIFY:
						UPID_CHAT_NOTIFY (pack);
						break;
						
				case ChatProtocol.UPID_ONLINE_LIST://广播60个活跃的系统用户
						UPID_ONLINE_LIST (pack.body());
						break;
						
				case ChatProtocol.UPID_CLEAN_CHAT:		
						UPID_CLEAN_CHAT (pack);
						break;
				}
		}
		
		//公告，广播
		private void UPID_CHAT_NOTIFY (NDataPack bytes)
		{
			
			// Announcements go to the chat UI unless the player is outside the hall in blackjack,
			// where they go to the notification board instead.
			NChatNotify body = new NChatNotify (); 
			
			body.readExternal (bytes.body ());
			
			if (GameObject.Find ("SCGUI/HallPanel") == null) {            
				if (GameTypeScript._gameType != GameTypeScript.GameType.blackjack) {
	                API.Broadcast ("ComEvent::GAME_CHAT_RECEIVE_DATA", ChatProtocol.UPID_CHAT_NOTIFY, body);
				}
			} else {
			    API.Broadcast ("ComEvent::GAME_CHAT_RECEIVE_DATA", ChatProtocol.UPID_CHAT_NOTIFY, body);		
			}
            string str = body.msg;
            string currentlang = string.Empty;
            // zh_CN reads the zh_TW section. A message holds language sections; the part before
            // the first "|"+lang is shown, e.g. "A|zh_TW B|en" in en shows "A|zh_TW B". Without
            // the marker the whole text is shown.
            if (LangPack.defaultLang == "zh_CN") {
                currentlang = "zh_TW";
            }
            else
            {
                currentlang = LangPack.defaultLang;
            }
            string yuyan = "|" + currentlang;
            if (str.Contains(yuyan))
            {
                int dingIndex = str.IndexOf(yuyan);
                string first = str.Substring(0, dingIndex);
                if (GameTypeScript._gameType == GameTypeScript.GameType.blackjack && GameObject.Find("SCGUI/HallPanel") == null)
                {
                    GameNotificationBoard.showBoard(first, GameNotificationBoard.MessageLevel.Highest_level);
                }
            }
            else
            {
                if (GameTypeScript._gameType == GameTypeScript.GameType.blackjack && GameObject.Find("SCGUI/HallPanel") == null)
                {
                    GameNotificationBoard.showBoard(str, GameNotificationBoard.MessageLevel.Highest_level);
                }
            }
			Debuger.Log("聊天,公告:"+str+"body.msg="+body.msg);
			
		}
		
		//变动的推送--room
		//这个推送会给客户端提供足够的信息以便在玩家信息悬浮窗上,玩家详情上显示正确的信息
		private void UPID_CHANGE_ROOM_INFO (NDataPack bytes)
		{
				// Only logs each room entry; no state changes.
				NRoomList body = new NRoomList (); 
				body.readExternal (bytes.body ());
				
				foreach (NRoomInfo infos in body.list) {

						Debuger.Log ("roomid,tableid" + infos.roomid + "," + (infos.tableid) + ",onlinenum:" + infos.onlinenum);
				}
		}
		
		//聊天信息
		protected void CHAT_MSG (ByteArray bytes,NDataPack pack)
		{
				NChatMsg body = new NChatMsg ();
				body.readExternal (bytes);
				// The result comes from the pack header, not the body.
				body.result = pack.result ();
				Debuger.Log ("CHAT_MSG____" + body.ToString ());
				if (GameObject.Find ("SCGUI/HallPanel") == null) {   
						if (GameTypeScript._gameType != GameTypeScript.GameType.blackjack) {
								API.Broadcast ("ComEvent::GAME_CHAT_RECEIVE_DATA", ChatProtocol.UPID_CHAT_MSG, body);
						}
				} else {
						API.Broadcast ("ComEvent::GAME_CHAT_RECEIVE_DATA", ChatProtocol.UPID_CHAT_MSG, body);
				}

				// GM text is "name1|name2/...": name1 is before the first '|', name2 between it
				// and the first '/', e.g. "Ann|Bob/x" gives Ann and Bob. A '/' before the '|'
				// makes the Substring length negative and throws.
				if (body.type == NChatMsg.TYPE_GM) {
						string str = body.msg;
						string dTxt = string.Empty;
						int zIndex = -1;
						string zName = string.Empty;
						if (str.Contains ("|")) {
								
								zIndex = str.IndexOf ("|");
								zName = str.Substring (0, zIndex);
								if (str.Contains ("/")) {
										int ziIndex = str.IndexOf ("/");
										string tName = str.Substring (zIndex + 1, ziIndex - zIndex - 1);				
										dTxt = LangPack.getLang ("Diammond_Message", string.Empty) + "<color=#fdff21>" + zName + "</color>" + LangPack.getLang ("Diammond_Message1", string.Empty) + "<color=#fdff21>" + tName + "</color>" + LangPack.getLang("Diammond_Message2", string.Empty);

										if (GameTypeScript._gameType == GameTypeScript.GameType.blackjack && GameObject.Find ("SCGUI/HallPanel") == null) {
												GameNotificationBoard.showBoard (dTxt, GameNotificationBoard.MessageLevel.Normal_level);
										}
								}
				
						}
				
						Debuger.Log ("####body.msg=" + body.msg + "====LangPack .defaultLang===>" + LangPack.defaultLang);
				} else if (body.type == NChatMsg.TYPE_RESULT_SYSTEM) {//这个类型的消息不需要任何处理

						// System results skip the UI and the final log.
						return;
			
				} else {
			
						// Other types go to whichever floating chat exists for the current scene;
						// world messages in game also get a seat bubble.
						if (Global.isInGame ()) {
								if (FloatChatManager.intance != null) {
										FloatChatManager.intance.pushText (body);
								}
						} else if (Global.isInHall ()) {
								if (HallFloatChatMsg.intance != null) {
										HallFloatChatMsg.intance.AddChatMsg (body);
								}
						}
						if (Global.isInGame () && body.type == NChatMsg.TYPE_WORLD) {
								ShowDialogOnSeat (body);
						}
			
				}
				Debuger.Log ("####body.msg=" + body.msg + "body.type=" + body.type + "/Global.isInHall ()--" + Global.isInHall ());
		}

		/// <summary>
		/// Keeps onlineListSort keyed by uid, plus each room's onlineNum, where chat.id is the room
		/// the player is counted in. Going offline removes one from that room and drops the entry.
		/// Going online moves the count from the old room to the new one. An unknown uid is added
		/// and counted.
		/// </summary>
		protected void UPID_CHANGE_INFO (NDataPack bytes)
		{
				NChatInfo body = new NChatInfo ();
				// cmd is taken from the pack's result header.
				body.cmd = bytes.result ();
				body.readExternal (bytes.body ());

				if (body.uid == HallInfo.instance.player.uid)
					Debuger.Log ("########CHANGE!!!!!####:" + body.uid + "=" + body.tableid + "=" + body.roomidx);
		
				if (HallInfo.instance.onlineListSort.ContainsKey (body.uid)) {
						NChatInfo chat = HallInfo.instance.onlineListSort [body.uid];
			
			
						if (body.online == false) {			
								if (chat.id!=0) {
										if (RoomData.FindRoomByID (chat.id.ToString ()) != null)
												RoomData.FindRoomByID (chat.id.ToString ()).onlineNum--;
								}
				
								if ((OnlinePlayer != null)) {
					
										OnlinePlayer.GetComponent<OnLinePlayerScript> ().deleteOnlineItem (body.uid);
					
								}
								HallInfo.instance.onlineListSort.Remove (body.uid);
						} else {						

									if (chat.id!=0 &&body.id!=0) {
										if (RoomData.FindRoomByID (chat.id.ToString ()) != null)
												RoomData.FindRoomByID (chat.id.ToString ()).onlineNum--;
										if (RoomData.FindRoomByID (body.id.ToString ()) != null){
												RoomData.FindRoomByID (body.id.ToString ()).onlineNum++;
												chat.id = body.id;
												chat.roomid = body.roomid;
												// roomidx is the last character of roomid as a digit
												// minus one, e.g. "r3" gives 2; a non-digit last
												// character or an empty roomid throws.
												RoomData.FindRoomByID (chat.id.ToString ()).roomidx = Convert.ToInt32(body.roomid.Substring (body.roomid.Length-1, 1))-1;
												RoomData.FindRoomByID (chat.id.ToString ()).tableid = body.tableid;
										}
								}else if (body.id==0) {
										if (RoomData.FindRoomByID (chat.id.ToString ()) != null){
												RoomData.FindRoomByID (chat.id.ToString ()).onlineNum--;
												chat.id = body.id;
												chat.roomid = body.roomid;
										}
								}else if(chat.id==0) {
										if (RoomData.FindRoomByID (body.id.ToString ()) != null){
												RoomData.FindRoomByID (body.id.ToString ()).onlineNum++;
												chat.id = body.id;
												chat.roomid = body.roomid;
												RoomData.FindRoomByID (chat.id.ToString ()).roomidx = Convert.ToInt32(body.roomid.Substring (body.roomid.Length-1, 1))-1;
												RoomData.FindRoomByID (chat.id.ToString ()).tableid = body.tableid;
										}
								}
								// Refreshes the stored entry's fields from the same update body
								// after the room bookkeeping.
								chat.readExternal (bytes.body ());
								
				
				
				
						}
				} else {
						// Reached only when the uid is absent, so Add can't hit a duplicate key.
						HallInfo.instance.onlineListSort.Add (body.uid, body);

						if ((OnlinePlayer != null)) {
				
								OnlinePlayer.GetComponent<OnLinePlayerScript> ().AddOnlineItem (body);
				
						}
						if (body.id!=0) {
							if (RoomData.FindRoomByID (body.id.ToString ()) != null)
									RoomData.FindRoomByID (body.id.ToString ()).onlineNum++;
						}
			
				}
				
		}
		
		protected void UPID_CLEAN_CHAT (NDataPack bytes)
		{

		}
		
		//广播当前的60个在线用户
		protected void UPID_ONLINE_LIST (ByteArray bytes)
		{
				// Reaching 2 lets Update start sending queued packs.
				connected = 2;
				
				
	
				NChatOnlineList body = new NChatOnlineList ();
				body.readExternal (bytes);
								
				// Only uids not yet stored are added and counted, so a repeated list doesn't count
				// a room twice; existing entries keep their values.
				foreach (NChatInfo info in body.list) {

						if (!HallInfo.instance.onlineListSort.ContainsKey (info.uid)) {//不存在
								HallInfo.instance.onlineListSort.Add (info.uid, info);
								if (info.id != 0 && RoomData.FindRoomByID (info.id.ToString ()) != null) {
										RoomData.FindRoomByID ((info.id.ToString ())).onlineNum++;
								}
						}
												
				}
				
				// Logs each stored nickname; nothing is changed.
				foreach (int key in HallInfo.instance.onlineListSort.Keys) {
						RoomInfo roomInfo ;
						bool isFound = false;
						if (key != null) {
								NChatInfo chatInfo = HallInfo.instance.onlineListSort [key];
								if (chatInfo.nickname != "" && chatInfo.nickname != null) {
										Debuger.Log ("Nick name :" + chatInfo.nickname);
								} else {
										Debuger.Log ("111");
								}
								
						} else {
								Debuger.Log ("222");
						}
			
			
				}
				
		}
		
		//登陆
		protected void CHAT_LOGIN (ByteArray bytes)
		{
		
				// A login reply is answered with a status report for game id 10, whatever the
				// reply holds.
				CHAT_CHANGE_INFO (10);

		}
		
		/// <summary>
		/// Reports the player's uid, chips, online flag, username, vip, level and game id. The room
		/// comes from the current room of the active game type; int.Parse throws if room.id isn't
		/// numeric, and id 0 means no room.
		/// </summary>
		public void CHAT_CHANGE_INFO (int gameid = 10)
		{
				NChatInfo info = new NChatInfo ();
				info.uid = HallInfo.instance.player.uid;
				info.golds = (ulong)HallInfo.instance.player.chip;
				info.online = gameid > 0;
				info.other.Add ("username", HallInfo.instance.player.username);
				info.other.Add ("vip", HallInfo.instance.player.vip);
				info.other.Add ("level", HallInfo.instance.player.level);
				info.other.gid = gameid;
				
				RoomInfo room = null;
				if (GameTypeScript._gameType == GameTypeScript.GameType.baccarat) {
						if (HallInfo.instance.currentBaccRoomInfo != null)
								room = HallInfo.instance.currentBaccRoomInfo;
				} else if (GameTypeScript._gameType == GameTypeScript.GameType.blackjack) {
						if (HallInfo.instance.currentRoomInfo != null)
								room = HallInfo.instance.currentRoomInfo;
				} else if (GameTypeScript._gameType == GameTypeScript.GameType.Roulett) {
						if (HallInfo.instance.currentRouRoomInfo != null)
								room = HallInfo.instance.currentRouRoomInfo;
				}
				
				if (room != null) {
						info.roomid = room.roomid;
						info.tableid = room.tableid;
						info.roomidx = room.roomidx;
						info.other.Add ("rid", room.rid);
						info.other.Add ("id", int.Parse (room.id));
				} else {
						info.other.Add ("id", 0);
				}
				
				send (ChatProtocol.UPID_CHANGE_INFO, info);
		}
		
		/// <summary>
		/// 发送聊天消息
		 /// </summary>
		 /// <param name="msg">消息内容</param>
		 /// <param name="type">发送类型  /NChatMsg.(TYPE_ROOM,TYPE_WORLD)</param>
		public void CHAT_SEND_MESSAGE (string msg, byte type = NChatMsg.TYPE_WORLD)
		{
				UnityEngine.MonoBehaviour.print ("chat send::::" + msg);
			
		
				NChatMsg body = new NChatMsg ();
				body.type = type;
				body.fromid = HallInfo.instance.player.uid;
				body.fromname = HallInfo.instance.player.username;
				body.fromnick = HallInfo.instance.player.nickname;
				body.msg = msg;
				SetGameChatType (body);
				UnityEngine.MonoBehaviour.print (body.ToString ());
					
				// Sets TYPE_GM for vip 9 after SetGameChatType, whatever type the caller chose.
				if (HallInfo.instance.player.vip == 9) {
					body.type = NChatMsg.TYPE_GM;
				}            
			    send (ChatProtocol.UPID_CHAT_MSG, body);
			
		}

		/// <summary>
		/// Like CHAT_SEND_MESSAGE but defaults to TYPE_GM, with no vip override and no logging.
		/// </summary>
		public void DiamondCard_SEND_MESSAGE (string msg,byte type = NChatMsg.TYPE_GM)
		{
			NChatMsg body = new NChatMsg ();
			body.type = type;
			body.fromid = HallInfo.instance.player.uid;
			body.fromname = HallInfo.instance.player.username;
			body.fromnick = HallInfo.instance.player.nickname;
			body.msg = msg;
			
			SetGameChatType (body);
			
			send (ChatProtocol.UPID_CHAT_MSG, body);
		}

    /// <summary>
    /// 发送聊天消息--私聊
     /// </summary>
     /// <param name="msg">消息内容</param>
     /// <param name="toid">ID</param>
     /// <param name="toname">用户名</param>
     /// <param name="tonick">昵称</param>
     public void PRIVATE_SEND_MESSAGE (int toid, string toname, string tonick, string msg)
		{
				// Private messages carry the target's id, name and nick next to the sender's.
				NChatMsg body = new NChatMsg ();
				body.type = NChatMsg.TYPE_PRIVATE;
				body.fromid = HallInfo.instance.player.uid;
				body.fromname = HallInfo.instance.player.username;
				body.fromnick = HallInfo.instance.player.nickname;
				body.toid = toid;
				body.toname = toname;
				body.tonick = tonick;
				body.msg = msg;
				SetGameChatType (body);
				UnityEngine.MonoBehaviour.print ("this i s my-----------------------" + body.msg);
				send (ChatProtocol.UPID_CHAT_MSG, body);
				
		}
		
		protected void IDLE ()
		{
				// Body is null; only the command is sent.
				send (ChatProtocol.IDLE, null);
				
		}
		
		public static void handleDone ()
		{
		
		}
		
		public void ShowDialogOnSeat (NChatMsg body)
		{
				// Bubbles are placed by sender name, so a message without one is skipped.
				if (body.fromname == null || body.fromname == string.Empty) {
						return;
				}
				int result = BJPlayerManager.instance.getPos (body.fromname);
				// Only seat indexes 0–5 get a bubble; -1 or higher values return.
				if (result <= -1 || result >= 6) {
						return;		
				}
		
				Debuger.Log ("result(pos)=" + result);
	
				//聊天信息显示  
				GameObject partGameObj = (GameObject)BJPlayerManager.instance.seatList [System.Convert.ToInt32 (result)];
		
				GameObject messageBoleObj = FPanelHelper.CloneObj (partGameObj.transform, "GamePrefab/ChatBubblePrefab");
				BJGameChatBubble messageBole = messageBoleObj.GetComponent<BJGameChatBubble> ();      
	            // Seat 0 gets a flipped bubble below the seat; the others sit 70 units above.
	            if(result==0)
	            {
	                ChatPos (messageBole);
	            }
	            else
	            {
	                messageBoleObj.transform.localPosition = new Vector3 (0, 70, 0);
	            }
				//显示聊天内容
				if (FloatChatQuickMsg.Quickchat) {					
						// The quick-chat flag replaces the received text for one bubble only, then
						// is cleared.
						messageBole.msgTxt.text = HandCharacter (FloatChatQuickMsg.chatstr, 17);
						FloatChatQuickMsg.Quickchat = false;
				} else {
						messageBole.msgTxt.text = HandCharacter (body.msg, 17);
				}
		
				messageBole.player = partGameObj.GetComponent<BJGamePlayer> ().player;
		
				// Each bubble is destroyed two seconds later by DelayChatBg.
				StartCoroutine (DelayChatBg(messageBoleObj));	
				
		}

        private IEnumerator DelayChatBg(GameObject obj)
        {
                   yield return new WaitForSeconds(2);
                   UnityEngine.MonoBehaviour.DestroyImmediate(obj.gameObject); 
        }
		
		private void ChatPos (BJGameChatBubble chatBubble)
		{
		   
			// Puts the bubble 70 units below the seat and turns both the bubble and its text by
			// 180° about z.
			chatBubble.transform.localPosition = new Vector3 (0, -70, 0);
			chatBubble.transform.localRotation = Quaternion.Euler (0, 0, 180);
			chatBubble.msgTxt.transform.localRotation = Quaternion.Euler (0, 0, 180);
				
		}
		
		/// <summary>
		/// Measures width with each character in 一..龥 counted as two. Over len, it trims from the
		/// end until width ≤ len−3 and appends "...". With len 17, ten such characters (width 20)
		/// trim to seven (width 14). A null s throws.
		/// </summary>
		public string HandCharacter (string s, int len)
		{
				string tempS = s;
				if (System.Text.RegularExpressions.Regex.Replace (tempS, @"[一-龥]", "zz", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Length > len) {
						for (int i = tempS.Length; i >= 0; i--) {
								tempS = tempS.Substring (0, i);
								if (System.Text.RegularExpressions.Regex.Replace (tempS, @"[一-龥]", "zz", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Length <= len - 3) {
										return tempS +"...";
								}
						}
						// Reached only when len is below 3, since the empty string has width 0.
						return "...";
				} else {
						return tempS;
				}
		}

		private void SetGameChatType (NChatMsg body)
		{
				// Replaces other with a new ASObject; game types not listed leave gid unset.
				body.other = new ASObject ();
				if (GameTypeScript._gameType == GameTypeScript.GameType.baccarat) {
						body.other.gid = 9;
				} else if (GameTypeScript._gameType == GameTypeScript.GameType.blackjack) {
						body.other.gid = 10;
				} else if (GameTypeScript._gameType == GameTypeScript.GameType.Roulett) {
						body.other.gid = 21;
				}
		}
}
