/*
 * Shows the bast room entry box and drives it from the event's open and close times.
 * RequireBastTimeUrl fetches those times and the server clock into static fields, which
 * HallBastButtFuction also reads. Update calls startValue every three seconds to pick the phase,
 * and countdown refreshes the label once a second during the opening phase. The phase stored in
 * _timeState decides what a click does. Leaving the closing phase triggers a fresh time request.
 */
using UnityEngine;

using System.Collections;

using System;

using Cyrador;
using Cyrador.Game;

using DG.Tweening;


using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Map = System.Collections.Hashtable;

public class HallBastRoom : MonoBehaviour
{

    public Text timeLabel;

    public UUIEventListener boxColl;
    

    public Image no_Startbast;

    private int totaltime;

    private int lasttime;

    private GameObject timeParent;

    public enum TimeState
    {
        none,
        startTime,
        endTime,
    }


    /// <summary>
    /// These are compared directly with HallInfo.instance.systime and stay zero until the first
    /// successful reply.
    /// </summary>
    public static int open_time = 0;

    public static int close_time = 0;

    public static int join_time = 0;

    int Min_time = 10;
    float _lasttime = 0f;
    float steptime = 3f;

    bool is_InBastRoom = false;

    /// <summary>
    /// Points at the most recently awakened instance.
    /// </summary>
    public static HallBastRoom intance = null;
    public TimeState _timeState;
    void Awake()
    {
        intance = this;
    }

    // Use this for initialization
    void Start()
    {

        FPanelHelper.ButtEnlargeAnim(boxColl.gameObject, new Vector3(0.9f, 0.9f, 0.9f), 0.07f);

        boxColl.onClick += (go) =>
        {
            OnClick();
        };

        timeParent = timeLabel.transform.parent.gameObject;
        timeParent.SetActive(false);
        timeLabel.color = new Color(239 / 255f, 207 / 255f, 67 / 255f);

        // startValue first runs with whatever times are already cached, before the request
        // refreshes them.
        startValue();
        _lasttime = Time.time;
        RequireBastTimeUrl();
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time >= steptime + _lasttime)
        {
            _lasttime = Time.time;
            startValue();
        }
    }
    public void SetBastUI(int rIdx)
    {
        is_InBastRoom = BJGameSceneManager.intance.is_EnterBastRoom;
        // Inside the bast room the whole object hides; otherwise only the entry box is hidden.
        if (is_InBastRoom)
        {
            gameObject.SetActive(false);
        }
        else
        {
            if (boxColl != null)
            {
                boxColl.gameObject.SetActive(false);
            }
        }

        Debug.LogError("gameBastButt:" + is_InBastRoom + "//" + HallInfo.instance.currentRoomInfo.roomidx);
    }

    void startValue(){
        CancelInvoke();

        // The opening phase starts only within 1800 seconds of open_time. With 900 seconds left
        // the countdown runs; with 2000 left the else branch applies and the box shows only in the
        // hall.
        if (open_time - HallInfo.instance.systime > 0 && open_time - HallInfo.instance.systime <= 1800)
        {
            InvokeRepeating("countdown", 0, 1);
            totaltime = open_time;
            _timeState = TimeState.startTime;

            boxColl.gameObject.SetActive(true);
            boxColl.enabled = true;

            no_Startbast.enabled = false;
            timeLabel.text = string.Empty;
        }
        else if (HallInfo.instance.systime > open_time && close_time - HallInfo.instance.systime > 0)
        {
            totaltime = close_time;
            _timeState = TimeState.endTime;

            boxColl.gameObject.SetActive(true);
            boxColl.enabled = true;

            timeParent.SetActive(Global.isInGame());
            no_Startbast.enabled = true;

            timeLabel.color = new Color(1f, 1f, 1f);
            timeLabel.text = Localization.instance.Get("bast");
        }
        else
        {
            // A change from the closing phase to none means the event has just ended, so the next
            // times are fetched once.
            if (_timeState == TimeState.endTime)
            {
                RequireBastTimeUrl();
            }
            _timeState = TimeState.none;
            boxColl.gameObject.SetActive(Global.isInHall());
            timeLabel.text = string.Empty;
            timeParent.SetActive(false);
        }
        lasttime = open_time - HallInfo.instance.systime;
    }

    void countdown()
    {

        lasttime = totaltime - (HallInfo.instance.systime);
        if (lasttime <= 0)
        {
            CancelInvoke();
        }
        else
        {
            timeParent.SetActive(true);
            // The last 10 seconds (Min_time) turn the timer red; before that it stays gold.
            if (lasttime <= Min_time)
            {
                timeLabel.color = new Color(1, 48 / 255f, 48 / 255f);
            }
            else
            {
                timeLabel.color = new Color(239 / 255f, 207 / 255f, 67 / 255f);
            }
            updateTimeShow();
        }
    }

    private void updateTimeShow()
    {
        if (lasttime == 0)
        {
        }
        else if (lasttime > 3600)
        {
            timeLabel.text = string.Empty + lasttime / 60 / 60 + ":" + (lasttime / 60 % 60).ToString("00") + ":" + (lasttime % 60).ToString("00");
        }
        else
        {
            timeLabel.text = string.Empty + (lasttime / 60).ToString("00") + ":" + (lasttime % 60).ToString("00");
        }
    }

    private void OnClick()
    {
        Transform panelTransform = transform.parent.parent;

        // Before opening, a click only shows the localized start_bast notice. During the event it
        // quits the current game and then raises HallSceneManager.is_MoveBastRoom. In phase none a
        // click does nothing.
        if (_timeState == TimeState.startTime)
        {
            GameIPHONEMessageShowBoard.showBoard(Localization.instance.Get("start_bast"));
            return;
        }
        else if (_timeState == TimeState.endTime)
        {
            BJGameSceneManager.intance.QuitGame();
            HallSceneManager.is_MoveBastRoom = true;
        }
    }

    public void RequireBastTimeUrl()
    {
        string url = Configs.HttpServerUrl + "/main/special_rooms.php?ac=freshenTime&sessionKey=" + UserData.sessionKey;
        Debug.Log("RequireBastTimeUrl:" + Configs.HttpServerUrl + "/main/special_rooms.php?ac=freshenTime");
        // Null or empty replies are dropped, so the cached times stay unchanged.
        BJRequestURL.RequestTextUrl(url, (data) =>
        {
            if (data == null)
            {
                return;
            }
            string strdata = data.ToString();
            if (string.IsNullOrEmpty(strdata))
            {
                return;
            }
            Map map = (Map)MiniJSON.jsonDecode(strdata);

            AnalyBeginTimeData(map);
        });
    }

    private void AnalyBeginTimeData(Map data)
    {
        if (data == null)
        {
            return;
        }
        // Only ret 0 overwrites the times. It also resets HallInfo.instance.systime to the
        // server's clock, which every phase check compares against.
        int ret = Convert.ToInt32(data["ret"]);
        if (ret == 0)
        {
            open_time = Convert.ToInt32(data["open_time"]);
            close_time = Convert.ToInt32(data["close_time"]);
            Cyrador.Game.HallInfo.instance.systime = Convert.ToInt32(data["systime"].ToString());
            Debug.Log("***解析爆庄开始时间数据*****:" + HallInfo.instance.systime + "/" + data.toJson());
        }
    }
}
