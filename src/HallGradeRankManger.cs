/*
 * Builds the hall leaderboard panel, with four categories (wins, lotto, level, golds), each shown
 * for either the world or friends. Start wires the buttons, and after a delay startData simulates
 * a click on the "all" tab. ChangeRankTypeClick sets the scope and then calls ranklistener, which
 * sets _rantype and calls CloneRanksGolds. That method picks one of eight grids and fills it from
 * the cached FPanelData lists, or for lotto requests data over HTTP that lottoCallback renders.
 * Rows read _rantype and _all_fbType through the static intance while they are filled, so both
 * must be set before any row is created.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Cyrador;
using Cyrador.Game;

public class HallGradeRankManger : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. HallGradeRankPrefab reads the current category and scope through it, and
    /// several methods here return early once it compares equal to null.
    /// </summary>
    static public HallGradeRankManger intance = null;

    public enum rankType
    {
        none,
		winType,
        lottoType,
        levelType,
        goldType,
    }
    public rankType _rantype= rankType.none;
    public enum All_FBtype
    {
        Alltype = 0,
        FBtype = 1,
    }
    public All_FBtype _all_fbType = All_FBtype.Alltype;
    /// <summary>
    /// Scope at the last category load, so clicking the already selected category still reloads if
    /// the scope tab changed in between.
    /// </summary>
    private All_FBtype lastAll_FBType;
    public Transform infoParent;
    public UUIEventListener winRankButt;
    public UUIEventListener lottoRankButt;
    public UUIEventListener levelRankButt;
    public UUIEventListener goldsRankButt;
    public GameObject allRankButt;
    public GameObject fbRankButt;
    public GameObject closeButt;
    public GameObject alllistParent;
    /// <summary>
    /// Currently highlighted category button; ranklistener restores its grey look before
    /// highlighting a new one.
    /// </summary>
    private GameObject selectRankButt;
    /// <summary>
    /// Currently highlighted scope tab; ChangeRankTypeClick restores its look when the other tab is
    /// chosen.
    /// </summary>
    private GameObject selectChangeButt;
    /// <summary>
    /// Grid shown last; its parent container is hidden on the next category switch.
    /// </summary>
    private Transform selectCurrGrid;
    public Image boxImage;
    /// <summary>
    /// Index mapping used by CloneRanksGolds: 0 world wins, 1 world lotto, 2 world level, 3 world
    /// golds, 4 friend wins, 5 friend lotto, 6 friend level, 7 friend golds, so at least eight
    /// entries are needed.
    /// </summary>
    public Transform[] grid;
    public Transform selfRankObj;
    public GameObject noImageTip;
    /// <summary>
    /// Id of the pending lotto HTTP request; 0 means none, and deletLoading cancels it when it is
    /// above 0.
    /// </summary>
    private int handlerid;
    private GameObject load;
    void Awake()
    {
        HallGradeRankManger.intance = this;
    }

    void Start()
    {
        winRankButt.onClick += ranklistener;
        lottoRankButt.onClick += ranklistener;
        levelRankButt.onClick += ranklistener;
        goldsRankButt.onClick += ranklistener;
        UUIEventListener.Get(allRankButt.gameObject).onClick += ChangeRankTypeClick;
        UUIEventListener.Get(fbRankButt.gameObject).onClick += ChangeRankTypeClick;
        UUIEventListener.Get(closeButt).onClick += OpenRankClick;
        startData();
    }

    /// <summary>
    /// selectChangeButt starts as the fb tab so the delayed "all" click takes the branch that
    /// restores the other tab's look. The delayed click also loads the default category, because no
    /// category is selected yet.
    /// </summary>
    void startData()
    {
        alllistParent.SetActive(true);
        selectChangeButt = fbRankButt;
        showLoading();
        FrameDelayCall.AddTime(delegate() { ChangeRankTypeClick(allRankButt.gameObject); }, 2f, null, false, false);
    }

    void showLoading()
    {
        // Drops any earlier spinner first so only one stays referenced in load.
        deletLoading();
        load = FPAlertDialog.showloading(transform, Vector3.zero);
    }

    /// <summary>
    /// Chooses the category by the clicked object's name. A name other than the four cases updates
    /// the highlight but loads nothing.
    /// </summary>
    private void ranklistener(GameObject obj)
    {
        SoundsManager.Tap();
        if (selectRankButt != null)
        {
            // Example: clicking wins twice returns on the second click, but after switching to the
            // friends tab the same button reloads because lastAll_FBType differs.
            if (selectRankButt == obj && lastAll_FBType == _all_fbType)
                return;
            BGTools.changeButtUI(selectRankButt.transform, true, Color.grey);
            selectRankButt.transform.FindChild("lightImage").gameObject.SetActive(false);
            selectRankButt.GetComponent<Image>().enabled = true;
        }
        // Cancels the pending request and spinner so a slow response for the old list does not
        // land after the switch.
        deletLoading();
        DelInfoParent();
        lastAll_FBType = _all_fbType;
        BGTools.changeButtUI(obj.transform, true, Color.white);
        obj.transform.FindChild("lightImage").gameObject.SetActive(true);
        selectRankButt = obj;
        selectRankButt.GetComponent<Image>().enabled = false;
        // Hides the old grid's container; CloneRanksGolds shows the new one.
        if (selectCurrGrid != null)
            selectCurrGrid.parent.gameObject.SetActive(false);
        switch (obj.name)
        {
            case "winRankButt":
                _rantype = rankType.winType;
                CloneRanksGolds();
                break;
            case "lottoRankButt":
                _rantype = rankType.lottoType;
                CloneRanksGolds();
                break;
            case "levelRankButt":
                _rantype = rankType.levelType;
                CloneRanksGolds();
                break;
            case "goldsRankButt":
                _rantype = rankType.goldType;
                CloneRanksGolds();
                break;
        }
    }

    /// <summary>
    /// Tab objects must be named "allbutt" and "fbbutt". After the scope is set, the current
    /// category is reloaded, or wins if none is selected yet.
    /// </summary>
    private void ChangeRankTypeClick(GameObject obj)
    {
        SoundsManager.Tap();
        deletLoading();
        DelInfoParent();
        if (intance == null)
            return;
        // The newly chosen tab gets this tint with flag false, and the previously chosen tab is
        // restored with flag true.
        Color _com = new Color(0.92156863f, 0.9647059f, 0.99215686f);
        switch (obj.name)
        {
            case "allbutt":
                BGTools.changeButtUI(allRankButt.transform, false, _com);
                _all_fbType = All_FBtype.Alltype;
                if (selectChangeButt != null && selectChangeButt != allRankButt.gameObject)
                    BGTools.changeButtUI(selectChangeButt.transform, true, new Color(1f, 0.99215686f, 0.9372549f));
                selectChangeButt = allRankButt;
                break;
            case "fbbutt":
                BGTools.changeButtUI(fbRankButt.transform, false, _com);
                _all_fbType = All_FBtype.FBtype;
                if (selectChangeButt != null && selectChangeButt != fbRankButt.gameObject)
                    BGTools.changeButtUI(selectChangeButt.transform, true, new Color(1f, 0.99215686f, 0.9372549f));
                selectChangeButt = fbRankButt;
                break;
        }

        if (selectRankButt == null)
            ranklistener(winRankButt.gameObject);
        else
            ranklistener(selectRankButt);
    }

    public void OpenRankClick(GameObject obj)
    {
        SoundsManager.Tap();
        // After this, Unity's overloaded equality makes intance compare equal to null, which the
        // null checks in delayed callbacks then see.
        DestroyImmediate(gameObject);
    }

    /// <summary>
    /// Clears the chosen grid's old rows and shows its container. With rankType.none no branch
    /// runs, grid_transform stays null and nothing is built.
    /// </summary>
    public void CloneRanksGolds()
    {
        if (intance == null)
            return;
        ArrayList _list = new ArrayList();
        Transform grid_transform = null;
        if (_rantype == rankType.winType)
        {
            if (_all_fbType == All_FBtype.FBtype)
            {
                grid[4].parent.gameObject.SetActive(true);
                _list = FPanelData.friendRankWins;
                grid_transform = grid[4];
                delGridChild(4);
            }
            else
            {
                grid[0].parent.gameObject.SetActive(true);
                _list = FPanelData.worldRankWins;
                grid_transform = grid[0];
                delGridChild(0);
            }
        }
        else if (_rantype == rankType.goldType)
        {
            if (_all_fbType == All_FBtype.FBtype)
            {
                _list = FPanelData.friendRanksGolds;
                grid[7].parent.gameObject.SetActive(true);
                grid_transform = grid[7];
                delGridChild(7);
            }
            else
            {
                _list = FPanelData.worldRanksGolds;
                grid[3].parent.gameObject.SetActive(true);
                grid_transform = grid[3];
                delGridChild(3);
            }
        }
        else if (_rantype == rankType.levelType)
        {
            if (_all_fbType == All_FBtype.FBtype)
            {
                _list = FPanelData.friendRankLevel;
                grid[6].parent.gameObject.SetActive(true);
                grid_transform = grid[6];
                delGridChild(6);
            }
            else
            {
                _list = FPanelData.worldRankLevel;
                grid[2].parent.gameObject.SetActive(true);
                grid_transform = grid[2];
                delGridChild(2);
            }
        }
        else if (_rantype == rankType.lottoType)
        {
            if (_all_fbType == All_FBtype.FBtype)
            {
                // For lotto, the grid is cleared first and rows are added later by lottoCallback,
                // so the method returns without calling cloneRanklistObj.
                delGridChild(5);
                getFriendlottoListData();
                grid[5].parent.gameObject.SetActive(true);
                grid_transform = grid[5];
            }
            else
            {
                delGridChild(1);
                getWorldlottoListData();
                grid[1].parent.gameObject.SetActive(true);
                grid_transform = grid[1];
            }
            selectCurrGrid = grid_transform;
            return;
        }
        selectCurrGrid = grid_transform;
        if (grid_transform != null)
            cloneRanklistObj(_list, _rantype, grid_transform);
    }

    /// <summary>
    /// A null list means the cached data have not arrived yet. A spinner is shown on the grid and
    /// CloneRanksGolds is retried via FrameDelayCall.Add(..., 200), repeating until the list is
    /// non-null or the category becomes lotto.
    /// </summary>
    void cloneRanklistObj(ArrayList list, rankType state, Transform grid)
    {
        deletLoading();
        load = FPAlertDialog.showloading(grid.parent, new Vector3(0, -30, 0));
        if (list == null)
        {
            FrameDelayCall.Add(delegate() { if (_rantype != rankType.lottoType)CloneRanksGolds(); }, 200, null, false, false);
            return;
        }
        deletLoading();
        if (list.Count > 0)
            noImageTip.SetActive(false);
        else
            noImageTip.SetActive(true);
        // Only the first ten entries get rows. For example, a 15-entry list shows ranks 1 to 10
        // and _count is 10.
        int _count = 0;
        // First fills the player's own row with placeholder rank "20", which the row shows as "?".
        // If the player's uid is among the first ten entries, the loop below replaces it with that
        // entry so the real rank shows.
        SelfOtherRankInfo();
        for (int i = 0; i < list.Count; i++)
        {
            if (i > 9)
                break;
            _count++;
            GameObject _item = CloneObj(grid, "gradeRankPrefab");
            (list[i] as FriendInfo).rank = (i + 1).ToString();
            _item.GetComponent<HallGradeRankPrefab>().friendInfo = list[i] as FriendInfo;
            if ((list[i] as FriendInfo).uid == HallInfo.instance.player.uid)
                selfRankObj.GetComponent<HallGradeRankPrefab>().friendInfo = list[i] as FriendInfo;
        }
        grid.GetComponent<UpdateGrid_WidthOrHight>().refashGrid(_count);
    }

    /// <summary>
    /// Builds the player's own row from HallInfo. For wins it shows the scope's self win value from
    /// FPanelData; for the other categories golds is wallet plus bank.
    /// </summary>
    private void SelfOtherRankInfo()
    {
        FriendInfo _info = new FriendInfo();
        _info.rank = "20";
        _info.uid = HallInfo.instance.player.uid;
        _info.vip = HallInfo.instance.player.vip.ToString();
        _info.seniorVip = HallInfo.instance.player.seniorVip.ToString();
        _info.texture = HallInfo.instance.player.MainTexture;
        _info.name = HallInfo.instance.player.nickname;
        _info.level = HallInfo.instance.player.level.ToString();
        if (_rantype == rankType.winType)
        {
            if (_all_fbType == All_FBtype.FBtype)
                _info.changes = FPanelData.SelfFriWinGold;
            else
                _info.changes = FPanelData.SelfWorldWinGold;
        }
        else
        {
            _info.golds = HallInfo.instance.player.golds + HallInfo.instance.player.bank;
        }
        selfRankObj.GetComponent<HallGradeRankPrefab>().friendInfo = _info;
        selfRankObj.GetComponent<HallGradeRankPrefab>().showInfoButt.enabled = true;
    }

    /// <summary>
    /// Own row for lotto, where golds holds the player's change from my_lottery. uid is not set
    /// here, unlike SelfOtherRankInfo.
    /// </summary>
    private void SelflottoRankInfo(long change)
    {
        FriendInfo _info = new FriendInfo();
        _info.rank = "20";
        _info.vip = HallInfo.instance.player.vip.ToString();
        _info.seniorVip = HallInfo.instance.player.seniorVip.ToString();
        _info.golds = change;
        _info.texture = HallInfo.instance.player.MainTexture;
        _info.name = HallInfo.instance.player.nickname;
        _info.level = HallInfo.instance.player.level.ToString();
        selfRankObj.GetComponent<HallGradeRankPrefab>().friendInfo = _info;
    }

    void TimeOutCallBack(GameObject obj)
    {
        CloneRanksGolds();
    }

    /// <summary>
    /// The world and friend lotto requests differ only by lottery_type=2 on the friend query. Both
    /// go to lottoCallback, which picks the grid from the current state rather than from the
    /// request.
    /// </summary>
    public void getWorldlottoListData()
    {
        string api = string.Empty;
        api = Configs.HttpServerUrl + "/main/caijing.php?cmd=today";
        handlerid = BGHttpRequest.simpleRequest(lottoCallback, BGHttpRequest.RequestType.TEXT, api, false, false);
        load = FPAlertDialog.showloading(grid[1].parent, new Vector3(0, -30, 0));
    }

    public void getFriendlottoListData()
    {
        string api = string.Empty;
        api = Configs.HttpServerUrl + "/main/caijing.php?cmd=today&lottery_type=2";
        handlerid = BGHttpRequest.simpleRequest(lottoCallback, BGHttpRequest.RequestType.TEXT, api, false, false);
        Debug.LogError("getFriendlottoUrl=" + api);
        load = FPAlertDialog.showloading(grid[5].parent, new Vector3(0, -30, 0));
    }

    /// <summary>
    /// Expects a JSON object with a todaylist array, optionally state, and my_lottery.changes when
    /// state is 0. It returns without building rows if the user has left the lotto category.
    /// </summary>
    public void lottoCallback(object data)
    {
        if (data == null)
            return;
        deletLoading();
        string _datastr = data.ToString();
        Hashtable hash = MiniJSON.jsonDecode(_datastr) as Hashtable;
        if (hash == null)
            return;
        Transform grid_transform = null;
        if (_rantype == rankType.lottoType)
        {
            if (_all_fbType == All_FBtype.FBtype)
            {
                grid_transform = grid[5];
            }
            else
            {
                grid_transform = grid[1];
            }
        }
        if (grid_transform == null)
            return;
        ArrayList tempList = hash["todaylist"] as ArrayList;
        string _todaysum = Convert.ToString(hash["todaysum"]);
        if (tempList == null)
            return;
        if (tempList.Count > 0)
            noImageTip.SetActive(false);
        else
            noImageTip.SetActive(true);
        int _count = 0;
        // my_lottery is read only when state is present and equals 0; its changes value becomes
        // the own row's golds.
        if (hash.ContainsKey("state"))
        {
            int state = Convert.ToInt32(hash["state"]);
            if (state == 0)
            {
                Hashtable _info = (Hashtable)hash["my_lottery"];
                long _goldchange = Convert.ToInt64(_info["changes"]);
                SelflottoRankInfo(_goldchange);
            }
        }
        // Unlike cloneRanklistObj, this loop has no ten-row cap, so every entry in todaylist gets
        // a row.
        for (int i = 0; i < tempList.Count; i++)
        {
            _count++;
            GameObject _item = CloneObj(grid_transform, "gradeRankPrefab");
            Hashtable _info = tempList[i] as Hashtable;
            FriendInfo _friend = new FriendInfo();
            _friend.rank = (i + 1).ToString();
            _friend.golds = Convert.ToInt64(_info["changes"]);
            _friend.name = Convert.ToString(_info["nickname"]);
            _friend.uid = Convert.ToInt32(_info["uid"]);
            _friend.vip = Convert.ToString(_info["vip"]);
            _friend.seniorVip = Convert.ToString(_info["seniorVip"]);
            _friend.username = Convert.ToString(_info["username"]);
            _item.GetComponent<HallGradeRankPrefab>().friendInfo = _friend;
            // A listed entry with the player's uid replaces the own row so it shows the real rank.
            if (_friend.uid == HallInfo.instance.player.uid)
                selfRankObj.GetComponent<HallGradeRankPrefab>().friendInfo = _friend;
        }
        if(grid_transform != null)
            grid_transform.GetComponent<UpdateGrid_WidthOrHight>().refashGrid(_count);
    }

    /// <summary>
    /// Loads the prefab from Resources by path, parents it and resets local scale and position so
    /// the row lays out inside the grid.
    /// </summary>
    private GameObject CloneObj(Transform parent, string name)
    {
        GameObject _item = Instantiate(Resources.Load(name)) as GameObject;
        _item.transform.SetParent(parent);
        _item.transform.localScale = Vector3.one;
        _item.transform.localPosition = Vector3.zero;
        return _item;
    }

    /// <summary>
    /// Clears both the spinner and any pending request; ids at or below 0 are treated as none.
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

    /// <summary>
    /// Removes any open OtherPlayerInfo popups under infoParent, so at most one remains after a new
    /// one opens.
    /// </summary>
    public void DelInfoParent()
    {
        if (intance == null)
            return;
        OtherPlayerInfo[] _info = infoParent.GetComponentsInChildren<OtherPlayerInfo>();
        for (int i = 0; i < _info.Length; i++)
            Destroy(_info[i].gameObject);
    }

    /// <summary>
    /// Destroy is deferred to the end of the frame, so childCount read once stays valid and
    /// GetChild(i) still finds every child in the loop.
    /// </summary>
    private void delGridChild(int index)
    {
        int gridCount = grid[index].childCount;
        for (int i = 0; i < gridCount; i++)
        {
            Destroy(grid[index].GetChild(i).gameObject);
        }
    }

}
