/*
 * Runs the hall (lobby) scene: on start it refreshes user data, reconnects the chat and socket
 * handlers if a "Socket" object exists, fires several hall requests and builds optional panels.
 * Pop-up dialogs (turn table, first-pay bonus, register, rating) are not shown directly. Each is
 * added hidden to dialoglst and revealed one at a time by SelectDialog, in a fixed priority.
 * OpenOtherDialog removes the closed entry and shows the next one. Delayed callbacks from Start
 * check the static intance first, because OnDestroy clears it when the scene goes away.
 */
using Gif2Textures;
using Game.Util;
using UnityEngine;
using System.Collections;
using LitJson;
using Led;
using hs.framework;
using hs.framework.threading;
using UnityEngine.UI;
using System.Collections.Generic;
using Cyrador.Game;

public class HallSceneManager : MonoBehaviour
{

    public GameObject[] canvas = null;

    public RectTransform bottomPanel;
    public RectTransform topPanel;

    public HallShopManger shopmanger;

    public GameObject AlmsButton;
    /// <summary>
    /// Checked and then reset by ShowTips, so the dismiss message appears once per setting.
    /// </summary>
    public static bool isDismiss;
    public Hashtable HallBastData = null;


    /// <summary>
    /// Set in Awake and cleared in OnDestroy; delayed callbacks test it for null before touching
    /// the scene.
    /// </summary>
    public static HallSceneManager intance;

    public static bool is_MoveBastRoom;

    /// <summary>
    /// 单人专属系统
    /// </summary>
    public GameObject PreferValuePanel = null;
    public GameObject PreferChipButt = null;
    /// <summary>
    /// Queue of pending pop-ups, at most one per kind; entries are stored inactive until
    /// SelectDialog picks one.
    /// </summary>
    public Dictionary<HallDialog, GameObject> dialoglst = new Dictionary<HallDialog, GameObject>();
    /// <summary>
    /// Declaration order matches the priority SelectDialog checks, from turnTable down to rate.
    /// </summary>
    public enum HallDialog
    {
        turnTable = 0,
        active = 1,
        register = 2,
        rate = 3
    }

    /// <summary>
    /// Inserted into the DismissResult_0 language string by ShowTips.
    /// </summary>
    public static string nickName = string.Empty;

    void Awake()
    {
        intance = this;
    }

    void OnDestroy()
    {
        // The online player list is cleared only while a Socket object still exists.
        if (GameObject.Find("Socket") != null)
        {
            ChatDataHandler.OnlinePlayer = null;
        }
        newcoverflow.currentIndex = -1;
        intance = null;
    }

    void Start()
    {
        Global.reloadUserInfo();
        LuaHelper.SetBackGround(true);
        PreferChipButt.SetActive(false);

        ExternalInterface.callExtern(ExternalInterface.CMD_UNITY_AF_REGISTRATION,"registration");

        CyradorStat.setPoint("PlayProgress", "EnterHall","登录游戏");

        if (GameObject.Find("Socket") != null)
        {
            GameObject.Find("Socket").GetComponent<ChatDataHandler>().findHallObject();

            GameObject.Find("Socket").GetComponent<BlackJackSocketHandler>().reAwake();

            SoundsManager.PlayHallBg();
        }

        ShowTips();

        RequireEmailUrl();

        clonePerferValuePanel();

        HallStartAllPointUrl.DiamondListUrl();

        HallStartAllPointUrl.DianZanUrl();

        // About 0.2 seconds after start, a new user (new_user_login == 1) gets the turn table
        // opened automatically.
        FrameDelayCall.AddTime(delegate () {

            if (intance == null)
                return;

            if (UserData.new_user_login == 1)
            {
                
                HallPlayerInfoManger.intance.turnTableClick(null);
                //自动转运
            }
            
        }, 0.2f);

        // About 1.6 seconds after start, the first run (stored fiveStarRate still 0) marks the
        // flag and shows the first-pay panel, then the rating panel 2 seconds later. Later runs
        // only re-show the highest-priority pending dialog.
        FrameDelayCall.AddTime(delegate() {
            if (intance == null) return;
            int israte = PlayerPrefs.GetInt("fiveStarRate");
            if(israte == 0){
                PlayerPrefs.SetInt("fiveStarRate",1);
                intance.ShowFirstPayBonusPanel();
                FrameDelayCall.AddTime(delegate () {
                    if (intance != null) intance.ShowRatingPanel();
                }, 2);
            }else{
                SelectDialog();
            }

        }, 1.6f);

        Set3DCanvesScreen();
    }

    void RequireEmailUrl()
    {
        HallStartAllPointUrl.StartEmailUrl();
    }


