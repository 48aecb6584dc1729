// Stand-in for the game server's blackjack tables: six seats (0 the banker's: a player or the house), a shuffled
// four-deck shoe, bets against the players' golds, turns with hit/stand/double/split, insurance when the banker shows an
// ace, the banker's draw to 17, payouts (blackjack 3:2, insurance 2:1), exp and levels; the banker seat, stand up,
// change table; the bust-banker ("bast") rooms, the duel ladder and the crazy task. Bodies are JSON (Head.* below).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading;

namespace GameServer
{
    public partial class Server
    {
        /// <summary>Message codes of the table (BlackJackMessageHead); a reply carries Ack.</summary>
        public static class Head
        {
            public const int Exit = 12290, Reenter = 12297, ChangeTable = 12309, Dealer = 12310, StandUp = 12311, Players = 12313, State = 12314, Msg = 12315,
                Boss = 12369, RoomInfo = 12370, Kick = 12372, Bet = 12374, Result = 12377, Exp = 12380, Prop = 12381, Friend = 12384, GiveCard = 12387,
                Start = 12388, SwitchSeat = 12389, Safe = 12390, Double = 12391, Stop = 12392, Split = 12393, NewCard = 12395, Options = 12396,
                Away = 12402, DismissAll = 12405, BastOver = 12406, Crazy = 12408, CrazyAward = 12409, Duel = 12410, Pvp = 12818;
        }

        /// <summary>Seconds of each phase; the hand ends early once every player has acted.</summary>
        public double BetSeconds = 15, InsuranceSeconds = 6, TurnSeconds = 15, ResultSeconds = 4;
        /// <summary>The crazy task's window: the first blackjack dealt in it wins CrazyPrize golds.</summary>
        public DateTime CrazyOpen, CrazyClose, crazyWon;
        public long CrazyPrize = 20000;
        public int DuelTop = 15;
        public readonly List<Table> Tables = new List<Table>();
        readonly HashSet<Tuple<int, int>> friendAsks = new HashSet<Tuple<int, int>>();
        Timer tableClock;

        public class Hand { public List<int> cards = new List<int>(); public long bet; public bool done, split; }
        public class Seat { public GameClient c; public List<Hand> hands = new List<Hand>(); public long safe; public int idle; public bool away, leave; public long Bet { get { return hands.Sum(h => h.bet); } } }
        public class Table
        {
            public string roomid; public int tableid, level = 1; public Room room; public BastRoom bast; public bool duel;
            public Seat[] seats = new Seat[6]; public List<GameClient> clients = new List<GameClient>();
            public List<int> shoe = new List<int>(), banker = new List<int>();
            /// <summary>0 idle, 1 betting, 2 insurance, 3 turns, 4 result.</summary>
            public int state, turn, line;
            public DateTime deadline = DateTime.MaxValue, close; public long bank; public GameClient applicant;
            public void All(int head, object body) { foreach (GameClient c in clients) c.Send(Ack | head, body); }
            public int Pos(GameClient c) { return Array.FindIndex(seats, s => s != null && s.c == c); }
            public IEnumerable<int> Betting { get { return Enumerable.Range(1, 5).Where(i => seats[i] != null && seats[i].hands.Count > 0); } }
        }

