/*
 * Fetches mail, prop and rank-like data with the session key and turns each reply into counters on
 * HallInfo.instance.pointInfo. Each static method starts its own request and does all its work in
 * the response delegate, and none uses another's result. The mail list and the raw prop reply are
 * also stored on FPanelData.
 */
using System;
using System.Collections;
using Cyrador.Game;
using hs.framework.utils;
using UnityEngine;

public class HallStartAllPointUrl : MonoBehaviour
{
    static HttpRequestCallBack acs;
    static HttpRequestCallBack acu;
    static HttpRequestCallBack acv;

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// 邮件的
    /// </summary>
    public static void StartEmailUrl()
    {
        string url = Configs.HttpServerUrl + "/main/mail.php?sessionKey=" + UserData.sessionKey;
        // The log line stops before "?sessionKey=", so the key itself is not printed.
        Debuger.LogError("emailListUrl:" + url.Substring(0, url.IndexOf("?sessionKey=")));
        BGHttpRequest.simpleRequest(delegate(object data)
        {
            if (data == null)
            {
                return;
            }
            string tempData = data.ToString();
            // The casts are direct, so the reply must be a JSON object holding a "maillist" array.
            Hashtable ht1 = (Hashtable)MiniJSON.jsonDecode(tempData);
            ArrayList emaillist = (ArrayList)ht1["maillist"];
            if (FPanelData.EmailList != null)
            {
                FPanelData.EmailList.Clear();
            }
            // The previous list is cleared, then replaced with FPEmail objects built from
            // maillist.
            FPanelData.EmailList = ObjectUtils.replaceArrayItems(emaillist, typeof(FPEmail), ObjectUtils.getMapList(new FPEmail()));
            int emailCount = FPanelData.EmailList.Count;
            int sysCount = 0;
            int friCount = 0;
            // Mail with fromid "0" counts as system mail and any other as friend mail; either
            // counts when its state is "0" or its golds are above zero. For example, a friend mail
            // with state "0", a system mail with state "1" and golds "50", and a system mail with
            // state "1" and golds "0" give friend 1, system 1 and total 2.
            for (int i = 0; i < emailCount; i++)
            {
                FPEmail mail = (FPEmail)FPanelData.EmailList[i];
                if (mail.fromid != "0")
                {
                    if (mail.state == "0" || System.Convert.ToInt64(mail.golds) > 0)
                    {
                        friCount += 1;
                    }
                }
                else
                {
                    if (mail.state == "0" || System.Convert.ToInt64(mail.golds) > 0)
                    {
                        sysCount += 1;
                    }
                }
            }
            HallInfo.instance.pointInfo.emailFriPointNum = friCount;
            HallInfo.instance.pointInfo.emailSysPointNum = sysCount;
            HallInfo.instance.pointInfo.emailAllPointNum = friCount + sysCount;
        }, BGHttpRequest.RequestType.TEXT, url);
    }


