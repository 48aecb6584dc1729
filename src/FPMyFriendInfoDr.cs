/*
 * Shows one friend's profile panel and runs the actions on it. The panel takes a profile either as
 * a FriendInfo through the friend property or as an FPCardFrInfo through cardFriends; each setter
 * fills the gold label and then calls setValue for the remaining labels and badges. Actions start
 * HTTP requests with this object as the result handler, each tagged by a Req constant. Each
 * request is paired with a spawned loading object that DeleteLoad removes, either in the callback
 * or on a timer. followFriendDo branches on LoginSceneManager.IsTaskSever: it either joins the
 * friend's room or opens a prefilled mail. friendType decides which profile field these actions
 * read.
 */
using UnityEngine;
using Cyrador.Game;

public class FPMyFriendInfoDr : MonoBehaviour,BGIRequestResult
{
    /// <summary>
    /// Until set, this stays none, and then followFriendDo keeps fromUid at -1 and writes no mail,
    /// while delFriend sends no request and only hides the panel.
    /// </summary>
    private FPanelFriendItemValue.FriendType _friendType = FPanelFriendItemValue.FriendType.none;

    /// <summary>
    /// Each request passes its tag, and the callbacks receive it back, so one handler can tell the
    /// responses apart; the three values must stay distinct.
    /// </summary>
    private const int ReqFriendInfoTag          = 1;
    private const int ReqDelFriendTag           = 2;
    private const int ReqDelCardFriendTag       = 3;

    public UILabel ChannalNameLabel;

    public GameObject FriendProfile;
    public UITexture HeadTexture;
    public GameObject Golds;
    public GameObject InviteFriend;
    public UISprite GotoPlayBtnBG;
    public GameObject Shu, Slv, Ying, level;
    public FPCardFrInfo _cardFriends;
    /// <summary>
    /// Static, so every instance shares these; followFriendDo compares _channalName with localised
    /// channel names and looks FriendUid up in the hall's online list.
    /// </summary>
    public static  string _channalName;
    public static int FriendUid = -1;

    /// <summary>
    /// Holds only the latest loading object; DeleteLoad destroys whatever this references at the
    /// time.
    /// </summary>
    private GameObject Load;

    void BGIRequestResult.requestSuccessed(string responeStr, int requestTag)
    {
        // The loading object is removed before the switch, so it closes for every tag, and the
        // pending timed DeleteLoad then finds nothing to destroy.
        DeleteLoad();
        Debug.Log("friendInfo==>" + responeStr + "/" + requestTag);
        switch (requestTag)
        {
            case ReqFriendInfoTag:
                break;
            case ReqDelFriendTag:
                // After a MyFriend deletion, this reruns the refresh of whichever sort checkbox is
                // checked, gold before level; if neither is checked, the list is not reloaded.
                if(CheckboxGolds.GetComponent<UICheckbox>().isChecked){
                    CheckboxGolds.GetComponent<FPanelFriendRefresh>().OnActivate();
                }
                else if(CheckboxLevel.GetComponent<UICheckbox>().isChecked){
                    CheckboxLevel.GetComponent<FPanelFriendRefresh>().OnActivate();
                }
                break;
            case ReqDelCardFriendTag:

                break;
        }
    }

    void BGIRequestResult.requestFail(int requestTag)
    {
        // A failure also closes the loading object; only the info lookup logs anything.
        DeleteLoad();
        switch (requestTag)
        {
            case ReqFriendInfoTag:
                Debuger.log("FPMyBankBtDriver get content  fail!");
                break;
            case ReqDelFriendTag:
                break;
            case ReqDelCardFriendTag:

                break;
        }
    }

    void BGIRequestResult.requestSuccessedTexture(Texture texure, int requestTag)
    {
    }

    public FPanelFriendItemValue.FriendType friendType
    {
        get { return _friendType; }
        set { _friendType = value; }
    }

