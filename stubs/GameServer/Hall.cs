// Stand-in for the game server's hall side: the special-room event (rooms, window, ranks,
// prizes), the lotto ranking and the likes on the rank lists.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class Server
    {
        /// <summary>The likes ranking's prizes by place: {type 1 chips | 2 gems | 3 card, amount or card pid}.</summary>
        public long[][] LikePrizes = { new long[] { 1, 100000 }, new long[] { 2, 20 }, new long[] { 3, 31 } };
        public int LikesPerDay = 10, LikeReward = 100;

        void RouteHall()
        {
            Route("/main/special_rooms.php?list", r => {
                A(r);
                return new { ret = 0, data = new { openingRooms = BastRooms.Select(b => new { min_golds = b.min_golds.ToString(), boss_golds = b.boss_golds.ToString(),
                    b.room_ridx, b.room_type, require = Escape(b.require), bonus = b.bonus.Select(p => new { type = p[0], value = BonusValue(p, true), pid = p[0] == 2 ? p[1] : p[0] + 1 }).ToList() }).ToList() } };
            });
            // The window open now, or the next one.
            Route("/main/special_rooms.php?freshenTime", r => {
                A(r);
                DateTime open = Windows(new[] { BastOpen }, BastLength)[0];
                return new { ret = 0, open_time = Unix(open), close_time = Unix(open + BastLength), systime = Systime };
            });
            Route("/main/special_rooms.php?me", r => {
                Account a = A(r);
                int rank = BastRank(a);
                return new { ret = 0, data = new {
                    me_prize = new { room_type = a.bastRoom, rank, changes = a.bastChanges, award = BastPrize(a, rank) != null ? 0 : 1 },
                    rooms_prize = BastRooms.Select(b => BastPlayers(b.room_type).Take(b.bonus.Length).Select((u, i) => new { bonus_golds = u.bastChanges, nickname = Escape(u.nickname),
                        bonus = new { type = b.bonus[i][0], value = BonusValue(b.bonus[i], true) } }).ToList()).ToList() } };
            });
            // The prize of the player's rank in the last event, once.
            Route("/main/special_rooms.php?get", r => {
                Account a = A(r);
                long[] p = BastPrize(a, BastRank(a));
                if (p == null) return new { ret = 1, golds = 0L, stones = 0L, bonus = (object)null };
                a.bastAwarded = true;
                long golds = p[0] == 0 ? p[1] : 0, stones = p[0] == 1 ? p[1] : 0;
                a.golds += golds; a.stones += stones;
                if (p[0] == 2) AddProp(a, (int)p[1], (int)p[2]);
                return new { ret = 0, golds, stones, bonus = (object)new { type = p[0], value = p[0] == 2 ? new { pid = p[1], num = p[2] } : (object)p[1] } };
            });
            // Today's lotto winners, all or (lottery_type 2) the player's friends; my_lottery needs a session (the caller's).
            Route("/main/caijing.php", r => {
                Account a = Caller;
                List<Account> who = r["lottery_type"] == "2" ? (a == null ? new List<Account>() : FriendsAndSelf(a).ToList()) : Accounts;
                return D("todaylist", Ranked(who.Where(x => x.lotto > 0), x => x.lotto).Take(20).Select(x => new { changes = x.lotto, x.nickname, x.uid, x.vip, x.seniorVip, x.username }).ToList(),
                    "todaysum", who.Sum(x => x.lotto), "state", a == null ? 1 : 0, "my_lottery", a == null ? null : new { changes = a.lotto });
            });
            // A like pays the liker (the caller: the client sends no session key) once per player a day, up to LikesPerDay.
            Route("/main/rank_like.php?like", r => {
                Account a = Caller, t = ByUid(r.Long("like_uid"));
                DateTime d;
                if (a == null || t == null || t == a || (a.liked.TryGetValue(t.uid, out d) && d == Now.Date) || LikesToday(a) >= LikesPerDay)
                    return new { ret = 1, golds = 0 };
                a.liked[t.uid] = Now.Date;
                t.likesGot++;
                a.golds += LikeReward;
                return new { ret = 0, golds = LikeReward };
            });
            Route("/main/rank_like.php?getTopRank", r => {
                Account a = A(r);
                List<Account> top = LikeTop();
                return new { ret = 0, data = new {
                    rank = top.Select((u, i) => new { nickname = Escape(u.nickname), type = LikePrizes[i][0], total = u.likesGot, bonus = LikePrizes[i][1], pid = LikePrizes[i][1] }).ToList(),
                    myRank = new { uid = a.uid, total = a.likesGot, can_get = LikePrize(a) != null ? 1 : 0 } } };
            });
            // The prize of the player's place in the likes ranking, once a day.
            Route("/main/rank_like.php?getRankBonus", r => {
                Account a = A(r);
                long[] p = LikePrize(a);
                if (p == null) return new { ret = 1, data = (object)new { msg = "No prize to claim" } };
                a.likeAwardDate = Now.Date;
                if (p[0] == 1) a.golds += p[1]; else if (p[0] == 2) a.stones += p[1]; else AddProp(a, (int)p[1], 1);
                Item it = Catalog.Find(i => i.pid == p[1]);
                return new { ret = 0, data = (object)new { type = p[0], num = p[0] == 3 ? 1 : p[1], name = p[0] == 1 ? "chips" : p[0] == 2 ? "gems" : it.name, pid = p[1], msg = "" } };
            });
        }

        /// <summary>A prize's value as shown: chips or gems as the number, a card as its name and count (escaped in lists).</summary>
        string BonusValue(long[] p, bool escape)
        {
            if (p[0] != 2) return p[1].ToString();
            string s = Catalog.Find(i => i.pid == p[1]).name + " x" + p[2];
            return escape ? Escape(s) : s;
        }

        List<Account> BastPlayers(int room) { return Ranked(Accounts.Where(x => x.bastRoom == room && x.bastChanges > 0), x => x.bastChanges); }
        int BastRank(Account a) { return BastPlayers(a.bastRoom).IndexOf(a) + 1; }
        long[] BastPrize(Account a, int rank)
        {
            BastRoom b = BastRooms.Find(x => x.room_type == a.bastRoom);
            return b == null || a.bastAwarded || rank < 1 || rank > b.bonus.Length ? null : b.bonus[rank - 1];
        }

        int LikesToday(Account a) { return a.liked.Values.Count(d => d == Now.Date); }
        List<Account> LikeTop() { return Ranked(Accounts.Where(x => x.likesGot > 0), x => x.likesGot).Take(LikePrizes.Length).ToList(); }
        long[] LikePrize(Account a)
        {
            int place = LikeTop().IndexOf(a);
            return place < 0 || a.likeAwardDate == Now.Date ? null : LikePrizes[place];
        }
    }
}
