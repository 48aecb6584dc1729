/*
 * Runs the activity panel. On Start it fetches the activity list behind a loading overlay, turns
 * each entry into an ActiveButtInfo and pushes the like-collecting activity into
 * HallDianZanInfoPanel. Both the close button and the background box destroy the panel. The static
 * intance points at the most recently awakened panel. The load and handlerid fields tie the
 * overlay to the pending request so that deletLoading can clear both.
 */
using System.Collections;
using UnityEngine;
using System;
using DG.Tweening;
using Map = System.Collections.Hashtable;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HallActiveManger : MonoBehaviour {

    public HallDianZanInfoPanel dianZanScrip;
    

    public UUIEventListener closeButt;
    //是否为爆庄的帮助说明
    private string bastTimeTips;

    /// <summary>
    /// The values follow the ac_id numbers the server sends, not declaration order: bastType is 1
    /// and redPackType is 2.
    /// </summary>
    public enum ActiveType
    {
        none,
        redPackType = 2,
        bastType = 1,
        spinType = 3,
        pointZan = 4,
        rechargeActive = 5,
    }

    private GameObject selectInfoObj;
    public ActiveType activeType;

    private string pointmsg;
    
    public UUIEventListener boximage;
    public Text buttName;

    public static HallActiveManger intance = null;
    
    void Awake()
    {
        intance = this;
    }
	// Use this for initialization
	void Start () {
        
        activeUrl(null);

        closeButt.onClick+= new UUIEventListener.VoidDelegate(CloseClick);

        boximage.onClick += new UUIEventListener.VoidDelegate(CloseClick);
	
	}
    public void CloseClick(GameObject obj)
    {
        SoundsManager.Tap();
        Destroy(gameObject);
    }

    void cloneActiveButtObj(ArrayList list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            Map map = list[i] as Map;
            HallActiveButtPanel.ActiveButtInfo acInfo = new HallActiveButtPanel.ActiveButtInfo();
            acInfo.id = Convert.ToInt32(map["ac_id"]);
            acInfo.buttType = Convert.ToInt32(map["type"]);
            acInfo.buttName = Convert.ToString(map["title"]);
            acInfo.receiveName = Convert.ToString(map["button"]);
            acInfo.currTime = Convert.ToString(map["time"]);
            acInfo.info = Convert.ToString(map["content"]);
            acInfo.imageUrl = Convert.ToString(map["img"]);

            // Only the pointZan entry (ac_id 4) changes the UI. If several entries carry id 4, the
            // last one's text and image are the ones that remain.
            if (acInfo.id == (int)ActiveType.bastType)//爆庄
            {
            }
            else if (acInfo.id == (int)ActiveType.pointZan)//集赞
            {
                pointmsg = acInfo.info;
                buttName.text = acInfo.buttName;
                dianZanScrip.msg.text = pointmsg;
                dianZanScrip.msg.GetComponent<TextWidth>().refashGridHight();
                dianZanScrip.imageUrl = acInfo.imageUrl;
                dianZanScrip.PhotoUrl();
            }
            else if (acInfo.id == (int)ActiveType.redPackType)//红包
            {

            }
            else if (acInfo.id == (int)ActiveType.spinType)//转盘
            {
            }
        }
    }

    public void activeUrl(GameObject obj)
    {
        string url = Configs.HttpServerUrl + "/activity/activity_common.php?sessionKey=" + UserData.sessionKey;
        Debug.LogError("active_url:" + Configs.HttpServerUrl + "/activity/activity_common.php");
        
        string tipInfo = Localization.instance.Get("NetworkAnomaly");
		// The overlay's retry action is activeUrl itself. It receives the previous handlerid,
		// because the new request replaces that id only on the next line.
		load = FPAlertDialog.showloading(transform, (Vector2)Vector3.zero, activeUrl, tipInfo, false, handlerid, false);
        
        handlerid = BJRequestURL.RequestTextUrl(url, (data) =>
        {
           

            // A null reply returns before deletLoading runs, so the overlay stays up.
            if (data == null)
            {
                return;
            }
            deletLoading();
            string strdata = data.ToString();
            if (string.IsNullOrEmpty(strdata))
            {
                return;
            }
            Map map = (Map)MiniJSON.jsonDecode(strdata);
            // Only ret 0 counts as success, and its data field is cast directly to an ArrayList of
            // entry maps.
            int msgid = Convert.ToInt32(map["ret"]);
            if (msgid == 0)
            {
                ArrayList selectlist = (ArrayList)map["data"];
                cloneActiveButtObj(selectlist);

            }
        });
    }

    GameObject load;
    int handlerid = 0;
    /// <summary>
    /// Can be called when nothing is pending. The overlay is destroyed immediately and a nonzero
    /// handler id cancels its request; both are reset, so a second call does nothing.
    /// </summary>
    private void deletLoading()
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
}
