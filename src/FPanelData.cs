/*
 * Holds lobby data in static lists and strings shared across scenes, and SLua's CustomLuaClass
 * attribute makes it reachable from Lua scripts. The data covers rankings, mail, friends, shop and
 * payment items, and chat. Friend lookups go through the myFriendIds and myFriendNames caches,
 * which statsMyFriend rebuilds from MyFriends and MyCardFriends and which the addFriend overloads
 * append to. QuitHallClear and QuitGameClear drop session data when the player leaves.
 */
using UnityEngine;
using System;
using System.Collections;
using SLua;

[CustomLuaClass]
public class FPanelData : MonoBehaviour {
    /// <summary>
    /// Ranking, mail and friend lists start null and are set back to null by the quit methods, so
    /// readers must check for null. The shop, payment and chat lists start empty instead.
    /// </summary>
    public static ArrayList worldRanksGolds = null;
    public static ArrayList worldRankLevel = null;
    public static ArrayList worldRankWins = null;

    public static ArrayList friendRanksGolds = null;
    public static ArrayList friendRankLevel = null;
    public static ArrayList friendRankWins = null;

    //玩家邮件列表
    public static ArrayList EmailList = null;
    public static ArrayList MyCardFriends = null;
    public static ArrayList MyFriends = null;
    public static ArrayList MySortedFriends = null;

    public static ArrayList shopChipsItems = new ArrayList();
    public static ArrayList shopStonesItems = new ArrayList();
    public static ArrayList shopAlipayChipsItems = new ArrayList();
    public static ArrayList shopAlipayStonesItems = new ArrayList();

    public static ArrayList ExchangeChipItems = new ArrayList();

    public static ArrayList iPayChipsItems = new ArrayList();
    public static ArrayList iPayStonesItems = new ArrayList();

    public static ArrayList PayPalChipsItems = new ArrayList();
    public static ArrayList PayPalStonesItems = new ArrayList();

    public static ArrayList PayItems = new ArrayList();

    public static ArrayList WorkAndPreItems = null;
    public static ArrayList MyWorkCardList = null;

    public static ArrayList MySmilePkgList = null;

    public static string shopChipAndStoneListStr = null;
    public static string shopChipAndStoneAlipayListStr = null;
    public static string shopExchangeChipListStr = null;
    public static string shopIpayAddPaypalListStr = null;

    /// <summary>
    /// The isMyFriend overloads read these caches. The quit methods do not clear them; only
    /// statsMyFriend does.
    /// </summary>
    public static BetterList<int> myFriendIds = new BetterList<int>();
    public static BetterList<string> myFriendNames = new BetterList<string>();

    public static ArrayList pubNChatMsgList = new ArrayList();
    public static ArrayList priNChatMsgList = new ArrayList();

    public static long SelfWorldWinGold = 0L;
    public static long SelfFriWinGold = 0L;

    public static string ProplistStr = null;

    public static bool isMyFriend(int uid)
    {
        return myFriendIds.Contains(uid);
    }

    public static bool isMyFriend(string username)
    {
        return myFriendNames.Contains(username);
    }

    public static void addFriend(string data)
    {
        Hashtable n_table = (Hashtable)MiniJSON.jsonDecode(data);
        // A null decode result ends the call with nothing added.
        if(null == n_table)
        {
            return;
        }

        string username = System.Convert.ToString(n_table["fusername"]);
        if(!string.IsNullOrEmpty(username))
        {
            // Only the name cache grows here, so isMyFriend(int) does not see this friend, and
            // MyCardFriends is unchanged.
            myFriendNames.Add(username);
        }
        Debug.LogError("addFriend____"+username);
    }

    public static void addFriend(int uid)
    {

    }

    public static void addFriend(Hashtable info)
    {
        FPCardFrInfo n_newFriend = new FPCardFrInfo();
        n_newFriend.fromObject(info);

        // Duplicates are detected by username. int.Parse throws if uid is not numeric, and by then
        // the friend is not yet added anywhere.
        if(null != n_newFriend.uid && null != n_newFriend.username && !FPanelData.isMyFriend(n_newFriend.username))
        {
            if (null == MyCardFriends)
                MyCardFriends = new ArrayList();
            MyCardFriends.Add(n_newFriend);
            myFriendIds.Add(int.Parse(n_newFriend.uid));
            myFriendNames.Add(n_newFriend.username);
        }
    }

    public static void statsMyFriend()
    {
        // Both caches are emptied and refilled, first from MyFriends and then from MyCardFriends,
        // skipping uids already present. For example, MyFriends with uid 5 plus MyCardFriends with
        // uids 5 and 7 gives ids {5, 7}, and uid 5 keeps its name from MyFriends.
        myFriendIds.Clear();
        myFriendNames.Clear();
        if(null != MyFriends)
        {
            for (int from = 0; from < MyFriends.Count; from++)
            {
                int _uid = int.Parse((MyFriends[from] as FPCardFrInfo).uid);
                if (!FPanelData.isMyFriend(_uid))
                {
                    myFriendIds.Add(int.Parse((MyFriends[from] as FPCardFrInfo).uid));
                    myFriendNames.Add((MyFriends[from] as FPCardFrInfo).username);
                }
            }
        }

        if(null != MyCardFriends)
        {
            ArrayList tempArray = MyCardFriends;
            for (int i = 0; i < MyCardFriends.Count; i++)
            {
                int _uid = int.Parse((MyCardFriends[i] as FPCardFrInfo).uid);
                if (!FPanelData.isMyFriend(_uid))
                {
                    myFriendIds.Add(_uid);
                    myFriendNames.Add((MyCardFriends[i] as FPCardFrInfo).username);
                }
            }
        }
    }

    /// <summary>
    /// 退出大厅时清除的数据
    /// </summary>
    public static void QuitHallClear()
    {
        // Unlike QuitGameClear, this also drops the four cached shop list strings and empties the
        // chat lists. The chat lists are cleared in place rather than nulled, so they stay usable
        // without a null check.
        shopChipAndStoneListStr = null;
        shopChipAndStoneAlipayListStr = null;
        shopExchangeChipListStr = null;
        shopIpayAddPaypalListStr = null;
        worldRanksGolds = null;
        worldRankLevel = null;
        EmailList = null;
        MyCardFriends = null;
        MyFriends = null;
        MySortedFriends = null;
        friendRankWins = null;
        friendRankLevel = null;
        friendRanksGolds = null;

        pubNChatMsgList.Clear();
        priNChatMsgList.Clear();

        SelfWorldWinGold = 0L;
        SelfFriWinGold = 0L;
    }

    /// <summary>
    /// 退出游戏时清除数据
    /// </summary>
    public static void QuitGameClear()
    {
        // Resets the same ranking, mail, friend and gold data as QuitHallClear. The shop strings
        // and chat messages are kept.
        worldRanksGolds = null;
        worldRankLevel = null;
        EmailList = null;
        MyCardFriends = null;
        MyFriends = null;
        MySortedFriends = null;
        friendRankWins = null;
        friendRankLevel = null;
        friendRanksGolds = null;

        SelfWorldWinGold = 0L;
        SelfFriWinGold = 0L;
    }
}
