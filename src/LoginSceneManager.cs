using System;
using System.Collections;
using Cyrador;
using Cyrador.XML;
using UnityEngine;
using UnityEngine.UI;
using Cyrador.Game;
using Cyrador.Net;
using Cyrador.Net.Message;

public class LoginSceneManager : MonoBehaviour, BGIRequestResult
{
    private const int guestHttpLoginRequestTag = 1;
    private const int cyradorHttpLoginRequestTag = 8;
    private const int facebookHttpLoginRequestTag = 2;
    private const int xmlHttpRequestTag = 3;
    private const int sinaWeiBoHttpLoginRequestTag = 4;
    private const int QQHttpLoginRequestTag = 5;
    private const int checkVerTag = 6;
    private const int sharePlatformTag = 7;

    private Hashtable checkverdata;
    private bool isInLoading;

    private int loadloginid = 0;

    private int loadxmlid = 0;
    private float loadingStep = 0.01f;
    public GameObject notice;

    public GameObject[] loginbuttons = new GameObject[2];


    public GameObject progresspanel;
    public GameObject particleSystemObj;
    public static bool IsTaskSever;

    private GameObject load_login;

    public GameObject loginTypeButtContral;
    public EventTriggerListener canclelogin;
    public RectTransform logo;
    private float sliderValue;

    private GameObject download;
    private GameObject load;
    public static LoginSceneManager onlyone = null;


    void BGIRequestResult.requestSuccessed(string responeStr, int requestTag)
    {
        Hashtable hashtable = MiniJSON.jsonDecode(responeStr) as Hashtable;
        if (hashtable != null && hashtable.ContainsKey("error"))
        {
            if (Convert.ToString(hashtable["state"]) == "2")
            {
                LockAccountManager.toShowLockTip(responeStr);
                loadingVisible = false;
                showloginTypeButt();
                return;
            }
            if (Convert.ToString(hashtable["state"]) == "1")
            {
                FPAlertDialog.showDialog(gameObject, null, FPAlertDialog.AlertStyle.Message, Convert.ToString(hashtable["error"]),false);
                loadingVisible = false;
                showloginTypeButt();
                return;
            }
        }
        if (requestTag == guestHttpLoginRequestTag)
        {
            PlayerPrefs.SetInt("autoLogin", 0);
            print("#######Guest Http Login Respone:" + responeStr);
            Debuger.log("Guest Http Login Successed!");
            UserData.analyzeLoginInfo(responeStr);
            UserData.loginType = UserData.LoginType.GUEST;
            CyradorStat.setPoint("PlayProgress", "GuestLogin", "登录游戏");

            getServerXML();
        }
        else if (requestTag == cyradorHttpLoginRequestTag)
        {
            PlayerPrefs.SetInt("autoLogin", 0);
            print("#######cyrador Http Login Respone:" + responeStr);
            Debuger.log("cyrador Http Login Successed!");
            UserData.analyzeLoginInfo(responeStr);
            UserData.loginType = UserData.LoginType.GardeVio;
            CyradorStat.setPoint("PlayProgress", "GuestLogin", "登录游戏");

            getServerXML();
        }
        else if (requestTag == facebookHttpLoginRequestTag)
        {
            PlayerPrefs.SetInt("autoLogin", 0);

            print("Facebook Http Login Respone:" + responeStr);
            Debuger.log("Facebook Http Login Successed!");
            UserData.analyzeLoginInfo(responeStr);
            UserData.loginType = UserData.LoginType.FACEBOOK;
            getServerXML();
            CyradorStat.setPoint("PlayProgress", "FacebookLogin", "登录游戏");
        }
        else if (requestTag == xmlHttpRequestTag)
        {
            print("Get Server XML  Respone:" + responeStr);
            Debuger.log("Get Server XML Successed!");
            try
            {
                handleServerXML(responeStr);
            }
            catch (Exception e)
            {
                Debug.LogWarning(e.ToString());
                loadingVisible = false;
                showloginTypeButt();
                return;
            }
            loadingStep = 0.05f;
            CyradorStat.setPoint("PlayProgress", "SuccessGetParam", "登录游戏");
        }
        else if (requestTag == checkVerTag)
        {
            Debuger.log("check version successed");
            handleCheckVer(responeStr);
        }
        else if (requestTag == QQHttpLoginRequestTag)
        {
            PlayerPrefs.SetInt("autoLogin", 0);
            print("Tencent Http Login Respone:" + responeStr);
            UserData.analyzeLoginInfo(responeStr);
            UserData.loginType = UserData.LoginType.QQ;
            getServerXML();
            CyradorStat.setPoint("PlayProgress", "FacebookLogin", "登录游戏");
        }
        else if (requestTag == sinaWeiBoHttpLoginRequestTag)
        {
            PlayerPrefs.SetInt("autoLogin", 0);
            print("Sina Http Login Respone:" + responeStr);
            UserData.analyzeLoginInfo(responeStr);
            UserData.loginType = UserData.LoginType.SINA;
            getServerXML();
            CyradorStat.setPoint("PlayProgress", "FacebookLogin", "登录游戏");
        }
        else if (requestTag == sharePlatformTag)
        {
            Hashtable hash = MiniJSON.jsonDecode(responeStr) as Hashtable;
            long chip = long.Parse(hash["bonus"].ToString());
            if (chip != 0)
            {
                UserData.gold += chip;
                getServerXML();
                FPAlertDialog.showDialog(gameObject, null,
                                         FPAlertDialog.AlertStyle.Message,
                                         string.Format(LangPack.getLang("shareGetchip", string.Empty), chip),false);

            }
            else
            {
                FPAlertDialog.showDialog(gameObject, null,
                                         FPAlertDialog.AlertStyle.Message,
                                         LangPack.getLang("sharechipfail", string.Empty),false);
            }
        }
    }