        // ---- the rules ----
        /// <summary>A card is 0..51: suit card/13, rank card%13+1 (1 ace .. 13 king); the client's id is suit digit + "123456789TJQK"[rank-1].</summary>
        public static string Code(int card) { return (card / 13).ToString() + "123456789TJQK"[card % 13]; }
        /// <summary>The hand's value: aces count 11 while that does not bust it.</summary>
        public static int Point(IList<int> cards)
        {
            int sum = cards.Sum(c => Math.Min(c % 13 + 1, 10));
            return cards.Any(c => c % 13 == 0) && sum <= 11 ? sum + 10 : sum;
        }
        public static bool Blackjack(Hand h) { return !h.split && h.cards.Count == 2 && Point(h.cards) == 21; }
        /// <summary>What a hand wins (its bet returned aside): blackjack 3:2, a better point or a banker's bust 1:1, a tie 0, else the bet.</summary>
        public static long Win(Hand h, List<int> banker)
        {
            int p = Point(h.cards), b = Point(banker);
            bool bj = Blackjack(h), bankerBj = banker.Count == 2 && b == 21;
            if (p > 21) return -h.bet;
            if (bankerBj) return bj ? 0 : -h.bet;
            if (bj) return h.bet * 3 / 2;
            return b > 21 || p > b ? h.bet : p == b ? 0 : -h.bet;
        }
        /// <summary>Exp to reach a level (as the profile panel counts it).</summary>
        public static long LevelExp(long level) { long n = level - 1; return n > 0 ? 200 * n * (n + 1) * (2 * n + 4) / 6 : 0; }

        int Draw(Table t)
        {
            if (t.shoe.Count < 52)
            {
                t.shoe = Enumerable.Range(0, 208).Select(i => i % 52).ToList();
                for (int i = t.shoe.Count - 1; i > 0; i--) { int j = Random.Next(i + 1); int x = t.shoe[i]; t.shoe[i] = t.shoe[j]; t.shoe[j] = x; }
            }
            int c = t.shoe[t.shoe.Count - 1];
            t.shoe.RemoveAt(t.shoe.Count - 1);
            return c;
        }

        // ---- requests ----
        void RouteTable()
        {
            tableClock = new Timer(_ => {
                lock (Sync) try { foreach (Table t in Tables.ToArray()) if (Now >= t.deadline) Timeout(t); } catch (Exception e) { Console.Error.WriteLine("Blackjack: " + e); }
            }, null, 50, 50);
            GameRoutes[Head.Bet] = (c, b) => Bet(c, b.GetProperty("bet").GetInt64());
            GameRoutes[Head.NewCard] = (c, b) => Act(c, Head.NewCard);
            GameRoutes[Head.Stop] = (c, b) => Act(c, Head.Stop);
            GameRoutes[Head.Double] = (c, b) => Act(c, Head.Double);
            GameRoutes[Head.Split] = (c, b) => Act(c, Head.Split);
            GameRoutes[Head.Safe] = (c, b) => Insure(c);
            GameRoutes[Head.Boss] = (c, b) => ApplyBanker(c, b.GetProperty("op").GetInt32() == 1);
            GameRoutes[Head.StandUp] = (c, b) => StandUp(c);
            GameRoutes[Head.ChangeTable] = (c, b) => { Table t = TableOf(c); if (t != null && !Busy(t, c)) { Leave(c); Join(c, c.roomid, t.tableid + 1); } };
            GameRoutes[Head.Exit] = (c, b) => Leave(c);
            GameRoutes[Head.Pvp] = (c, b) => Duel(c);
            GameRoutes[Head.Friend] = (c, b) => Friend(c, b.GetProperty("username").GetString());
            GameRoutes[Head.Prop] = (c, b) => { Table t = TableOf(c); if (t != null) t.All(Head.Prop, new { from = t.Pos(c), to = b.GetProperty("to").GetInt32(), item = b.GetProperty("item").GetInt32() }); };
        }

        Table TableOf(GameClient c) { return Tables.Find(t => t.clients.Contains(c)); }
        bool Busy(Table t, GameClient c) { int p = t.Pos(c); return t.state >= 2 && p >= 0 && (p == 0 || t.seats[p].hands.Count > 0); }
        void Tell(GameClient c, string msg) { c.Send(Ack | Head.Msg, new { msg }); }

