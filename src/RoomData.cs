/*
 * ChannelInfo holds the settings of one room or table, and handleCoinsList turns its '|'-separated
 * coin string into parallel value and index lists. SnsUserInfo is a shared instance that keeps
 * friend, gold and level lists under string keys through the base class's GET and SET.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class ChannelInfo
{
    public int rID = -1;
    public string roomID;
    public string roomBase;
    public string name;
    public int onlineMaxNum = -1;
    public int minBringChip = -1;
    public int maxBringChip = -1;
    public int tabeID = -1;
    public string tableName;
    public int minbosscoin;
    public int maxBanker = -1;
    public int betLeast = -1;
    public string coinsListStr;
    public List<int> coinsIndexList = new List<int>();
    public List<long> coinsList = new List<long>();
    public int index = -1;
    public int infoid=-1;
    public int lowBet;
    public int highBet;
    /// <summary>
    /// Splits on '|' and parses each piece as a long. For example, "10|50" appends 10 and 50 to
    /// coinsList, and their RoomData.getCoinIndex results to coinsIndexList, at matching positions.
    /// The lists are appended to and not cleared, so a second call adds the entries again. An empty
    /// or non-numeric piece makes long.Parse throw, after any earlier pieces were already added.
    /// </summary>
    public void handleCoinsList()//处理拆分字符串分值
    {
        string[] mList = coinsListStr.Split('|');

        for (int i = 0; i < mList.Length; i++)
        {
            long mCoinValue = long.Parse(mList[i]);
            coinsList.Add(mCoinValue);
            coinsIndexList.Add(RoomData.getCoinIndex(mCoinValue));


        }
    }

}
public class SnsUserInfo : hs.framework.data.DependencyObject
{
    private static SnsUserInfo _instance;
    /// <summary>
    /// Each construction replaces the shared _instance with the new object before init runs.
    /// </summary>
    public SnsUserInfo()
    {
        _instance = this;
        this.init();
    }
    public static SnsUserInfo instance
    {
        get
        {
            // Created lazily on the first access if no instance has been constructed yet.
            if (_instance == null)
            {
                _instance = new SnsUserInfo();
            }
            return _instance;
        }
    }
    //聊天中好友
    public ArrayList inGameFriends
    {
        // Each property reads and writes a slot whose key equals its own name.
        get { return (ArrayList)this.GET("inGameFriends", null); }
        set { this.SET("inGameFriends", value); }
    }
    //好友
    public ArrayList gameFriends
    {
        get { return (ArrayList)this.GET("gameFriends", null); }

        set { this.SET("gameFriends", value); }
    }
    //在线好友
    public ArrayList olineGameFriends
    {
        get { return (ArrayList)GET("olineGameFriends", null); }
        set { this.SET("olineGameFriends", value); }
    }
    //不在线好友
    public ArrayList noGameFriends
    {
        get { return (ArrayList)GET("noGameFriends", null); }
        set { this.SET("noGameFriends", value); }
    }
    //所有好友
    public ArrayList allNoGameFriends
    {
        get { return (ArrayList)GET("allNoGameFriends", null); }
        set { this.SET("allNoGameFriends", value); }
    }
    //金币数列
    public ArrayList golds
    {
        get { return (ArrayList)this.GET("golds", null); }
        set { this.SET("golds", value); }
    }
    //等级
    public ArrayList level
    {
        get { return (ArrayList)this.GET("level", null); }
        set { this.SET("level", value); }
    }
  
    /// <summary>
    /// Only gameFriends gets an empty list here.
    /// </summary>
    protected void init()
    {
        this.gameFriends = new ArrayList();
    }
}
