using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
#if UNITY_EDITOR
using UnityEditor;
#endif

public class HallDianZanInfoPanel : MonoBehaviour
{

    public UUIEventListener receiveButt;

    public Text msg;
    /// <summary>
    /// 点击次数
    /// </summary>
    public Text my_Rank;

    public Image hotImage;

    public Text[] topNickname;

    public Text[] topPointtimes;

    public GameObject pointcontral;

    public GameObject pointpanel;
    public GameObject pointTopPanel;

    public Transform pointPanel;

    public RawImage photoImage;

    public string imageUrl;

	// Use this for initialization
	void Start () {
        setPointUI(true);
        receiveButt.onClick += ReceiveButtClick;
        dianZanTopUrl();
	}

    #region Obtain

    /// <summary>
    /// 点击领取
    /// </summary>
    /// <param name="obj"></param>
    void ReceiveButtClick(GameObject obj)
    {
        SoundsManager.Tap();
        string url = Configs.HttpServerUrl + "/main/rank_like.php?ac=getRankBonus&sk=" + UserData.sessionKey;

        Debug.LogError("receiveDianZanTopUrl----" + url.Substring(0, url.IndexOf("&sk=")));

        BGHttpRequest.simpleRequest(delegate (object data)
        {
            if (data == null)
            {
                return;
            }

            string str = data.ToString();

            Hashtable _hashTable = (Hashtable)MiniJSON.jsonDecode(str);

            int ret1 = Convert.ToInt32(_hashTable["ret"]);

            Hashtable dt = (Hashtable)_hashTable["data"];

            Debug.LogError("ReceiveButtClick___" + _hashTable.toJson());
            if (ret1 == 0)
            {
                int type = Convert.ToInt32(dt["type"]);
                long num = Convert.ToInt64(dt["num"]);
                string name = Convert.ToString(dt["name"]);
                receiveButt.enabled = false;
                receiveButt.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
                receiveButt.transform.FindChild("Text").GetComponent<Text>().color = new Color(0.8f, 0.8f, 0.8f);
                RebateDialog.RebateChipsInfo rbcinfo = null;
                RebateDialog.RebateCardsInfo rbpinfo = null;
                RebateDialog.RebateStonesInfo rbsinfo = null;
                if (type == 1)
                {
                    Cyrador.Game.HallInfo.instance.player.golds += num;
                    rbcinfo = new RebateDialog.RebateChipsInfo();
                    rbcinfo.golds = num;
                }
                else if (type == 2)
                {
                    Cyrador.Game.HallInfo.instance.player.stones += num;
                    rbsinfo = new RebateDialog.RebateStonesInfo();
                    rbsinfo.num = (int)num;
                }
                else if (type == 3)
                {
                    rbpinfo = new RebateDialog.RebateCardsInfo();
                    string pid = Convert.ToString(dt["pid"]);
                    rbpinfo.pidlist.Add(pid);
                }

                var pt = GameObject.Find("Canvas").transform;
                GameObject View = FPanelHelper.CloneObj(pt,"RebateDialogPrefab");
                FPanelHelper.SetScreenSize(View);
                FPanelHelper.OpenPanelAnim(View);

                string desc = Localization.instance.Get("bast_rebateTips");
                View.GetComponent<RebateDialog>().ShowPrizePanel(desc, rbcinfo, rbsinfo, rbpinfo);

                if (hotImage != null)
                {
                    hotImage.enabled = false;
                }

                API.Broadcast("ComEvent::RESET_PLAYERINFO", string.Empty);

            }//领取错误
            else if (ret1 == 1)
            {
                if (dt.ContainsKey("msg"))
                {
                    string msg1 = Convert.ToString(dt["msg"]);
                    FPAlertDialog.showDialog(gameObject, null, FPAlertDialog.AlertStyle.Message, msg1, true);
                }

            }


        }, BGHttpRequest.RequestType.TEXT, url, false, false);

       
    }

    #endregion


