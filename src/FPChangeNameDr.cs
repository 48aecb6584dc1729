/*
 * Runs a rename dialog: the ok button checks the typed name and sends it to the server, and the
 * reply comes back through the BGIRequestResult callbacks. While a request is out, the progress
 * object shows and both buttons are hidden. A refusing status brings the buttons back. Success
 * stores the new nickname, broadcasts a player-info reset and destroys the dialog. Awake
 * subscribes the button handlers and OnDestroy removes them.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Cyrador.Game;

public class FPChangeNameDr : MonoBehaviour,BGIRequestResult {
    public InputField InputName;
	public EventTriggerListener okButt;
	public EventTriggerListener cancleButt;
	public Text titleText;
	public GameObject Progress;
	private const int GetBaseInfoTag = 1;
	
	/// <summary>
	/// Status "0" means the rename was refused. Any other status counts as success and takes the
	/// nickname from the response, which is null when that field is absent.
	/// </summary>
	void BGIRequestResult.requestSuccessed(string responeStr, int requestTag) {
		if(requestTag == GetBaseInfoTag) {
			Hashtable serverData  = (Hashtable)MiniJSON.jsonDecode(responeStr);
			if(serverData == null) {
				return;
			}
			string status = serverData["status"].ToString();
			string nickname =  serverData["nickname"]!=null?serverData["nickname"].ToString():null;
			if(status == "0") {
				FPAlertDialog.showDialog(gameObject,null,FPAlertDialog.AlertStyle.Message,LangPack.getLang("changefail",string.Empty),true);
				Progress.SetActive(false);
				okButt.gameObject.SetActive(true);
				cancleButt.gameObject.SetActive(true);
				return;
            }
			else {
				Progress.SetActive(false);
				FPAlertDialog.showDialog (gameObject,null, FPAlertDialog.AlertStyle.Message,LangPack.getLang("changesuccess",string.Empty),true);
				HallInfo.instance.player.nickname = nickname;
                API.Broadcast("ComEvent::RESET_PLAYERINFO", string.Empty);
				Destroy(gameObject);
				return;
            }
        }
    }
    /// <summary>
    /// A failed request closes the whole dialog rather than restoring the buttons.
    /// </summary>
    void BGIRequestResult.requestFail(int requestTag) {
		Debug.Log ("FPMyBankBtDriver get content  fail!");
		if(requestTag == GetBaseInfoTag) {
			Destroy(gameObject);
		}
	}
	
	void BGIRequestResult.requestSuccessedTexture(Texture texure,int requestTag) {
	}

	void Awake()
	{
		okButt.onClick += new EventTriggerListener.VoidDelegate(changeNameOnClick);
		cancleButt.onClick += new EventTriggerListener.VoidDelegate(close);
	}
	// Use this for initialization
	void Start () {
		Progress.SetActive(false);
		titleText.text = Localization.instance.Get("changeName");
	}
	
	void OnDestroy(){
		okButt.onClick -= new EventTriggerListener.VoidDelegate(changeNameOnClick);
		cancleButt.onClick -= new EventTriggerListener.VoidDelegate(close);
	}
	void changeNameOnClick(GameObject obj) {
		SoundsManager.Tap();
		string username = InputName.text;
		if (username == null || username == string.Empty) {
			FPAlertDialog.showDialog(gameObject,null,FPAlertDialog.AlertStyle.Message,LangPack.getLang("no_name_null",string.Empty),true);
			return;
		}

		// The weighted length is limited, not Length: ten ASCII letters pass, but six characters
		// in the counted range weigh 12 and are refused.
		if(getstringlength(username) > 10) {
			string msg =LangPack.getLang("changefail",string.Empty); 
			FPAlertDialog.showDialog(gameObject,null,FPAlertDialog.AlertStyle.Warnning,msg,true);
		} else {
			// The name is URL-escaped before it goes into the query; the logged URL leaves out the
			// session key and the name.
			string changeNameUrl = Configs.HttpServerUrl  + "/mobile/rest.php?ac=rename&sessionKey=" + UserData.sessionKey + "&nickname=" + WWW.EscapeURL(username);
			Debug.Log ("changeNameUrl---" + Configs.HttpServerUrl + "/mobile/rest.php?ac=rename");
			BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, changeNameUrl, GetBaseInfoTag, 20, false,false);
			Progress.SetActive(true);
			okButt.gameObject.SetActive(false);
			cancleButt.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Adds 2 for each character that matches the range class and 1 for any other. For example,
	/// "ab" followed by two in-range characters gives 1+1+2+2 = 6, and an empty string gives 0.
	/// </summary>
	private int getstringlength(string _name) {
		int leng = 0;
		for (int i = 0; i < _name.Length; i++) {
			if(Regex.IsMatch(_name[i].ToString(),"[一-龻]")) {
				leng =leng +2;
			} else {
				leng ++;
			}
		}
		return leng;
	}
	void close(GameObject obj) {
		SoundsManager.Tap();
		Destroy (gameObject);
	}
}
