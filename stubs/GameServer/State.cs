// Stand-in for the game server's database: accounts, sessions, props, mails, rooms and the
// catalogue, kept in memory; the socket servers (Chat/, Game/) share it through Server.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public class Account
    {
        public int uid;
        public string username, nickname, sign = "", sex = "1", platform, loginKey, sessionKey, pkey;
        public long golds = 50000, stones = 20, bank, exps, maxgolds = 50000, wingolds, lotto, bastChanges;
        public int vip, seniorVip, level = 1, charms, rounds, wins, bosses, upbosses, saler, isbanker, show_agent, laba;
        public int first_pay, second_pay, first_pay_bonus, turn_plate = 1, bastRoom, signDay, tbSeq, brokeCount, likesGot, nextUpid = 1;
        public bool locked, newUser = true, bastAwarded;
        public string lockReason = "", lockAction = "";
        public DateTime regtime, signDate, tbTime, tbDate, brokeSince, brokeDate, vipDate, shareDate, adDate, likeAwardDate;
        public int turnPending = -1;              // the prize drawn for the first-login spin, until reported
        public byte[] avatar;                     // an uploaded picture, else one is drawn
        public readonly HashSet<int> friends = new HashSet<int>();
        public readonly List<Prop> props = new List<Prop>();
        public readonly Dictionary<int, DateTime> liked = new Dictionary<int, DateTime>();
        public readonly List<string[]> feedback = new List<string[]>();   // {ask, answer}
        public long Total { get { return golds + bank; } }
    }

    /// <summary>An owned prop: a diamond card (with its daily claim), an emoticon pack, a counted card or a work card.</summary>
    public class Prop { public int upid, pid, amount = 1; public DateTime createdate, deadline, usetime; }

    public class Mail
    {
        public int pid, toid, fromid;
        public long golds, stones, sendtime, readtime;
        public string props = "", title = "", ps = "";
        public int state;                          // 0 unread, 1 read
    }

    /// <summary>A catalogue entry: kind card (pids 18-21), package (7, 8), count (31, 39) or work (the old shop's cards).</summary>
    public class Item
    {
        public int pid, icon, timelen; public string kind, name, purpose; public long pchips, pstones, poristones, bonuschips, bonuscharms, first_bonus;
    }

    public class Room
    {
        public string game, rid, tableName, baseChip; public int id, roomidx, betLeast, minbosscoin, onlineNum, onlineMaxNum = 6, minBringChip, maxBringChip;
    }

    /// <summary>A special ("bast") room of the event: entry and banker limits and the prizes by rank.</summary>
    public class BastRoom { public int room_type, room_ridx; public long min_golds, boss_golds; public string require; public long[][] bonus; }

    public partial class Server
    {
        public readonly List<Account> Accounts = new List<Account>();
        public readonly List<Mail> Mails = new List<Mail>();
        public readonly List<Dictionary<string, object>> TurnLog = new List<Dictionary<string, object>>();
        /// <summary>Ports of the chat and game socket servers, for the server settings reply (0: none running).</summary>
        public int ChatPort, GamePort;
        public string LatestVersion = "1.0", MinVersion = "0", Notice = "";
        public readonly Dictionary<string, string> Configs = new Dictionary<string, string> {
            { "mobile_notice", "1" }, { "MobileGuestNotice", "ANDROID,IPHONE,IPAD" }, { "MobileCardOpen", "IOS" }, { "worldCup", "0" } };

        public readonly List<Item> Catalog = new List<Item> {
            new Item { pid = 18, kind = "card", name = "Blue diamond", pstones = 50, poristones = 60, bonuschips = 5000, bonuscharms = 5, timelen = 30, first_bonus = 20000, purpose = "5,000 chips a day for 30 days" },
            new Item { pid = 19, kind = "card", name = "Green diamond", pstones = 100, poristones = 120, bonuschips = 12000, bonuscharms = 10, timelen = 30, first_bonus = 50000, purpose = "12,000 chips a day for 30 days" },
            new Item { pid = 20, kind = "card", name = "Red diamond", pstones = 200, poristones = 240, bonuschips = 26000, bonuscharms = 20, timelen = 30, first_bonus = 100000, purpose = "26,000 chips a day for 30 days" },
            new Item { pid = 21, kind = "card", name = "Violet diamond", pstones = 500, poristones = 600, bonuschips = 70000, bonuscharms = 50, timelen = 30, first_bonus = 300000, purpose = "70,000 chips a day for 30 days" },
            new Item { pid = 7, kind = "package", name = "Emoticons", pstones = 10, poristones = 15, timelen = 30, purpose = "An emoticon pack for 30 days" },
            new Item { pid = 8, kind = "package", name = "Animated emoticons", pstones = 20, poristones = 30, timelen = 30, purpose = "An animated emoticon pack for 30 days" },
            new Item { pid = 31, kind = "count", name = "Polishing card", pstones = 30, poristones = 40, purpose = "Polishes a diamond" },
            new Item { pid = 39, kind = "count", name = "Double exp card", pstones = 15, poristones = 20, purpose = "Double exp for a day" },
            new Item { pid = 1, kind = "work", name = "Work card", icon = 10, pchips = 100000, pstones = 10, bonuschips = 2000, bonuscharms = 1, timelen = 7, purpose = "2,000 chips a day for 7 days" },
            new Item { pid = 2, kind = "work", name = "Manager card", icon = 12, pchips = 500000, pstones = 40, bonuschips = 10000, bonuscharms = 3, timelen = 15, purpose = "10,000 chips a day for 15 days" },
            new Item { pid = 3, kind = "work", name = "Boss card", icon = 14, pchips = 2000000, pstones = 120, bonuschips = 40000, bonuscharms = 8, timelen = 30, purpose = "40,000 chips a day for 30 days" },
        };

        public readonly List<Room> Rooms = NewRooms();
        public readonly List<BastRoom> BastRooms = new List<BastRoom> {
            new BastRoom { room_type = 1, room_ridx = 7, min_golds = 100000, boss_golds = 1000000, require = "100,000 chips", bonus = new[] { new long[] { 0, 500000 }, new long[] { 1, 50 }, new long[] { 2, 31, 2 } } },
            new BastRoom { room_type = 2, room_ridx = 8, min_golds = 500000, boss_golds = 5000000, require = "500,000 chips", bonus = new[] { new long[] { 0, 2000000 }, new long[] { 1, 100 }, new long[] { 2, 31, 3 } } },
            new BastRoom { room_type = 3, room_ridx = 9, min_golds = 1000000, boss_golds = 10000000, require = "1,000,000 chips, VIP", bonus = new[] { new long[] { 0, 5000000 }, new long[] { 1, 200 }, new long[] { 0, 1000000 } } },
            new BastRoom { room_type = 4, room_ridx = 10, min_golds = 5000000, boss_golds = 50000000, require = "5,000,000 chips, senior VIP", bonus = new[] { new long[] { 0, 20000000 }, new long[] { 1, 500 }, new long[] { 1, 100 } } },
        };
        /// <summary>The daily windows: the special-room event and the turn-plate activity (local server time).</summary>
        public TimeSpan BastOpen = new TimeSpan(20, 0, 0), BastLength = TimeSpan.FromHours(2);
        public TimeSpan[] TurnPlateOpen = { new TimeSpan(12, 0, 0), new TimeSpan(21, 0, 0) };
        public TimeSpan TurnPlateLength = TimeSpan.FromHours(1);

        static List<Room> NewRooms()
        {
            List<Room> rooms = new List<Room>();
            string[] names = { "Novice", "Bronze", "Silver", "Gold", "Platinum", "Diamond" };
            for (int i = 0; i < 6; i++)
            {
                int bet = 100 * (int)Math.Pow(5, i);
                rooms.Add(new Room { game = "10", id = i + 1, roomidx = i, rid = "room" + (i + 1), tableName = names[i], betLeast = bet, baseChip = bet.ToString(),
                    minbosscoin = bet * 200, minBringChip = bet * 20, maxBringChip = bet * 2000 });
            }
            rooms.Add(new Room { game = "9", id = 11, roomidx = 0, rid = "room11", tableName = "Baccarat", betLeast = 1000, baseChip = "1000", minBringChip = 10000, maxBringChip = 10000000 });
            rooms.Add(new Room { game = "21", id = 21, roomidx = 0, rid = "room21", tableName = "Roulette", betLeast = 500, baseChip = "500", minBringChip = 5000, maxBringChip = 5000000 });
            return rooms;
        }

        public Account BySession(string sk) { return sk == null ? null : Accounts.Find(a => a.sessionKey == sk); }
        public Account ByUid(long uid) { return Accounts.Find(a => a.uid == uid); }
        public Account ByName(string username) { return Accounts.Find(a => a.username == username); }

        /// <summary>The account of the request's session key (sk or sessionKey); without one the request is refused.</summary>
        Account A(Req r)
        {
            Account a = BySession(r["sk"] ?? r["sessionKey"]);
            if (a == null) throw new Refused("no session");
            return a;
        }

        public Account NewAccount(string platform, string loginKey, string name)
        {
            Account a = new Account { uid = 10001 + Accounts.Count, platform = platform, loginKey = loginKey, regtime = Now };
            a.username = platform + a.uid;
            a.nickname = string.IsNullOrEmpty(name) ? "Player" + a.uid : name;
            Accounts.Add(a);
            SendMail(0, a.uid, "Welcome", "Welcome to the tables! Here are some chips to start with.", 10000, 0, "");
            return a;
        }

        public Mail SendMail(int from, int to, string title, string ps, long golds, long stones, string props)
        {
            Mail m = new Mail { pid = Mails.Count == 0 ? 1 : Mails.Max(x => x.pid) + 1, fromid = from, toid = to, title = title, ps = ps, golds = golds, stones = stones, props = props, sendtime = Systime };
            Mails.Add(m);
            return m;
        }

        public void Befriend(Account a, Account b) { a.friends.Add(b.uid); b.friends.Add(a.uid); }

        public Prop AddProp(Account a, int pid, int amount)
        {
            Item it = Catalog.Find(i => i.pid == pid);
            Prop p = a.props.Find(x => x.pid == pid);
            if (it != null && it.kind == "count" && p != null) { p.amount += amount; return p; }
            p = new Prop { upid = a.nextUpid++, pid = pid, amount = amount, createdate = Now, deadline = it != null && it.timelen > 0 ? Now.AddDays(it.timelen) : DateTime.MinValue };
            a.props.Add(p);
            return p;
        }

        /// <summary>Lists of players for the rank and lotto panels, best first.</summary>
        List<Account> Ranked(IEnumerable<Account> who, Func<Account, long> by) { return who.OrderByDescending(by).ThenBy(x => x.uid).ToList(); }
        IEnumerable<Account> FriendsAndSelf(Account a) { return Accounts.Where(x => x == a || a.friends.Contains(x.uid)); }
    }
}
