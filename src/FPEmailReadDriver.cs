/*
 * Shows one mail and runs the server actions for it. Assigning fpEmail starts a read request and a
 * loading overlay. Every successful reply first removes the overlay and is then routed by its
 * request tag: it fills the labels, applies a gold claim, or, after a delete, clears the view,
 * refreshes the inbox and hides this panel. The reply button hands the mail to the compose tab.
 * profileTexture swaps in a fading avatar through FrameDelayCall.
 */
using System;
using System.Collections;
using UnityEngine;
using Cyrador.Game;
public class FPEmailReadDriver : MonoBehaviour ,BGIRequestResult {
	public GameObject LookEmailObj;
	public GameObject WriteEmailTab; 
	public static bool ISReply =false;
	/// <summary>
	/// Request tags passed to BGHttpRequest.newRequest and matched in the callbacks; they must stay
	/// distinct so that each reply reaches its own handler.
	/// </summary>
	public const int FPEmailContent = 3;
	public const int FPEmailGetGolds = 6;
	public const int FPEmailDel = 7;
	public FPEmail _fpEmail;
	public GameObject emailContentGrid;
	public GameObject emailContentObj;
	public GameObject inboxTab;
	private Texture _profileTexture;
	/// <summary>
	/// Holds only the overlay created by the latest downLoadContent call.
	/// </summary>
	private GameObject Load;
	void BGIRequestResult.requestSuccessed(string responeStr, int requestTag) {
		if(Load!=null){
			GameObject.DestroyImmediate(Load);
		}
		
		if(requestTag == FPEmailContent) {
			Debug.Log(responeStr);
			setEmailConten(responeStr);
			return;
		} else if(requestTag == FPEmailGetGolds){
			dealGetGoldsMsg(responeStr);
		} else if(requestTag == FPEmailDel){
			cleanData();
			// The inbox's refreshNative receives the deleted mail, and the labels are blanked
			// before this panel hides.
			inboxTab.GetComponent<FPInboxDriver>().refreshNative(fpEmail);
			this.gameObject.SetActive(false);;
			
		}
	}
	
	void BGIRequestResult.requestFail(int requestTag) {
		// The overlay is removed for any failed tag, but only a failed read is logged.
		DeleteLoad();
		if(requestTag == FPEmailContent) {
			Debuger.log("FPEmail get content  fail!" + fpEmail.pid);
			return;
		} 
	}
	void BGIRequestResult.requestSuccessedTexture(Texture texure,int requestTag) {
	}

	public FPEmail fpEmail{
		get{
			return this._fpEmail;
		}set{
			this._fpEmail = value;
			// Assigning a mail is what starts its download; writing the _fpEmail field directly
			// skips the request.
			downLoadContent();
		}
	}
	
	public Texture profileTexture{
		get{
			return this._profileTexture;
		}set{
			this._profileTexture = value;

			UIFilledSprite profileImage = transform.FindChild("DefaultProfile").GetComponent<UIFilledSprite>();
			if (profileImage == null) {
				Debug.LogWarning("profileImage is null");
			}else{
				Debug.LogWarning("profileImage is not null");
			}
			// An avatar left from an earlier assignment, found under the child name Texture, is
			// destroyed first.
			if (transform.FindChild("Texture") != null) {
				GameObject.Destroy(transform.FindChild("Texture").gameObject);
			}
			
			FrameDelayCall.Add(delegate {
					UITexture texture = NGUITools.AddWidget<UITexture>(gameObject);
					texture.transform.parent = profileImage.transform.parent;
					if(texture.material == null ){
						texture.material= new Material(Shader.Find("Unlit/Transparent Colored"));
					}else{
						// The material is copied so that setting mainTexture below changes only
						// this widget and no material it shares with others.
						texture.material = new Material(texture.material);
					}
					texture.material.mainTexture = _profileTexture;
					texture.transform.localScale= profileImage.transform.localScale;
					// The avatar takes the default image's x and y, a z of -55 and a depth one
					// above it, and it starts transparent before fading to full alpha over one
					// second.
					texture.gameObject.transform.localPosition = new Vector3(profileImage.transform.localPosition.x,profileImage.transform.localPosition.y,-55);
					texture.alpha = 0;
					texture.depth = profileImage.depth + 1;

					TweenAlpha.Begin(texture.gameObject, 1f, 1);
				},20,this);
		}
	}

