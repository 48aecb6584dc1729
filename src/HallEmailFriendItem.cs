/*
 * Shows one friend entry. Assigning cardFriends fills in the nickname, builds an FPEmail from that
 * friend, and sets the head photo either from the texture cached on the friend info or by
 * downloading it. A failed download is retried, and a successful one is cached back on the friend
 * info.
 */
using UnityEngine;
using UnityEngine.UI;

public class HallEmailFriendItem : MonoBehaviour {
    public GameObject selectItem;
    public RuntimeImage headphoto;
    public RawImage newheadPhoto;
    public Text nickname;
    public FPCardFrInfo _cardFriends;
    public FPEmail _fPEmail;

    public Button buttClick;
    public Image bgImage;

    public  FPCardFrInfo cardFriends {
		get {
			return _cardFriends;
        }
        set {
            _cardFriends = value;
            // A fresh FPEmail is made on each assignment, with the friend's uid as the sender id.
            _fPEmail = new FPEmail();
            _fPEmail.fromid = value.uid;
            nickname.text = WWW.UnEscapeURL(value.name);

            if (value.texture == null)
            {
                playerheadImageUrl();
            }
            else
            {
                newheadPhoto.texture = value.texture;
            }
        }
    }
	// Use this for initialization
	void Start () {
		
	}

    /// <summary>
    /// 添加活动下载头像
    /// </summary>
    void playerheadImageUrl()
    {

        string url = Configs.HttpServerAvatarUrl + _cardFriends.username + "&type=large";

        BGHttpRequest.simpleRequest(headcallback, BGHttpRequest.RequestType.IMAGE, url, false, false);
    }

    void headcallback(object data)
    {
        // A null result schedules another download through FrameDelayCall, so attempts repeat
        // until an image arrives.
        if (data == null)
        {
            FrameDelayCall.Add(() =>
            {
                playerheadImageUrl();
            },200,null,false,false);
            return;
        }
        Texture2D tex2d = data as Texture2D;

        if (newheadPhoto == null)
        {
            return;
        }

        newheadPhoto.texture = tex2d;

        // Caching the texture on the friend info lets a later assignment of the same info skip the
        // download.
        _cardFriends.texture = tex2d;
    }
}
