/*
 * Shows one player's profile popup: avatar, chips, hands won and played, win ratio, level with
 * experience bar, and VIP badge. newUserInfo builds the panel through createPanel and only then
 * sets _username, which works because Unity runs Start after Instantiate returns. Start uses that
 * name to load the avatar, request the profile over HTTP with tag 1, and show a loading object.
 * The loading object is removed on reply, on failure, or after 20 seconds. The static insance and
 * myInstance always point at the newest panel, and creating another panel destroys the previous
 * one.
 */
using UnityEngine;
using System.Collections;
using System;
using Cyrador.Game;

public class BJUserInfoPanel : MonoBehaviour, BGIRequestResult {
    public const int MAX = 50 * 10;
    public const int MIN = 5 * 10;
    public const int step = 2 * 10;
    public UILabel chipsLabel;
    public UILabel handsWonLabel;
    public UILabel handsPlayedLabel;
    public UILabel winRatioLabel;
    public UILabel levelLabel;
    public UISlider expSlider;
    public UISprite headBackground;// 头像
    public UnityEngine.UI.Text nameLabel;
    public GameObject chatButton;
    public GameObject emailButton;
    public UIButtonHelper addchatButton;
    public UIButtonHelper addemailButton;
	public UISprite  vipSprite;
	public UISprite  SeniorVipSprite;
    public int _uid;
    public string _username;
    public string _nickname;
    private Texture _profileTexture;
    /// <summary>
    /// Set by createPanel to the newest panel; the reply handler writes _nickname and _uid into
    /// this static instance rather than into this.
    /// </summary>
    static public BJUserInfoPanel insance = null;
    private bool isSelf = false;
    public GameObject Load;
    /// <summary>
    /// Last decoded profile reply, kept so OnBeFriendButtonClick can hand it to
    /// FPanelData.addFriend.
    /// </summary>
    private Hashtable info;
    [HideInInspector]
    public TweenPosition tp;

    public static GameObject myInstance;
    void BGIRequestResult.requestSuccessed(string responeStr, int requestTag) {
        Debug.Log(responeStr + ";;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;");
        DeleteLoad();
        // Only the profile reply (tag 1) is read below; others are dropped after the loading
        // indicator is removed.
        if (requestTag != 1) {
            return;
        }

        if (string.IsNullOrEmpty(responeStr)) return;

        // Every key read below except seniorVip is read without a presence check.
        Hashtable hs = MiniJSON.jsonDecode(responeStr) as Hashtable;
        info = hs;
        // The nickname is URL-unescaped for use in chat, while nameLabel further down shows the
        // raw value.
        insance._nickname = UnityEngine.WWW.UnEscapeURL(hs["nickname"].ToString());
        insance._uid = int.Parse(hs["uid"].ToString());

        string level = hs["level"].ToString();
        levelLabel.text = level;
        long exp = long.Parse(hs["exps"].ToString());
        long expInLevel = exp;
        // Experience is shown as progress within the current level, e.g. level 2 with exps 1000:
        // span = getexp(3) - getexp(2) = 1600 - 400 = 1200, in-level = 1000 - 400 = 600, slider
        // 0.5.
        long levelSpan = getexp(int.Parse(level) + 1) - getexp(int.Parse(level));
        expInLevel -= getexp(int.Parse(level));
        expSlider.sliderValue = (float)expInLevel / levelSpan;
		print ("{{{{{{{{{{{{{{{{{{{{{{{{{{{{{{{"+expSlider.sliderValue);
        int rounds = int.Parse(hs["rounds"].ToString());
        int wins = int.Parse(hs["wins"].ToString());



        // Zero rounds shows 0.00% instead of dividing by zero; e.g. 3 wins of 8 rounds gives
        // 37.50%.
        winRatioLabel.text = (rounds == 0 ? 0f : (float)wins / rounds * 100).ToString("0.00") + "%";
        handsWonLabel.text = NumberUtil.formatAddDou(hs["wins"].ToString());
        handsPlayedLabel.text = hs["rounds"].ToString();
        nameLabel.text = hs["nickname"].ToString();
        // golds is parsed as a long and turned back into a string before formatting.
        chipsLabel.text = NumberUtil.formatAddDou(string.Empty + long.Parse(hs["golds"].ToString()));

        int vip = Convert.ToInt32(hs["vip"].ToString());
        int seniorVip = 0;
        // A missing or null seniorVip counts as 0.
        if (hs.ContainsKey("seniorVip"))
        {
            if (hs["seniorVip"]==null)
            {
                seniorVip = 0;
            }
            else
            {
                seniorVip = int.Parse(hs["seniorVip"].ToString());
            }
            
        }

        // Senior VIP overrides the plain badge, so at most one of the two sprites is shown.
        vipSprite.enabled = vip > 0 && seniorVip == 0;
        SeniorVipSprite.enabled = seniorVip > 0;

    }

