/*
 * Backs the mail composer: it holds the recipient, fills in the title for replies and sends the
 * mail through mail.php. The recipient comes either from fpEmail, when replying to a received
 * mail, or from fromId with nickName and userName, when picked from the recipient list. The fromId
 * setter clears _fpEmail and the fpEmail setter resets _fromId to "-1", so whichever is assigned
 * last wins. OnSubmitClick sends the request and shows a loading object; the reply handler removes
 * it and, on status 0, returns to the inbox tab. cleanData empties the form and the recipient.
 */
using UnityEngine;
using System.Collections;
using elvevex.mobile.uiframework;
using System;

public class FPWriteEmailDriver :MonoBehaviour ,BGIRequestResult{
    public const int FPEmailSendTag = 5;
  
    public GameObject UserListPanel;//发送用户显示
    public GameObject EmailReciever;
    public GameObject Emailtitletag;
    public GameObject InputEmailTitle;
    public GameObject InputEmailContent;
    public GameObject InputEmailGolds;
    public GameObject InboxTab;
    public FPEmail _fpEmail=null;
    /// <summary>
    /// "-1" means no recipient has been picked from the list.
    /// </summary>
    private string _fromId = "-1";
    private string _nickName;
    private string _userName;
    private GameObject haveTexture;
	GameObject Load;

    /// <summary>
    /// status 0 means the mail went out and 2 that the recipient was not found. An error field, if
    /// present, is kept in ret before these defaults are applied.
    /// </summary>
    void BGIRequestResult.requestSuccessed(string responeStr, int requestTag) {
		if(Load!=null){
		DestroyImmediate(Load);	
		}
		if (requestTag == FPEmailSendTag) {
            Debug.Log(responeStr);
            Hashtable ht = (Hashtable)MiniJSON.jsonDecode(responeStr);
            int status = Convert.ToInt32(ht["status"].ToString());
            string ret = string.Empty;
            string coins = string.Empty;
            if (ht.ContainsKey("error")) {
                ret = ht["error"].ToString();
            }

            if (status == 0) {//送出成功
                UnityEngine.Debug.LogWarning("成功 success!");
            InboxTab.GetComponent<UICheckbox>().isChecked=true;
                GameObject.Find("FPEmaiPanel").GetComponent<FpFriendSelectEffect>().FirstSelect();
                if (ret == string.Empty) {
                    ret = LangPack.getLang("sendSuccess", string.Empty);
                }
            } else if (status == 2) {//找不到好友
                UnityEngine.Debug.LogWarning("not find this user!");
                if (ret == string.Empty) {
                    ret = "can't find this person!";
                }
            }
        }
    }

    void BGIRequestResult.requestFail(int requestTag) {
        if (requestTag == FPEmailSendTag) {
            MonoBehaviour.print("FPEmail REQ  fail!");
            Debuger.log("FPEmail REQ  fail!");
        }
    }

    void BGIRequestResult.requestSuccessedTexture(Texture texure, int requestTag) {
    }

    public string fromId {
        get { return _fromId; }
        set { _fromId = value;
            _fpEmail=null;
            }
    }

    public string nickName {
        get { return _nickName; }
        set {
            _nickName = value;
            EmailReciever.GetComponent<UISysFontLabel>().Text = _nickName;
            
        }
    }

    /// <summary>
    /// Replaces the avatar: any child named Texture under UserListPanel is destroyed after 0.1 s. A
    /// new HeadProfile at scale 66 is placed at its own z minus 40 and loads its image from the
    /// avatar URL plus the user name.
    /// </summary>
    public string userName {
        get { return _userName; }
        set {
            _userName = value;
            haveTexture = BGTools.FindChild(UserListPanel, "Texture");
            if (haveTexture != null) {
                Destroy(haveTexture, 0.1f);
            }
            GameObject clone = Instantiate(Resources.Load("HeadProfile")) as GameObject;
            clone.transform.parent = UserListPanel.transform;
            clone.transform.localPosition = new Vector3(0, 0, 0);
            clone.transform.localScale = new Vector3(66f, 66f, 1);
            FPBitmap bitmap = clone.GetComponent<FPBitmap>();
            bitmap.isReplace = false;
            float temZ = clone.transform.localPosition.z;
            bitmap.MyPostion = new Vector3(clone.transform.localPosition.x, clone.transform.localPosition.y, temZ - 40f);
            bitmap.imageUrl = Configs.HttpServerAvatarUrl + _userName;
        }
    }