        /// <summary>Seats the player at that table of the room (a bast room by its index), or the next table with a free seat.</summary>
        void Join(GameClient c, string roomid, int tableid, int bastIdx = -1, bool duel = false)
        {
            BastRoom bast = BastRooms.Find(b => b.room_ridx == bastIdx);
            if (bast != null) roomid = "bast" + bastIdx;
            Room room = Rooms.Find(r => r.rid == roomid) ?? Rooms[0];
            DateTime open = Windows(new[] { BastOpen }, BastLength)[0];
            if (bast != null && (open > Now || c.account.golds < bast.min_golds)) { c.Send(Ack | EnterRoom, new { result = 2, msg = "bastGoldlow" }); return; }
            Table t = duel ? null : Tables.Where(x => x.roomid == roomid && !x.duel && x.tableid >= tableid).OrderBy(x => x.tableid).FirstOrDefault(x => Array.IndexOf(x.seats, null, 1) > 0);
            if (t == null)
            {
                t = new Table { roomid = roomid, room = room, bast = bast, duel = duel, bank = bast == null ? 0 : bast.boss_golds, close = open + BastLength };
                t.tableid = Math.Max(tableid, Tables.Where(x => x.roomid == roomid).Select(x => x.tableid + 1).DefaultIfEmpty(1).Max());
                Tables.Add(t);
            }
            t.clients.Add(c);
            int pos = Array.IndexOf(t.seats, null, 1);
            if (pos > 0) t.seats[pos] = new Seat { c = c };
            c.roomid = roomid; c.tableid = t.tableid;
            if (bast != null) c.account.bastRoom = bast.room_type;
            Snapshot(c, t);
            if (t.state == 0 && !duel) StartBetting(t);
        }

        /// <summary>The table as the player finds it: the room answer, the room, who sits where, the phase, the crazy task.</summary>
        void Snapshot(GameClient c, Table t)
        {
            c.Send(Ack | EnterRoom, new { result = 0, uid = c.account.uid, roomid = t.roomid, tableid = t.tableid, rt = c.rt, golds = c.account.golds, pos = t.Pos(c) });
            c.Send(Ack | Head.RoomInfo, new { roomid = t.roomid, tableid = t.tableid, betLeast = t.room.betLeast, minbosscoin = t.room.minbosscoin, bast = t.bast == null ? 0 : 1,
                duel = t.duel ? 1 : 0, close_time = Unix(t.close), systime = Systime, bank = t.bank });
            Players(t);
            c.Send(Ack | Head.State, new { state = t.state, time = Left(t) });
            if (Now >= CrazyOpen && Now < CrazyClose && crazyWon < CrazyOpen) c.Send(Ack | Head.Crazy, new { open = 1, open_time = Unix(CrazyOpen), close_time = Unix(CrazyClose) });
        }

        void Leave(GameClient c)
        {
            Table t = TableOf(c);
            if (t == null) return;
            int pos = t.Pos(c);
            t.clients.Remove(c);
            if (t.applicant == c) t.applicant = null;
            if (pos >= 0) t.seats[pos] = null;
            if (t.clients.Count == 0) { Tables.Remove(t); return; }
            if (pos >= 0 && t.state == 3 && t.turn == pos) NextTurn(t);
            else if (t.state == 1 && t.Betting.Any() && Seated(t).All(i => t.seats[i].hands.Count > 0)) Deal(t);
            Players(t);
        }

        IEnumerable<int> Seated(Table t) { return Enumerable.Range(1, 5).Where(i => t.seats[i] != null && !t.seats[i].away); }
        int Left(Table t) { return t.deadline == DateTime.MaxValue ? 0 : (int)Math.Max(0, Math.Ceiling((t.deadline - Now).TotalSeconds)); }

        void Players(Table t)
        {
            t.All(Head.Players, new { players = Enumerable.Range(0, 6).Where(i => t.seats[i] != null).Select(i => { Seat s = t.seats[i]; Account a = s.c.account; return new {
                pos = i, uid = a.uid, username = a.username, nickname = Escape(a.nickname), golds = a.golds, level = a.level, vip = a.vip, away = s.away ? 1 : 0 }; }).ToList() });
        }

