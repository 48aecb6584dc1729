/*
 * Renders one leaderboard row, including the player's own row. Assigning friendInfo draws
 * everything: name, the value for the active category, VIP badges, the like button and the rank
 * icon. It reads HallGradeRankManger.intance, so the manager must exist with _rantype set first.
 * The like button sends a request; on success it adds the reward gold, disables the button and
 * marks the cached FPanelData entry liked so a rebuilt list keeps that state.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Cyrador.Game;
using UnityEngine.Events;

public class HallGradeRankPrefab : MonoBehaviour
{
    public Text nametxt;
    public Text goldtxt;
    public RuntimeImage headImage;
    public Transform rankIconParent;
    public Image vip;
    public Button zanButt;
    public Button showInfoButt;
    FriendInfo _friendInfo;
    int handid;
    private GameObject load;
    /// <summary>
    /// Assigning null only clears the reference; the row's visuals stay as they were.
    /// </summary>
    public FriendInfo friendInfo
    {
        get { return _friendInfo; }
        set
        {
            _friendInfo = value;
            if (value != null)
            {
                RequireAllPhotoUrl();
                // Falls back to nickname when name is empty.
                if (string.IsNullOrEmpty(value.name))
                    nametxt.text = value.nickname;
                else
                    nametxt.text = value.name;
                // Level rows show level text, wins rows show changes, and gold and lotto rows show
                // golds; rankType.none leaves the text untouched.
                if (HallGradeRankManger.intance._rantype == HallGradeRankManger.rankType.levelType)
                    goldtxt.text = "level: " + value.level;
                else if(HallGradeRankManger.intance._rantype == HallGradeRankManger.rankType.winType)
                    goldtxt.text = NumberUtil.formatAddDou(value.changes.ToString());
                else if (HallGradeRankManger.intance._rantype == HallGradeRankManger.rankType.goldType)
                    goldtxt.text = NumberUtil.formatAddDou(value.golds.ToString());
                else if (HallGradeRankManger.intance._rantype == HallGradeRankManger.rankType.lottoType)
                    goldtxt.text = NumberUtil.formatAddDou(value.golds.ToString());
                // Example: vip "3" with seniorVip "1" hides the base badge and shows its senior
                // child image instead.
                vip.enabled = Convert.ToInt32(value.vip) > 0 && Convert.ToInt32(value.seniorVip) <= 0;
                vip.transform.GetChild(0).GetComponent<Image>().enabled = Convert.ToInt32(value.seniorVip) > 0;
                // The like button appears only in the world wins list. It starts grey and
                // disabled, and becomes white and clickable only for another player not yet liked;
                // the own row stays grey.
                if (HallGradeRankManger.intance._rantype == HallGradeRankManger.rankType.winType)
                {
                    if (HallGradeRankManger.intance._all_fbType == HallGradeRankManger.All_FBtype.FBtype)
                    {
                        zanButt.gameObject.SetActive(false);
                    }
                    else
                    {
                        zanButt.gameObject.SetActive(true);
                        zanButt.GetComponent<Image>().color = new Color(0.40392157f, 0.40392157f, 0.40392157f);
                        zanButt.enabled = false;
                        if (value.uid != HallInfo.instance.player.uid)
                        {
                            if (value.liked == 0)
                            {
                                zanButt.enabled = true;
                                zanButt.GetComponent<Image>().color = Color.white;
                            }
                        }
                        else
                        {
                            zanButt.enabled = false;
                            zanButt.GetComponent<Image>().color = Color.grey;
                        }
                    }
                }
                else
                    zanButt.gameObject.SetActive(false);
                // Only gold rows open the player info popup when clicked.
                if (HallGradeRankManger.intance._rantype == HallGradeRankManger.rankType.goldType)
                    showInfoButt.onClick.AddListener(delegate() { CloneInfoObj(); });
                // Ranks 1 to 3 each load their own prefab named with the rank, 4 to 10 use the
                // generic prefab with the number, and anything else shows "?". For example, "7"
                // gives the generic icon reading 7, and the placeholder "20" gives "?".
                string _imageName = "rankIconPrefab/rankIPrefab_" + value.rank;
                int _rank = Convert.ToInt32(value.rank);
                if (_rank == 1)
                {
                    CloneObj(rankIconParent, _imageName);
                }
                else if (_rank == 2)
                {
                    CloneObj(rankIconParent, _imageName);
                }
                else if (_rank == 3)
                {
                    CloneObj(rankIconParent, _imageName);
                }
                else if (_rank > 3 && _rank <= 10)
                {
                    GameObject _other = CloneObj(rankIconParent, "rankIconPrefab/rankIPrefab");
                    _other.transform.FindChild("Text").GetComponent<Text>().text = value.rank;
                }
                else
                {
                    GameObject _other = CloneObj(rankIconParent, "rankIconPrefab/rankIPrefab");
                    _other.transform.FindChild("Text").GetComponent<Text>().text = "?";
                }
            }
        }
    }

    void Start()
    {
        zanButt.onClick.AddListener(delegate() { RequireZanUrl(null); });
    }

    /// <summary>
    /// Clears existing icons first so reassigning friendInfo leaves a single one; the old ones
    /// vanish at the end of the frame.
    /// </summary>
    private GameObject CloneObj(Transform parent, string name)
    {
        if (parent.childCount > 0)
        {
            int _count = parent.childCount;
            for (int i = 0; i < _count; i++)
                Destroy(parent.GetChild(i).gameObject);
        }
        GameObject _item = Instantiate(Resources.Load(name)) as GameObject;
        _item.transform.SetParent(parent);
        _item.transform.localScale = Vector3.one;
        _item.transform.localPosition = Vector3.zero;
        return _item;

    }

    void RequireAllPhotoUrl()
    {
        string picurl = Configs.HttpServerAvatarUrl + friendInfo.username + "&type=large";
        headImage.Download(picurl, "Hall");
    }

    /// <summary>
    /// The argument is ignored. On ret 0 the reward is added to the local gold total, a player info
    /// refresh is broadcast and the row is marked liked. The loading dialog is attached to
    /// HallPanel only when that object exists, and it receives the request id.
    /// </summary>
    void RequireZanUrl(GameObject obj)
    {
        string api = Configs.HttpServerUrl + "/main/rank_like.php?ac=" + "like" + "&like_uid=" + friendInfo.uid;
        Debug.LogError("zanUrl---" + api);
        handid = BGHttpRequest.simpleRequest(delegate(object data)
        {
            if (data == null)
            {
                delloading();
                return;
            }
            delloading();
            string _datastr = data.ToString();
            Hashtable hash = MiniJSON.jsonDecode(_datastr) as Hashtable;
            if (hash == null)
                return;
            int ret = Convert.ToInt32(hash["ret"]);
            if (ret == 0)
            {
                long reward = Convert.ToInt64(hash["golds"]);
                HallInfo.instance.player.golds += reward;
                API.Broadcast("ComEvent::RESET_PLAYERINFO", string.Empty);
                zanButt.GetComponent<Image>().color = new Color(0.40392157f, 0.40392157f, 0.40392157f);
                zanButt.enabled = false;
                friendInfo.liked = 1;
                string nametip = Localization.instance.Get("zan_success");
                GameIPHONEMessageShowBoard.showBoard(nametip);
                ArrayList _list = null;
                if (HallGradeRankManger.intance._all_fbType == HallGradeRankManger.All_FBtype.FBtype)
                    _list = FPanelData.friendRankWins;
                else
                    _list = FPanelData.worldRankWins;
                if (_list == null)
                    return;
                // Matches only within the first ten entries, the same cap cloneRanklistObj uses
                // for displayed rows.
                for (int i = 0; i < _list.Count; i++)
                {
                    if (i > 9)
                        break;
                    if ((_list[i] as FriendInfo).uid == friendInfo.uid)
                        (_list[i] as FriendInfo).liked = 1;
                }
            }
        }, BGHttpRequest.RequestType.TEXT, api, false, false);
        if (GameObject.Find("SCGUI/HallPanel") != null)
        {
            Transform _hall3DScore = GameObject.Find("SCGUI/HallPanel").transform;
            string text = Localization.instance.Get("NetworkAnomaly1");
            load = FPAlertDialog.showloading(_hall3DScore, Vector3.zero, null, text, false, handid, true);
        }
    }

    /// <summary>
    /// A null result retries the avatar download after FrameDelayCall.Add(..., 200); otherwise the
    /// texture is stored on friendInfo.
    /// </summary>
    void photoAllCallBack(object data)
    {
        if (headImage == null)
            return;
        if (data == null)
        {
            FrameDelayCall.Add(delegate() { RequireAllPhotoUrl(); }, 200, null, false, false);
            return;
        }
        Texture2D _acturl = data as Texture2D;
        friendInfo.texture = _acturl;
    }

    /// <summary>
    /// Closes any open popup first, then opens the player info panel under the manager's
    /// infoParent, sized to the screen, placed in front and animated open.
    /// </summary>
    private GameObject CloneInfoObj()
    {
        if (HallGradeRankManger.intance == null)
            return null;
        Transform _hallPBNameParant = HallGradeRankManger.intance.infoParent;
        HallGradeRankManger.intance.DelInfoParent();
        GameObject _info = FPanelHelper.CloneObj(_hallPBNameParant, "otherPlayerInfoPanel");
        FPanelHelper.SetScreenSize(_info);
        _info.transform.SetAsLastSibling();
        _info.GetComponent<OtherPlayerInfo>().friendInfo = friendInfo;
        UGUI_TweenFunc.OpenDaskAnim(_info,0.1f,0.8f);
        return _info;
    }

    private void delloading()
    {
        if(handid > 0)
        {
            BGHttpRequest.cancelRequest(handid);
        }
        if (load != null)
            Destroy(load);
    }
}
