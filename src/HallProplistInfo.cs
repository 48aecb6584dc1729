/*
 * Represents one prop row, either in the mall or in the player's own list, as chosen by _propType.
 * Assigning fpPropInfo lays out the row: an icon prefab picked by Pid, the price, the daily-claim
 * state for diamond cards and a remaining-days label. Clicking the row opens a single info panel
 * through infoClick. The buy button goes through buyProplistener to a purchase, an activation or
 * ReceiveDiamondReq; a successful claim credits gold, marks the card used and refreshes the button
 * and any open info panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class HallProplistInfo : MonoBehaviour
{
    public Clicklistener _click;
    public Transform PropUI;
    public GameObject buybutt;
    public Text stone;
    public GameObject discount;
    public Image hot;
    public GameObject infobutt;
    public Text timeText;
    public enum propType
    {
        MallProp,
        MyProp
    }
    public delegate void Clicklistener(HallProplistInfo proplist);

    private GameObject propInfoObj;

    /// <summary>
    /// Must be set before fpPropInfo is assigned, because the setter and buttState branch on it.
    /// </summary>
    public propType _propType;
    private FPPropInfo _fpPropInfo;

    public FPPropInfo fpPropInfo
    {
        get
        {
            return _fpPropInfo;
        }
        set
        {
            _fpPropInfo = value;
            if (value != null)
            {
                // Owned rows show time left and hide the buy button, and mall rows do the reverse;
                // later branches may still show the button again.
                timeText.gameObject.SetActive(_propType == propType.MyProp);
                buybutt.SetActive(_propType == propType.MallProp);
                // Adds a new icon prefab as a child of PropUI on each assignment.
                currentPropUI(value.Pid);
                if (string.IsNullOrEmpty(value.Pstones))
                {
                    stone.text = string.Empty;
                }
                else
                {
                    stone.text = NumberUtil.formatAddDou(value.Pstones);
                }
                hot.enabled = false;
                // Usestate starts at "0" (claimable) for every prop. Only the date check below,
                // for Pids 18–21 in the owned list, can set it to "1".
                value.Usestate = "0";
                if (value.Pid == "18" || value.Pid == "19" || value.Pid == "20" || value.Pid == "21")
                {
                    // Purpose is rebuilt only when FirstBonus is present; otherwise the existing
                    // Purpose text stays.
                    if (!string.IsNullOrEmpty(value.FirstBonus))
                    {
                        value.Purpose = Localization.instance.Get("diamond_info_title") + "\n"
+ string.Format(Localization.instance.Get("diamond_info_Fristchip"), NumberUtil.formatLongNumber(value.FirstBonus, 0)) + "\n"
+ string.Format(Localization.instance.Get("diamond_info_chip"), NumberUtil.formatLongNumber(value.Bonuschips, 0)) + "\n"
+ Localization.instance.Get("diamond_info_blueCard_vip") + "\n"
+ Localization.instance.Get("diamond_info_expression") + "\n"
+ Localization.instance.Get("diamond_info_rate");

                    }
                    if (_propType == propType.MyProp)
                    {
                        // Takes the day and month of the current time and of Usertime, both parsed
                        // through FPDateUtils.getTime.
                        int _L_day = FPDateUtils.getTime(FPDateUtils.getCurTimestamp().ToString()).Day;
                        int _day = FPDateUtils.getTime(value.Usertime).Day;

                        int _L_month = FPDateUtils.getTime(FPDateUtils.getCurTimestamp().ToString()).Month;
                        int _month = FPDateUtils.getTime(value.Usertime).Month;

                        // A claim in the same month of the same year on the same or a later day
                        // stays "1". Example: claimed 5 March, shown 5 March → "1", shown 6 March →
                        // "0". An earlier month or year keeps the "0" from the reset.
                        if (_month == _L_month && FPDateUtils.getTime(value.Usertime).Year == FPDateUtils.getTime(FPDateUtils.getCurTimestamp().ToString()).Year)
                        {
                            if (_L_day - _day > 0)
                            {
                                value.Usestate = "0";
                            }
                            else
                            {
                                value.Usestate = "1";
                            }
                        }
                        else if (_L_month > _month)
                        {
                            value.Usestate = "0";
                        }

                        // A claimable card gets the hot marker, and buttState then styles the
                        // button from Usestate.
                        if (value.Usestate == "0")
                        {
                            hot.enabled = true;
                        }
                        buttState(buybutt, value.Usestate);
                    }
                }


                if (_propType == propType.MyProp)
                {
                    // Pids 31 and 39 show Amount as the day count. Pid 31 also turns the buy
                    // button into an activation button, and the setter returns there.
                    if (value.Pid == "31" || value.Pid == "39")
                    {
                        timeText.text = string.Format(Localization.instance.Get("prop_day1"), value.Amount);
                        if (value.Pid == "31")
                        {
                            hot.enabled = true;
                            buybutt.SetActive(true);
                            buybutt.transform.FindChild("stoneImage").gameObject.SetActive(false);
                            Text tt = buybutt.transform.FindChild("Text").GetComponent<Text>();
                            tt.text = Localization.instance.Get("activation");
                            return;
                        }
                    }
                    else if (value.Pid == "30")
                    {
                        // Days left are rounded up. Example: 90000 seconds before Deadline gives
                        // ceil(1.04) = 2. A Deadline that is now or already past gives 0 or less,
                        // and the permanent label is shown instead.
                        var Wcont = Math.Ceiling((Convert.ToInt64(value.Deadline) - FPDateUtils.getCurTimestamp()) / 86400.0);
                        if (Wcont > 0)
                        {
                            timeText.text = string.Format(Localization.instance.Get("prop_day"), Wcont);
                        }
                        else
                        {
                            timeText.text = Localization.instance.Get("prop_Permanent");
                        }
                    }
                    else
                    {
                        // Other owned props show days left only when the count is positive;
                        // otherwise timeText keeps its earlier text.
                        string dayText = "[B04100]" +
                                                    Math.Ceiling((Convert.ToInt64(value.Deadline) - FPDateUtils.getCurTimestamp()) / 86400.0) + "[-]";
                        var cont = Math.Ceiling((Convert.ToInt64(value.Deadline) - FPDateUtils.getCurTimestamp()) / 86400.0);
                        if (cont > 0)
                        {
                            timeText.text = string.Format(Localization.instance.Get("prop_day"), cont);
                        }
                    }
                }
            }
        }
    }


    // Use this for initialization
    void Awake()
    {
        // A click anywhere on the row opens the info panel, while the buy button has its own
        // listener.
        GetComponent<Button>().onClick.AddListener(() => { infoClick(null); });
        UUIEventListener.Get(buybutt).onClick += buyProplistener;
    }

    void Start()
    {

    }

    private void infoClick(GameObject obj)
    {
        // propInfoObj stops this row from opening a second panel while one is tracked, and nothing
        // opens unless SCGUI/HallPanel exists. The panel is given this row so it can read the
        // row's data.
        if (propInfoObj == null && GameObject.Find("SCGUI/HallPanel") != null)
        {
            propInfoObj = FPanelHelper.CloneObj(GameObject.Find("SCGUI/HallPanel").transform, "mallInfoPanel");
            FPanelHelper.SetScreenSize(propInfoObj);
            FPanelHelper.OpenPanelAnim(propInfoObj);
            propInfoObj.GetComponent<HallMallInfoPanel>().SetCurrInfo(this);
        }
    }

    /// <summary>
    /// Loads the icon from Resources by Pid, for example Pid "18" → "PropUIPrefab/propImage_18",
    /// and sizes it to 90×90.
    /// </summary>
    private GameObject currentPropUI(string pid)
    {
        string propui = "PropUIPrefab/propImage_" + pid;
        GameObject PropPrefab = CloneObj(PropUI, propui);
        PropPrefab.GetComponent<RectTransform>().sizeDelta = new Vector2(90, 90);
        return PropPrefab;
    }
    /// <summary>
    /// 克隆
    /// </summary>
    private GameObject CloneObj(Transform parent, string name)
    {
        // Instantiates the Resources prefab at the given path under parent, then resets local
        // scale to one and local position to zero so the clone sits at the parent's origin.
        GameObject newObj;
        UnityEngine.Object obj = Resources.Load(name);

        newObj = Instantiate(obj) as GameObject;

        newObj.transform.SetParent(parent);

        newObj.transform.localScale = Vector3.one;

        newObj.transform.localPosition = Vector3.zero;

        return newObj;
    }

    /// <summary>
    /// Mall rows always go to BuyDiamondReq. Owned rows dispatch by Pid: "30" does nothing, "31"
    /// activates, and any other Pid claims its daily chips.
    /// </summary>
    public void buyProplistener(GameObject obj)
    {
        SoundsManager.Tap();
        if (_propType == propType.MallProp)
        {
            HallMallManger.intance.BuyDiamondReq(fpPropInfo, gameObject);
        }
        else
        {
            switch (fpPropInfo.Pid)
            {
                case "30":
                    break;
                case "31":
                    HallMallManger.intance.ActiveDiamondReq(fpPropInfo);
                    break;
                default:
                    ReceiveDiamondReq(fpPropInfo);
                    break;
            }
        }
    }
    /// <summary>
    /// The request carries upid, pid and the session key. Only a JSON reply whose state is "0"
    /// changes anything: it credits bonuschips to the player's gold with a floating "+" number,
    /// marks the card used, hides the hot marker and lowers propPointNum without going below zero.
    /// </summary>
    private void ReceiveDiamondReq(FPPropInfo _propInfo)
    {
        if (_propInfo == null)
        {
            return;
        }
        string url = Configs.HttpServerUrl + "/main/purpose.php?ac=diamond&upid=" + _propInfo.Upid + "&pid=" + _propInfo.Pid + "&sk=" + UserData.sessionKey;


        BGHttpRequest.simpleRequest(new HttpRequestCallBack((object Data) =>
        {
            if (Data == null) { return; }
            string stateStr = Data.ToString();
            if (string.IsNullOrEmpty(stateStr))
            {
                return;
            }
            Hashtable obj = MiniJSON.jsonDecode(stateStr) as Hashtable;
            if (obj != null)
            {
                string _state = obj["state"].ToString();
                if (_state.Equals("0"))
                {
                    long _chips = Convert.ToInt64(obj["bonuschips"]);
                    string golds1 = "+" + _chips;
                    HallMallManger.intance.TextAnim(HallMallManger.intance.golds.transform.parent, new Vector3(150, -23, 0), new Vector3(150, 30, 0), golds1);
                    Cyrador.Game.HallInfo.instance.player.golds += _chips;
                    _propInfo.Usestate = "1";
                    hot.enabled = false;
                    if (Cyrador.Game.HallInfo.instance.pointInfo.propPointNum > 0)
                    {
                        Cyrador.Game.HallInfo.instance.pointInfo.propPointNum--;
                    }
                    buttState(buybutt.gameObject, _propInfo.Usestate);
                    // An info panel opened from this row is refreshed with the new state and then
                    // released, so the next click opens a fresh panel.
                    if (propInfoObj != null)
                    {
                        propInfoObj.GetComponent<HallMallInfoPanel>().SetCurrInfo(this);
                        propInfoObj = null;
                    }
                    // The broadcast is sent only after gold, Usestate and the button have been
                    // updated.
                    API.Broadcast("ComEvent::RESET_PLAYERINFO", string.Empty);
                }
            }
        }), BGHttpRequest.RequestType.TEXT, url);
    }

    /// <summary>
    /// Acts only on owned rows. Colours, listener and label come from fpPropInfo.Usestate: "0"
    /// gives a white, clickable receive button; any other value greys it out, disables its listener
    /// and shows the success label. The stone icon is hidden in both cases.
    /// </summary>
    private void buttState(GameObject butt, string state)
    {
        if (_propType == propType.MyProp)
        {
            butt.SetActive(_propType == propType.MyProp);
            butt.GetComponent<Image>().color = fpPropInfo.Usestate == "0" ? Color.white : Color.grey;
            butt.GetComponent<UUIEventListener>().enabled = fpPropInfo.Usestate == "0";
            butt.transform.FindChild("stoneImage").gameObject.SetActive(false);
            Text tt = butt.transform.FindChild("Text").GetComponent<Text>();
            tt.color = fpPropInfo.Usestate == "0" ? Color.white : Color.grey;
            tt.text = fpPropInfo.Usestate == "0" ? Localization.instance.Get("diamond_receive_btn") : Localization.instance.Get("diamond_receive_success_button_name");
        }
    }
}