    void BGIRequestResult.requestFail(int requestTag)
    {
        print("Request Fail"+requestTag);
        if (requestTag == guestHttpLoginRequestTag)
        {
            Debuger.log("Guest Http Login Fail!");
        }
        else if (requestTag == facebookHttpLoginRequestTag)
        {
            Debuger.log("FaceBook Login Fail!");
        }
        else if (requestTag == xmlHttpRequestTag)
        {
            Debuger.log("Get Server XML Fail!");
        }

        loadingVisible = false;
        if (requestTag != checkVerTag && requestTag != sharePlatformTag)
        {
            showloginTypeButt();
        }
    }

    void BGIRequestResult.requestSuccessedTexture(Texture texure, int requestTag)
    {
    }

    public bool loadingVisible
    {
        set
        {
            if (value)
            {
                if (progresspanel == null)
                {
                    return;
                }
                progresspanel.SetActive(true);
            }
            isInLoading = value;
        }

        get { return isInLoading; }
    }

    public float loadingProgress
    {
        get
        {
            GameObject sliderObj = BGTools.FindChild("LoginProgress","Foregroundbg");
            if (sliderObj != null)
            {
                return sliderObj.GetComponent<Image>().fillAmount;
            }
            return sliderValue;
        }
        set
        {
            sliderValue = value;
            GameObject sliderObj = BGTools.FindChild("LoginProgress", "Foregroundbg");
            if (sliderObj != null)
            {
                if (sliderValue > 1)
                    sliderValue = 1;
                sliderObj.GetComponent<Image>().fillAmount = sliderValue;
            }
        }
    }

    private void Awake()
    {
        canclelogin.onClick += cancelLogin;

        Base.init();
        FacebookPlugin.init();

        UserData.clearLoginInfo();

        if (LoginSceneManager.onlyone != null)
        {
            GameObject.Destroy(LoginSceneManager.onlyone.gameObject);
            onlyone = null;
            PlayerPrefs.SetInt("autoLogin", 1);
        }
        else
        {
            //打点
            CyradorStat.setPoint("PlayProgress", "LoginSceneManager", "登录游戏");
        }
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        onlyone = this;
        DontDestroyOnLoad(gameObject);
    }
    // Use this for initialization
    private void Start()
    {
        if (PlayerPrefs.GetInt("Ishave", 0) == 1)
        {
            PlayerPrefs.SetInt("recharge", 0);
        }
        PlayerPrefs.SetInt("fiveStarRate", 0);

        if (GameObject.Find("Socket"))
        {
            UnityEngine.Object.Destroy(GameObject.Find("Socket"));
        }
        GameObject guestButton = loginTypeButtContral.transform.FindChild("guest_Button").gameObject;
        FPanelHelper.ButtEnlargeAnim(guestButton, new Vector3(0.95f, 0.95f, 0.95f), 0.07f);
     
        FrameDelayCall.Add(new FrameDelayCall.DelayCall(WebLoginManager.instance.loadAppPayInfoList), 1, this);
        hideOnlyloginTypeButt();

        if (LuaHelper.isLogoutLogin)
        {
            sendCheckVerUrl();
        }
    }
     
