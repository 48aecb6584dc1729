/*
 * Backs one row in a friend list. A row is bound either to a Cyrador.Game.FriendInfo through FInfo
 * (Player type) or to an FPCardFrInfo through cardFriends (CardFriend or MyFriend). friendType
 * must be set before binding, because the setters, the avatar download and setFriendState all
 * branch on it. Binding downloads the avatar, shows the name, works out online state from
 * HallInfo.onlineListSort and picks the gender icon. Player and MyFriend rows also request user
 * info, and its reply sets the VIP and agent badges. Clicking a row hands its data and avatar to
 * the FPMyFriendInfoDr on FriendInfo.
 */
using UnityEngine;
using System;

public class FPanelFriendItemValue : MonoBehaviour, BGIRequestResult
{
    private const int ReqFriendInfoTag = 1;

	public enum FriendType{
		CardFriend,
		MyFriend,
		Player,
		none
	}

    public UISysFontLabel Label;
	public GameObject vipSprite;
    private UIFilledSprite Profile;

    public UISprite seniorVipSprite;

	public UISprite agent;

	private UIFilledSprite beasy;
    private UIFilledSprite Sexy;

    public FPCardFrInfo _cardFriends;
    private GameObject _friendInfo;

    public string ChannalName;

	/// <summary>
	/// Start clicks the row whose index is 0 through FrameDelayCall, selecting it as if the user
	/// had.
	/// </summary>
	public int index = -1;

	private FriendType _friendType;
	public Cyrador.Game.FriendInfo fInfo;

	/// <summary>
	/// Each Awake overwrites this, so it points at the most recently awakened row.
	/// </summary>
	public static FPanelFriendItemValue intance = null;

	/// <summary>
	/// Set by setFriendState; the setters and OnClick call that method first, then read this flag
	/// to choose the grey or the normal gender icon.
	/// </summary>
	private bool offline;
	public FriendType friendType
	{
		get {return _friendType;}
		set {_friendType = value;}
	}

	public GameObject FriendInfo{
		get {return _friendInfo;}
		set {_friendInfo = value;}
	}

	/// <summary>
	/// Here only "m" gets the male icon, while cardFriends gives the male icon to anything but "f",
	/// so any other sex value shows female here and male there.
	/// </summary>
	[AddComponentMenu("NGUI/UI/Sprite (Basic)")]
	public Cyrador.Game.FriendInfo FInfo{
		get {return fInfo;}
		set{
			fInfo = value;
			startDownloadHeadImage ();
			if (Label != null && fInfo!=null) {
				Label.Text =  fInfo.name;
				setFriendState();
				if (fInfo.sex == "m") {
					if(offline)
						changeSprite(Sexy,Sexy.atlas,"FP_frienditem_offmale");
					else
						changeSprite(Sexy,Sexy.atlas,"FP_frienditem_male");
				}else{
					if(offline)
						changeSprite(Sexy,Sexy.atlas,"FP_frienditem_offfemale");
					else
						changeSprite(Sexy,Sexy.atlas,"FP_frienditem_female");
				}
			}

		}
	}

	public FPCardFrInfo cardFriends{
		get {return _cardFriends;}
		set{
			_cardFriends = value;
			startDownloadHeadImage ();
            // MyFriend rows also fetch user info for the badges; other types besides CardFriend
            // get no label text.
            if (Label != null && _cardFriends!=null) 
            {
				if(friendType == FriendType.CardFriend)
				{
					Label.Text = _cardFriends.name;
				}else if(friendType == FriendType.MyFriend)
				{
					Label.Text = _cardFriends.name;
					getUserInfo();
				}
				setFriendState();
				if (_cardFriends.sex == "f") {
					if(offline)
						changeSprite(Sexy,Sexy.atlas,"FP_frienditem_offfemale");
					else
						changeSprite(Sexy,Sexy.atlas,"FP_frienditem_female");
				}else{
					if(offline)
						changeSprite(Sexy,Sexy.atlas,"FP_frienditem_offmale");
					else
						changeSprite(Sexy,Sexy.atlas,"FP_frienditem_male");
				}
            }
		}
	}

