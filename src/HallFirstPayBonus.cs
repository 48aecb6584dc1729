/*
 * Runs the first-purchase bonus panel. Start wires the claim button, requests the bonus data and
 * hides the main panel until the data response shows it with the button caption and amounts. A
 * click either claims the bonus, adding golds and stones to the player, setting first_pay_bonus to
 * 2 and closing, or just closes when nothing is claimable. Each request shows a loading overlay,
 * and each callback first calls deletLoading to remove it and cancel the tracked request id.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

/// <summary>
/// 首充
/// </summary>
public class HallFirstPayBonus : MonoBehaviour {

    /// <summary>
    /// This self reference is cleared in OnDestroy, so callbacks that arrive after the object is
    /// gone can test it and skip their work.
    /// </summary>
    private HallFirstPayBonus target;
    private GameObject load;
    /// <summary>
    /// Holds the id returned by the latest request; zero means no request is tracked.
    /// </summary>
    private int handlerid;

    //按钮（领取）
    public GameObject boxImage;
    public GameObject GetBonus;

    //奖金类型
    public GameObject[] BonusTypes;

    //领取的主面板
    public GameObject panle;

    /// <summary>
    /// Set from can_get in the data response; it decides whether a click claims the bonus or just
    /// closes the panel.
    /// </summary>
    public bool CanGetBonus;

	void Awake(){
		target = this;
	}
	// Use this for initialization
	void Start () {
		UUIEventListener.Get (GetBonus).onClick += GetPayBonusUrl;
	    ShowRequireUrlPanel();
	    panle.SetActive(false);
	}

    void ClosePanel(GameObject obj)
    {
        if (target != null)
        {
            HallSceneManager.intance.OpenOtherDialog(HallSceneManager.HallDialog.active);    // the next queued pop-up, as Thanksgiving.Close does
            Destroy(target.gameObject);
        }
    }

    /// <summary>
    /// 请求领取面板数据
    /// </summary>
    void ShowRequireUrlPanel()
    {

        string url = Configs.HttpServerUrl + "/activity/first_pay.php?ac=data&sk=" + UserData.sessionKey;
        Debuger.LogError("ShowRequireUrlPanelurl_______" + url.Substring(0, url.IndexOf("&sk=")));
        handlerid = BGHttpRequest.simpleRequest(delegate (object data) {
            
            deletLoading();

            if (data == null)
            {
                return;
            }

            string str = data.ToString();
            Hashtable _hashTable = MiniJSON.jsonDecode(str) as Hashtable;

            // Stops here when the reply isn't a JSON object or the panel is already destroyed,
            // which leaves panle hidden.
            if (_hashTable == null || target == null)
            {
                return;
            }
            target.panle.SetActive(true);
            Debug.LogError("ShowRequireUrlPanel___" + _hashTable.toJson());

            int ret1 = Convert.ToInt32(_hashTable["ret"]);
            if (ret1 == 0)
            {
                Hashtable dt = (Hashtable)_hashTable["data"];
                int _canget = Convert.ToInt32(dt["can_get"]);

                // A can_get of 1 captions the button to claim; any other value captions it to
                // recharge and makes a click close the panel.
                if (_canget == 1)
                {
                    CanGetBonus = true;
                    GetBonus.transform.FindChild("Text").GetComponent<Text>().text = Localization.instance.Get("email_receive");
                }
                else
                {
                    CanGetBonus = false;
                    GetBonus.transform.FindChild("Text").GetComponent<Text>().text = Localization.instance.Get("firstPay_Recharge");
                }
                //bonus
                Hashtable bonus = (Hashtable)dt["bonus"];
                long golds = Convert.ToInt64(bonus["golds"]);
                int stones = Convert.ToInt32(bonus["stones"]);
                string vip = Convert.ToString(bonus["vip"]);

                // Zero or negative amounts leave the prefab's own text in place; BonusTypes[0]
                // shows golds and BonusTypes[1] shows stones.
                if (golds > 0)
                {
                    BonusTypes[0].transform.FindChild("Text").GetComponent<Text>().text = NumberUtil.formatAddDou(golds.ToString());
                }

                if (stones > 0)
                {
                    BonusTypes[1].transform.FindChild("Text").GetComponent<Text>().text = NumberUtil.formatAddDou(stones.ToString());
                }
            }

        }
        , BGHttpRequest.RequestType.TEXT, url, false, false);
        string msgtxt = Localization.instance.Get("NetworkAnomaly1");

        Transform loadParent = this.transform;

        // The overlay is shown after the request is issued; the callback's deletLoading call
        // removes it.
        load = FPAlertDialog.showloading(loadParent,Vector3.zero);
    }


    void GetPayBonusUrl(GameObject obj)
    {
        if (CanGetBonus)
        {
            string url = Configs.HttpServerUrl + "/activity/first_pay.php?ac=getBonus&sk=" + UserData.sessionKey;

            Debug.LogError("GetPayBonusUrl_______" + url.Substring(0, url.IndexOf("&sk=")));
            handlerid = BGHttpRequest.simpleRequest(delegate (object data)
            {
                deletLoading();

                if (data == null)
                {
                    return;
                }

                string str = data.ToString();
                Hashtable _hashTable = MiniJSON.jsonDecode(str) as Hashtable;
                if (_hashTable == null)
                {
                    return;
                }
                Debug.LogError("GetPayBonusUrl___" + _hashTable.toJson());
                int ret1 = Convert.ToInt32(_hashTable["ret"]);
                if (ret1 == 0)
                {
                    Hashtable dt = (Hashtable)_hashTable["data"];
                    Hashtable bonus = (Hashtable)dt["bonus"];
                    long golds = Convert.ToInt64(bonus["golds"]);
                    long stones = Convert.ToInt64(bonus["stones"]);
                    string vip = Convert.ToString(bonus["vip"]);

                    // The server's amounts are added straight to the local player copy, and
                    // RESET_PLAYERINFO is broadcast afterwards so listeners refresh from it.
                    Cyrador.Game.HallInfo.instance.player.golds += golds;
                    Cyrador.Game.HallInfo.instance.player.stones += stones;

                    // A value of 2 marks the bonus as claimed;
                    // HallFloatChatMsg.ShowFirstPayBonusPanel opens this panel only for 0 or 1.
                    Cyrador.Game.HallInfo.instance.player.first_pay_bonus = 2;

                    // The message is bast_receive formatted with golds, then the chip word, a
                    // comma, the stones count with the gem word, another comma, and the
                    // firstPay_vip text.
                    string msg = string.Format(Localization.instance.Get("bast_receive"),golds) + Localization.instance.Get("bast_chip") + "," + stones.ToString() + Localization.instance.Get("bastGem") + "," + Localization.instance.Get("firstPay_vip");

                    FPAlertDialog.showDialog(gameObject, null, FPAlertDialog.AlertStyle.Message, msg, true);

                    // Destroys this whole object; the alert goes under Canvas/SCGUI and stays.
                    ClosePanel(null);
                    API.Broadcast("ComEvent::RESET_PLAYERINFO", string.Empty);
                }
                else
                {
                    // Any ret other than 0 shows the server's msg field in an alert and leaves the
                    // panel open.
                    string msg1 = Convert.ToString(_hashTable["msg"]);
                    FPAlertDialog.showDialog(gameObject, null, FPAlertDialog.AlertStyle.Message, msg1, true);
                }
            }
            , BGHttpRequest.RequestType.TEXT, url, false, false);

            string msgtxt = Localization.instance.Get("NetworkAnomaly1");

            Transform target = this.transform;

            load = FPAlertDialog.showloading(target, Vector3.zero);
        }
        else
        {
            ClosePanel(null);
        }
    }


    /// <summary>
    /// Both request callbacks call this. It destroys the loading overlay at once and cancels the
    /// tracked request, then resets both, so a second call does nothing.
    /// </summary>
    public void deletLoading()
    {
        if (load != null)
        {
            DestroyImmediate(load);  
            load = null;
        }
        if (handlerid > 0)
        {
            BGHttpRequest.cancelRequest(handlerid);
            handlerid = 0;
        }
    }

    void OnDestroy()
    {
        target = null;
    }
}