    public void sendCheckVerUrl()
    {
        Debug.LogError("发送版本检测请求***********");
        if (NetworkReachabilityScript.NotReachable())
        {//检测网络
            string u = Localization.instance.Get("noNetWork");
            FPAlertDialog.showDialog(this.gameObject, null, FPAlertDialog.AlertStyle.Message, u, true);
            return;
        }
        FrameDelayCall.Add(new FrameDelayCall.DelayCall(goCheckVer), 2, this);
    }

    private void loginNotice(string state)
    {
        int rand = UnityEngine.Random.Range(100, 10000);
        string noticeUrl = Configs.HttpServerUrl + "/main/ajax.php?ac=getMobileNotice&" + rand;
#if UNITY_ANDROID
        noticeUrl = Configs.HttpServerUrl + "/main/ajax.php?ac=getMobileNotice&" + rand;
#endif

#if UNITY_IPHONE
         noticeUrl = Configs.HttpServerUrl + "/ios/ajax.php?ac=getMobileNotice&" + rand;
#endif
        Debug.LogError("noticeUrl---" + noticeUrl);
        HttpRequestCallBack back = data => GetNoticeCallBack(data, state);
        int id = BGHttpRequest.simpleRequest(back,
            BGHttpRequest.RequestType.TEXT,
            noticeUrl);
        string Messagecontent = Localization.instance.Get("NetworkAnomaly1");
        Transform canvas = GameObject.Find("Canvas").transform;
        load = FPAlertDialog.showloading(canvas, Vector2.zero,
                                         TimeOutCallBack,
                                         Messagecontent, false, id);
    }

    void GetNoticeCallBack(object data, string noticeState)
    {        
        Destroy(load);
        load = null;
        if (data == null)
        {
            return;
        }
        string responeStr = data.ToString();

        Hashtable hash = (Hashtable) MiniJSON.jsonDecode(responeStr);
        Debug.LogError("loginNotice-hashData-" + hash.toJson());
        if (hash == null)
        {
            checkAutoLogin();
            return;
        }
        Hashtable noticeData = (Hashtable) hash[("data")];

        if (noticeData == null || !noticeData.Contains("state"))
        {
            return;
        }
        string state = noticeData["state"].ToString();

        //是否有公告
        if ((state).Equals("1"))
        {
            string messageEN = Convert.ToString(noticeData["en_US"]);
            string messageTW = Convert.ToString(noticeData["zh_TW"]);
            notice.SetActive(true);
            
            LoginNotice bnNotice = notice.GetComponent<LoginNotice>();
            bnNotice.sure.onClick += clicklogin;
            bnNotice.skipButt.onClick += clicklogin;
            if (Localization.instance.currentLanguage == "en_US")
            {
                bnNotice.text.text += "\n" + messageEN;
            }
            else
            {
                bnNotice.text.text += "\n" + messageTW;
            }
            if (noticeState == "1")
            {
                bnNotice.sure.onClick += goDownloadNew;
            }
        }
        else
        {
            checkAutoLogin();
        }
    }

    private void OnDestroy()
    {
        if (canclelogin != null)
        {
            canclelogin.onClick -= cancelLogin;
        }
    }

    private void showloginTypeButt()
    {
        RectTransform rectT = loginTypeButtContral.GetComponent<RectTransform>();
        Vector2 oldPosition = new Vector2(0, -200);
        Vector2 ToPosition = new Vector2(0, 100);
        BGTools.MoveYPanel(rectT, oldPosition, ToPosition, 0.5f);

        progresspanel.SetActive(false);
    }

    private void hideloginTypeButt()
    {
        if (loginTypeButtContral == null)
        {
            return;
        }
        RectTransform rectT = loginTypeButtContral.GetComponent<RectTransform>();
        Vector2 ToPosition = new Vector2(0, -200);
        rectT.anchoredPosition = ToPosition;
        progresspanel.SetActive(true);
        loadingVisible = true;
    }