    /// <summary>
    /// When is_MoveBastRoom is set and a HallButtEvent instance exists, replays a click on its
    /// activeButt.
    /// </summary>
    void ShowBastPanel()
    {
        if (is_MoveBastRoom && HallButtEvent.intance)
        {
            HallButtEvent.intance.listener( HallButtEvent.intance.activeButt.gameObject);
        }
    }


    public void ShowTips()
    {
        if (isDismiss)
        {
            // The message text is DismissResult_0 with nickName substituted for the placeholder.
            FPAlertDialog.showDialog(gameObject, null, FPAlertDialog.AlertStyle.Message,
                string.Format(LangPack.getLang("DismissResult_0", string.Empty), nickName), true);
            isDismiss = false;
        }

    }
    /// <summary>
    /// Slides the bottom panel from y 150 to 320 and the top panel from y -200 to -370 over 0.3
    /// seconds, after a delay of 5.
    /// </summary>
    void showHallAllButtsAnim()
    {
        FrameDelayCall.Add(delegate ()
        {
            BGTools.MoveYPanel(bottomPanel, new Vector2(0, 150), new Vector2(0, 320), 0.3f);
            BGTools.MoveYPanel(topPanel, new Vector2(0, -200), new Vector2(0, -370), 0.3f);
        }, 5);
    }
    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// What is shown depends on the mobile_notice config. "RateStar" opens the rating prefab after
    /// a delay. Any other non-empty text is shown in an alert. A missing or empty value shows
    /// nothing.
    /// </summary>
    private void ShowRatingPanel()
    {

        if (UserData.configs.ContainsKey("mobile_notice"))
        {
            string notice = (string)UserData.configs["mobile_notice"];
            if (!string.IsNullOrEmpty(notice))
            {
                if (notice == "RateStar")
                {
                    FrameDelayCall.Add(delegate () {

                        GameObject hallPanelGame = GameObject.Find("HallPanel");
                        if (hallPanelGame != null)
                        {
                            if (hallPanelGame == null) return;
                            // The prefab fills the whole UI root and is opened with the panel
                            // animation before being queued.
                            GameObject RateUsPrefab = Instantiate(Resources.Load("FP_RateUsPrefab")) as GameObject;
                            RateUsPrefab.transform.SetParent(GameObject.Find("Canvas/HallPanel").transform);
                            RateUsPrefab.transform.localScale = Vector3.one;
                            RateUsPrefab.transform.localPosition = Vector3.zero;

                            RectTransform rectRateUs = RateUsPrefab.GetComponent<RectTransform>();

                            float width = UGUI_RootHelper.intance.mRootWidth;
                            float hight = UGUI_RootHelper.intance.mRootHight;

                            rectRateUs.sizeDelta = new Vector2(width, hight);

                            FPanelHelper.OpenPanelAnim(RateUsPrefab);

                            // If a rate entry already exists, this new panel is not queued or
                            // hidden and stays open.
                            if (!intance.dialoglst.ContainsKey(HallSceneManager.HallDialog.rate))
                            {
                                intance.dialoglst.Add(HallSceneManager.HallDialog.rate, RateUsPrefab);
                                RateUsPrefab.SetActive(false);
                                SelectDialog();
                            }

                        }
                    },10);
                }
                else
                {
                    if (intance == null) return;
                    GameObject dialog = FPAlertDialog.showDialog(intance.gameObject, null, FPAlertDialog.AlertStyle.Message,
                   notice, true);
                    // The alert is registered as the rate dialog and hidden; SelectDialog reveals
                    // it only when no higher-priority dialog is waiting.
                    if (!intance.dialoglst.ContainsKey(HallSceneManager.HallDialog.rate))
                    {
                        intance.dialoglst.Add(HallSceneManager.HallDialog.rate, dialog);
                        dialog.SetActive(false);
                        SelectDialog();
                    }
                }
            }
        }
    }


    //需求清补助
    void RequireBastUrl()
    {

        // The session key is appended to the request URL but left out of the logged line.
        string url = Configs.HttpServerUrl + "/main/special_rooms.php?ac=list&sessionKey=" + UserData.sessionKey;
        Debug.LogError("RequireBastUrl:" + Configs.HttpServerUrl + "/main/special_rooms.php?ac=list");
        BJRequestURL.RequestTextUrl(url, delegate (object data) {

            // Null or empty replies leave HallBastData unchanged; otherwise it is replaced with
            // the decoded JSON table.
            if (data == null) return;
            string bastData = data.ToString();
            if (string.IsNullOrEmpty(bastData)) return;
            Hashtable bastData_1 = (Hashtable)MiniJSON.jsonDecode(bastData);
            HallBastData = bastData_1;
            Debug.Log("HallBastData:" + HallBastData.toJson());
        });

    }