    void BGIRequestResult.requestFail(int requestTag) {
        print("_____________________________" + requestTag);
        // Failure also removes the loading object, so it does not linger until the 20 second
        // fallback.
        DeleteLoad();
    }

    void BGIRequestResult.requestSuccessedTexture(Texture texure, int requestTag) {
    }

    // Use this for initialization

    void Awake() {
        // Shared static handle that createPanel replaces and destroys, and that the close
        // animations act on.
        myInstance = this.gameObject;
    }

    void Start() {
        ShowTexture();

        if (_username != null) {
            // The avatar request in ShowTexture and this profile request both need _username,
            // which newUserInfo sets before Start runs.
            BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, Configs.UserInfo + "?type=username&username=" + _username, 1, 20);
            Load = Instantiate(Resources.Load("Load(login)")) as GameObject;
            // Fallback removal of the loading object if neither callback arrives; the timeout
            // passed to the request is also 20.
            Invoke("DeleteLoad", 20f);
        }
        if (UserData.username.Equals(_username)) isSelf = true;
        // Your own profile hides both buttons; for a friend only chat stays, moved to x = 0.
        if (isSelf) {
            chatButton.SetActive(false);
            emailButton.SetActive(false);
        } else if (FPanelData.isMyFriend(_username)) {
            emailButton.SetActive(false);
            chatButton.transform.localPosition = new Vector3(0, chatButton.transform.localPosition.y, chatButton.transform.localPosition.z);
        }
    }
    void OnChatClick() {
        // Chat is only opened once _nickname is non-empty; the profile reply handler is where it
        // gets filled.
        if (insance._nickname == string.Empty) return;
        CyradorStat.setPoint("ClickChat", "社交");
        FloatChatManager testNewChat = GameObject.Find("NewChatPanel").GetComponent<FloatChatManager>();
        if (testNewChat != null) {
            // Opens a private chat with the uid, username and nickname taken from the profile
            // reply.
            testNewChat.setPrivateChat(_uid, _username, _nickname);
        }
        TweenFunc.CloseDaskAnimation(BJUserInfoPanel.myInstance, 0.3f, 0.2f);
    }
    void OnMailClick() {

    }
    void OnClick() {
        TweenFunc.CloseDaskAnimation(BJUserInfoPanel.myInstance, 0.3f, 0.2f);
        if (Global.isInGame()) {
        }
    }

    public void disappear() {
        // Hides the panel by moving it far off-screen instead of destroying it; the object stays
        // until the next createPanel destroys it.
        gameObject.transform.localPosition = new Vector3(100000, 10000, 0);
        if (Global.isInGame()) {
        }
    }


    /// <summary>
    /// For someone not yet a friend, sends the request over the game socket, adds the stored reply
    /// to the local friend list and reports the action over HTTP; the panel is hidden in both
    /// cases.
    /// </summary>
    public void OnBeFriendButtonClick() {
        if (FPanelData.isMyFriend(_username)) {
        }
        else {
            CyradorStat.setPoint("ClickAddGameFriend", "社交");
            GameObject.Find("Socket").GetComponent<BlackJackSocketHandler>().sendBeFriend(_username);
            FPanelData.addFriend(info);
            // The reply to this tag 2 request is ignored, because requestSuccessed only reads tag
            // 1.
            BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, Configs.HttpServerUrl+ "/main/purpose.php?ac=drop&cmd=addfriend&sk=" + UserData.sessionKey, 2, 20);
        }
        disappear();
    }
    void OnEnable() {
        // Subscribed here and removed in OnDisable; removal with a new delegate works because
        // delegates with the same target and method compare equal.
        addchatButton.clickListener += new OnClickHelperHandler(OnChatClick);
        addemailButton.clickListener += new OnClickHelperHandler(OnMailClick);
    }
    void OnDisable() {
        addchatButton.clickListener -= new OnClickHelperHandler(OnChatClick);
        addemailButton.clickListener -= new OnClickHelperHandler(OnMailClick);
        iTween.Resume(this.gameObject);
    }

    /// <summary>
    /// Removes any earlier Texture child, then sets up the FPBitmap on the avatar background with a
    /// position 40 lower in z and the large-avatar URL for _username.
    /// </summary>
    public void ShowTexture() {// 头像
        if (transform.FindChild("Texture") != null) {
            Destroy(transform.FindChild("Texture").gameObject);
        }
        FPBitmap fpB = headBackground.GetComponent<FPBitmap>();
        fpB.isReplace = true;
        float backgroundZ = headBackground.transform.localPosition.z;
        fpB.MyPostion = new Vector3(headBackground.transform.localPosition.x, headBackground.transform.localPosition.y, backgroundZ - 40);//位置转变
        fpB.imageUrl = Configs.HttpServerAvatarUrl + _username + "&type=large";
    }

    /// <summary>
    /// Total experience needed to reach a level, with n = level - 1: 200 * n * (n + 1) * (2n + 4) /
    /// 6. Level 1 gives 0, level 2 gives 400, level 3 gives 1600, level 4 gives 4000; the division
    /// is exact because n(n+1)(n+2) is a multiple of 6.
    /// </summary>
    private long getexp(long nlevel) {
        long nResult = 0;
        nlevel--;
        if (nlevel > 0) {
            nResult = 200 * nlevel * (nlevel + 1) * (2 * nlevel + 4) / 6;
        }
        return nResult;

    }

    /// <summary>
    /// The name is set after the panel exists but before its Start runs.
    /// </summary>
    public static void newUserInfo(string username) {
        createPanel();
        insance._username = username;
    }
    private static BJUserInfoPanel createPanel() {

        // The old panel is destroyed with a 0.5 second delay, so it can still be visible while the
        // new one opens.
        if (myInstance != null) { Destroy(myInstance, 0.5f); }
        myInstance = Instantiate(Resources.Load("BJUserInfoPanel")) as GameObject;
        insance = myInstance.GetComponent<BJUserInfoPanel>();
        myInstance.transform.parent = GameObject.Find("Panel").transform;
        Vector3 beginPosition = new Vector3(UICamera.lastTouchPosition.x - Screen.width / 2, UICamera.lastTouchPosition.y - Screen.height / 2, 0f - 100);
        Vector3 endPosition = new Vector3(0, 0, -100);
        
		TweenFunc.OpenDaskAnimation(BJUserInfoPanel.myInstance, 0.3f, 0.8f);
		myInstance.transform.localPosition=new Vector3(0,0,-100); 
        // isLocal is switched on only around the move and scale calls and reset to false
        // afterwards.
        iTween.Defaults.isLocal = true;
		TweenAlpha ta= TweenAlpha.Begin(myInstance.gameObject,1,1,0);
		iTween.MoveTo(myInstance , endPosition,0.1f);//位置转变 添加的
		iTween.ScaleTo(myInstance,new Vector3(1,1,1),0.1f);
		iTween.Defaults.isLocal = false;
        return insance;
    }
    public void DeleteLoad() {
        // The null check lets this run from the reply, the failure and the timed Invoke; after
        // DestroyImmediate the field compares equal to null under Unity object equality.
        if (Load != null) { DestroyImmediate(Load); }
    }
}
