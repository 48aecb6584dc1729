// Stand-in for the game server's social side: mail (list, read, claim once, claim all, delete,
// send with chips) and friends (the login's friend lists, delete, the add-friend call).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace GameServer
{
    public partial class Server
    {
        void RouteSocial()
        {
            Route("/main/mail.php", r => {
                Account a = A(r);
                return new { maillist = Mails.Where(m => m.toid == a.uid).OrderByDescending(m => m.pid).Select(m => {
                    Account f = ByUid(m.fromid);
                    return new { pid = m.pid.ToString(), toid = m.toid.ToString(), fromid = m.fromid.ToString(), username = f == null ? "system" : f.username,
                        nickname = Escape(f == null ? "System" : f.nickname), gender = f == null ? "1" : f.sex, golds = m.golds.ToString(), stones = m.stones.ToString(), props = m.props,
                        sendtime = m.sendtime.ToString(), readtime = m.readtime.ToString(), dateline = (m.sendtime + 30 * 86400).ToString(), state = m.state.ToString(), title = m.title, ps = m.ps };
                }).ToList() };
            });
            Route("/main/mail.php?read", r => {
                Mail m = MailOf(A(r), r.Long("pid"));
                if (m == null) throw new Refused("no such mail");
                if (m.state == 0) { m.state = 1; m.readtime = Systime; }
                return new { read = new { ps = m.ps, state = m.state.ToString() } };
            });
            // status "0" paid, "1" no such mail, "2" nothing (left) to collect.
            Route("/main/mail.php?getgolds", r => {
                Account a = A(r);
                Mail m = MailOf(a, r.Long("pid"));
                if (m == null || (m.golds == 0 && m.stones == 0 && m.props == ""))
                    return new { status = m == null ? "1" : "2", golds = 0L, stones = 0L, usergolds = a.golds.ToString() };
                long golds = m.golds, stones = m.stones;
                return Rewards(D("status", "0", "golds", golds, "stones", stones), Claim(a, m), a);
            });
            Route("/main/mail.php?get_all", r => {
                Account a = A(r);
                List<Mail> ms = Mails.Where(m => m.toid == a.uid).ToList();
                long golds = ms.Sum(m => m.golds), stones = ms.Sum(m => m.stones);
                return Rewards(D("golds", golds, "stones", stones), ms.SelectMany(m => Claim(a, m)).ToList(), null);
            });
            Route("/main/mail.php?delete", r => {
                Account a = A(r);
                HashSet<int> pids = Regex.Matches(r["pids"] ?? "", "\\d+").Select(x => int.Parse(x.Value)).ToHashSet();
                return new { status = 0, deleted = Mails.RemoveAll(m => m.toid == a.uid && pids.Contains(m.pid)) };
            });
            // Chips go with the mail, out of the sender's golds: status 0 sent, 2 no such player, 1 refused.
            Route("/main/mail.php?sendout", r => {
                Account a = A(r), t = ByUid(r.Long("toid"));
                long golds = r.Long("golds");
                if (t == null) return new { status = 2, error = "" };
                if (t == a || golds < 0 || golds > a.golds) return new { status = 1, error = t == a ? "You cannot mail yourself" : "Not enough chips" };
                a.golds -= golds;
                SendMail(a.uid, t.uid, r["title"] ?? "", r["ps"] ?? "", golds, 0, "");
                return new { status = 0, error = "" };
            });
            Route("/main/mail.php?mailnum", r => { Account a = A(r); return new { mailnum = new { unread = Mails.Count(m => m.toid == a.uid && m.state == 0) } }; });
            Route("/main/purpose.php?delinfriend", r => {
                Account a = A(r), f = ByUid(r.Long("fuid"));
                if (f == null || !a.friends.Remove(f.uid)) return new { ret = 1 };
                f.friends.Remove(a.uid);
                return new { ret = 0 };
            });
            // The befriending itself goes over the game socket (sendBeFriend); this call names nobody
            // and answers the caller's profile.
            Route("/main/purpose.php?drop", r => { Dictionary<string, object> d = PlayerInfo(A(r)); d["ret"] = 0; return d; });
        }

        /// <summary>A claim's reply: props only when cards came with it (the client shows a card row for any props key).</summary>
        static Dictionary<string, object> Rewards(Dictionary<string, object> d, List<int> props, Account a)
        {
            if (a != null) d["usergolds"] = a.golds.ToString();
            if (props.Count > 0) d["props"] = props;
            return d;
        }

        Mail MailOf(Account a, long pid) { return Mails.Find(m => m.pid == pid && m.toid == a.uid); }

        /// <summary>Credits a mail's chips, gems and cards (props: a JSON list of card pids) once, marks it read, and returns the pids.</summary>
        List<int> Claim(Account a, Mail m)
        {
            List<int> pids = Regex.Matches(m.props, "\\d+").Select(x => int.Parse(x.Value)).ToList();
            a.golds += m.golds; a.stones += m.stones;
            foreach (int pid in pids) AddProp(a, pid, 1);
            m.golds = 0; m.stones = 0; m.props = "";
            if (m.state == 0) { m.state = 1; m.readtime = Systime; }
            return pids;
        }

        /// <summary>The friends for the login's configs: those of the player's own platform (platformfriends) or the others
        /// (gamefriends); the client joins the two lists.</summary>
        List<Dictionary<string, object>> FriendList(Account a, bool platform)
        {
            return Accounts.Where(f => a.friends.Contains(f.uid) && platform == (f.platform == a.platform && a.platform != "guest")).Select(f => D(
                "uid", f.uid.ToString(), "username", f.username, "name", Escape(f.nickname), "sex", f.sex, "golds", f.Total.ToString(), "level", f.level.ToString(),
                "rounds", f.rounds.ToString(), "wins", f.wins.ToString(), "vip", f.vip.ToString(), "seniorVip", f.seniorVip.ToString(), "saler", f.saler, "sign", f.sign,
                "avatar", Url + "/main/avatar.php?username=" + f.username, "logindate", Unix(f.regtime).ToString(), "pid", f.uid.ToString(), "fbid", f.platform == "facebook" ? f.loginKey.Substring(9) : "",
                "dateline", Unix(f.regtime).ToString(), "state", "1", "rank", "0")).ToList();
        }
    }
}