	/// <summary>
	/// Uses fInfo when it is bound, else _cardFriends, and queries by username when that is not
	/// null, otherwise by uid; username "abc" gives Configs.UserInfo +
	/// "?type=username&amp;username=abc".
	/// </summary>
	private void getUserInfo()
	{
		string url = string.Empty;
		if (fInfo != null) {
			if(fInfo.username != null)
			{
				url = Configs.UserInfo+"?type=username&username="+fInfo.username;;
			}else{
				url = Configs.UserInfo+"?type=uid&uid="+fInfo.uid;
			}
		}else{
			if(_cardFriends.username != null)
			{
				url = Configs.UserInfo+"?type=username&username="+_cardFriends.username;;
			}else{
				url = Configs.UserInfo+"?type=uid&uid="+_cardFriends.uid;
			}
		}
		BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, url, ReqFriendInfoTag, 20f, false, false);
		Debug.Log("PlayerInfoUrl==>"+url);
	}

    void BGIRequestResult.requestSuccessed(string responeStr, int requestTag)
    {
        DeleteLoad();
        if (requestTag == ReqFriendInfoTag)
        {
            Debug.Log("******111111" + responeStr);
            FPPlayerInfo pi = new FPPlayerInfo();
            pi.fromObject(responeStr.jsonDecode());
            setValue(pi);
        }
    }
    private void setValue(FPPlayerInfo _player)
    {
        if (_player != null)
        {
            // The normal VIP badge shows only when vip > 0 and seniorVip is 0; the senior badge
            // shows when seniorVip > 0. With vip "3" and seniorVip "1", only the senior badge
            // shows.
            vipSprite.GetComponent<UISprite>().enabled = (System.Convert.ToInt32(_player.vip)>0 && System.Convert.ToInt32(_player.seniorVip)==0);
            seniorVipSprite.enabled = System.Convert.ToInt32(_player.seniorVip)>0;

			// The agent badge needs show_agent 1 and saler 1; with show_agent 1 and any other
			// saler value, the badge is left as it was.
			if(Cyrador.Game.HallInfo.instance.player.show_agent == 1)
			{
				if(_player.saler == 1)
				{ 
					agent.enabled = _player.saler == 1;
					Label.color = new Color(181,0,0);
				}
			}else
			{
				agent.enabled = false;
			}
        }
    }

    void BGIRequestResult.requestFail(int requestTag)
    {
        DeleteLoad();
    }

    /// <summary>
    /// Layers a new UITexture over the Profile sprite with the sprite's scale, position and depth.
    /// It uses a copied material so that assigning mainTexture leaves the shared material alone,
    /// then fades alpha from 0 to 1.
    /// </summary>
    void BGIRequestResult.requestSuccessedTexture(Texture texure, int requestTag)
    {
        UIFilledSprite profileSprite = transform.FindChild("Profile").GetComponent<UIFilledSprite>();

        UITexture _texture = NGUITools.AddWidget<UITexture>(this.gameObject);
        _texture.transform.parent = profileSprite.transform.parent;
        if (_texture.material == null)
        {
            _texture.material = new Material(Shader.Find("Unlit/Transparent Colored"));
        }
        else
        {
            _texture.material = new Material(_texture.material);
        }
        _texture.material.mainTexture = texure;
        _texture.transform.localScale = profileSprite.transform.localScale;
        _texture.gameObject.transform.localPosition = profileSprite.transform.localPosition;
        _texture.alpha = 0;
        _texture.depth = profileSprite.depth;
        TweenAlpha.Begin(_texture.gameObject, 1, 1);
    }

    void Awake()
    {
		intance = this;
        // Rows need children named Profile and Sexy; FindChild returns null for a missing child.
        Profile = transform.FindChild("Profile").GetComponent<UIFilledSprite>();
        Sexy = transform.FindChild("Sexy").GetComponent<UIFilledSprite>();
    }

    void Start()
    {
		FrameDelayCall.Add( ()=>
		                   {
			if(index == 0){
				this.OnClick();
				GetComponent<UICheckbox>().OnClick();
			}
		}
		                   ,30);
    }

    /// <summary>
    /// Player rows hand fInfo to the detail panel and card rows hand _cardFriends. Because of the
    /// early return, only card rows set the static FriendUid and _channalName, and that copy
    /// happens after setFriendState has refreshed ChannalName.
    /// </summary>
    void OnClick()
    {
        _friendInfo.SetActive(true);
        FPMyFriendInfoDr fmfinfo = _friendInfo.GetComponent<FPMyFriendInfoDr>();
        if(friendType == FriendType.Player)
        {
            fmfinfo.friendType = FriendType.Player;
            fmfinfo.friend = fInfo;
        }else if(friendType == FriendType.CardFriend)
        {
            fmfinfo.friendType = FriendType.CardFriend;
            fmfinfo.cardFriends = _cardFriends;
        }else if(friendType == FriendType.MyFriend)
        {
            fmfinfo.friendType = FriendType.MyFriend;
            fmfinfo.cardFriends = _cardFriends;
        }
        // The avatar comes from a UITexture on the Profile child; without one, the detail panel
        // gets null.
        UITexture _texture = transform.FindChild("Profile").GetComponent<UITexture>();
        if (_texture != null)
        {
            fmfinfo.profileTexture = _texture.material.mainTexture;
        }
        else
        {
            fmfinfo.profileTexture = null;
        }
        setFriendState();
		if (_cardFriends == null) {
			return;
		}
        FPMyFriendInfoDr.FriendUid = Convert.ToInt32(_cardFriends.uid);
        if (_cardFriends.sex == "f")
        {
			if(offline)
				changeSprite(Sexy,Sexy.atlas,"FP_frienditem_offfemale");
			else
				changeSprite(Sexy,Sexy.atlas,"FP_frienditem_female");
        }
        else
        {
			if(offline)
				changeSprite(Sexy,Sexy.atlas,"FP_frienditem_offmale");
			else
				changeSprite(Sexy,Sexy.atlas,"FP_frienditem_male");
        }
        FPMyFriendInfoDr._channalName = ChannalName;
    }

    public void changeSprite(UIFilledSprite spr, UIAtlas atlas, string spriteName) 
    {
        spr.atlas = atlas;
        spr.spriteName = spriteName;
        spr.MakePixelPerfect();
    }

    /// <summary>
    /// The avatar URL is the username plus "&amp;type=large", and it is downloaded only while
    /// Profile has no texture. Player rows send the user-info request before that check, so every
    /// bind sends it.
    /// </summary>
    private void startDownloadHeadImage()
    {
        string profile = string.Empty;
		if (_friendType == FriendType.Player) {
				profile = Configs.HttpServerAvatarUrl+fInfo.username+"&type=large";
				getUserInfo();
		} else if (_friendType == FriendType.CardFriend || _friendType == FriendType.MyFriend) {
			profile = Configs.HttpServerAvatarUrl+_cardFriends.username+"&type=large";
		}
		UITexture mTexture = transform.FindChild ("Profile").GetComponent<UITexture> ();
		if (mTexture.mainTexture != null) {
			return;
		}
        BJRequestURL.RequestImageUrl(profile, new HttpRequestCallBack((object data) =>
        {
			// The downloaded texture is also stored in the bound record's texture slot.
			if(data != null)
			{
					if(mTexture == null)
						return;
					Texture _Texture = data as Texture;
					mTexture.mainTexture = _Texture;
					mTexture.alpha = 1;
					if(friendType == FriendType.Player)
					{
						FInfo.texture = _Texture;
					}else if(friendType == FriendType.CardFriend || friendType == FriendType.MyFriend)
					{
						cardFriends.texture = _Texture;
					}
			}

        }));
    }

	/// <summary>
	/// friendType must be Player, CardFriend or MyFriend, or no uid is read and int.Parse throws. A
	/// uid in onlineListSort means online, and ChannalName becomes the table name when the room has
	/// a nonzero tableid, otherwise the hall text. A uid that is absent means offline and the leave
	/// text.
	/// </summary>
	private void setFriendState()
	{
		string fuid = string.Empty;
		if (_friendType == FriendType.Player) {
			fuid = fInfo.uid + string.Empty;
		} else if (_friendType == FriendType.CardFriend) {
			fuid = _cardFriends.uid;
		} else if (_friendType == FriendType.MyFriend) {
			fuid = _cardFriends.uid;
		}
		string roomState = string.Empty;
		int uid = int.Parse (fuid);
		if (Cyrador.Game.HallInfo.instance.onlineListSort.ContainsKey (uid)) {
			offline = false;
			NChatInfo onlineUser = Cyrador.Game.HallInfo.instance.onlineListSort[uid];
			Cyrador.Game.RoomInfo room = RoomData.FindRoomByID(onlineUser.id.ToString());
			if (room != null && room.tableid != 0) {
				roomState = room.tableName;
			} else {
				roomState = LangPack.getLang ("hall", string.Empty);
			}
			ChannalName = roomState;
		} else {
			offline = true;
			ChannalName = LangPack.getLang ("leave", string.Empty);
		}
	}

    public void DeleteLoad()
    {
        // Called on both request outcomes; the null check covers a row that has no Load.
        if (Load != null)
        {
            DestroyImmediate(Load);
        }
    }
    private GameObject Load;
    private UITexture ut;
}