    public FPEmail fpEmail {
        get { return _fpEmail; }
        set {
            _fpEmail = value;
            if (_fpEmail!=null) {
                EmailReciever.GetComponent<UISysFontLabel>().Text = _fpEmail.nickname;
                nickName = _fpEmail.nickname;
                userName = _fpEmail.username;
                _fromId = "-1";
                RemoveTitleTag();
                // When replying, a title that already holds ":" is kept; otherwise the localized
                // response word and ":" are put in front, so "Hi" becomes the response word plus
                // ":Hi". ISReply is cleared afterwards, and the gold field is reset to "0".
                string replyword = Localization.instance.Get("response"); 
                if (FPEmailReadDriver.ISReply) { 
                    if (TestContains(_fpEmail.title,":") ) {
                        InputEmailTitle.GetComponent<UIInputSysfont>().text = _fpEmail.title;//邮件主题
                    }else {
                        InputEmailTitle.GetComponent<UIInputSysfont>().text = replyword + ":" + _fpEmail.title;//邮件主题
                    }
                }else {
                    InputEmailTitle.GetComponent<UIInputSysfont>().text = _fpEmail.title;//邮件主题
                }
                FPEmailReadDriver.ISReply = false;
               
                InputEmailGolds.GetComponent<UIInput>().text = "0";
            }
        }
    }
    /// <summary>
    /// Returns true when source contains target and false otherwise; source must not be null.
    /// </summary>
    private bool TestContains(string source,string target) {
        for (int index = 0; index < 100000; index++) {
            if (source.Contains(target)) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The title is cut to 20 characters, and the content is URL-escaped into the ps parameter. An
    /// empty gold field counts as "0", and text that FPComTools.IsNumber rejects stops the submit.
    /// </summary>
    public void OnSubmitClick() {
        string strTitle = InputEmailTitle.GetComponent<UIInputSysfont>().text;
        string strCon = InputEmailContent.GetComponent<UIInputSysfont>().text;
        string golds = InputEmailGolds.GetComponent<UIInput>().text;
        if (strTitle.Length > 20) {
            strTitle = strTitle.Substring(0, 20);
        }
        if (golds == string.Empty) {//邮件送金币
            golds = "0";
        } else if (!FPComTools.IsNumber(golds)) {
            return;
        }
        UnityEngine.Debug.LogWarning("strCon=" + strCon + "golds=" + golds);
        string esTitle = WWW.EscapeURL(strCon);//把中文文字转成url可显示的ASCII码
        string emailListUrl = string.Empty;
        // Checks run in order: a recipient must be set, then a title, then content. Any failing
        // check ends the submit without a request.
        if (EmailReciever.GetComponent<UISysFontLabel>().Text == string.Empty || (fromId == "-1" && _fpEmail == null)) {
            UnityEngine.Debug.LogWarning("content can not be null!");
        } else if (strTitle == string.Empty) {
        }else if (esTitle == string.Empty) {
            UnityEngine.Debug.LogWarning("content can not be null!");
        }else if (Convert.ToInt64(golds) >= 1000000 || Convert.ToInt64(golds) <= 0) {
            // A reply goes to the mail's fromid, and anything else goes to _fromId; in both cases
            // the player's own uid is refused.
            if (_fpEmail != null) {
                if(_fpEmail.fromid==Cyrador.Game.HallInfo.instance.player.uid.ToString()){
                    UnityEngine.Debug.LogWarning("Can't send to yourself");
                    return;
                }
                emailListUrl = Configs.HttpServerUrl + "/main/mail.php?sessionKey=" + UserData.sessionKey + "&ac=sendout&toid=" + _fpEmail.fromid +
                    "&title=" + WWW.EscapeURL(strTitle)
                    + "&golds=" + golds + "&ps=" + esTitle;
            } else {
                if (_fromId == Cyrador.Game.HallInfo.instance.player.uid.ToString()) {
                    return;
                }
                emailListUrl = Configs.HttpServerUrl + "/main/mail.php?sessionKey=" + UserData.sessionKey + "&ac=sendout&toid=" + _fromId +
                    "&title=" + WWW.EscapeURL(strTitle)
                    + "&golds=" + golds + "&ps=" + esTitle;
            }
            Debug.Log("emailListUrl:" + emailListUrl.Replace("sessionKey=" + UserData.sessionKey, "sessionKey=***"));
            // Mail that carries gold is not sent while Global.isInGame() is true.
            if (golds != "0" && Global.isInGame()) {//在游戏中
                return;
            }
            BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, emailListUrl, FPEmailSendTag, 20F, false, false);
            // The loading object is removed by the success handler, or by DeleteLoad invoked after
            // 10 s.
            Load = Instantiate(Resources.Load("Load(login)")) as GameObject;
            Invoke("DeleteLoad", 10);
        }
    }

    public void sendMsg(string msg) {
    }

    private void RemoveTitleTag() {
        InputEmailTitle.GetComponent<UIInputSysfont>().text = string.Empty;
    }

    /// <summary>
    /// Clears the avatar, inputs and recipient. The fields are set directly, so the nickName and
    /// userName setters, which update the UI, do not run.
    /// </summary>
    public void cleanData() {
        GameObject haveTexture = BGTools.FindChild(UserListPanel, "Texture");
        if (haveTexture != null) {
            Destroy(haveTexture);
        }
        InputEmailTitle.GetComponent<UIInputSysfont>().text = string.Empty;
        InputEmailContent.GetComponent<UIInputSysfont>().text = string.Empty;
        InputEmailGolds.GetComponent<UIInput>().text = string.Empty;
        EmailReciever.GetComponent<UISysFontLabel>().Text = string.Empty;
        _fromId = "-1";
        this._nickName = string.Empty;
        this._userName = string.Empty;
        _fpEmail = null;
    }
    public void DeleteLoad() {
		if(Load!=null){
		DestroyImmediate(Load);	
		}
		
	}
}