    public FriendInfo friend
    {
        get { return _friend; }
        set
        {
            // Order matters: the field is stored first because setValue and the label read it, and
            // setValue rewrites the gold label anyway. Golds must be assigned.
            _friend = value;
            Debug.LogWarning(friend.golds);
            Golds.GetComponent<UILabel>().Text = _friend.golds.ToString();
            setValue(_friend);
        }
    }

    public FPCardFrInfo cardFriends
    {
        get { return _cardFriends; }
        set
        {
            _cardFriends = value;
            // golds is already text here and goes straight into the label; setValue is then given
            // the card record as its second argument, so the FPCardFrInfo branch fills the rest.
            Golds.GetComponent<UILabel>().Text = _cardFriends.golds;
            setValue(null, _cardFriends);
        }
    }
    private Texture _profileTexture;

    public Texture profileTexture
    {
        get { return _profileTexture; }
        set
        {
            _profileTexture = value;
            // A null texture clears the head image and dims it to half alpha as an empty
            // placeholder; a real texture shows at full alpha.
            if (_profileTexture != null)
            {
                HeadTexture.mainTexture = _profileTexture;
                HeadTexture.alpha = 1;
            }
            else
            {
                HeadTexture.mainTexture = null;
                HeadTexture.alpha = 0.5f;
            }
        }
    }

    public GameObject friendBG;
    public GameObject vipSprite;
    public UISprite seniorVIPsprite;
    public UISprite agent;
    public GameObject FP_friend_bg;

    public GameObject CheckboxGolds, CheckboxLevel;
    public UILabel[] labels;
	
	public UILabel SignatureName ;
	
    private void Awake()
    {
        // The panel starts hidden and has to be activated by other code.
        gameObject.SetActive(false);
        // labels must be assigned; a null array makes Length throw here.
        for(int i =0;i<labels.Length;i++){
            labels[i].MakePixelPerfect();
        }
        if(ChannalNameLabel != null){
            // The localised key follows the same server mode that decides whether followFriendDo
            // joins a room or writes mail.
            if(LoginSceneManager.IsTaskSever){
                ChannalNameLabel.Text = Localization.Localize("track");
            }else{
                ChannalNameLabel.Text = Localization.Localize("mailto");
            }
            ChannalNameLabel.MakePixelPerfect();
        }
        // With no MyFriends list loaded, the background is moved to the origin at depth -5.
        if (FPanelData.MyFriends == null)
        {
            friendBG.transform.localPosition = new Vector3(0, 0, -5);
        }
    }

    public void getUserInfo()
    {

        string url = string.Empty;
        // The query uses _friend when it is set and otherwise _cardFriends, which must then be
        // non-null; a username is preferred over the uid. Example: username "abc" gives
        // Configs.UserInfo + "?type=username&username=abc".
        if (_friend != null)
        {
            if (_friend.username != null)
            {
                url = Configs.UserInfo + "?type=username&username=" + _friend.username;
            }
            else
            {
                url = Configs.UserInfo + "?type=uid&uid=" + _friend.uid;
            }
        }
        else
        {
            if (_cardFriends.username != null)
            {
                url = Configs.UserInfo + "?type=username&username=" + _cardFriends.username;
            }
            else
            {
                url = Configs.UserInfo + "?type=uid&uid=" + _cardFriends.uid;
            }
        }
        Debug.Log("Guest Http Login URL:" + url);
        BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, url, ReqFriendInfoTag, 20, false, false);