    #region PointShow
    /// <summary>
    /// 点赞领取
    /// </summary>
    /// <param name="isShow"></param>
    public void setPointUI(bool isShow)
    {
        pointpanel.SetActive(isShow);
        pointTopPanel.SetActive(isShow);
        pointcontral.SetActive(isShow);
    }

    /// <summary>
    /// 点赞奖励排行榜
    /// </summary>
    void dianZanTopUrl()
    {

        string url = Configs.HttpServerUrl + "/main/rank_like.php?ac=getTopRank&sk=" + UserData.sessionKey;

        Debug.LogError("dianZanTopUrl--" + url.Substring(0, url.IndexOf("&sk=")));

        BGHttpRequest.simpleRequest(delegate (object data)
        {
            if (data == null)
            {
                return;
            }

            string str = data.ToString();

            Hashtable _hashTable = (Hashtable)MiniJSON.jsonDecode(str);

            int ret_code = Convert.ToInt32(_hashTable["ret"]);

            if (ret_code == 0)
            {
                Hashtable dt = (Hashtable)_hashTable["data"];

                ArrayList rank = (ArrayList)dt["rank"];

                Hashtable mRank = (Hashtable)dt["myRank"];

                CloneObj(rank, mRank); 
            }

        }, BGHttpRequest.RequestType.TEXT, url, false, false);
    }

    void CloneObj(ArrayList list, Hashtable _myRank)
    {


        if (_myRank.ContainsKey("total"))
        {
            my_Rank.text = Localization.instance.Get("dianZanTimes") + "\n" + Convert.ToString(_myRank["total"]);
        }
        else
        {
            my_Rank.text = Localization.instance.Get("dianZanTimes") + "\n" + 0;
        }

        int uid = Convert.ToInt32(_myRank["uid"]);
        int can_get = Convert.ToInt32(_myRank["can_get"]);

        if (uid == Cyrador.Game.HallInfo.instance.player.uid)
        {
            if (can_get == 0)
            {
                receiveButt.enabled = false;
                receiveButt.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
                receiveButt.transform.FindChild("Text").GetComponent<Text>().color = new Color(0.8f, 0.8f, 0.8f);

            }
            else if (can_get == 1)
            {
                if (hotImage != null)
                {
                    hotImage.enabled = true;
                }

                receiveButt.enabled = true;
                receiveButt.GetComponent<Image>().color = new Color(1, 1, 1, 1f);
                receiveButt.transform.FindChild("Text").GetComponent<Text>().color = Color.white;
            }
        }
        else
        {
            receiveButt.enabled = false;
            receiveButt.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
            receiveButt.transform.FindChild("Text").GetComponent<Text>().color = new Color(0.8f, 0.8f, 0.8f);
        }

        //type
        //1筹码，2宝石  3道具
        List<string> pidlist = new List<string>();
        List<string> prizeValuelist = new List<string>();
        for (int i = 0; i < list.Count; i++)
        {
            Hashtable _hashTable = (Hashtable)list[i];

            string nickname = WWW.UnEscapeURL(Convert.ToString(_hashTable["nickname"]));
            int type = Convert.ToInt32(_hashTable["type"]);

            string total=Convert.ToString(_hashTable["total"]);

            topNickname[i].text = nickname;
            topPointtimes[i].text = total;

            if (type == 1)
            {
                string prizeValue = Convert.ToString(_hashTable["bonus"]);

                pidlist.Add("1");
                prizeValuelist.Add(prizeValue);
              
            }
            else if (type == 2)
            {
                string prizeValue = Convert.ToString(_hashTable["bonus"]);
                prizeValuelist.Add(prizeValue);
                pidlist.Add("2");
            }
            else if (type == 3)
            {
                string pid = Convert.ToString(_hashTable["pid"]);

                prizeValuelist.Add("");
                pidlist.Add(pid);
            }

        }

        //clone通用奖励奖杯

        

        for (int i = 0; i < pidlist.Count; i++)
        {

            GameObject _GameObject = FPanelHelper.CloneObj(pointPanel, "AllPrizeContral");

            string pid = pidlist[i];
            ShowCurrPrizeUI(_GameObject.transform, pid, prizeValuelist[i]);

            if (i == 0)
            {
                _GameObject.transform.localPosition = new Vector3(-80, 14, 0);
            }
            else if (i == 1)
            {
                _GameObject.transform.localPosition = new Vector3(35, 14, 0);
            }
            else if (i == 2)
            {
                _GameObject.transform.localPosition = new Vector3(145, 14, 0);
            }
        }
    }