    private void hideOnlyloginTypeButt()
    {
        RectTransform rectT = loginTypeButtContral.GetComponent<RectTransform>();
        Vector2 oldPosition = rectT.anchoredPosition;
        Vector2 ToPosition = new Vector2(0, -200);
        BGTools.MoveYPanel(rectT, oldPosition, ToPosition, 0.5f);
        progresspanel.SetActive(false);
    }

    public void GuestHttpLogin()
    {

        guestHttpLogin();
    }

    public void checkAutoLogin()
    {
        int auto = PlayerPrefs.GetInt("autoLogin", 1);
        Debug.LogError("autologin==" + auto + "    loginType--" + UserData.loginType);
        if (auto == 0 && UserData.loginType != UserData.LoginType.NONE)
        {
            hideloginTypeButt();

            if (UserData.loginType == UserData.LoginType.FACEBOOK)
            {
                FacebookPlugin.login();            }
            else if (UserData.loginType == UserData.LoginType.GUEST)
            {
                GuestHttpLogin();
            }
            else if (UserData.loginType == UserData.LoginType.SINA)
            {
                SinaWeiboPlugin.login();
            }
            else if (UserData.loginType == UserData.LoginType.QQ)
            {
                QQPlugin.login();
            }
            else if (UserData.loginType == UserData.LoginType.GardeVio)
            {
                if (!string.IsNullOrEmpty(CyradorRegLoginManager.cyradorAccess_token))
                {
                    guestHttpLogin(true);
                }
            }
        }
        else{
            showloginTypeButt();
        }
    }
    public void goCheckVer()
    {
        Hashtable data = DataUtil.Hash("openduid", ExternalInterface.CyradorUDID,
            "duid", BGTools.GetDeviceID(),
            "dmodel", BGTools.GetDeviceModel(),
            "dname", BGTools.GetDeviceName(),
            "os", SystemInfo.operatingSystem,
            "lang", Localization.instance.currentLanguage);
        string url = Cyrador.Configs.CyradorUrl + "/api/version/info?devicetype=" + Cyrador.Configs.devicetype +
                 "&nowver=" + Cyrador.Configs.version + "&bundleid=" + Cyrador.Configs.bundleid + "&data=" +
                WWW.EscapeURL(data.toJson());
        int id = BGHttpRequest.newRequest(
            this,
            BGHttpRequest.RequestType.TEXT,
            url,
            checkVerTag,
            20);
        string Messagecontent = Localization.instance.Get("NetworkAnomaly1");
        GameObject cavGameObj = GameObject.Find("Canvas");
        if (cavGameObj == null)
        {
            return;
        }
        Transform canvas = GameObject.Find("Canvas").transform;
        load = FPAlertDialog.showloading(canvas, Vector2.zero,
                                         TimeOutCallBack,
                                         Messagecontent, false, id);
    }

    private void TimeOutCallBack(GameObject obj)
    {
        clicklogin(obj);
    }

    private void handleCheckVer(string data)
    {
        Hashtable hash = MiniJSON.jsonDecode(data) as Hashtable;
        checkverdata = hash;

        Destroy(load);
        load = null;

        if (hash == null)
        {
            if (LuaHelper.isLogoutLogin)
            {
                checkAutoLogin();

            }
            else
            {
                API.Broadcast("ComEvent::STARTCHECKLUAUPDATE");
            }
            return;
        }

        string status = hash["status"].ToString();
        int mustupdate = Convert.ToInt32(hash["mustupdate"]);

        if (status == "0")
        {
            if (LuaHelper.isLogoutLogin)
            {
                checkAutoLogin();
            }
            else
            {
                API.Broadcast("ComEvent::STARTCHECKLUAUPDATE");
            }
        }
        else if (status == "1")
        {
                notice.SetActive(true);

            LoginNotice bnNotice = notice.GetComponent<LoginNotice>();

            bnNotice.text.text = hash["updateinfo"].ToString();
            if (mustupdate == 1)
            {
                bnNotice.skipButt.gameObject.SetActive(false);

                bnNotice.sure.onClick += goDownloadNew;
            }
            else if (mustupdate == 0)
            {
                bnNotice.sure.onClick += goDownloadNew;
                bnNotice.skipButt.onClick += clicklogin;
            }

        }
    }

