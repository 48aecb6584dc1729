// The session's data (from its callers and Lua_UserData): what the login reply, the server settings and the user
// info tell, and the login type, kept across launches in PlayerPrefs ("loginType").
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Cyrador.Game;
using UnityEngine;

public static partial class UserData
{
    public enum LoginType { NONE, GUEST, FACEBOOK, GardeVio, QQ, SINA }

    /// <summary>A store's price for one product, by product id in payinfos.</summary>
    public class LocalPayInfo { public string productId, price; }

    public static Hashtable configs = new Hashtable(), TableP_login_HT;
    public static string name, username, param, sessionKey, sex, pkey, sysboard, shortpkey, CyradorRestKey;
    public static long gold;
    public static bool offline;
    public static int newplayer, new_user_login;
    public static ArrayList itemsArrayList;
    public static Dictionary<string, LocalPayInfo> payinfos = new Dictionary<string, LocalPayInfo>();

    public static LoginType loginType
    {
        get { return (LoginType)PlayerPrefs.GetInt("loginType", (int)LoginType.NONE); }
        set { PlayerPrefs.SetInt("loginType", (int)value); }
    }

    /// <summary>Forgets the session (the login type stays, for the next auto-login).</summary>
    public static void clearLoginInfo()
    {
        name = username = param = sessionKey = sex = pkey = sysboard = shortpkey = CyradorRestKey = null;
        gold = 0; offline = false; newplayer = new_user_login = 0;
        configs = new Hashtable(); TableP_login_HT = null; itemsArrayList = null;
    }

    /// <summary>Takes the login reply: the session, the address of the server settings (param) and the player's ids.</summary>
    public static void analyzeLoginInfo(string data)
    {
        Hashtable h = (Hashtable)MiniJSON.jsonDecode(data);
        name = Convert.ToString(h["name"]);
        username = Convert.ToString(h["username"]);
        sex = Convert.ToString(h["sex"]);
        sessionKey = Convert.ToString(h["sessionKey"]);
        pkey = Convert.ToString(h["pkey"]);
        // Kept as JSON, as the language change stores it; the chat login decodes it.
        shortpkey = MiniJSON.jsonEncode(h["shortpkey"]);
        param = Convert.ToString(h["param"]);
        sysboard = Convert.ToString(h["sysboard"]);
        gold = Convert.ToInt64(h["gold"]);
        new_user_login = Convert.ToInt32(h["new_user_login"]);
        newplayer = Convert.ToInt32(h["newplayer"]);
        configs = h["configs"] as Hashtable ?? new Hashtable();
        ActivityManager.CheckForActivity(configs);
        readFriends();
        TableP_login_HT = h["TableP_login"] as Hashtable;
        offline = false;
        Player p = HallInfo.instance.player;
        p.uid = Convert.ToInt32(h["uid"]);
        p.username = username;
        p.nickname = name;
    }

    /// <summary>The friend lists of the login's configs (platformfriends, gamefriends), filled into FPanelData.</summary>
    static partial void readFriends();

    /// <summary>Takes a user-info reply (the player's profile) into the player.</summary>
    public static void analyzeUserInfo(string data)
    {
        Hashtable h = MiniJSON.jsonDecode(data) as Hashtable;
        if (h == null) return;
        HallInfo.instance.player.fromObject(h);
        gold = HallInfo.instance.player.golds;
    }

    public static void analyzeItems(ArrayList items)
    {
        itemsArrayList = items;
    }

    /// <summary>
    /// Takes the server settings (the XML at param): the clock, the player, the rooms of each game, the chat and game
    /// servers, the hall's timers and offers, and the rank lists. The login is then complete (its type is known): the
    /// first-login feed goes out.
    /// </summary>
    public static void handleServerXML(string data)
    {
        XElement x = XDocument.Parse(data).Root;
        HallInfo hall = HallInfo.instance;
        hall.systime = (int)x.Attribute("systime");
        hall.CountDown = (int)x.Attribute("CountDown");
        hall.player.fromObject(attributes(x.Element("player")));
        gold = hall.player.golds;
        hall.threehour = MiniJSON.jsonDecode(x.Element("threehour").Value) as Hashtable;
        hall.quickJoin = MiniJSON.jsonDecode(x.Element("quickJoin").Value) as Hashtable;
        XElement[] prefer = x.Elements("prefer").ToArray();
        hall.PreferHash1 = MiniJSON.jsonDecode(prefer[0].Value) as Hashtable;
        hall.PreferHash2 = MiniJSON.jsonDecode(prefer[1].Value) as Hashtable;
        RoomData.chatServices.Clear();
        RoomData.roomServices.Clear();
        foreach (XElement s in x.Elements("service"))
            ((string)s.Attribute("type") == "chat" ? RoomData.chatServices : RoomData.roomServices).Add(new RoomServiceInfo { ipAddress = (string)s.Attribute("ipAddress"), port = (int)s.Attribute("port") });
        hall.roomlist.Clear(); hall.baccRoomlist.Clear(); hall.rouRoomlist.Clear();
        foreach (XElement r in x.Elements("room"))
        {
            RoomInfo room = new RoomInfo();
            room.fromObject(attributes(r));
            string game = (string)r.Attribute("game");
            (game == "9" ? hall.baccRoomlist : game == "21" ? hall.rouRoomlist : hall.roomlist).Add(room);
        }
        readRanks(x);
        BJGameFeedData.sendFirstLoginFeed();
    }

    /// <summary>The rank lists of FPanelData, by its field names, and the player's own winnings.</summary>
    static partial void readRanks(XElement server);

    /// <summary>An element's attributes as a decoded JSON object; values holding a JSON list or object are decoded.</summary>
    static Hashtable attributes(XElement e)
    {
        Hashtable h = new Hashtable();
        foreach (XAttribute a in e.Attributes()) h[a.Name.LocalName] = a.Value.StartsWith("[") || a.Value.StartsWith("{") ? MiniJSON.jsonDecode(a.Value) : a.Value;
        return h;
    }

    public static string MiniJSON_Encode(object obj)
    {
        return MiniJSON.jsonEncode(obj);
    }

    /// <summary>The width of a name as the server counts it: a Chinese character is 2, any other 1.</summary>
    public static int GetStringLength(string str)
    {
        return str == null ? 0 : str.Sum(c => c >= 0x4e00 && c <= 0x9fbb ? 2 : 1);
    }

    /// <summary>True for one or more decimal digits and nothing else.</summary>
    public static bool IsNumber(string str)
    {
        return !string.IsNullOrEmpty(str) && str.All(c => c >= '0' && c <= '9');
    }
}