    void ShowCurrPrizeUI(Transform _trans, string _pid, string _prizevalue)
    {
        for (int j = 0; j < _trans.childCount; j++)
        {
            if (_trans.GetChild(j).name.Equals(_pid))
            {
                _trans.GetChild(j).gameObject.SetActive(true);

                if (_pid == "1" || _pid == "2")
                {
                    _trans.GetChild(j).FindChild("Text").GetComponent<Text>().text = _prizevalue;
                }
                break;
            }
        }
    }


    #endregion

    #region g加载游戏图片顶部
    /// <summary>
    /// 请求图片
    /// </summary>
    public void PhotoUrl()
    {
        if (!string.IsNullOrEmpty(imageUrl))
        {
            BGHttpRequest.simpleRequest(delegate(object data)
            {

                if (data == null)
                {
                    return;
                }

                Texture2D tex2d = data as Texture2D;

                photoImage.texture = tex2d;

            }, BGHttpRequest.RequestType.IMAGE, imageUrl, false, false);
        }
    }

    #endregion

    #region test
    void testReceivePrize()
    {
        Hashtable _hashTable = DataUtil.Hash("pclass", "2", "type", "1", "name", string.Empty, "num", "10000", "pid", "18", "ret", 0);

        Debug.LogError("testReceivePrize_________" + _hashTable.toJson());

        int ret1 = Convert.ToInt32(_hashTable["ret"]);

        if (ret1 == 0)
        {
            int type = Convert.ToInt32(_hashTable["type"]);
            long num = Convert.ToInt64(_hashTable["num"]);
            string name = Convert.ToString(_hashTable["name"]);
            receiveButt.enabled = false;
            receiveButt.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
            receiveButt.transform.FindChild("Text").GetComponent<Text>().color = new Color(0.8f, 0.8f, 0.8f);
            RebateDialog.RebateChipsInfo rbcinfo = null;
            RebateDialog.RebateCardsInfo rbpinfo = null;
            RebateDialog.RebateStonesInfo rbsinfo = null;
            if (type == 1)
            {
                Cyrador.Game.HallInfo.instance.player.golds += num;
                rbcinfo = new RebateDialog.RebateChipsInfo();
                rbcinfo.golds = num;
            }
            else if (type == 2)
            {
                Cyrador.Game.HallInfo.instance.player.stones += num;
                rbsinfo = new RebateDialog.RebateStonesInfo();
                rbsinfo.num = (int)num;
            }
            else if (type == 3)
            {
                rbpinfo = new RebateDialog.RebateCardsInfo();
                string pid = Convert.ToString(_hashTable["pid"]);
                rbpinfo.pidlist.Add(pid);
            }

            var pt = GameObject.Find("Canvas").transform;
            GameObject View = FPanelHelper.CloneObj(pt, "RebateDialogPrefab");
            FPanelHelper.SetScreenSize(View);
            FPanelHelper.OpenPanelAnim(View);

            string desc = Localization.instance.Get("bast_rebateTips");
            View.GetComponent<RebateDialog>().ShowPrizePanel(desc, rbcinfo, rbsinfo, rbpinfo);

            if (hotImage != null)
            {
                hotImage.enabled = false;
            }
        }//领取错误
        else if (ret1 == 1)
        {
            if (_hashTable.ContainsKey("msg"))
            {
                string msg1 = Convert.ToString(_hashTable["msg"]);
                FPAlertDialog.showDialog(gameObject, null, FPAlertDialog.AlertStyle.Message, msg1, true);
            }
        }
    }


    #endregion
}