        void StartBetting(Table t)
        {
            foreach (Seat s in t.seats) if (s != null) { s.hands.Clear(); s.safe = 0; }
            t.banker.Clear();
            bool any = Seated(t).Any() || Enumerable.Range(1, 5).Any(i => t.seats[i] != null);
            t.state = any ? 1 : 0;
            t.deadline = any ? Now.AddSeconds(BetSeconds) : DateTime.MaxValue;
            t.All(Head.State, new { state = t.state, time = Left(t) });
        }

        void Bet(GameClient c, long bet)
        {
            Table t = TableOf(c);
            int pos = t == null ? -1 : t.Pos(c);
            if (t == null || pos < 1 || t.state != 1 || t.seats[pos].hands.Count > 0) { c.Send(Ack | Head.Bet, new { result = 2, pos, bet }); return; }
            if (bet < t.room.betLeast || bet > c.account.golds) { c.Send(Ack | Head.Bet, new { result = 1, pos, bet }); return; }
            Seat s = t.seats[pos];
            c.account.golds -= bet;
            s.hands.Add(new Hand { bet = bet });
            t.All(Head.Bet, new { result = 0, pos, bet, total = bet, golds = c.account.golds });
            if (s.away) { s.away = false; t.All(Head.Reenter, new { pos }); }
            s.idle = 0;
            if (Seated(t).All(i => t.seats[i].hands.Count > 0)) Deal(t);
        }

        void Deal(Table t)
        {
            foreach (int i in t.Betting) { Hand h = t.seats[i].hands[0]; h.cards.Add(Draw(t)); h.cards.Add(Draw(t)); }
            t.banker.Add(Draw(t));
            t.All(Head.Start, new { banker = t.banker.Select(Code).ToList(), players = t.Betting.Select(i => new { pos = i, cards = t.seats[i].hands[0].cards.Select(Code).ToList(),
                point = Point(t.seats[i].hands[0].cards) }).ToList() });
            int lucky = t.Betting.FirstOrDefault(i => Blackjack(t.seats[i].hands[0]));
            if (lucky > 0 && Now >= CrazyOpen && Now < CrazyClose && crazyWon < CrazyOpen)
            {
                crazyWon = Now;
                t.seats[lucky].c.account.golds += CrazyPrize;
                t.All(Head.CrazyAward, new { pos = lucky, count = CrazyPrize, pid = "1", golds = t.seats[lucky].c.account.golds });
                foreach (GameClient c in Tables.SelectMany(x => x.clients)) c.Send(Ack | Head.Crazy, new { open = 0, open_time = Unix(CrazyOpen), close_time = Unix(CrazyClose) });
            }
            if (t.banker[0] % 13 == 0)
            {
                t.state = 2;
                t.deadline = Now.AddSeconds(InsuranceSeconds);
                foreach (int i in t.Betting) t.seats[i].c.Send(Ack | Head.Options, new { pos = i, line = 0, insurance = 1, time = Left(t) });
            }
            else NextTurn(t);
        }

        void Insure(GameClient c)
        {
            Table t = TableOf(c);
            int pos = t == null ? -1 : t.Pos(c);
            Seat s = pos > 0 ? t.seats[pos] : null;
            long safe = s == null ? 0 : s.Bet / 2;
            if (t.state != 2 || s == null || s.hands.Count == 0 || s.safe > 0 || safe > c.account.golds) { c.Send(Ack | Head.Safe, new { result = 1, pos }); return; }
            c.account.golds -= safe;
            s.safe = safe;
            t.All(Head.Safe, new { result = 0, pos, safe, golds = c.account.golds });
            if (t.Betting.All(i => t.seats[i].safe > 0)) NextTurn(t);
        }

