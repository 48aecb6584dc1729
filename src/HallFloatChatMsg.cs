/*
 * Keeps a hall-side singleton that buffers chat messages into shared lists capped at 50. When
 * Start finds the static scene flag set to game, it runs the return-to-hall steps: it hides the
 * login panel's first child, broadcasts the hall re-entry event, resets the flag and opens the
 * timed preference panel if its countdown has time left. It also opens the first-purchase panel on
 * request while that bonus is unclaimed.
 */
using UnityEngine;
using System.Collections;
using Cyrador.Game;

public class HallFloatChatMsg : MonoBehaviour
{
    public static HallFloatChatMsg intance;

    // 标识游戏场景
    public static GameScene _currGameScene = GameScene.hall;

    public enum GameScene
    {
        hall,
        game
    }

    public GameObject PreferValuePanel;//优惠值面板

    void Awake()
    {
        intance = this;
    }
    // Use this for initialization
    void Start()
    {
        DownloadGameResources.GamblersDuel = false;

        SetCurrScene();
    }

    public void AddChatMsg(NChatMsg body)
    {
        FPanelData.pubNChatMsgList.Add(body);

        // Private messages go into both lists, except those with result 5, which stay only in the
        // public list.
        if (body.type == NChatMsg.TYPE_PRIVATE && body.result != 5)
        {
            FPanelData.priNChatMsgList.Add(body);
        }

        // With 53 entries, RemoveRange(0, 3) drops the three oldest.
        if (FPanelData.pubNChatMsgList.Count > 50)
        {
            // Keeps the 50 newest entries.
            FPanelData.pubNChatMsgList.RemoveRange(0,
                                                   FPanelData.pubNChatMsgList.Count - 50);
        }
        if (FPanelData.priNChatMsgList.Count > 50)
        {
            FPanelData.priNChatMsgList.RemoveRange(0,
                                                   FPanelData.priNChatMsgList.Count - 50);
        }
    }

    void SetCurrScene()
    {
        Debuger.LogError("_currGameScene____" + _currGameScene.ToString());

        if (_currGameScene == GameScene.game)
        {
            if (GameObject.Find("SCGUI/LoginPanel").transform.GetChild(0) != null)
            {
                GameObject.Find("SCGUI/LoginPanel").transform.GetChild(0).gameObject.SetActive(false);
            }

            API.Broadcast("ComEvent::GAME_SOCKET_ENRERHALL");

            // Reset so that a later Start in the hall doesn't repeat the re-entry steps.
            _currGameScene = GameScene.hall;

            clonePerferValuePanel();
        }

    }

    void StartData()
    {
    }

    /// <summary>
    /// 进入大厅产生优惠值限时显示
    /// </summary>
    void clonePerferValuePanel()
    {
        if (PreferValuePanel == null)
        {
            // The time left is CountDown minus systime; with 1000 and 940 that gives 60, and the
            // panel only appears when the result is positive.
            int systime = HallInfo.instance.CountDown - HallInfo.instance.systime;

            if (systime > 0)
            {
                int CountDownTime = HallInfo.instance.CountDown;

                GameObject parent = GameObject.Find("SCGUI");
 
                PreferValuePanel = FPanelHelper.CloneObj(parent.transform, "HallPreferentialValuePanel");

                RectTransform rect_t = PreferValuePanel.GetComponent<RectTransform>();
                rect_t.sizeDelta = new Vector2(UGUI_RootHelper.intance.mRootWidth, UGUI_RootHelper.intance.mRootHight);

                // The panel is stretched to the root size and moved last so it draws over the
                // other SCGUI children.
                PreferValuePanel.transform.SetAsLastSibling();

                Hashtable dataHash1 = HallInfo.instance.PreferHash1;

                Hashtable dataHash2 = HallInfo.instance.PreferHash2;

                Debuger.LogError("dataHash_2____" + dataHash2.toJson() + "/dataHash_1____" + dataHash1.toJson());

                PreferValuePanel.GetComponent<BJPreferentialValuePanel>().setInfo(CountDownTime, dataHash1, dataHash2);

            }


        }
    }
    /// <summary>
    /// 首充奖励
    /// </summary>
    public void ShowFirstPayBonusPanel()
    {
        int _firstpay = HallInfo.instance.player.first_pay_bonus;

        // HallFirstPayBonus sets this to 2 after a successful claim, so a claimed bonus won't
        // reopen.
        if (_firstpay == 0 || _firstpay == 1)
        {
            float scS1 = UGUI_RootHelper.intance.mRootWidth;
            float scS2 = UGUI_RootHelper.intance.mRootHight;

            var go = FPanelHelper.CloneObj(GameObject.Find("SCGUI/HallPanel").transform, "Hall_FirstBuyChipGiftPanel");
            go.GetComponent<RectTransform>().sizeDelta = new Vector2(scS1, scS2);
        }

    }

}
