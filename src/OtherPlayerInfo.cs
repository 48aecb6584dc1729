/*
 * Shows a friend's name, formatted chips, signature and VIP badge, and loads their avatar over
 * HTTP. Assigning friendInfo fills the texts and starts the avatar request; photoAllCallBack puts
 * the image on headphoto and stores it on the friend object. Clicking boxButt destroys the card.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class OtherPlayerInfo : MonoBehaviour
{
    public UUIEventListener boxButt;
    public Text nickname;
    public Text chipValue;
    public Text signValue;
    public RawImage headphoto;
    private Cyrador.Game.FriendInfo _friendInfo;

    public Image vip;
    public Image seniorVip;



    public Cyrador.Game.FriendInfo friendInfo
    {
        get { return _friendInfo; }
        // A null assignment is ignored, so the card keeps showing the previous friend.
        set
        {
            if (value != null)
            {
                _friendInfo = value;
                this.RequireAllPhotoUrl();
                nickname.text = value.name;
                chipValue.text = NumberUtil.formatAddDou(value.golds.ToString());
                // A null or empty signature shows the localized signatureTitle text instead.
                if (String.IsNullOrEmpty(value.sign))
                {
                    signValue.text = Localization.instance.Get("signatureTitle");
                }
                else
                {
                    signValue.text = value.sign;
                }
                // At most one badge shows, and seniorVip wins: vip 3 with seniorVip 1 shows only
                // the senior badge.
                vip.enabled = (Convert.ToInt32(value.vip) > 0 && (Convert.ToInt32(value.seniorVip) == 0));
                seniorVip.enabled = (Convert.ToInt32(value.seniorVip) > 0);
            }
        }
    }

    void Start()
    {
        boxButt.onClick += (go) =>
        {
			Destroy(this.gameObject.gameObject);
        };
    }

    void RequireAllPhotoUrl()
    {
        if (friendInfo == null) { return; }
        // A friend without a username gets no request, so headphoto keeps its current texture.
        if (!String.IsNullOrEmpty(friendInfo.username))
        {
            String url = Cyrador.Configs.HttpServerAvatarUrl + friendInfo.username;
            BGHttpRequest.simpleRequest(photoAllCallBack, BGHttpRequest.RequestType.IMAGE, url);
        }
     
    }

    void photoAllCallBack(object data)
    {
        if (headphoto == null){return;}

        // A null result schedules the same request again through FrameDelayCall, so retries go on
        // until an image arrives.
        if (data == null)
        {
            FrameDelayCall.Add(() => { this.RequireAllPhotoUrl(); }, 200, null);

            return;
        }

        Texture2D texture = data as Texture2D;
        if (headphoto != null)
        {
            headphoto.texture = texture;
        }

        friendInfo.texture = texture;
    }
}