	public void EmailReadReplyOnClick(){
		// Set before switching tabs; the compose form resets it once it has taken the mail.
		ISReply = true;
		UICheckbox uic = WriteEmailTab.GetComponent<UICheckbox>();
		uic.isChecked = true;
		GameObject.Find ("FPEmaiPanel").GetComponent<FpFriendSelectEffect>().SecondSelect();
		WriteEmailTab.SetActive(true);
		LookEmailObj.SetActive(false);
		WriteEmailTab.GetComponent<FPWriteEmailTabDriver>().fpEmail = _fpEmail;
	}

	public void downLoadContent() {
		// The session key travels in the query string; the logged form leaves it out.
		string jsonObj = Configs.HttpServerUrl + "/main/mail.php?sessionKey=" + UserData.sessionKey + "&ac=read&pid=" + fpEmail.pid;
		Debug.Log ("Guest Http Read URL:" + Configs.HttpServerUrl + "/main/mail.php?ac=read&pid=" + fpEmail.pid);
		BGHttpRequest.newRequest (this, BGHttpRequest.RequestType.TEXT, jsonObj, FPEmailContent, 20, false,false);
		Load = GameObject.Instantiate (Resources.Load ("Load(login)")) as GameObject;
	}
	
	public void setEmailConten(string emailContent){
		UISysFontLabel emailTitle = transform.FindChild("EmailTitle").GetComponent<UISysFontLabel>();
		UILabel emailDate = transform.FindChild("EmailDate").GetComponent<UILabel>();
		UISysFontLabel emailContentText = emailContentObj.GetComponent<UISysFontLabel>();
		UILabel emailGolds = transform.FindChild("EmailExtraGolds").GetComponent<UILabel>();
		UISysFontLabel emailUser = transform.FindChild("EmailUser").GetComponent<UISysFontLabel>();
		int titleIndex = 0;
		string sendTitle = string.Empty;
		// For a reply title that contains a colon, everything before the colon is replaced by the
		// localized response word and the colon is kept. The Reply branch cuts at the last colon
		// and the other two cut at the first, so "Reply:Reply:hi" becomes the response word plus
		// ":hi".
		if (fpEmail.title.Contains("回复") && fpEmail.title.Contains(":")){
			titleIndex = fpEmail.title.IndexOf(":");
			sendTitle = Localization.instance.Get("response") + fpEmail.title.Substring(titleIndex,fpEmail.title.Length - titleIndex);
		}else if (fpEmail.title.Contains("Reply") && fpEmail.title.Contains(":")){
			titleIndex = fpEmail.title.LastIndexOf(":");
			sendTitle = Localization.instance.Get("response") + fpEmail.title.Substring(titleIndex,fpEmail.title.Length - titleIndex);
		}else if (fpEmail.title.Contains("回復") && fpEmail.title.Contains(":")){
			titleIndex = fpEmail.title.IndexOf(":");
			sendTitle = Localization.instance.Get("response") + fpEmail.title.Substring(titleIndex,fpEmail.title.Length - titleIndex);
		}else{
			sendTitle = fpEmail.title;
		}
		emailTitle.Text = sendTitle;
		emailGolds.Text = fpEmail.golds;
		emailDate.Text = FPDateUtils.getMyDate("yyyy-MM-dd HH:mm:ss" ,_fpEmail.readtime);
		emailUser.Text = fpEmail.nickname;
		
		emailContentText.Text = analyzeEmailContent(emailContent);
		// The label is resized to its new text before the grid is told to reposition, so the
		// layout follows the length of the body.
		emailContentText.MakePixelPerfect();
		emailContentGrid.GetComponent<UIGrid>().repositionNow = true;
		
	}
	