    /// <summary>
    /// 商城道具的点
    /// </summary>
    public static void DiamondListUrl()
    {
        string geturl = Configs.HttpServerUrl + "/main/purpose.php?sessionKey=" + UserData.sessionKey;
        BGHttpRequest.simpleRequest(delegate(object data)
        {
            if (data == null)
            {
                // A null reply stores an empty string rather than null.
                FPanelData.ProplistStr = string.Empty;
                return;
            }
            FPanelData.ProplistStr = data.ToString();
            Hashtable tempHash = MiniJSON.jsonDecode(FPanelData.ProplistStr) as Hashtable;
            ArrayList objlist = tempHash["diamond"] as ArrayList;
            ArrayList emojilist = tempHash["smile"] as ArrayList;
            ArrayList propistList = tempHash["amount"] as ArrayList;
            // The badge is counted afresh from each reply.
            HallInfo.instance.pointInfo.propPointNum = 0;
            // Adds the amount of each pid "31" entry whose amount is above zero; entries of 2 and
            // 3 make the count 5 before the diamond list is scanned.
            for (int i = 0; i < propistList.Count; i++)
            {
                Hashtable temp = propistList[i] as Hashtable;
                if (temp != null)
                {
                    if (temp.ContainsKey("amount") && int.Parse(temp["amount"].ToString()) > 0)
                    {
                        FPPropInfo proinfo = new FPPropInfo();
                        proinfo.Pid = temp["pid"].ToString();
                        proinfo.Amount = temp["amount"].ToString();
                        if (proinfo.Pid == "31")
                        {
                            HallInfo.instance.pointInfo.propPointNum += int.Parse(temp["amount"].ToString());
                        }
                    }
                }
            }
            // Every "diamond" entry must carry all eleven keys read below, since each value is
            // read with ToString.
            for (int i = 0; i < objlist.Count; i++)
            {
                Hashtable temp = objlist[i] as Hashtable;
                if (temp != null)
                {
                    FPPropInfo proinfo = new FPPropInfo();
                    proinfo.Upid = temp["upid"].ToString();
                    proinfo.Uid = temp["uid"].ToString();
                    proinfo.Pid = temp["pid"].ToString();
                    proinfo.Bonuschips = temp["bonuschips"].ToString();
                    proinfo.Bonuscharms = temp["bonuscharms"].ToString();
                    proinfo.Type = temp["type"].ToString();
                    proinfo.Createdate = temp["createdate"].ToString();
                    proinfo.Deadline = temp["deadline"].ToString();
                    proinfo.Usertime = temp["usetime"].ToString();
                    proinfo.Amount = temp["amount"].ToString();
                    proinfo.Status = temp["status"].ToString();
                    if (proinfo.Pid == "18" || proinfo.Pid == "19" || proinfo.Pid == "20" || proinfo.Pid == "21")
                    {
                        // For pids 18 to 21, usetime is compared with now by month and day only,
                        // never by year. Used on the 3rd and now the 5th of the same month gives
                        // Usestate "0" and adds one to the count, and the same day gives "1". A
                        // later month now gives "0", while an earlier month leaves Usestate as
                        // FPPropInfo set it.
                        int nowday = FPDateUtils.getTime(FPDateUtils.getCurTimestamp().ToString()).Day;
                        int buyday = FPDateUtils.getTime(proinfo.Usertime).Day;
                        int nowmouth = FPDateUtils.getTime(FPDateUtils.getCurTimestamp().ToString()).Month;
                        int buymouth = FPDateUtils.getTime(proinfo.Usertime).Month;
                        if (buymouth == nowmouth)
                        {
                            if (nowday - buyday > 0)
                            {
                                proinfo.Usestate = "0";
                            }
                            else
                            {
                                proinfo.Usestate = "1";
                            }
                        }
                        else if (nowmouth > buymouth)
                        {
                            proinfo.Usestate = "0";
                        }
                        if (proinfo.Usestate == "0")
                        {
                            HallInfo.instance.pointInfo.propPointNum += 1;
                        }
                    }
                }
            }
        }, BGHttpRequest.RequestType.TEXT, geturl);
    }

    /// <summary>
    /// 点赞的
    /// </summary>
    public static void DianZanUrl()
    {
        string url = Configs.HttpServerUrl + "/main/rank_like.php?ac=getTopRank&sk=" + UserData.sessionKey;
        BGHttpRequest.simpleRequest(delegate(object data)
        {
            if (data == null)
            {
                return;
            }
            string tempData = data.ToString();
            Hashtable ht1 = (Hashtable)MiniJSON.jsonDecode(tempData);
            // Only a ret of 0 goes on to read data.myRank, taking its uid and can_get and
            // comparing that uid with the player's.
            int ret = System.Convert.ToInt32(ht1["ret"]);
            if (ret == 0)
            {
                Hashtable htdata = (Hashtable)ht1["data"];
                Hashtable myRank = (Hashtable)htdata["myRank"];
                int uid = System.Convert.ToInt32(myRank["uid"]);
                int canGet = System.Convert.ToInt32(myRank["can_get"]);
                if (uid == HallInfo.instance.player.uid)
                {

                }
            }
        }, BGHttpRequest.RequestType.TEXT, url);
    }
}
