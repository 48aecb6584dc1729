/*
 * Shows a countdown on a text label until a close time, turning it red for the last ten seconds
 * and resetting it to a yellow "00:00" at zero. The close time comes from one of two places: an
 * HTTP request whose JSON reply is parsed in AnalyBeginTimeData, or a direct call to
 * requireCloseTime. Both paths write the shared static close_time and HallInfo.instance.systime
 * and then call startValue. startValue restarts a once-per-second countdown that subtracts systime
 * from the stored close time.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using Cyrador.Game;

public class BJBastGameTime : MonoBehaviour
{
    /// <summary>
    /// Static fields, so every instance of this component shares them.
    /// </summary>
    public static int open_time = 0;
    public static int close_time;
    public Text timeLabel;//显示时间
    public Text title;//freeTime
    int Min_time = 10;
    int totaltime;//总时间-秒
    int lasttime;

    // Use this for initialization
    void Start()
    {
        timeLabel.color = new Color(239 / 255f, 207 / 255f, 67 / 255f);
        timeLabel.text = "00:00";
        title.text = Localization.instance.Get("bast_CountDown");
    }


    /// <summary>
    /// 开始计时
    /// </summary>
    void startValue()
    {

        // Clears any earlier repeating countdown so that repeated calls never stack several
        // once-per-second ticks.
        CancelInvoke();
        if (close_time - HallInfo.instance.systime > 0)
        {
            // The zero delay runs the first tick at once, so the label updates without waiting a
            // second.
            InvokeRepeating("countdown", 0, 1.0f);//一秒刷新一次
            totaltime = close_time;
            timeLabel.color = new Color(1, 1, 1, 1);
        }
        else {
            timeLabel.color = new Color(239 / 255f, 207 / 255f, 67 / 255f);
            timeLabel.text = "00:00";
        }
        Debug.Log("______lasttime_______" + HallInfo.instance.systime + "/" + close_time);
    }

    void countdown()
    {
        // Remaining seconds. For example, a close time of 1000 and a systime of 995 give 5, which
        // is at or under Min_time and shows red "00:05".
        lasttime = totaltime - HallInfo.instance.systime;
        if (lasttime <= 0)
        {
            CancelInvoke();
            timeLabel.color = new Color(239 / 255f, 207 / 255f, 67 / 255f);
            timeLabel.text = "00:00";
            return;
        }
        else
        {
            if (lasttime <= Min_time)
            {
                timeLabel.color = new Color(255 / 255f, 48 / 255f, 48 / 255f);//红色
            }
            else {
                timeLabel.color = new Color(239 / 255f, 207 / 255f, 67 / 255f);//黄色
            }

            updateTimeShow();
        }
    }
    /// <summary>
    /// 更新时间显示
    /// </summary>
    void updateTimeShow()
    {
        if (lasttime > 0)
        {
            // For example, 3725 shows "1:02:05". Exactly 3600 takes the else branch and shows
            // "60:00".
            if (lasttime > 3600)
            {
                timeLabel.text = string.Empty + (lasttime / 60) / 60 + ":" + ((lasttime / 60) % 60).ToString("00")
                  + ":" + (lasttime % 60).ToString("00");
            }
            else {
                timeLabel.text = string.Empty + (lasttime / 60).ToString("00") + ":" + (lasttime % 60).ToString("00");
            }
        }
    }

    #region 请求爆庄MD时间 现在只用做请求刷新时间

    public void RequireBastTimeUrl()
    {
        string url = Configs.HttpServerUrl + "/main/special_rooms.php?ac=freshenTime" + "&sessionKey=" + UserData.sessionKey;

        Debug.Log("RequireBastTimeUrl:" + Configs.HttpServerUrl + "/main/special_rooms.php?ac=freshenTime");

        // A null or empty reply is ignored, so the current countdown keeps running.
        BJRequestURL.RequestTextUrl(url, data =>
        {
            if (data == null)
            {
                return;
            }
            string txtmsg = data.ToString();
            if (string.IsNullOrEmpty(txtmsg))
            {
                return;
            }
            Hashtable msg = (Hashtable)MiniJSON.jsonDecode(txtmsg);
            AnalyBeginTimeData(msg);
        }
        );
    }

    /// <summary>
    /// Sets the server time and close time directly, without the HTTP request, then restarts the
    /// countdown.
    /// </summary>
    public void requireCloseTime(int nowTime, int closeTime)
    {
        //关服
        close_time = closeTime;//这个为下个打烊时间
        HallInfo.instance.systime = nowTime;
        startValue();
    }

    void AnalyBeginTimeData(Hashtable data)
    {
        if (data == null)
        {
            return;
        }
        // Only a ret of 0 updates the times; any other value leaves the previous countdown as it
        // was.
        int statue = Convert.ToInt32(data["ret"]);
        if (statue == 0)
        {
            open_time = System.Convert.ToInt32(data["open_time"]);
            close_time = System.Convert.ToInt32(data["close_time"]);

            HallInfo.instance.systime = Convert.ToInt32(data["systime"].ToString());

            startValue();
            Debug.Log("***解析爆庄开始时间数据*****:" + HallInfo.instance.systime + "/" + MiniJsonExtensions.toJson(data));
        }
    }
    #endregion

}