	public string analyzeEmailContent(string content) {
		// Expects a JSON object whose read member holds ps, and returns that ps as text.
		Hashtable serverData  = MiniJSON.jsonDecode(content) as Hashtable;
		Hashtable read  = (Hashtable)serverData["read"];
		return read["ps"].ToString();
	}

	public void delEmailOnClick(){
	}

	public void alertSureOnClick(){
		Debug.Log("i am alertSureOnClick!  wonderful!");
		// The pid is sent in pids as a one-element list, and the reply comes back under
		// FPEmailDel.
		string delEmailURL = Configs.HttpServerUrl + "/main/mail.php?sessionKey=" + UserData.sessionKey + "&ac=delete&pids=["+fpEmail.pid+"]";
		MonoBehaviour.print ("Guest Http Login URL:" + Configs.HttpServerUrl + "/main/mail.php?ac=delete&pids=["+fpEmail.pid+"]");
		BGHttpRequest.newRequest (this, BGHttpRequest.RequestType.TEXT, delEmailURL, FPEmailDel, 20, false,false);
	}

	public void GetEmailGolds(){
		if (fpEmail.golds == "0"){return;}
		string getEmailGoldsURL = Configs.HttpServerUrl + "/main/mail.php?sessionKey=" + UserData.sessionKey + "&ac=getgolds&pid=" + fpEmail.pid;
		Debug.LogError("GetEmailGoldsURL:" + Configs.HttpServerUrl + "/main/mail.php?ac=getgolds&pid=" + fpEmail.pid);
		// The reply is handled by dealGetGoldsMsg through the FPEmailGetGolds tag.
		BGHttpRequest.newRequest(this,BGHttpRequest.RequestType.TEXT,getEmailGoldsURL,FPEmailGetGolds,20,false,false);
		
	}
	
	public void dealGetGoldsMsg(string responeStr) {
		// An empty reply changes nothing.
		if(responeStr == string.Empty) {
			return;
		}
		Hashtable serverData  = (Hashtable)MiniJSON.jsonDecode(responeStr);
		string golds =  serverData["golds"].ToString();
		string userGolds = serverData["usergolds"].ToString();
		string status =  serverData["status"].ToString();
		// Here status "0" is the success path: the player's gold takes usergolds, the label shows
		// 0 and the mail's golds become "0", so it is not claimed again. Statuses "1" and "2" leave
		// everything as it was.
		if(status == "0") {
			string msg1= LangPack.getLang("getGolads1",string.Empty);
			string msg2 = LangPack.getLang("getGolads2",string.Empty);
			string msg3 = LangPack.getLang("getGolads3",string.Empty);
			string msg = msg1 + golds + msg2+"\n"+msg3+userGolds;
			// Convert.ToInt64 needs usergolds to be an integer string, such as "1500".
			HallInfo.instance.player.golds = Convert.ToInt64(userGolds);
			transform.FindChild("EmailExtraGolds").GetComponent<UILabel>().Text = "0";
			fpEmail.golds = "0";
			return;
			
		}else if(status == "1"){
			return;
		}else if(status == "2") {
			return;
		}
		
	}
	
	/// <summary>
	/// Blanks the labels that setEmailConten fills and shows 0 golds, the same as a mail with
	/// nothing to claim.
	/// </summary>
	public void cleanData(){
		UISysFontLabel emailTitle = transform.FindChild("EmailTitle").GetComponent<UISysFontLabel>();
		UILabel emailDate = transform.FindChild("EmailDate").GetComponent<UILabel>();
		UISysFontLabel emailContentText = emailContentObj.GetComponent<UISysFontLabel>();
		UILabel emailGolds = transform.FindChild("EmailExtraGolds").GetComponent<UILabel>();
		UISysFontLabel emailUser = transform.FindChild("EmailUser").GetComponent<UISysFontLabel>();
		emailTitle.Text = string.Empty;
		emailGolds.Text = "0";
		emailDate.Text = string.Empty;
		emailUser.Text = string.Empty;
		emailContentText.Text = string.Empty;
	}

	public void DeleteLoad(){
		if(Load!=null){
			GameObject.DestroyImmediate(Load);
		}
	}
}