    void CheckAD()
    {
        AppCenter.CheckNewApp();
    }

    /// <summary>
    /// Activates only the first pending dialog in priority order. A rate entry that is null is
    /// skipped. Example: with active and rate both queued, only the active panel shows until its
    /// entry is removed.
    /// </summary>
    public void SelectDialog()
    {
        if (dialoglst.ContainsKey(HallDialog.turnTable))
        {
            dialoglst[HallDialog.turnTable].SetActive(true);
        }
        else if (dialoglst.ContainsKey(HallDialog.active))
        {
            dialoglst[HallDialog.active].SetActive(true);
        }
        else if (dialoglst.ContainsKey(HallDialog.register))
        {
            dialoglst[HallDialog.register].SetActive(true);
        }
        else if (dialoglst.ContainsKey(HallDialog.rate) && dialoglst[HallDialog.rate] != null)
        {
            dialoglst[HallDialog.rate].SetActive(true);
        }
    }

    /// <summary>
    /// Only inside the hall, removes the closed dialog's entry and shows the next one. The removed
    /// object itself is neither hidden nor destroyed here.
    /// </summary>
    public void OpenOtherDialog(HallDialog state)
    {
        if (Global.isInHall())
        {
            if (dialoglst.ContainsKey(state))
            {
                dialoglst.Remove(state);
                SelectDialog();
            }
        }
        
    }

    /// <summary>
    /// Built once, and only while the countdown has time left. Example: CountDown 3600 and systime
    /// 3000 leave 600, so the panel is cloned and given 3600 (the full CountDown) with both prefer
    /// tables.
    /// </summary>
    void clonePerferValuePanel()
    {
        if (PreferValuePanel == null)
        {
            int remain_time = HallInfo.instance.CountDown - HallInfo.instance.systime;

            if (remain_time > 0)
            {
                int all_time = HallInfo.instance.CountDown;

                GameObject CanvasObj = GameObject.Find("Canvas/HallPanel");
                PreferValuePanel = FPanelHelper.CloneObj(CanvasObj.transform, "HallPreferentialValuePanel");

                RectTransform rect = PreferValuePanel.GetComponent<RectTransform>();
                rect.sizeDelta = new Vector2(UGUI_RootHelper.intance.mRootWidth, UGUI_RootHelper.intance.mRootHight);

                Hashtable dataHash_1 = HallInfo.instance.PreferHash1;
                Hashtable dataHash_2 = HallInfo.instance.PreferHash2;
                Debuger.LogError("dataHash_2____" + dataHash_2.toJson() + "/dataHash_1____" + dataHash_1.toJson());

                PreferValuePanel.GetComponent<BJPreferentialValuePanel>().setInfo(all_time, dataHash_1, dataHash_2);
            }

        }
    }

    void Set3DCanvesScreen()
    {
        // The root height, not the width, drives the depth. 8.4 * h / 640 gives z 8.4 at a height
        // of 640 and 16.8 at 1280.
        float width = UGUI_RootHelper.intance.mRootHight;
        Transform canvas_3d = GameObject.Find("3DCanvas").transform;

        float zoom = 8.4f * width / 640;
        canvas_3d.localPosition = new Vector3(0, 0, zoom);
    }




    //////////////////////////////////////////////////////
    ////////////static functions //////////////
    /////////////////////////////////////////////////////
    public static void loading()
    {
        // The spawned object is not kept; only the log follows.
        GameObject loading = Instantiate(Resources.Load("Loading")) as GameObject;
        Debug.LogError("loading----");
    }

    public void ShowFirstPayBonusPanel()
    {
        int bonus = HallInfo.instance.player.first_pay_bonus;

        // Only a first_pay_bonus of 0 or 1 creates the panel, sized to the full UI root.
        if (bonus == 0 || bonus == 1)
        {


            float width = UGUI_RootHelper.intance.mRootWidth;
            float hight = UGUI_RootHelper.intance.mRootHight;

            GameObject prebuyPanel = FPanelHelper.CloneObj(GameObject.Find("Canvas").transform, "firstBuyChipGiftPanel");
            prebuyPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(width, hight);


            // Queued hidden only when in the hall with no active entry yet; otherwise the clone
            // stays visible on its own.
            if (Global.isInHall() && !intance.dialoglst.ContainsKey(HallDialog.active))
            {

                intance.dialoglst.Add(HallDialog.active, prebuyPanel);
                prebuyPanel.SetActive(false);
                SelectDialog();
            }
        }

    }
}
