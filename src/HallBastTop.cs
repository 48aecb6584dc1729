/*
 * Shows the event ranking panel and lets the player claim a reward. Start hides the list and calls
 * RequireTopUrl, which shows a retryable loading overlay and requests ac=me; the reply fills the
 * player's own record and, through CloneToplist, one column of rows per room. The claim button
 * requests ac=get, adds the returned golds and stones to the local player and opens a
 * RebateDialog. deletLoading removes the overlay and cancels the pending request, and Close calls
 * it before destroying the panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HallBastTop : MonoBehaviour {
    public GameObject listContral;
    public UUIEventListener requireButt;
    public UUIEventListener closeButt;
    public Text myRecord;
    public Text myTop;
    /// <summary>
    /// The loading overlay from showloading; handlerid beside it holds the pending request handle,
    /// with 0 meaning none.
    /// </summary>
    private GameObject load;
    void Awake() {
        requireButt.onClick += ReuqireUrl;
        closeButt.onClick += Close;
    }
    void Start() {
        (listContral.transform.parent).gameObject.SetActive(false);
        RequireTopUrl();
    }
    void OnDestroy() {
        closeButt.onClick -= Close;
        requireButt.onClick -= ReuqireUrl;
    }

    void Close(GameObject obj) {
        SoundsManager.Tap();
        // Cancels any pending ranking request and removes the overlay before the panel is
        // destroyed.
        deletLoading();
        Destroy(this.gameObject); 
    }
    void CloneToplist(Hashtable tophash = null) {
        var ret_1 = System.Convert.ToInt32(tophash["ret"]);
        if (ret_1 == 0) {
            var data_1 = (Hashtable)tophash["data"];
            var me_data = (Hashtable)data_1["me_prize"];
            int room_type = System.Convert.ToInt32(me_data["room_type"]);
            int rank = System.Convert.ToInt32(me_data["rank"]);//排名
            long changes = System.Convert.ToInt64(me_data["changes"]);//金币量
            int award = System.Convert.ToInt32(me_data["award"]);
            // Zero or negative changes show as a plain "0" with no chip suffix.
            if (changes <= 0) {
                myRecord.text = Localization.instance.Get("myRecord") + "0";
            } else {
                myRecord.text = Localization.instance.Get("myRecord") + NumberUtil.formatAddDou(changes.ToString()) + " " + Localization.instance.Get("bast_chip");
            }
            // award 0 enables the claim button in white, 1 disables it in grey, and any other
            // value leaves it as it is.
            if (award == 0) {
                requireButt.enabled = true;
                requireButt.GetComponent<Image>().color = Color.white;
            } else if (award == 1) {
                requireButt.enabled = false;
                requireButt.GetComponent<Image>().color = Color.grey;
            }
            // Zero or a negative rank is shown as the raw number; a positive one goes through the
            // myTopValue format.
            if (rank <= 0) {
                myTop.text = Localization.instance.Get("myTop") + rank;
            } else {
                myTop.text = Localization.instance.Get("myTop") + string.Format(Localization.instance.Get("myTopValue"), rank);
            }
            ArrayList rooms_data = (ArrayList)data_1["rooms_prize"];
            // Columns start at x -180 and step 160 per room; rows start at y 130 and step -110.
            // Example: the second room's third player sits at (-20, -90).
            float posX = -180;
            for (int i = 0; i < rooms_data.Count; i++) {
                float posY = 130f;
                // A null room still moves on one column, so columns keep the room order.
                if (rooms_data[i] == null) {
                    posX += 160;
                    continue;
                }
                var playersList = rooms_data[i] as ArrayList;
                for (int j = 0; j < playersList.Count; j++) {
                    Hashtable user_h = playersList[j] as Hashtable;
                    if (user_h == null) { continue; }
                    HallBastTopPlayer.Player player = new HallBastTopPlayer.Player();
                    // Each row is a TopPlayerName prefab loaded from Resources and parented under
                    // listContral.
                    var playname = Instantiate(Resources.Load("TopPlayerName")) as GameObject;
                    playname.transform.parent = listContral.transform;
                    playname.transform.localScale = new Vector3(1, 1, 1);
                    playname.transform.localPosition = new Vector3(posX, posY, 0);
                    HallBastTopPlayer playerinfo = playname.GetComponent<HallBastTopPlayer>();
                    player.golds = System.Convert.ToInt64(user_h["bonus_golds"]);
                    player.name = WWW.UnEscapeURL(System.Convert.ToString(user_h["nickname"]));
                    Hashtable bonus = (Hashtable)user_h["bonus"];
                    if (bonus == null) { 
                        continue;
                    }
                    int type = System.Convert.ToInt32(bonus["type"]);
                    // Type 2 is an item with a URL-unescaped value, 1 is gems and 0 is chips, as
                    // in HallBastRoomEvent.roomInfo.
                    if (type == 2) {
                        string value = WWW.UnEscapeURL(System.Convert.ToString(bonus["value"]));
                        player.prize = value;
                    } else if (type == 1) {
                        string value = System.Convert.ToString(bonus["value"]) + " " + Localization.instance.Get("bastGem");
                        player.prize = value;
                    } else if (type == 0) {
                        string value = System.Convert.ToString(bonus["value"]) + " " + Localization.instance.Get("chips");
                        player.prize = value;
                    }
                    playerinfo._Player = player;
                    posY -= 110;
                }
                posX += 160;
            }
        } 
    }

    /// <summary>
    /// Maps room types 1 to 4 to localized suit names; any other value gives an empty string.
    /// </summary>
    string bastRoomName(int roomtype) {
        switch (roomtype) {
            case 1:
                return Localization.instance.Get("diamond");
            case 2:
                return Localization.instance.Get("club");
            case 3:
                return Localization.instance.Get("heart");
            case 4:
                return Localization.instance.Get("spade");
            default:return string.Empty;
        }
    }
    void ReuqireUrl(GameObject obj) {
        SoundsManager.Tap();
        FPanelHelper.ButtEnlargeAnim(obj, new Vector3(0.9f, 0.9f, 0.9f), 0.05f);
        string url_2 = Configs.HttpServerUrl + "/main/special_rooms.php?ac=get&sessionKey=" + UserData.sessionKey;
        Debuger.LogError("_____领取奖励Url_______" + Configs.HttpServerUrl + "/main/special_rooms.php?ac=get");
        BJRequestURL.RequestTextUrl(url_2, (data) => {
            string data_3 = data.ToString(); if (string.IsNullOrEmpty(data_3)) { return; }
            var hash_3 = (Hashtable)MiniJSON.jsonDecode(data_3);
            if (hash_3 == null) { return; }
            int ret_3 = System.Convert.ToInt32(hash_3["ret"]);
            long golds = System.Convert.ToInt64(hash_3["golds"]);
            int stones = System.Convert.ToInt32(hash_3["stones"]);
            if (ret_3 == 0) {
                var data_5 = (Hashtable)hash_3["bonus"];
                int type = System.Convert.ToInt32(data_5["type"]);
                string tips = string.Empty;
                RebateDialog.RebateChipsInfo chipsInfo = null;
                RebateDialog.RebateCardsInfo cardsInfo = null;
                RebateDialog.RebateStonesInfo stonesInfo = null;
                // A chips line is added to the dialog only when the reply carries a positive
                // golds.
                if (golds > 0) {
                    chipsInfo = new RebateDialog.RebateChipsInfo();
                    chipsInfo.golds = golds;
                }
                // Bonus type 1 adds stones; type 2 adds one card whose value holds a pid and a
                // count.
                if (type == 1) {
                    int value = System.Convert.ToInt32(data_5["value"]);
                    stonesInfo = new RebateDialog.RebateStonesInfo();
                    stonesInfo.num = value;
                } else if (type == 2) {
                    Hashtable card_value = (Hashtable)data_5["value"];
                    int pid = System.Convert.ToInt32(card_value["pid"]);
                    int num = System.Convert.ToInt32(card_value["num"]);
                    cardsInfo = new RebateDialog.RebateCardsInfo();
                    cardsInfo.num = num;
                    cardsInfo.pidlist.Add(pid);
                }
                //修改数据后***
                Cyrador.Game.HallInfo.instance.player.golds += golds;
                Cyrador.Game.HallInfo.instance.player.stones += stones;
                requireButt.enabled = false;
                requireButt.GetComponent<Image>().color = Color.grey;
                float ScreenWidth = UGUI_RootHelper.intance.mRootWidth;
                float ScreenHeight = UGUI_RootHelper.intance.mRootHight;
                var parent = GameObject.Find("Canvas").transform;
                GameObject dialog = FPanelHelper.CloneObj(parent, "RebateDialogPrefab");
                // The dialog is stretched to the UI root's width and height.
                dialog.GetComponent<RectTransform>().sizeDelta = new Vector2(ScreenWidth, ScreenHeight);
                FPanelHelper.OpenPanelAnim(dialog);
                string str = Localization.instance.Get("bast_rebateTips");
                dialog.GetComponent<RebateDialog>().ShowPrizePanel(str, chipsInfo, stonesInfo, cardsInfo);
            }
        });
    }
    void RequireTopUrl() {
        string Text2 = Localization.instance.Get("NetworkAnomaly");
        // The overlay's retry callback runs RequireTopUrl again, which makes a new overlay and
        // request.
        load = FPAlertDialog.showloading(transform, Vector2.zero, (go) => {
            RequireTopUrl();

        }, Text2);
        string url = Configs.HttpServerUrl + "/main/special_rooms.php?ac=me&sessionKey=" + UserData.sessionKey;
        Debuger.LogError("RequireTopUrl=" + Configs.HttpServerUrl + "/main/special_rooms.php?ac=me");
        // The handle is kept so deletLoading can cancel the request.
        handlerid = BJRequestURL.RequestTextUrl(url, (data) => {
            if (data == null) { return; }
            (listContral.transform.parent).gameObject.SetActive(true);
            deletLoading();
            string data_2 = data.ToString();
            var hash_2 = (Hashtable)MiniJSON.jsonDecode(data_2);
            Debug.Log("json == " + hash_2.toJson());
            if (hash_2 == null) { return; }
            var ret_1 = System.Convert.ToInt32(hash_2["ret"]);
            if (ret_1 == 0) {
                var data_3 = (Hashtable)hash_2["data"];
                var me_data = (Hashtable)data_3["me_prize"];
                int type = System.Convert.ToInt32(me_data["award"]);
                CloneToplist(hash_2);
            }
        });
    }
    private int handlerid;
    /// <summary>
    /// Can be called repeatedly: each part clears its own field after use.
    /// </summary>
    public void deletLoading() {
        if (load != null) {
            DestroyImmediate(load);
            load = null;
        }
        if (handlerid > 0) {
            BGHttpRequest.cancelRequest(handlerid);
            handlerid = 0;
        }
    }
}
