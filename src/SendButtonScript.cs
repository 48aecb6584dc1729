/*
 * When the button is released, this sends the text from chatText's UILabel and empties the label.
 * The message goes through the ChatDataHandler on the "Socket" object: as a private message to the
 * stored recipient, to the SPORTS channel while in game, or to the LOBBY channel otherwise.
 * instance() copies the recipient from UserInfoPanel.insance and has to run before a private send.
 */
using UnityEngine;
using Cyrador.Game;

public class SendButtonScript : MonoBehaviour {
	public bool IsPrivateChat;
	public int chanetype;
	public GameObject chatText;
	private GameObject chatTextLine ;
	public string toNickname ;
	public string toUsername;
	public int toUid;
	public Player test = new Player();
	private string chatmsg;
	private byte index ;
	
	public  void instance(){
				toUid =UserInfoPanel.insance._uid;
				// Concatenating with "" turns a null name into an empty string.
				toUsername = UserInfoPanel.insance._username+"";
				toNickname = UserInfoPanel.insance._nickname+"";

			}
	// Use this for initialization
	void Start () {
		chatTextLine = GameObject.Find("HallGameChatTextLine");
		// chanetype is stored truncated to a byte.
		index = (byte)chanetype;
	}

	// Update is called once per frame
	void Update () {
	
	}

	void OnPress(bool pressed){
		if(pressed)return;
		if(chatText.GetComponent<UILabel>() != null){
			 chatmsg = chatText.GetComponent<UILabel>().text;
			chatText.GetComponent<UILabel>().text = string.Empty;
		}
		
		// An empty message sends nothing.
		if(chatmsg == string.Empty ) return;
	  //send the msg type & index;
	   print ("==============="+toUsername+toNickname+toUid);
			Debug.Log(IsPrivateChat);
		if(IsPrivateChat){
			GameObject.Find("Socket").GetComponent<ChatDataHandler>().PRIVATE_SEND_MESSAGE(toUid,toUsername,toNickname,chatmsg);
		}else if(Global.isInGame()){
			GameObject.Find("Socket").GetComponent<ChatDataHandler>().CHAT_SEND_MESSAGE(chatmsg, CHANNEL.SPORTS );
		}else{
		
			GameObject.Find("Socket").GetComponent<ChatDataHandler>().CHAT_SEND_MESSAGE(chatmsg, CHANNEL.LOBBY );
		}
	}
	
	
}