        /// <summary>The next hand to play, seat by seat and line by line; blackjacks and 21s need no play. None left: the banker draws.</summary>
        void NextTurn(Table t)
        {
            foreach (int i in t.Betting)
                for (int l = 0; l < t.seats[i].hands.Count; l++)
                {
                    Hand h = t.seats[i].hands[l];
                    if (h.done || Point(h.cards) >= 21) { h.done = true; continue; }
                    t.state = 3; t.turn = i; t.line = l;
                    t.deadline = Now.AddSeconds(TurnSeconds);
                    t.All(Head.GiveCard, new { pos = i, line = l, time = Left(t) });
                    Options(t, true);
                    return;
                }
            BankerPlays(t);
        }

        void Options(Table t, bool first)
        {
            Seat s = t.seats[t.turn];
            Hand h = s.hands[t.line];
            bool pair = h.cards.Count == 2 && Math.Min(h.cards[0] % 13, 9) == Math.Min(h.cards[1] % 13, 9), money = s.c.account.golds >= h.bet;
            s.c.Send(Ack | Head.Options, new { pos = t.turn, line = t.line, hit = 1, stand = 1, @double = first && h.cards.Count == 2 && money ? 1 : 0,
                split = first && pair && s.hands.Count == 1 && money ? 1 : 0, insurance = 0, time = Left(t) });
        }

        void Act(GameClient c, int what)
        {
            Table t = TableOf(c);
            if (t == null || t.state != 3 || t.Pos(c) != t.turn) return;
            Seat s = t.seats[t.turn];
            Hand h = s.hands[t.line];
            int pos = t.turn, line = t.line;
            if ((what == Head.Double || what == Head.Split) && (h.cards.Count != 2 || c.account.golds < h.bet)) { Tell(c, "moneyless"); return; }
            if (what == Head.Split)
            {
                if (s.hands.Count != 1 || Math.Min(h.cards[0] % 13, 9) != Math.Min(h.cards[1] % 13, 9)) return;
                c.account.golds -= h.bet;
                Hand h2 = new Hand { bet = h.bet, split = true, cards = { h.cards[1] } };
                h.cards.RemoveAt(1); h.split = true;
                s.hands.Add(h2);
                h.cards.Add(Draw(t)); h2.cards.Add(Draw(t));
                t.All(Head.Split, new { pos, line1 = h.cards.Select(Code).ToList(), line2 = h2.cards.Select(Code).ToList(), point1 = Point(h.cards), point2 = Point(h2.cards),
                    bet = h.bet, total = s.Bet, golds = c.account.golds });
                NextTurn(t);
                return;
            }
            if (what == Head.Double)
            {
                c.account.golds -= h.bet;
                h.bet *= 2;
                t.All(Head.Double, new { pos, line, bet = h.bet, total = s.Bet, golds = c.account.golds });
            }
            if (what != Head.Stop)
            {
                h.cards.Add(Draw(t));
                t.All(Head.NewCard, new { pos, line, card = Code(h.cards[h.cards.Count - 1]), point = Point(h.cards) });
            }
            if (what == Head.NewCard && Point(h.cards) < 21) { t.deadline = Now.AddSeconds(TurnSeconds); Options(t, false); return; }
            h.done = true;
            t.All(Head.Stop, new { pos, line, point = Point(h.cards) });
            NextTurn(t);
        }

        void Timeout(Table t)
        {
            if (t.state == 1)
            {
                foreach (int i in Seated(t).Where(i => t.seats[i].hands.Count == 0).ToList())
                    if (++t.seats[i].idle == 2) { t.seats[i].away = true; t.All(Head.Away, new { pos = i }); }
                if (t.Betting.Any()) Deal(t); else StartBetting(t);
            }
            else if (t.state == 2) NextTurn(t);
            else if (t.state == 3) { Seat s = t.seats[t.turn]; Act(s.c, Head.Stop); }
            else if (t.state == 4) { t.deadline = DateTime.MaxValue; if (t.duel) t.state = 0; else StartBetting(t); }
        }

