/*
 * Drives the hall's event-room panel: it fetches the list of opening rooms and the event's open
 * and close times over HTTP, shows a per-second countdown, and lets the player pick one of four
 * room buttons and enter it. RequireBastUrl feeds roomInfo, which fills each button's
 * HallBastRoomInfo and then selects the first button through Bastlistener. RequireBastTimeUrl
 * feeds AnalyBeginTimeData, which sets open_time, close_time and HallInfo.systime and restarts
 * startValue. startValue and countdown call each other to move through the phases. EnterRoomClick
 * reads the selected room and the static is_BastTimeOut flag that startValue sets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class HallBastRoomEvent : MonoBehaviour {
    public Image hotImage;
    /// <summary>
    /// startValue sets openTime or closeTime while a countdown runs and none once the window has
    /// passed; countdown only restarts the cycle when the state is not endTime.
    /// </summary>
    public enum TimeState {
        none,
        openTime,
        closeTime,
        endTime,
    }
    public TimeState _timeState;

    /// <summary>
    /// True only while systime lies in [open_time, close_time); EnterRoomClick lets a player in
    /// only when it is true.
    /// </summary>
    public static bool is_BastTimeOut = false;

    /// <summary>
    /// totaltime is the timestamp being counted toward (open_time or close_time, on the same scale
    /// as HallInfo.systime), not a duration; lasttime is the seconds left until it.
    /// </summary>
    private int totaltime;	
    private int lasttime;
    private int close_time;
    private int open_time;
	
    public UUIEventListener bastFangButt;
    public UUIEventListener bastCaoButt;
    public UUIEventListener bastHotButt;
    public UUIEventListener bastHeiButt;
    public UUIEventListener bastEnterButt;
    public UUIEventListener bastRankButt;

    public Text bastInfoTxt;
    public Text bastCountDownTxt;
    public Text bastCountDownTip;

    private HallBastRoomInfo SelectBastRoom;
    private HallBastRoomInfo[] rooms;
	
    private int Min_time = 10; //倒计时剩余几秒开始显示为越来越急迫的感觉

    /// <summary>
    /// Static list rebuilt from each room-list response, in server order.
    /// </summary>
    public static List<HallBastRoomInfo.BastRoomInfo> Bast_RoomInfo = new List<HallBastRoomInfo.BastRoomInfo>();

    public Text msg;
    /// <summary>
    /// Set in Awake; EnterRoomClick uses it as the parent of the low-gold dialog.
    /// </summary>
    public static HallBastRoomEvent intance = null;
    // Use this for initialization
    void Awake() {
        intance = this;
        // Order matters: server entry i in roomInfo fills rooms[i], so the first opening room goes
        // to the Fang button, then Cao, Hot and Hei. Each button must carry a HallBastRoomInfo.
        rooms = new HallBastRoomInfo[4] { bastFangButt.GetComponent<HallBastRoomInfo>(), bastCaoButt.GetComponent<HallBastRoomInfo>(), bastHotButt.GetComponent<HallBastRoomInfo>(), bastHeiButt.GetComponent<HallBastRoomInfo>() };
    }
    void Start() {
        bastEnterButt.onClick += EnterRoomClick;
        bastRankButt.onClick += bastRankClick;
        //event list
        bastFangButt.onClick += Bastlistener;
        bastCaoButt.onClick += Bastlistener;
        bastHotButt.onClick += Bastlistener;
        bastHeiButt.onClick += Bastlistener;
        StartBastData();
    }
    void Test() {
        Cyrador.Game.HallInfo.instance.systime = 1436863200;
        open_time = 1436863280;
        close_time = 1436863320;
    }

    void StartBastData() {
        RequireBastUrl();
        // startValue runs at once with whatever the times hold. With both still zero and a
        // positive systime, the first pass lands in the ended branch, which asks for the real
        // times one second later.
        SetBastUI(false);
        startValue();
    }
    public GameObject bastTitleImage;//爆庄标题
    public GameObject bastTopPanel;//排行版
    public GameObject bastPanel;
    public GameObject bastContral;
	
    void bastRankClick(GameObject obj) {
        SoundsManager.Tap();
        // Clones the HallBastRankPanel prefab under the Canvas and sizes it to the screen.
        GameObject clonePrefab = FPanelHelper.CloneObj(GameObject.Find("Canvas").transform, "HallBastRankPanel");
        FPanelHelper.SetScreenSize(clonePrefab);
    }
    void EnterRoomClick(GameObject obj) {
        SoundsManager.Tap();
        if (SelectBastRoom == null) {
            return;
        }
        var room = SelectBastRoom;
        var type = room.roomtype;
        // roomtype comes from the server's room_type, and type - 1 is used as a zero-based index.
        // A type of 0 or below, as on a room never filled, is ignored.
        if (type - 1 < 0) return;
        if (is_BastTimeOut) {
            if (TabelInfoScript.canBastEnter(type - 1)) {
                // Leaves the current table (its activity panel exists only there) and closes any
                // existing socket before the loading screen for the event room starts.
                if (BJGameActiveManger.instance != null)
                    BJGameActiveManger.instance.closeClick(null);
                if (GameObject.Find("Socket").GetComponent<BlackJackSocketHandler>() != null)
                {
                    var s = GameObject.Find("Socket").GetComponent<BlackJackSocketHandler>();
                    s.disconnect();
                }
                if (BJPlayerManager.gameloadObj != null)
                {
                    Destroy(BJPlayerManager.gameloadObj);
                }
                BJPlayerManager.cloneloading();
                if (BJPlayerManager.instance != null)
                {
                    BJPlayerManager.instance.reset();
                }
                GameTypeScript._gameType = GameTypeScript.GameType.blackjack;
                RoomData.BastChatInfo(type - 1);
                // The key is sent 3 seconds later with roomidx from the room captured at click
                // time, so picking another button during the wait does not change it.
                FrameDelayCall.AddTime(() => 
                {
                    GameObject.Find("Socket").GetComponent<BlackJackSocketHandler>().autoSendBastPkey(room.roomidx);

                }, 3.0f);
            } else {
                // The window is open but canBastEnter refused this room type, so the player only
                // gets the bastGoldlow message.
                FPAlertDialog.showDialog(intance.gameObject, null, FPAlertDialog.AlertStyle.Message, LangPack.getLang("bastGoldlow", string.Empty), false);
            }
        } else {
            FPAlertDialog.showDialog(gameObject, null, FPAlertDialog.AlertStyle.Warnning, LangPack.getLang("BJRoomResult9", string.Empty), true);
        }
    }

    void Bastlistener(GameObject obj) {
        SoundsManager.Tap();
        // The previous button is restored before the new one is highlighted, so clicking the same
        // button twice still leaves it highlighted.
        if (SelectBastRoom != null) {
            changeButtColor(SelectBastRoom.gameObject, false);
        }
        changeButtColor(obj, true);
        // obj must hold a HallBastRoomInfo. The texts below are updated only once roomInfo() has
        // set its roomInfo.
        SelectBastRoom = obj.GetComponent<HallBastRoomInfo>();
        if (SelectBastRoom.roomInfo == null) { return; }
        //更新UI
        enterText.text = Localization.instance.Get("bastEnterMinGold") + NumberUtil.formatAddDou(SelectBastRoom.roomInfo.minGoldValue);
        bankerText.text = Localization.instance.Get("bastBossGold") + NumberUtil.formatLongNumber(SelectBastRoom.roomInfo.bossGoldValue, 0);
        ShowPrizeUI(SelectBastRoom.roomInfo.pidlist, SelectBastRoom.roomInfo);
    }
    /// <summary>
    /// Expects children named Image, selImage and Text. When selected it shows selImage in place of
    /// Image and tints the label light blue; otherwise it uses a darker blue.
    /// </summary>
    void changeButtColor(GameObject obj, bool isSelect) {
        obj.transform.Find("Image").gameObject.SetActive(!isSelect);
        obj.transform.Find("selImage").gameObject.SetActive(isSelect);
        (obj.transform.Find("Text").GetComponent<Text>()).color = isSelect ? new Color(177f / 255, 252f / 255, 1f) : new Color(65f / 255, 112f / 255, 151f / 255);
    }

    void RequireBastUrl() {
        string url_1 = Configs.HttpServerUrl + "/main/special_rooms.php?ac=list&sessionKey=" + UserData.sessionKey;
        // The logged URL leaves out the session key.
        Debuger.LogError("RequireBastUrl:" + Configs.HttpServerUrl + "/main/special_rooms.php?ac=list");
        // A null or empty body is ignored; otherwise the JSON is decoded to a Hashtable and handed
        // to roomInfo.
        BJRequestURL.RequestTextUrl(url_1, (data) => {
            if (data == null) { return; }
            string data_1 = data.ToString(); if (string.IsNullOrEmpty(data_1)) { return; }
            var hash_1 = (Hashtable)MiniJSON.jsonDecode(data_1);
            roomInfo(hash_1);
        });
    }
    void roomInfo(Hashtable data) {
        if (data == null) { return; }
        // Only ret 0 is processed; any other code leaves the current room data in place.
        var ret_2 = System.Convert.ToInt32(data["ret"]);
        if (ret_2 == 0)  {
            var date_2 = (Hashtable)data["data"];
            var array = (ArrayList)date_2["openingRooms"];
            // The list is cleared before the loop. A non-Hashtable entry returns mid-loop, leaving
            // the list and buttons partly filled and skipping the default selection at the end.
            Bast_RoomInfo.Clear();
            for (int i = 0; i < array.Count; i++) {
                Hashtable hash = array[i] as Hashtable;
                if (hash == null) { return; }
                if (rooms != null) {
                    var room = rooms[i].GetComponent<HallBastRoomInfo>();
                    HallBastRoomInfo.BastRoomInfo bastInfo = new HallBastRoomInfo.BastRoomInfo();
                    bastInfo.minGoldValue = System.Convert.ToString(hash["min_golds"]);
                    bastInfo.bossGoldValue =System.Convert.ToString(hash["boss_golds"]);
                    bastInfo.roomidx = System.Convert.ToInt32(hash["room_ridx"]);
                    bastInfo.roomtype = System.Convert.ToInt32(hash["room_type"]);
                    bastInfo.roomidValue = WWW.UnEscapeURL(hash["require"].ToString());
                    ArrayList bonus = (ArrayList)hash["bonus"];
                    for (int j = 0; j < bonus.Count; j++) {
                        Hashtable bonus_h = bonus[j] as Hashtable;
                        if (bonus_h == null) { return; }
                        int type = System.Convert.ToInt32(bonus_h["type"]);
                        // Bonus types: 2 is an item keyed by its pid with a URL-unescaped value, 0
                        // is chips (pid "1"), 1 is gems (pid "2", or "2_1" for a second gem bonus)
                        // so each gets its own prize child. Example: bonuses [chips, gem, gem]
                        // give pidlist ["1","2","2_1"]. numValues is written at the bonus index j.
                        if (type == 2) {
                            var value = WWW.UnEscapeURL(bonus_h["value"].ToString());
                            string pid = System.Convert.ToString(bonus_h["pid"]);
                            bastInfo.pidlist.Add(pid);
                            bastInfo.numValues[j] = value;
                        } else if (type == 0) {
                            bastInfo.pidlist.Add("1");
                            bastInfo.numValues[j] = System.Convert.ToString(bonus_h["value"]) + " " + Localization.instance.Get("chips");
                        } else if (type == 1) {
                            if (bastInfo.pidlist.Contains("2")) {
                                bastInfo.pidlist.Add("2_1");
                            } else {
                                bastInfo.pidlist.Add("2");
                            }
                            bastInfo.numValues[j] = System.Convert.ToString(bonus_h["value"]) + " " + Localization.instance.Get("bastGem");
                        }
                    }
                    room.roomInfo = bastInfo;
                    Bast_RoomInfo.Add(bastInfo);
                }
            }
            // Once all rooms are filled, the first button is selected so the texts and prizes show
            // at once.
            Bastlistener(bastFangButt.gameObject);
        }
    }

    //倒计时开始
    void startValue() {
        // CancelInvoke stops every Invoke and InvokeRepeating on this behaviour, including a
        // pending countdown or RequireBastTimeUrl, so only one timer runs.
        CancelInvoke();
        // Example: with systime 1000, open 1060 and close 1300, 60 > 0 gives openTime counting 60
        // s. At 1060 the second branch gives closeTime counting 240 s. At 1300 the ended branch is
        // taken.
        if (open_time - Cyrador.Game.HallInfo.instance.systime > 0) {
            is_BastTimeOut = false;
            // countdown runs first with no delay and then every second, so 00:00:00 shows only
            // until that first tick.
            InvokeRepeating("countdown", 0, 1f);
            totaltime = open_time;
            _timeState = TimeState.openTime;
            bastCountDownTxt.text = "00:00:00";
            bastCountDownTip.text = Localization.instance.Get("bastActiveStart");
            bastCountDownTip.transform.localPosition = new Vector3(0, -80, 0);
            buttTimeVale.text = bastCountDownTxt.text;
        } else if (Cyrador.Game.HallInfo.instance.systime >= open_time && close_time - Cyrador.Game.HallInfo.instance.systime > 0) {
            if (hotImage != null) {
                hotImage.enabled = true;
            }
            is_BastTimeOut = true;
            totaltime = close_time;
            _timeState = TimeState.closeTime;
            bastCountDownTip.text = Localization.instance.Get("bastActiveEnd");
            bastCountDownTip.transform.localPosition = new Vector3(0, -80, 0);
            // During the event the button label shows a fixed active-state text; only openTime
            // copies the countdown into buttTimeVale (see updateTimeShow).
            buttTimeVale.text = Localization.instance.Get("activeTimestate");
            InvokeRepeating("countdown", 0, 1f);
        } else {
            if (hotImage != null) {
                hotImage.enabled = false;
            }
            is_BastTimeOut = false;
            _timeState = TimeState.endTime;
            _timeState = TimeState.none;
            bastCountDownTxt.text = string.Empty;
            buttTimeVale.text= string.Empty;
            bastCountDownTip.text = LangPack.getLang("BJRoomResult9", string.Empty);
            bastCountDownTip.transform.localPosition = new Vector3(0, -100, 0);
            // Polls the time endpoint after one second. If it answers ret 0 with no future window,
            // startValue lands here again, so the poll repeats every second.
            Invoke("RequireBastTimeUrl", 1);
        }
    }
    void countdown() {
        // lasttime comes from HallInfo.systime, which this class only writes in
        // AnalyBeginTimeData, so the count moves only as systime changes.
        lasttime = totaltime - Cyrador.Game.HallInfo.instance.systime;
        if (lasttime <= 0) {
            CancelInvoke();
            buttTimeVale.text = string.Empty;
            if (_timeState != TimeState.endTime) {
                startValue();
            }
            return;
        }
        // At 10 seconds or fewer the digits turn red; otherwise they are yellow.
        if (lasttime <= Min_time) {
            bastCountDownTxt.color = new Color(1, 48f / 255, 48f / 255, 1f);
        } else {
            bastCountDownTxt.color = new Color(239f / 255, 207f / 255, 67f / 255, 1f);
        }
        updateTimeShow();
    }
    void updateTimeShow() {
        if (lasttime == 0) {
            return;
        }
        string strSecond = string.Empty;
        // Above one hour the hours are unpadded: 3725 gives "1:02:05". Otherwise they are padded:
        // 125 gives "00:02:05", and exactly 3600 gives "01:00:00".
        if (lasttime > 3600) {
            strSecond = (string.Empty + lasttime / 60 / 60) + ":" + ((lasttime / 60) % 60).ToString("00") + ":" + (lasttime % 60).ToString("00");
        } else {
            strSecond = string.Empty + (lasttime / 60 / 60).ToString("00") + ":" + ((lasttime / 60) % 60).ToString("00") + ":" + (lasttime % 60).ToString("00");
        }
        bastCountDownTxt.text = strSecond;
        if (_timeState == TimeState.openTime) {
            buttTimeVale.text = strSecond;
        }
    }

    /** 请求数据 */
    public void RequireBastTimeUrl() {
        string url_1 = Configs.HttpServerUrl + "/main/special_rooms.php?ac=freshenTime&sessionKey=" + UserData.sessionKey;
        BJRequestURL.RequestTextUrl(url_1, (data) => {
            if (data == null) { return; }
            string data_1 = data.ToString(); if (string.IsNullOrEmpty(data_1)) { return; }
            var hash_1 = (Hashtable)MiniJSON.jsonDecode(data_1);
            AnalyBeginTimeData(hash_1);
        });
    }
    /** 解析爆庄开始时间数据 */
    void AnalyBeginTimeData(Hashtable data) { 
        if (data == null)  {
            return;
        }
        var ret = System.Convert.ToInt32(data["ret"]);
        if (ret == 0) { 
            open_time = System.Convert.ToInt32(data["open_time"]);
            close_time = System.Convert.ToInt32(data["close_time"]);
            // The server's systime replaces the local clock before the phase is worked out again.
            Cyrador.Game.HallInfo.instance.systime = System.Convert.ToInt32(data["systime"].ToString());
            startValue();
            Debuger.Log("***解析爆庄开始时间数据*****:" + Cyrador.Game.HallInfo.instance.systime + "/" + data.toJson());
        } else {
            //锁房
            bastCountDownTip.text = LangPack.getLang("BJRoomResult9", string.Empty);
            bastCountDownTip.transform.localPosition = new Vector3(0, -100, 0);
        }
    }
    //隐藏或者显示奖池
    ///是否隐藏或者显示爆牌界面
    public void SetBastUI(bool isShow) {
        // StartBastData calls this with false, hiding the title, panel, controls and ranking
        // together.
        bastTitleImage.SetActive(isShow);
        bastPanel.SetActive(isShow);
        bastContral.SetActive(isShow);
        bastTopPanel.SetActive(isShow);
    }

    //排行榜奖金提示
    public Transform prizeContral;

    public Text enterText;//入场条件
    public Text bankerText;//体现条件

    public Text buttTimeVale;

    void ShowPrizeUI(List<string> _pidlist, HallBastRoomInfo.BastRoomInfo _bastRoomInfo) {
        // All prize children are hidden first, so prizes from the previously selected room don't
        // linger. Each pid is matched to a child by its exact name, and the last match wins if
        // names repeat. The first three are placed at x -110, 24 and 165 and any later ones at the
        // origin. Each label shows numValues at the pid's index i.
        var count_4 = prizeContral.childCount;
        for (int i = 0; i < count_4; i++) {
            prizeContral.GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i < _pidlist.Count; i++) {
            GameObject clonePrefab = null; string name = _pidlist[i];
            for (int j = 0; j < count_4; j++) {
                if (prizeContral.GetChild(j).name.Equals(name)) {
                    prizeContral.GetChild(j).gameObject.SetActive(true);
                    clonePrefab = prizeContral.GetChild(j).gameObject;
                }
            }
            if (clonePrefab != null) {
                Vector3 pos = Vector3.zero;
                if (i == 0) {
                    pos = new Vector3(-110, 0, 0);
                } else if (i == 1) {
                    pos = new Vector3(24, 0, 0);
                } else if (i == 2) {
                    pos = new Vector3(165, 0, 0);
                }
                clonePrefab.transform.localPosition = pos;
                clonePrefab.transform.Find("Text").GetComponent<Text>().text = (_bastRoomInfo.numValues[i]);
            }
        }
    }
}
