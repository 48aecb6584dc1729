/*
 * Drives one row of a card list: assigning fpPayItem or workCardItem fills the row's labels and
 * icon, and for a work card also chooses whether the use button or the state marker stays visible.
 * Set buyType first, because the icon lookup reads it to decide which item's icon code to parse.
 * The button sends a use request for the work card, with this component as the callback. A
 * successful reply adds the returned bonuses to the player and marks the card as used today.
 */
using System.Collections;
using UnityEngine;

public class FPMyToolItemDr : MonoBehaviour, BGIRequestResult
{
    public enum BuyType
    {
        chip,
        workCard,
        none
    }

    /// <summary>
    /// Tag sent with the use request; the result callbacks ignore replies that carry any other tag.
    /// </summary>
    private const int FPMyToolsREQTag = 1;

    public GameObject Card_Icon;

    public GameObject Card_info;

    public GameObject Card_name;

    public GameObject Card_state;

    public GameObject Card_timeLen;

    /// <summary>
    /// With none, getTypeName returns at once and the icon keeps whatever sprite it already had.
    /// </summary>
    public BuyType buyType = BuyType.none;

    private FPPayItem _fpPayItem;

    private FPWorkCardItem _workCardItem;

    public FPPayItem fpPayItem
    {
        get
        {
            return _fpPayItem;
        }
        set
        {
            _fpPayItem = value;
            Card_info.GetComponent<UILabel>().Text = _fpPayItem.purpose;
            Card_name.GetComponent<UILabel>().Text = _fpPayItem.name;
            UIFilledSprite iconSprite = Card_Icon.GetComponent<UIFilledSprite>();
            iconSprite.atlas = iconSprite.atlas;
            // The sprite name comes from getTypeName, which reads this item only when buyType is
            // chip.
            getTypeName(iconSprite);
            iconSprite.MakePixelPerfect();
        }
    }

    public FPWorkCardItem workCardItem
    {
        get
        {
            return _workCardItem;
        }
        set
        {
            _workCardItem = value;
            Card_info.GetComponent<UILabel>().Text = _workCardItem.purpose;
            Card_name.GetComponent<UILabel>().Text = _workCardItem.name;
            // Icon code "10" shows the localized unlimited text. Any other code shows the
            // localized remain text, timelen and the localized day text joined; for example,
            // timelen "7" gives remain + 7 + day.
            if (_workCardItem.icon == "10")
            {
                Card_timeLen.GetComponent<UILabel>().Text = LangPack.getLang("unlimited");
            }
            else
            {
                Card_timeLen.GetComponent<UILabel>().Text = LangPack.getLang("remain") + _workCardItem.timelen + LangPack.getLang("day");
            }
            // An empty upid hides the button. Otherwise, today "0" hides the state marker and
            // keeps the button, and any other today value hides the button. Each branch changes
            // only one object, so the other keeps whatever state it already had.
            if (_workCardItem.upid == string.Empty)
            {
                base.transform.FindChild("ButtonBuy").gameObject.SetActive(value: false);
            }
            else if (_workCardItem.today == "0")
            {
                Card_state.SetActive(value: false);
            }
            else
            {
                base.transform.FindChild("ButtonBuy").gameObject.SetActive(value: false);
            }
            UIFilledSprite iconSprite = Card_Icon.GetComponent<UIFilledSprite>();
            iconSprite.atlas = iconSprite.atlas;
            getTypeName(iconSprite);
            iconSprite.MakePixelPerfect();
        }
    }