        /// <summary>The banker draws to 17 (not when every hand has bust), then each hand is paid and the seats change as asked.</summary>
        void BankerPlays(Table t)
        {
            bool live = t.Betting.Any(i => t.seats[i].hands.Any(h => Point(h.cards) <= 21));
            do t.banker.Add(Draw(t)); while (live && Point(t.banker) < 17);
            t.All(Head.Dealer, new { cards = t.banker.Select(Code).ToList(), point = Point(t.banker) });
            bool bankerBj = t.banker.Count == 2 && Point(t.banker) == 21;
            long bankerWin = 0;
            var rows = new List<object>();
            foreach (int i in t.Betting.ToList())
            {
                Seat s = t.seats[i];
                Account a = s.c.account;
                long net = 0;
                var lines = s.hands.Select(h => { long w = Win(h, t.banker); net += w; a.golds += h.bet + w; return new { point = Point(h.cards), win = w }; }).ToList();
                if (s.safe > 0) { net += bankerBj ? 2 * s.safe : -s.safe; if (bankerBj) a.golds += 3 * s.safe; }
                bankerWin -= net;
                a.rounds++;
                if (net > 0) { a.wins++; a.wingolds += net; }
                if (t.bast != null) a.bastChanges += net;
                a.maxgolds = Math.Max(a.maxgolds, a.golds);
                rows.Add(new { pos = i, win = net, golds = a.golds, safe = s.safe, lines });
            }
            Seat boss = t.seats[0];
            if (boss != null) { boss.c.account.golds += bankerWin; boss.c.account.bosses++; }
            if (t.bast != null) t.bank += bankerWin;
            t.All(Head.Result, new { bankerPoint = Point(t.banker), banker = new { pos = 0, win = bankerWin, golds = boss == null ? t.bank : boss.c.account.golds }, players = rows });
            foreach (int i in t.Betting)
            {
                Account a = t.seats[i].c.account;
                long exp = t.seats[i].hands.Sum(h => Win(h, t.banker)) > 0 ? 20 : 10, bonus = 0;
                int level = a.level;
                a.exps += exp;
                while (a.exps >= LevelExp(a.level + 1)) { a.level++; bonus += a.level * 1000L; }
                a.golds += bonus;
                t.seats[i].c.Send(Ack | Head.Exp, new { exp, exps = a.exps, level = a.level, levelup = a.level > level ? 1 : 0, gold = bonus, golds = a.golds });
            }
            t.state = 4;
            t.deadline = Now.AddSeconds(ResultSeconds);
            if (t.duel) DuelOver(t);
            else AfterRound(t);
        }

        /// <summary>After a hand: the bast room closes when its time is up or its bank is broken; the broke are sent to the hall; the banker seat changes hands.</summary>
        void AfterRound(Table t)
        {
            if (t.bast != null && (t.bank <= 0 || Now >= t.close))
            {
                t.All(Head.BastOver, new { msg = t.bank <= 0 ? "The bank is broken!" : "Time is up: the bank buster is over.", bank = t.bank });
                t.All(Head.DismissAll, new { msg = "The bank buster table has closed." });
                foreach (GameClient c in t.clients.ToList()) Leave(c);
                return;
            }
            foreach (Seat s in t.seats.Where(s => s != null).ToList())
            {
                int pos = t.Pos(s.c);
                if (s.c.account.golds < t.room.betLeast && pos > 0) { s.c.Send(Ack | Head.Kick, new { msg = "chip_not_enough_room" }); Leave(s.c); }
                else if (pos == 0 && (s.leave || s.c.account.golds < t.room.minbosscoin)) Move(t, s.c, Array.IndexOf(t.seats, null, 1));
                else if (s.leave) Move(t, s.c, -1);
            }
            if (t.seats[0] == null && t.applicant != null) { GameClient c = t.applicant; t.applicant = null; if (c.account.golds >= t.room.minbosscoin) Move(t, c, 0); }
        }