    private void clicklogin(GameObject obj)
    {
        SoundsManager.Tap();
        notice.SetActive(false);
        if (LuaHelper.isLogoutLogin)
        {
            checkAutoLogin();
        }
        else
        {
            API.Broadcast("ComEvent::STARTCHECKLUAUPDATE");
        }
    }

    private void goDownloadNew(GameObject obj)
    {
        Debug.LogError("_________下载新版本的游戏_________" + checkverdata["appurl"].ToString());
        BGTools.OpenURL(checkverdata["appurl"].ToString());
    }

    private void Backspace4Android()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (Global.isInHall())
            {
                if (AppCenter.webViewObject != null)
                {
                    AppCenter.breakWeb();
                }
                else
                {
                    QuitButtonScript.OnClick();
                }
            }
            else if (Global.isInGame())
            {
                QuitButtonScript.QuitGame();
            }
            else if (GameTypeScript._gameType == GameTypeScript.GameType.baccarat)
            {
                API.Broadcast("ComEvent::GAME_SOCKET_QUITGAME");
            }
        }
    }

    // Update is called once per frame
    private void Update()
    {
        Backspace4Android();

        if (isInLoading)
        {
            loadingProgress += loadingStep;

            if (loadingStep < .02f && loadingProgress > .5)
            {
                loadingProgress = .5f;
            }

            if (loadingStep == .05f && loadingProgress >= 1)
            {
                Debug.LogError("loadingProgress=" + loadingProgress + " loadingStep=" + loadingStep);
                loadingStep = .01f;
                loadingVisible = false;
                Global.goToHall();
            }
        }
    }

    public void guestHttpLogin(bool isHappilogin = false)
    {
        hideloginTypeButt();
        string url = Cyrador.Configs.HttpServerUrl + "/facebook/mobile.php" + "?avatar=&device=" +
                     BGTools.GetDeviceModel() + "&pid=" +BGTools.GetDeviceID() + "&openduid=" + ExternalInterface.CyradorUDID +"&newid="+BGTools.GetNewId() +
                     "&mac=" + BGTools.GetMacAddress() + "&duid=" + BGTools.GetDeviceID() + "&adid=" + BGTools.GetAdvertiseID() + "&bundleid=" + Cyrador.Configs.bundleid +
                     "&access_token=" + access_token(isHappilogin) + "&devicetoken=" + BGTools.GetToken() + "&name=" + WWW.EscapeURL(BGTools.GetDeviceName()) +
                     "&appid=YOUR_FACEBOOK_APP_ID&ver=" + Cyrador.Configs.version + "&gss=10&f=" +
                     BGTools.GetDeviceLoginModel() + "&platform=mobile" + "&lang=" + LangPack.GameSettingLang + "&ad=" + Base.GetAd();
        print("Guest Http Login URL:" + url);
        if (isHappilogin)
        {
            loadloginid = BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, url, 8,
                                                   20);
        }
        else
        {
            loadloginid = BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, url, 1,
                                                   20);

        }
    }

    private string access_token(bool isCyrador)
    {
        if (isCyrador == true)
        {
            return CyradorRegLoginManager.cyradorAccess_token;
        }
        else
        {
            return string.Empty;
        }
    }

    public void FBLoginCallBack(string access_token)
    {
        hideloginTypeButt();
        string url = Cyrador.Configs.HttpServerUrl + "/facebook/mobile.php" + "?avatar=&device=" +
                     BGTools.GetDeviceModel() + "&pid=" +
                     "&mac=" + BGTools.GetMacAddress() + "&duid=" + BGTools.GetDeviceID() + "&access_token=" + access_token + "&bundleid=" + Cyrador.Configs.bundleid +
                     "&devicetoken=" + BGTools.GetToken() + "&name=" + "" +
                     "&appid=YOUR_FACEBOOK_APP_ID&ver=" + Cyrador.Configs.version + "&gss=10&f=" +
                     BGTools.GetDeviceLoginModel() + "&platform=facebook" + "&lang=" + LangPack.GameSettingLang + "&ad=" + Base.GetAd();
        Debuger.log("Facebook Http Login URL:" + url);
        loadloginid = BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, url, facebookHttpLoginRequestTag,
                                               20);
    }

    public void QQHttpLogin(string access_token, string openid)
    {
        hideloginTypeButt();

        string Md5EncryptStr = Cyrador.StringTools.EncryptLoginVars(
            DataUtil.Hash("device", BGTools.GetDeviceModel(),
              "bundleid", Configs.bundleid,
              "ver", Configs.version,
              "openduid", ExternalInterface.CyradorUDID,
              "access_token", access_token,
              "devicetoken", BGTools.GetToken(),
              "gss", 10,
              "type", "appstore",
              "openid", openid,
              "name", WWW.EscapeURL(BGTools.GetDeviceName()),
              "f", BGTools.GetDeviceLoginModel(),
              "platform", "qq",
              "lang", LangPack.GameSettingLang,
              "ad", Base.GetAd()));

        string url = Configs.HttpServerQQUrl +
                     Md5EncryptStr;
        print("Tencent Http Login URL:" + url);
        loadloginid = BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, url, QQHttpLoginRequestTag, 20);
    }

    public void sinaWeiboHttpLogin(string access_token)
    {
        hideloginTypeButt();
        string url = Cyrador.Configs.HttpServerSinaWeiBoUrl + "avatar=&device=" +
                     BGTools.GetDeviceModel() + "&pid=" + "&mac=" + BGTools.GetMacAddress() + "&duid=" + BGTools.GetDeviceID() + "&openduid=" + ExternalInterface.CyradorUDID + "&access_token=" + access_token + "&bundleid=" + Cyrador.Configs.bundleid +"&devicetoken=" + BGTools.GetToken() + 
                     "&name=" + "&appid=YOUR_FACEBOOK_APP_ID&gss=10&ver=" + Cyrador.Configs.version + "&f=" +
                     BGTools.GetDeviceLoginModel() + "&platform=mobile" + "&lang=" + LangPack.GameSettingLang;
        print("Sina Http Login URL:" + url);
        loadloginid = BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, url,
                                               sinaWeiBoHttpLoginRequestTag,
                                               20);
    }

    public void getServerXML()
    {
        loadingStep = .02f;
        string url ;
            url = Cyrador.Configs.HttpServerUrl + UserData.param + "&nowver=" + Cyrador.Configs.version;
        Debug.LogError("Get Server XML URL:" + url);
        loadxmlid = BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.BYTEARRAY, url, xmlHttpRequestTag, 20);
    }

    public static void handleServerXML(string inStr)
    {
        WebLoginManager.instance.handleServerXML(inStr);
        WebLoginManager.instance.LoginSeverXml(inStr);
        
        ExternalInterface.SetJPushAliasAndTags("" + Cyrador.Game.HallInfo.instance.player.uid, Localization.instance.currentLanguage,UserData.loginType.ToString(), Configs.version);
        if (UserData.new_user_login == 0){
            ExternalInterface.sendPush("sendPush");
        }
    }

    public void cancelLogin(GameObject obj)
    {
        Debug.Log("取消登陆_______________");

        SoundsManager.Tap();
        CyradorStat.setPoint("PlayProgress", "CancelLogin", "登录游戏");
        BGHttpRequest.cancelRequest(loadloginid);
        BGHttpRequest.cancelRequest(loadxmlid);
        Debuger.log("Cancel Login Manaully");
        loadingVisible = false;
        showloginTypeButt();
    }

    public void CommentUrl()
    {
        string uid = LockAccountManager.uid;
        string nickName = WWW.EscapeURL(LockAccountManager.nickName);
        string lang = LangPack.defaultLang;
        Debug.Log(lang + uid + nickName);
        System.Random rand = new System.Random();
        int randomindex = rand.Next(100, 9999);
        string url =
            "http://www.help-portal.example/index.php/mobile/help?lang="+lang+"&gid=6&uid="+uid+"&uname="+nickName+"&pf=facebook&id=54&"+randomindex;
        Debug.Log(url);
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("startFeedbackWebView", url);
    }

    public void SharePlatform(string platform)
    {
        string url = Cyrador.Configs.HttpServerUrl + "/mobile/download/sharebonus.php?sk=" + UserData.sessionKey + "&platform=" + platform;
        print(" share PLATFORM" + url);

        BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT,
                                               url,
                                               sharePlatformTag,
                                               20);
    }
    private void tweenDel(UITweener tween)
    {
        Destroy(tween);
    }
}