        Load = Instantiate(Resources.Load("Load(login)")) as GameObject;
        // If no callback arrives within 10 seconds, this removes the loading object.
        Invoke("DeleteLoad", 10);
    }

    public void followFriendDo()
    {
        if (LoginSceneManager.IsTaskSever)
        { //聊天界面的跟踪
            // This branch is empty, so "leave" falls through to the next check and, not being
            // "hall", still tries the room join; only "hall" skips it.
            if (_channalName == LangPack.getLang("leave",string.Empty))
            {

            }
            if (_channalName == LangPack.getLang("hall", string.Empty))
            {

            }
            else
            {
                // The join happens only when FriendUid is in the online list. The list entry's id
                // finds the room, whose index, table id and room string go to EnterFriendRoom; if
                // canEnter refuses, the method just ends.
                if (HallInfo.instance.onlineListSort.ContainsKey(FriendUid))
                {
                    RoomInfo roomInfo = RoomData.FindRoomByID(HallInfo.instance.onlineListSort[FriendUid].id.ToString());
                    int roomId = roomInfo.roomidx;
                    int rid = roomInfo.tableid;

                    string rstr = roomInfo.roomid;
                    int rt = 10;
                    bool isContinue = false;
                    if (TabelInfoScript.canEnter(roomId))
                    {
                        RoomInfo r = HallInfo.instance.roomlist[roomId];
                        RoomData.selectRoom(roomId);

                        // A scene object named "Socket" with a BlackJackSocketHandler must exist;
                        // after entering, the game scene is opened and the method returns.
                        GameObject.Find("Socket").GetComponent<BlackJackSocketHandler>().EnterFriendRoom(rstr, 1, rid, rt, isContinue);
                        Global.goToGame();
                        return;
                    }
                }
            }
        }
        else
        {//邮件界面的发邮件
            // Mail branch: records a stat point and presses the scene's email button to open the
            // mail UI; nothing happens if the button is not found.
            CyradorStat.setPoint("ClickSendMail", "社交");
            GameObject emailButton = GameObject.Find("EmailButton");
            if (emailButton != null)
            {

                emailButton.GetComponent<FPStart>().OnPress();
                GameObject email = GameObject.Find("Email");
                GameObject friendPreb = GameObject.Find("FriendPrefab");
                FPEmailStartDr fpEmailStartDr = email.GetComponent<FPEmailStartDr>();
                FPEmail fpEmail = new FPEmail();
                string userName = string.Empty;
                string nickName = string.Empty;
                int fromUid = -1;
                // Player reads _friend, while CardFriend and MyFriend read _cardFriends, whose
                // string uid is parsed; a non-numeric uid makes int.Parse throw. Example: uid
                // "1234" gives fromUid 1234.
                if (_friendType == FPanelFriendItemValue.FriendType.Player)
                {
                    userName = _friend.username;
                    nickName = _friend.name;
                    fromUid = _friend.uid;

                }
                else if (_friendType == FPanelFriendItemValue.FriendType.CardFriend)
                {
                    userName = _cardFriends.username;
                    nickName = _cardFriends.name;
                    fromUid = int.Parse(_cardFriends.uid);
                }
                else if (_friendType == FPanelFriendItemValue.FriendType.MyFriend)
                {
                    userName = _cardFriends.username;
                    nickName = _cardFriends.name;
                    fromUid = int.Parse(_cardFriends.uid);
                }
                // -1 remains only when friendType matched none of the three cases, so no mail is
                // prepared.
                if (fromUid != -1)
                {
                    // Moves the friend prefab to x 3296, hides this panel's grandparent and fills
                    // the mail with the friend as recipient and title before switching the mail
                    // driver to write mode.
                    friendPreb.transform.localPosition = new Vector3(3296, 0, 0);
                    gameObject.transform.parent.parent.gameObject.SetActive(false);
                    fpEmail.username = userName;
                    fpEmail.fromid = fromUid.ToString();
                    fpEmail.nickname = nickName;
                    fpEmail.title = nickName;
                    fpEmailStartDr.fpMail = fpEmail;
                    fpEmailStartDr.fpanelType = FPEmailStartDr.FPanelType.WriteEmail;
                    email.GetComponent<PositionTween>().SetPositon();
                    // Runs 0.6 seconds later through FrameDelayCall and needs an object named
                    // "FPEmaiPanel" with FpFriendSelectEffect.
                    FrameDelayCall.AddTime(delegate()
                    {
                        GameObject.Find("FPEmaiPanel").GetComponent<FpFriendSelectEffect>().SecondSelect();
                    }, 0.6f);
                }
            }
        }
    }

    private void sureEnter()
    {
        // The uid goes through the hall's online list to get the room id, then the room's position
        // in roomlist selects the table item.
        RoomInfo room = null;
        if (_friendType == FPanelFriendItemValue.FriendType.Player)
        {
           room = RoomData.FindRoomByID((HallInfo.instance.onlineListSort[_friend.uid].id) + string.Empty);
        }
        else if (_friendType == FPanelFriendItemValue.FriendType.CardFriend)
        {
            room = RoomData.FindRoomByID((HallInfo.instance.onlineListSort[int.Parse(_cardFriends.uid)].id) + string.Empty);
        }
        else if (_friendType == FPanelFriendItemValue.FriendType.MyFriend)
        {
            room = RoomData.FindRoomByID((HallInfo.instance.onlineListSort[int.Parse(_cardFriends.uid)].id) + string.Empty);
        }
        int rid = HallInfo.instance.roomlist.IndexOf(room);
        if(TableInfoItem.currentIndex!=rid)
            TableInfoItem.activeItem(rid);
        TableInfoItem.activeItem(rid);
    }

    /// <summary>
    /// 删除好友
    /// </summary>
    public void delFriendOnClick()
    {
        // Returns without doing anything when there is no card-friend data, because delFriend
        // builds its URL from _cardFriends.uid.
        if (_cardFriends == null)
        {
            return;
        }
        delFriend();
    }

    /// <summary>
    /// 请求删除好友
    /// </summary>
    private void delFriend()
    {
        // The URL carries the friend's uid and the session key.
        string url = Configs.HttpServerUrl + "/main/purpose.php?ac=delinfriend&fuid=" + _cardFriends.uid + "&sk=" + UserData.sessionKey;
        if (_friendType == FPanelFriendItemValue.FriendType.Player)
        {

        }
        else if (_friendType == FPanelFriendItemValue.FriendType.CardFriend)
        {
            // The friend is removed from the local list before the request is sent. CardFriend
            // uses the tag whose success does nothing more, while MyFriend uses the tag whose
            // success reloads the list. Each needs an object named "CheckboxGolds" with the
            // matching refresh component.
            GameObject.Find("CheckboxGolds").GetComponent<FPCardFriendRefresh>().refreshNative(_cardFriends);
            BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, url, ReqDelCardFriendTag, 20, false, false);
            Load = Instantiate(Resources.Load("Load(login)")) as GameObject;
            Invoke("DeleteLoad", 20);
        }
        else if (_friendType == FPanelFriendItemValue.FriendType.MyFriend)
        {
            GameObject.Find("CheckboxGolds").GetComponent<FPanelFriendRefresh>().refreshNative(_cardFriends);
            BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, url, ReqDelFriendTag, 20, false, false);
            Load = Instantiate(Resources.Load("Load(login)")) as GameObject;
            Invoke("DeleteLoad", 20);
        }
        // The panel hides for every friend type, including Player, which sends no request.
        gameObject.SetActive(false);
    }

    public FriendInfo _friend;

    private void inviteFriend()
    {
        // This acts only for one login type; the callback passed with it does nothing.
        if (UserData.loginType == UserData.LoginType.FACEBOOK)
        {
            ExternalInterface.callExtern(ExternalInterface.CMDID_UNITY_AND_IOS_FACEBOOK_INVITE_ALL, onInviteCallback);
        }
    }

    private void onInviteCallback(string data)
    {

    }

    /// <summary>
    /// 获取好友信息
    /// </summary>
    private void setValue(FriendInfo _player1 = null, FPCardFrInfo _player2 = null)
    {
        if (_player1 != null)
        {
            FriendInfo player = (FriendInfo)_player1;
            // Win rate is wins × 100 / max(1, rounds), rounded to a whole number. Example: 3 wins
            // in 7 rounds gives 300 / 7 ≈ 42.86, shown as "43%"; 0 rounds divides by 1.
            string _wins = (System.Convert.ToDouble(player.wins) * 100 / System.Math.Max(1, System.Convert.ToDouble(player.rounds))).ToString("0") + "%";
            Golds.GetComponent<UILabel>().Text = player.golds.ToString();
            Shu.GetComponent<UILabel>().Text = player.rounds + string.Empty;
            Ying.GetComponent<UILabel>().Text = player.wins;
            level.GetComponent<UILabel>().Text = player.level;
            // An empty signature shows the localised default title instead.
            if (player.sign == string.Empty)
            {
                SignatureName.text = "[2F4749]"+ Localization.Localize("signatureTitle");
            }
            else
            {
                SignatureName.text = "[2F4749]"+ player.sign;
            }
            Slv.GetComponent<UILabel>().Text = _wins;
            // An empty seniorVip is rewritten to "0" on the record itself, so the ToInt32 calls
            // below get a number.
            if (string.IsNullOrEmpty(player.seniorVip))
            {
                player.seniorVip = "0";
            }
            // The plain VIP badge needs vip > 0 and seniorVip of 0, and the senior badge needs
            // seniorVip > 0, so at most one shows. Example: vip "2" with seniorVip "1" shows only
            // the senior badge.
            vipSprite.GetComponent<UISprite>().enabled = (System.Convert.ToInt32(player.vip) > 0 && System.Convert.ToInt32(player.seniorVip) == 0) ? true : false;
            seniorVIPsprite.enabled = System.Convert.ToInt32(player.seniorVip) > 0;
            // The agent badge shows only when the local player's show_agent is 1 and the friend's
            // saler is 1.
            if (HallInfo.instance.player.show_agent == 1) {
                agent.enabled = (System.Convert.ToInt32(player.saler) == 1) ? true : false;
            }
            else
            {
                agent.enabled = false;
            }
        }
        else if (_player2 != null)
        {
            // Same mapping as the FriendInfo branch, read from the card-friend record.
            FPCardFrInfo player = (FPCardFrInfo)_player2;
            string _wins = (System.Convert.ToDouble(player.wins) * 100 / System.Math.Max(1, System.Convert.ToDouble(player.rounds))).ToString("0") + "%";
            Golds.GetComponent<UILabel>().Text = player.golds.ToString();
            Shu.GetComponent<UILabel>().Text = player.rounds + string.Empty;
            Ying.GetComponent<UILabel>().Text = player.wins;
            level.GetComponent<UILabel>().Text = player.level;

            if (player.sign == string.Empty)
            {
                SignatureName.text = "[2F4749]"+ Localization.Localize("signatureTitle") ;
            }
            else
            {
                SignatureName.text = "[2F4749]"+ player.sign;
            }
            Slv.GetComponent<UILabel>().Text = _wins;
            if (string.IsNullOrEmpty(player.seniorVip))
            {
                player.seniorVip = "0";
            }
            vipSprite.GetComponent<UISprite>().enabled = (System.Convert.ToInt32(player.vip) > 0 && System.Convert.ToInt32(player.seniorVip) == 0) ? true : false;
            seniorVIPsprite.enabled = System.Convert.ToInt32(player.seniorVip) > 0;
            if (HallInfo.instance.player.show_agent == 1)
            {
                agent.enabled = (System.Convert.ToInt32(player.saler) == 1) ? true : false;
            }
            else{
                agent.enabled = false;
            }
        }
    }

    public void DeleteLoad()
    {
        // Called by both callbacks and by the timed Invoke; repeat calls do nothing because a
        // destroyed Unity object compares equal to null.
        if (Load != null) DestroyImmediate(Load);
    }

    private void OnDestroy()
    {
    }
}