        /// <summary>Moves a player to another seat (-1: watching) and tells the table.</summary>
        void Move(Table t, GameClient c, int to)
        {
            int from = t.Pos(c);
            Seat s = from >= 0 ? t.seats[from] : new Seat { c = c };
            if (from >= 0) t.seats[from] = null;
            s.leave = false;
            if (to >= 0) t.seats[to] = s;
            t.All(Head.SwitchSeat, new { uid = c.account.uid, from, to });
            c.Send(Ack | Head.Boss, new { result = 0, status = to == 0 ? 2 : 0 });
            Players(t);
        }

        void ApplyBanker(GameClient c, bool apply)
        {
            Table t = TableOf(c);
            if (t == null || t.bast != null || t.duel) return;
            if (!apply) { if (t.applicant == c) t.applicant = null; c.Send(Ack | Head.Boss, new { result = 0, status = 0 }); return; }
            if (c.account.golds < t.room.minbosscoin || t.applicant != null || t.Pos(c) == 0) { c.Send(Ack | Head.Boss, new { result = 1, status = 0, minbosscoin = t.room.minbosscoin }); return; }
            if (t.seats[0] == null && !Busy(t, c) && (t.state <= 1 && !t.Betting.Any())) Move(t, c, 0);
            else { t.applicant = c; c.Send(Ack | Head.Boss, new { result = 0, status = 1 }); }
        }

        void StandUp(GameClient c)
        {
            Table t = TableOf(c);
            int pos = t == null ? -1 : t.Pos(c);
            if (pos < 0) return;
            if (t.state >= 2 && (pos == 0 || t.seats[pos].hands.Count > 0)) t.seats[pos].leave = true;
            else if (pos == 0) Move(t, c, Array.IndexOf(t.seats, null, 1));
            else { t.seats[pos].hands.Clear(); Move(t, c, -1); }
        }

        /// <summary>The duel ladder: each match is one hand against the house for the stake (the room's least bet); a win climbs a level and pays level x stake.</summary>
        void Duel(GameClient c)
        {
            Table t = TableOf(c);
            if (t == null || !t.duel) { string room = c.roomid; if (t != null) Leave(c); Join(c, room, 1, -1, true); t = TableOf(c); }
            if (t.state != 0 && t.state != 4) return;
            StartBetting(t);
            Bet(c, t.room.betLeast);
            if (t.state == 1) { t.state = 0; t.deadline = DateTime.MaxValue; Tell(c, "moneyless"); }
        }

        void DuelOver(Table t)
        {
            Seat s = t.seats[1];
            if (s == null) return;
            long net = s.hands.Sum(h => Win(h, t.banker)), prize = t.room.betLeast * t.level;
            if (net > 0)
            {
                s.c.account.golds += prize;
                s.c.Send(Ack | Head.Duel, new { win = 1, level = t.level, type = 1, value = prize, golds = s.c.account.golds, msg = "You won the match!" });
                t.level = t.level >= DuelTop ? 1 : t.level + 1;
            }
            else
            {
                s.c.Send(Ack | Head.Duel, new { win = 0, level = t.level, type = 1, value = 0, golds = s.c.account.golds, msg = "You lost the match.", @continue = s.c.account.golds >= t.room.betLeast ? 1 : 0 });
                t.level = 1;
            }
        }

        /// <summary>A friend request to a player at the table (ret 0); one that answers theirs makes both friends (ret 1).</summary>
        void Friend(GameClient from, string username)
        {
            Table t = TableOf(from);
            GameClient to = t == null ? null : t.clients.Find(x => x.account.username == username);
            if (to == null) return;
            bool answer = friendAsks.Remove(Tuple.Create(to.account.uid, from.account.uid));
            if (answer) Befriend(from.account, to.account); else friendAsks.Add(Tuple.Create(from.account.uid, to.account.uid));
            to.Send(Ack | Head.Friend, new { uid = from.account.uid, username = from.account.username, nickname = Escape(from.account.nickname), ret = answer ? 1 : 0 });
        }
    }
}