    /// <summary>
    /// Sets the sprite name from the current item's icon code: 0–5 give the chip sprites, 6 the
    /// stone, 10–16 the coloured pay cards, 20 and 21 the expression packages, and 7–9, 17–19 and
    /// 22 an empty name. Codes below 0 or above 22 leave the sprite unchanged, and int.Parse throws
    /// on a non-numeric icon.
    /// </summary>
    private void getTypeName(UIFilledSprite icon)
    {
        int iconCode = 0;
        if (buyType == BuyType.chip)
        {
            iconCode = int.Parse(_fpPayItem.icon);
        }
        else
        {
            if (buyType != BuyType.workCard)
            {
                return;
            }
            iconCode = int.Parse(_workCardItem.icon);
        }
        switch (iconCode)
        {
            case 0:
                icon.spriteName = "FPanel_chip0";
                break;
            case 1:
                icon.spriteName = "FPanel_chip1";
                break;
            case 2:
                icon.spriteName = "FPanel_chip2";
                break;
            case 3:
                icon.spriteName = "FPanel_chip3";
                break;
            case 4:
                icon.spriteName = "FPanel_chip4";
                break;
            case 5:
                icon.spriteName = "FPanel_chip5";
                break;
            case 6:
                icon.spriteName = "FPanel_stone";
                break;
            case 7:
                icon.spriteName = "";
                break;
            case 8:
                icon.spriteName = "";
                break;
            case 9:
                icon.spriteName = "";
                break;
            case 10:
                icon.spriteName = "FPanel_Paycard_white";
                break;
            case 11:
                icon.spriteName = "FPanel_Paycard_blue";
                break;
            case 12:
                icon.spriteName = "FPanel_Paycard_green";
                break;
            case 13:
                icon.spriteName = "FPanel_Paycard_yellow";
                break;
            case 14:
                icon.spriteName = "FPanel_Paycard_red";
                break;
            case 15:
                icon.spriteName = "FPanel_Paycard_orange";
                break;
            case 16:
                icon.spriteName = "FPanel_Paycard_violet";
                break;
            case 17:
                icon.spriteName = "";
                break;
            case 18:
                icon.spriteName = "";
                break;
            case 19:
                icon.spriteName = "";
                break;
            case 20:
                icon.spriteName = "FPanel_expressions_pkg";
                break;
            case 21:
                icon.spriteName = "FPanel_expressions_pkgmac";
                break;
            case 22:
                icon.spriteName = "";
                break;
        }
    }

    public void buyButtonOnClick()
    {
        useTool();
    }

    private void useTool()
    {
        // Uses the work card's upid and pid, so workCardItem must be assigned before the button is
        // pressed. The reply arrives later through requestSuccessed or requestFail.
        string url = Configs.HttpServerUrl + "/mobile/shop.php?ac=useprops&upid=" + _workCardItem.upid + "&pid=" + _workCardItem.pid + "&device=" + BGTools.GetDeviceLoginModel() + "&sk=" + UserData.sessionKey;
        Debug.Log(url);
        BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, url, FPMyToolsREQTag);
    }

    void BGIRequestResult.requestSuccessed(string responeStr, int requestTag)
    {
        Debug.Log(responeStr);
        if (requestTag == FPMyToolsREQTag)
        {
            analyzeData(responeStr);
        }
    }

    void BGIRequestResult.requestFail(int requestTag)
    {
        if (requestTag == FPMyToolsREQTag)
        {
            Debuger.log("FPMyToolsREQTag REQ  fail!");
        }
    }

    void BGIRequestResult.requestSuccessedTexture(Texture texure, int requestTag)
    {
    }

    public void changeSprite(UIFilledSprite spr, UIAtlas atlas, string spriteName)
    {
        spr.atlas = atlas;
        spr.spriteName = spriteName;
    }

    /// <summary>
    /// Only a state of "1" changes anything. bonuscharms and bonuschips must be present and numeric
    /// or parsing throws, while bonusstones is optional. On success the row switches to its used
    /// look, the bonuses go to the player, today becomes "1" to match, and the user info is
    /// reloaded.
    /// </summary>
    public void analyzeData(string str)
    {
        Hashtable hashtable = MiniJSON.jsonDecode(str) as Hashtable;
        string state = hashtable["state"].ToString();
        if (state == "1")
        {
            hashtable["upid"].ToString();
            hashtable["pid"].ToString();
            int charms = int.Parse(hashtable["bonuscharms"].ToString());
            long chip = long.Parse(hashtable["bonuschips"].ToString());
            if (hashtable.ContainsKey("bonusstones"))
            {
                Cyrador.Game.HallInfo.instance.player.stones += int.Parse(hashtable["bonusstones"].ToString());
            }
            base.transform.FindChild("ButtonBuy").gameObject.SetActive(value: false);
            Card_state.SetActive(value: true);
            Cyrador.Game.HallInfo.instance.player.charms += charms;
            Cyrador.Game.HallInfo.instance.player.chip += chip;
            _workCardItem.today = "1";
            Global.reloadUserInfo();
        }
    }
}
