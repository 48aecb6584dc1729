// Stand-in for the game server's login side: version check, the six login routes, the server
// settings (XML), share bonus, notice, app centre, user lookups, avatars and rename.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace GameServer
{
    public partial class Server
    {
        /// <summary>The key the QQ login query is signed with (src/StringTools.cs signs with the same one).</summary>
        public const string LoginKey = "cyrador-login";

        void RouteLogin()
        {
            Route("/api/version/info", r => {
                bool old = Older(r["nowver"], LatestVersion);
                return new { status = old ? "1" : "0", mustupdate = Older(r["nowver"], MinVersion) ? 1 : 0,
                    updateinfo = old ? "Version " + LatestVersion + " is out." : "", appurl = Url + "/mobile/download.php" };
            });
            Route("/api/version/more_game", r => D("6", Url + "/mobile/download.php?gid=6", "8", Url + "/mobile/download.php?gid=8", "9", Url + "/mobile/download.php?gid=9",
                "12", Url + "/mobile/download.php?gid=12", "13", Url + "/mobile/download.php?gid=13", "15", Url + "/mobile/download.php?gid=15"));
            // Guest (device id), own account (its token) and Facebook (its token) share one address.
            Route("/facebook/mobile.php", r => r["platform"] == "facebook" ? Login("facebook", r["access_token"], "")
                : string.IsNullOrEmpty(r["access_token"]) ? Login("guest", string.IsNullOrEmpty(r["duid"]) ? r["pid"] : r["duid"], r["name"]) : Login("gardevio", r["access_token"], r["name"]));
            Route("/qq/mobile.php", r => Signed(r) ? Login("qq", r["openid"], r["name"]) : (object)new { error = "Bad signature", state = "1" });
            Route("/sina/mobile.php", r => Login("sina", r["access_token"], r["name"]));
            Route("/main/params.php", r => Settings(A(r)));
            Route("/mobile/download/sharebonus.php", r => {
                Account a = A(r);
                long bonus = a.shareDate == Now.Date ? 0 : 2000;
                a.golds += bonus; a.shareDate = Now.Date;
                return new { bonus };
            });
            Route("/main/reload_sk.php", r => { Account a = A(r); a.sessionKey = Key(16); return new { sk = a.sessionKey, shortpkey = ShortPkey(a) }; });
            Route("/main/ajax.php?getMobileNotice", Notices);
            Route("/ios/ajax.php?getMobileNotice", Notices);
            Route("/mobile/promote/index.php", r => new { act = "numset", type = "0", @params = new { num = Mails.Count(m => m.toid == A(r).uid && m.state == 0) } });
            // The advert shows once a day.
            Route("/mobile/api.php", r => {
                Account a = A(r);
                if (a.adDate == Now.Date) return new { act = "numset", type = "0", @params = (object)new { num = 0 } };
                a.adDate = Now.Date;
                return new { act = "showAD", type = "1", @params = (object)new { url = Url + "/mobile/promote/ad.php", w = 600, h = 400, noblock = "1" } };
            });
            Route("/mobile/promote/ad.php", r => "<html><body><h1>Today's offer</h1></body></html>");
            Route("/mobile/download.php", r => "<html><body><h1>Download</h1></body></html>");
            Route("/main/userinfo.php", r => PlayerInfo(Lookup(r)));
            Route("/main/personal_new.php", r => {
                Account a = Lookup(r);
                Dictionary<string, object> d = PlayerInfo(a);
                d["achieve_10"] = new { rounds = a.rounds, wins = a.wins, bosses = a.bosses, upbosses = a.upbosses, maxgolds = a.maxgolds };
                d["achieve_9"] = new { rounds = 0, wins = 0, maxgolds = 0 };
                d["achieve_21"] = new { rounds = 0, wins = 0, maxgolds = 0 };
                return d;
            });
            // An uploaded picture replaces the drawn one: 64 px, or 128 px with type=large.
            Route("/main/avatar.php", r => {
                Account a = r["username"] != null ? ByName(r["username"]) : ByUid(r.Long("uid"));
                if (a == null) throw new Refused("no such user");
                if (a.avatar != null) return a.avatar;
                byte[] c = Convert.FromHexString(Md5(a.username).Substring(0, 6));
                int size = r["type"] == "large" ? 128 : 64;
                return UnityEngine.Png.Plain(size, size, c[0], c[1], c[2]);
            });
            // A name of 1 to 10 (Chinese characters count 2) that nobody else has.
            Route("/mobile/rest.php?rename", r => {
                Account a = A(r);
                string name = (r["nickname"] ?? "").Trim();
                if (name == "" || name.Sum(ch => ch >= 0x4e00 && ch <= 0x9fbb ? 2 : 1) > 10 || Accounts.Any(x => x != a && x.nickname == name)) return new { status = "0", nickname = a.nickname };
                a.nickname = name;
                return new { status = "1", nickname = name };
            });
            Route("/mobile/rest.php?sign", r => { Account a = A(r); a.sign = (r["sign"] ?? "").Trim(); return new { status = "1", a.sign }; });
            Route("/mobile/rest.php?uploadavatar", r => {
                Account a = A(r);
                if (r.Body.Length == 0) return new { status = "-1" };
                a.avatar = r.Body;
                return new { status = "0" };
            });
        }

        static bool Older(string v, string than)
        {
            Version a, b;
            if (!Version.TryParse(v != null && v.Contains('.') ? v : v + ".0", out a)) return true;
            return Version.TryParse(than.Contains('.') ? than : than + ".0", out b) && a < b;
        }

        /// <summary>The query's pairs but sig, sorted by key, as "k=v&" each, then the key: md5 of that must be sig.</summary>
        static bool Signed(Req r)
        {
            string pairs = string.Concat(r.Query.Where(p => p.Key != "sig").OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => p.Key + "=" + p.Value + "&"));
            return r["sig"] == Md5(pairs + LoginKey);
        }

        /// <summary>Logs in (making the account on first sight) by platform and id; a locked account gets state "2", a missing id state "1".</summary>
        object Login(string platform, string id, string name)
        {
            if (string.IsNullOrEmpty(id)) return new { error = "Login failed: no account id", state = "1" };
            Account a = Accounts.Find(x => x.loginKey == platform + ":" + id) ?? NewAccount(platform, platform + ":" + id, name);
            if (a.locked) return new { error = a.lockReason, state = "2", action = a.lockAction, nickname = a.nickname, uid = a.uid.ToString() };
            a.sessionKey = Key(16);
            a.pkey = Key(8);
            bool first = a.newUser;
            a.newUser = false;
            if (first) a.turnPending = Random.Next(TurnPrizes.Length);
            return D("uid", a.uid, "username", a.username, "name", a.nickname, "sex", a.sex, "sessionKey", a.sessionKey, "pkey", a.pkey, "shortpkey", ShortPkey(a),
                "param", "/main/params.php?sk=" + a.sessionKey, "new_user_login", first ? 1 : 0, "newplayer", first ? 1 : 0, "sysboard", Notice, "gold", a.golds,
                "configs", LoginConfigs(a), "TableP_login", first ? new { num = a.turnPending, golds = TurnPrizes[a.turnPending][0], stones = TurnPrizes[a.turnPending][1] } : null);
        }

        Dictionary<string, object> LoginConfigs(Account a)
        {
            Dictionary<string, object> c = Configs.ToDictionary(p => p.Key, p => (object)p.Value);
            c["gamefriends"] = ToJson(FriendList(a, false));
            c["platformfriends"] = ToJson(FriendList(a, true));
            return c;
        }

        object Notices(Req r) { return new { data = new { state = Notice == "" ? "0" : "1", en_US = Notice, zh_TW = Notice } }; }

        Account Lookup(Req r)
        {
            Account a = r["type"] == "uid" ? ByUid(r.Long("uid")) : ByName(r["username"]);
            if (a == null) throw new Refused("no such user");
            return a;
        }

        /// <summary>The profile fields of FPPlayerInfo.</summary>
        static Dictionary<string, object> PlayerInfo(Account a)
        {
            return D("uid", a.uid.ToString(), "gameid", "10", "username", a.username, "nickname", a.nickname, "sex", a.sex, "golds", a.golds.ToString(), "stones", a.stones.ToString(),
                "level", a.level.ToString(), "exps", a.exps.ToString(), "vip", a.vip.ToString(), "seniorVip", a.seniorVip.ToString(), "saler", a.saler,
                "rounds", a.rounds.ToString(), "wins", a.wins.ToString(), "bosses", a.bosses.ToString(), "upbosses", a.upbosses.ToString(),
                "maxgolds", a.maxgolds.ToString(), "sign", a.sign, "maxLottery", a.lotto.ToString(), "vipbonus", (a.vip * 5000).ToString());
        }

        /// <summary>The server settings that follow a login (UserData.param): the player, rooms, socket services, timers and rank lists.</summary>
        XElement Settings(Account a)
        {
            Func<string, object, XAttribute> at = (k, v) => new XAttribute(k, v ?? "");
            XElement player = new XElement("player", at("uid", a.uid), at("username", a.username), at("nickname", a.nickname), at("sign", a.sign), at("sex", a.sex),
                at("golds", a.golds), at("chip", a.golds), at("stones", a.stones), at("bank", a.bank), at("charms", a.charms), at("vip", a.vip), at("seniorVip", a.seniorVip),
                at("level", a.level), at("exps", a.exps), at("rounds", a.rounds), at("wins", a.wins), at("isbanker", a.isbanker), at("first_pay", a.first_pay),
                at("second_pay", a.second_pay), at("first_pay_bonus", a.first_pay_bonus), at("show_agent", a.show_agent), at("limit_rounds", 100), at("pos", -1),
                at("turn_plate", a.turn_plate), at("turn_stones", 5), at("ActiveNew", 1),
                at("product", ToJson(TurnSlots.Select(n => TurnPrizes[n]).Select(p => p[0] > 0 ? p[0].ToString("N0") : p[1] + " gems"))),
                at("activity_time", ToJson(Windows(TurnPlateOpen, TurnPlateLength).Select(w => new { start_time = Unix(w), end_time = Unix(w + TurnPlateLength) }))),
                at("game_switch", ToJson(new { blackjack = 1, baccarat = 1, roulette = 1, active = "" })));
            XElement x = new XElement("server", at("systime", Systime), at("CountDown", Unix(a.regtime.AddDays(1))),
                at("SelfWorldWinGold", a.wingolds), at("SelfFriWinGold", a.wingolds), player,
                new XElement("threehour", ToJson(ThreeHour(a))),
                new XElement("quickJoin", ToJson(new Dictionary<string, object> { { "10", QuickJoin(10) }, { "9", QuickJoin(9) }, { "21", QuickJoin(21) } })),
                new XElement("prefer", ToJson(PayOffers()[0])), new XElement("prefer", ToJson(PayOffers()[6])),
                new XElement("service", at("type", "chat"), at("ipAddress", "127.0.0.1"), at("port", ChatPort)),
                new XElement("service", at("type", "room"), at("ipAddress", "127.0.0.1"), at("port", GamePort)));
            foreach (Room rm in Rooms)
                x.Add(new XElement("room", at("game", rm.game), at("id", rm.id), at("roomid", rm.rid), at("rid", rm.id), at("roomidx", rm.roomidx), at("tableid", 1),
                    at("tableName", rm.tableName), at("betLeast", rm.betLeast), at("baseChip", rm.baseChip), at("minbosscoin", rm.minbosscoin),
                    at("onlineNum", rm.onlineNum), at("onlineMaxNum", rm.onlineMaxNum), at("minBringChip", rm.minBringChip), at("maxBringChip", rm.maxBringChip)));
            // The six lists of FPanelData, by its field names.
            Func<string, IEnumerable<Account>, Func<Account, long>, XElement> rank = (name, who, by) => new XElement("rank", at("name", name),
                Ranked(who, by).Take(20).Select(u => new XElement("user", at("uid", u.uid), at("username", u.username), at("name", u.nickname), at("nickname", u.nickname),
                    at("vip", u.vip), at("seniorVip", u.seniorVip), at("level", u.level), at("golds", u.Total), at("changes", u.wingolds), at("rounds", u.rounds),
                    at("wins", u.wins), at("saler", u.saler), at("sign", u.sign), at("liked", a.liked.ContainsKey(u.uid) && a.liked[u.uid] == Now.Date ? 1 : 0))));
            x.Add(rank("worldRanksGolds", Accounts, u => u.Total), rank("worldRankLevel", Accounts, u => u.level * 1000000000L + u.exps), rank("worldRankWins", Accounts, u => u.wingolds),
                rank("friendRanksGolds", FriendsAndSelf(a), u => u.Total), rank("friendRankLevel", FriendsAndSelf(a), u => u.level * 1000000000L + u.exps),
                rank("friendRankWins", FriendsAndSelf(a), u => u.wingolds));
            return x;
        }

        /// <summary>Quick-start ranges by golds, per blackjack room: config id to [from, to] (config 4 has no top).</summary>
        Dictionary<string, object> QuickJoin(int game)
        {
            List<Room> rs = Rooms.Where(x => x.game == game.ToString()).ToList();
            Dictionary<string, object> d = new Dictionary<string, object>();
            for (int i = 0; i < Math.Min(4, rs.Count); i++)
                d[(i + 1).ToString()] = new long[] { rs[i].minBringChip, i + 1 < rs.Count ? rs[i + 1].minBringChip - 1 : 999999999999999 };
            return d;
        }

        /// <summary>Today's and tomorrow's windows that have not ended yet, by their opening times.</summary>
        List<DateTime> Windows(TimeSpan[] opens, TimeSpan length)
        {
            return Enumerable.Range(0, 2).SelectMany(d => opens.Select(o => Now.Date.AddDays(d) + o)).Where(w => w + length > Now).OrderBy(w => w).ToList();
        }
    }
}
