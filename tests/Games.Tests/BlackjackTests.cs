/*
 * Drives the blackjack client through whole sessions against an in-process Server. Each test logs
 * a fresh player in over HTTP, builds the table view the Game scene would hold, and clicks its
 * controls while FrameLoop steps frames until replies from the server's threads arrive. Bots join
 * as raw socket clients to fill seats. Stack fixes the shoe so dealt cards, payouts and level-ups
 * can be checked to the gold. Client state lives in statics such as HallInfo, BJPlayerManager and
 * BJGameSelfManager, so the constructor resets the frame loop and Dispose drains pending HTTP
 * requests before stopping the server.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Cyrador.Game;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Games.Tests
{
    /// <summary>The blackjack table: a host-built table (Tests/BJTable) against the stand-in table server, from the frame loop.</summary>
    public class BlackjackTests : IDisposable
    {
        readonly Server s;
        readonly string data = Path.Combine(Path.GetTempPath(), "bj-" + Guid.NewGuid().ToString("N"));
        GameObject table;

        public BlackjackTests()
        {
            // Resetting the frame loop first keeps objects and timers from an earlier test out of
            // this one; the data folder is per test and is deleted in Dispose.
            FrameLoop.Reset();
            Application.SetDataFolder(data);
            s = Server.Start();
            s.ResultSeconds = 0.2;
            Configs.UsePort(s.Port);
            HttpClient http = new HttpClient();
            // A new duid per test makes a fresh account named Ann, which starts with the 50,000
            // golds the seat checks below expect; its login reply fills UserData, and the request
            // built from UserData.param loads the player's server data.
            UserData.analyzeLoginInfo(http.GetStringAsync(Configs.HttpServerUrl + "/facebook/mobile.php?duid=bj-" + Guid.NewGuid().ToString("N") + "&name=Ann").Result);
            UserData.handleServerXML(http.GetStringAsync(Configs.HttpServerUrl + UserData.param + "&nowver=" + Configs.version).Result);
            // lastBetTotal is static, so without this the previous test's bet would carry into the
            // repeat-bet check.
            BJGameSelfManager.lastBetTotal = 0;
        }

        /// <summary>
        /// Reads BGHttpRequest's private static running table by reflection; its count is the
        /// number of HTTP requests still in flight.
        /// </summary>
        static readonly IDictionary requests = (IDictionary)typeof(BGHttpRequest).GetField("running", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        /// <summary>HTTP requests still out (avatars, profiles) are answered first, so none is left for the next test.</summary>
        public void Dispose() { FrameLoop.RunUntil(() => requests.Count == 0); s.Stop(); FrameLoop.Reset(); Directory.Delete(data, true); }

        /// <summary>
        /// The server's own record of the logged-in player, found by the client's uid, so what the
        /// client shows can be compared with what the server holds.
        /// </summary>
        Account Me { get { return s.ByUid(HallInfo.instance.player.uid); } }
        /// <summary>
        /// Seat 0 is the banker's place, as the insurance and banker tests show; players sit from 1
        /// up.
        /// </summary>
        static BJGamePlayer Seat(int pos) { return BJPlayerManager.instance.seat(pos); }
        static BJGamePlayer Mine { get { return Seat(HallInfo.instance.player.pos); } }
        /// <summary>
        /// Fires the listener's click handler directly on the object found by path, so the path
        /// must name an object that exists and is active at that moment.
        /// </summary>
        static void Click(string path) { UUIEventListener.Get(GameObject.Find(path)).OnPointerClick(null); }
        /// <summary>Frames until done, for up to 5 s of the server's time (replies come from its threads).</summary>
        static bool Wait(Func<bool> done)
        {
            // Runs batches of 20 frames and checks the wall clock between batches, so the limit
            // holds however fast frames run; the last batch can end a little past 5 s.
            DateTime end = DateTime.UtcNow.AddSeconds(5);
            while (!FrameLoop.RunUntil(done, 20)) if (DateTime.UtcNow > end) return false;
            return true;
        }

        /// <summary>The hall's kept socket object.</summary>
        static void Socket()
        {
            GameObject socket = new GameObject("Socket");
            socket.AddComponent<BlackJackSocketHandler>();
            UnityEngine.Object.DontDestroyOnLoad(socket);
        }

        /// <summary>The host builds the Game scene: the table view and its six seats.</summary>
        void BuildTable()
        {
            // The socket object is kept across scenes, so it is made only when the hall has not
            // already made one.
            if (GameObject.Find("Socket") == null) Socket();
            // The prefab holds the Game scene's table view; table compares equal to null once
            // Unity destroys it, which the leave tests wait for.
            table = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Tests/BJTable"));
            // Transform.Find reaches the inactive seat template, which GameObject.Find would miss;
            // each clone is named seat0 to seat5, given its position and registered in seatList in
            // position order.
            GameObject seat = GameObject.Find("Canvas").transform.Find("seat").gameObject;
            for (int i = 0; i < 6; i++)
            {
                GameObject one = (GameObject)UnityEngine.Object.Instantiate(seat);
                one.name = "seat" + i;
                one.transform.SetParent(GameObject.Find("Canvas").transform);
                one.GetComponent<BJGamePlayer>().pos = i;
                one.SetActive(true);
                BJPlayerManager.instance.seatList.Add(one);
            }
            // Two frames let the new components run their start-up before a test touches them.
            FrameLoop.Step(2);
        }

        void Enter(int room)
        {
            RoomData.selectRoom(room);
            BuildTable();
            // Sends the selected room's key on the table socket; entry counts as done once the
            // player holds a seat above 0 and betting is open.
            GameObject.Find("Socket").GetComponent<BlackJackSocketHandler>().autoSendPkey();
            Assert.True(Wait(() => HallInfo.instance.player.pos > 0 && BJGameSceneManager.intance.betButton.isActived));
        }

        /// <summary>The next cards out of the table's shoe, in order.</summary>
        void Stack(params int[] cards)
        {
            // Under s.Sync because server threads deal from this list. It is refilled with 60
            // fillers of index 9, which is C(0, 10), a ten, and then the given cards reversed, so
            // the first argument sits at the end and comes out first: Stack(C(0, 8), C(1, 8))
            // gives [9, ..., 9, 20, 7]. Single throws unless exactly one table holds the player.
            lock (s.Sync) s.Tables.Single(t => t.clients.Any(c => c.account == Me)).shoe = Enumerable.Repeat(9, 60).Concat(cards.Reverse()).ToList();
        }
        /// <summary>
        /// Card index from suit and an ace-to-king rank of 1 to 13: C(2, 1) = 26 + 1 - 1 = 26, C(0,
        /// 13) = 12.
        /// </summary>
        static int C(int suit, int rank) { return suit * 13 + rank - 1; }
        /// <summary>
        /// Reads each card view's pokerID; in the assertions below C(1, 8) appears as "18", C(0, 3)
        /// as "03" and C(2, 1) as "21".
        /// </summary>
        static string[] Ids(ArrayList cards) { return cards.Cast<GameObject>().Select(c => c.GetComponent<BJGamePoker>().pokerID).ToArray(); }

        /// <summary>Another player at the table: a raw game-socket client that enters a room and sends requests.</summary>
        class Bot
        {
            readonly TcpClient tcp = new TcpClient();
            public Account a;
            public Bot(Server s, string name, string roomid)
            {
                // The account is created under s.Sync since server threads read the accounts; it
                // is given a new pkey before it connects.
                lock (s.Sync) { a = s.NewAccount("bot", name, name); a.pkey = Server.Key(8); }
                tcp.Connect("127.0.0.1", s.GamePort);
                // The bot's first frame enters the given room at table 1, so a player who enters
                // the same room afterwards shares its table.
                Send(12801, new { pkey = Server.ToJson(Server.ShortPkey(a)), roomid, tableid = 1, rt = 10 });
            }
            public void Send(int head, object body)
            {
                // A frame is an 8-byte header followed by the UTF-8 JSON body: the message head,
                // then the body length, each a 4-byte int in the byte order BitConverter uses. For
                // example, a 30-byte body makes a 38-byte frame.
                byte[] b = Encoding.UTF8.GetBytes(Server.ToJson(body)), f = new byte[8 + b.Length];
                BitConverter.GetBytes(head).CopyTo(f, 0); BitConverter.GetBytes(b.Length).CopyTo(f, 4); b.CopyTo(f, 8);
                tcp.GetStream().Write(f);
            }
        }

        // Quick enter picks the room for the player's golds (50,000: the third room), sends its key once the table socket
        // is up, and goes to the table, which the host builds once the Game scene has loaded.
        [Fact]
        public void QuickEnterARoomAndSeeThePlayersSeated()
        {
            // Bob sits first in room3, at seat 1, so the player's later quick entry joins a table
            // that already has someone seated.
            new Bot(s, "Bob", "room3");
            // SpinUntil polls the server's own state, which needs no frames, until Bob's table
            // exists.
            Assert.True(SpinWait.SpinUntil(() => { lock (s.Sync) return s.Tables.Count == 1; }, 3000));
            Socket();
            new GameObject("Hall").AddComponent<HallRoomManger>();
            // One frame after the entry call the client counts as in game, but the table view
            // still has to be built here.
            Assert.True(DownloadGameResources.EnterBjRoom());
            FrameLoop.Step(1);
            Assert.True(Global.isInGame());
            BuildTable();
            Assert.True(Wait(() => HallInfo.instance.player.pos > 0 && BJGameSceneManager.intance.betButton.isActived));
            Assert.Equal(2, HallInfo.instance.currentRoomInfo.roomidx);
            // The player takes the free seat after Bob's, seat 2; seat 3 stays empty with its head
            // hidden.
            Assert.Equal(2, HallInfo.instance.player.pos);
            Assert.Equal("Bob", Seat(1).head.nameLabel.text);
            Assert.Equal("Ann", Seat(2).head.nameLabel.text);
            Assert.Equal("50,000", Seat(2).head.goldLabel.text);
            Assert.Same(BJPlayerManager.selfPlayer, Seat(2).player);
            Assert.Equal(2, BJPlayerManager.instance.getPos(UserData.username));
            Assert.Null(Seat(3).player);
            Assert.False(Seat(3).head.gameObject.activeSelf);
            Assert.Equal(2500, BJGameBetController.intance.betValue);
        }

        // The hall sends a bust-banker room's key before the table loads: the refusal (10 golds) waits for the table, which
        // shows it and goes back to the hall. There the old quick start goes to the table with no room chosen: the table
        // takes the quick-join room for the player's golds (50,000: the third) and sends its key.
        [Fact]
        public void RefusedEntryWaitsForTheTableAndQuickStartSeatsThePlayer()
        {
            // The same 21:00:05 server time as the countdown test, where the room is open, so only
            // the 10 golds decide the refusal.
            s.Now = DateTime.Today.AddHours(21).AddSeconds(5);
            lock (s.Sync) Me.golds = 10;
            Socket();
            // roomidx 7 matches the index passed to autoSendBastPkey below.
            HallInfo.instance.currentRoomInfo = new RoomInfo { roomidx = 7 };
            BlackJackSocketHandler.onlyone.autoSendBastPkey(7);
            Global.goToGame();
            // The server binds an account to the game socket once it has read the key.
            Assert.True(Wait(() => { lock (s.Sync) return s.GameClients.Any(c => c.account != null); }));
            // Gives the server thread time to send its refusal before any frames run, so the reply
            // is already queued while no table exists yet.
            Thread.Sleep(100);
            FrameLoop.Step(5);
            BuildTable();
            // Passing means the client went back to the hall and destroyed the table view.
            Assert.True(Wait(() => Global.isInHall() && table == null));
            Assert.Equal(LangPack.getLang("bastGoldlow"), GameIPHONEMessageShowBoard.gameIPHONEMessageShowBoard.GetComponent<GameIPHONEMessageShowBoard>().textLabel.text);

            // Back at 50,000 golds, quick start's room is the third one and entry is allowed.
            lock (s.Sync) Me.golds = 50000;
            new GameObject("QuickStart").AddComponent<QuickStartButtonScript>().SendMessage("OnClick");
            FrameLoop.Step(1);
            Assert.True(Global.isInGame());
            BuildTable();
            Assert.True(Wait(() => HallInfo.instance.player.pos > 0 && BJGameSceneManager.intance.betButton.isActived));
            Assert.Equal(2, HallInfo.instance.currentRoomInfo.roomidx);
            lock (s.Sync) Assert.Equal("room3", s.Tables.Single().roomid);
        }

        [Fact]
        public void BetFliesChipsAndRepeatBetIsRefusedWhenShort()
        {
            // Bob takes seat 1 at the room1 table, so the player's seat is 2.
            new Bot(s, "Bob", "room1");
            Enter(0);
            Click("Canvas/bet");
            // The chip count reaches 1 when the bet reply arrives; 30 more frames let the chip's
            // flight finish.
            Assert.True(Wait(() => Seat(2).chips.Count == 1));
            FrameLoop.Step(30);
            Vector3 chip = ((GameObject)Seat(2).chips[0]).transform.localPosition, spot = BJGameConfigs.getBetPos(2);
            // The landing point is checked against a box of betWidth by betHeight on either side
            // of seat 2's bet spot, not against one exact point.
            Assert.InRange(chip.x, spot.x - BJGameConfigs.betWidth, spot.x + BJGameConfigs.betWidth);
            Assert.InRange(chip.y, spot.y - BJGameConfigs.betHeight, spot.y + BJGameConfigs.betHeight);
            // A bet of 100: 50,000 - 100 = 49,900 on the server and on the label, kept as
            // lastBetTotal for repeat; betting then closes for this seat.
            Assert.Equal(49900, Me.golds);
            Assert.Equal("49,900", Seat(2).head.goldLabel.text);
            Assert.Equal(100, BJGameSelfManager.lastBetTotal);
            Assert.False(BJGameSceneManager.intance.betButton.isActived);

            // A last total above the 49,900 held makes repeat fail on the client with the
            // moneyless message, and the server's golds stay at 49,900, so nothing was charged.
            BJGameSelfManager.lastBetTotal = 60000;
            Click("Canvas/repeat");
            FrameLoop.Step(5);
            Assert.Equal(LangPack.getLang("moneyless"), GameIPHONEMessageShowBoard.gameIPHONEMessageShowBoard.GetComponent<GameIPHONEMessageShowBoard>().textLabel.text);
            Assert.Equal(49900, Me.golds);
        }

        // 8,8 against the banker's ace: insurance bought; split; 8+3 doubled draws 9 (20), 8+2 hits 5 (15) and stands; the
        // banker draws 6 (soft 17). 20 beats 17 on 200, 15 loses 100, the insurance loses 50: +50; the exp reaches level 2 (+2000).
        [Fact]
        public void ARoundWithInsuranceSplitDoubleHitAndStand()
        {
            // QQ login and a cleared call log, so the win feed can later be found as the single
            // recorded call whose first argument is 11; its third argument is the JSON payload.
            UserData.loginType = UserData.LoginType.QQ;
            AndroidDevice.calls.Clear();
            Enter(0);
            // 390 exp is 10 short of the 400 that Server.LevelExp(2) gives; the round's 20 exp
            // takes it to 410.
            lock (s.Sync) Me.exps = 390;
            // Dealt in order: the player's 8 and 8, the banker's ace (index 26, shown as "21"),
            // then 3 and 2 for the two split hands, 9 for the double, 5 for the hit and 6 for the
            // banker.
            Stack(C(0, 8), C(1, 8), C(2, 1), C(0, 3), C(0, 2), C(0, 9), C(0, 5), C(0, 6));
            Click("Canvas/bet");
            // With an ace up, the client offers insurance and sets isSalfty.
            Assert.True(Wait(() => GameObject.Find("Canvas/BJGameBuyInsurPrefab(Clone)") != null));
            Assert.True(BJGameSelfManager.isSalfty);
            Assert.Equal(new[] { "21" }, Ids(Seat(0).pokers.line1Pokers));
            Click("Canvas/BJGameBuyInsurPrefab(Clone)/ok");
            Assert.True(Wait(() => GameObject.Find("Canvas/options/split") != null));
            Assert.NotNull(GameObject.Find("Canvas/options/double"));
            Click("Canvas/options/split");
            // Splitting moves the second 8 to line2; the wait ends when both hands hold two cards
            // and options return for the first hand.
            Assert.True(Wait(() => Mine.pokers.line2Pokers.Count == 2 && GameObject.Find("Canvas/options/double") != null));
            Click("Canvas/options/double");
            Assert.True(Wait(() => Mine.pokers.line1Pokers.Count == 3 && GameObject.Find("Canvas/options/hit") != null));
            // Once the first hand has doubled, split is no longer offered for the second hand.
            Assert.Null(GameObject.Find("Canvas/options/split"));
            Click("Canvas/options/hit");
            Assert.True(Wait(() => Mine.pokers.line2Pokers.Count == 3 && GameObject.Find("Canvas/options/stand") != null));
            // A hand that has taken a hit can no longer double.
            Assert.Null(GameObject.Find("Canvas/options/double"));
            Click("Canvas/options/stand");
            // 50,000 + 200 - 100 - 50 = 50,050, plus the 2,000 level-up gold, gives 52,050;
            // waiting on the client's golds covers both the result and the level-up.
            Assert.True(Wait(() => HallInfo.instance.player.golds == 52050));
            Assert.Equal(new[] { "08", "03", "09" }, Ids(Mine.pokers.line1Pokers));
            Assert.Equal(new[] { "18", "02", "05" }, Ids(Mine.pokers.line2Pokers));
            Assert.Equal(new[] { "21", "06" }, Ids(Seat(0).pokers.line1Pokers));
            Assert.Equal("20", Mine.pokers.pointLabels[0].text);
            Assert.Equal("15", Mine.pokers.pointLabels[1].text);
            Assert.Equal("17", Seat(0).pokers.pointLabels[0].text);
            Assert.Equal(52050, Me.golds);
            Assert.Equal("52,050", Mine.head.goldLabel.text);
            // record counts this first win, and the win feed carries the FEED_WIN_FIRST text.
            Assert.Equal(1, BJGameSelfManager.instance.record);
            Assert.Equal(LangPack.getLang("FEED_WIN_FIRST_content"), ((Hashtable)MiniJSON.jsonDecode((string)AndroidDevice.calls.Select(c => (object[])c[2]).Single(c => (int)c[0] == 11)[2]))["description"]);
            Assert.Equal(410, HallInfo.instance.player.exps);
            Assert.Equal(2, HallInfo.instance.player.level);
            Assert.Equal("2000", GameObject.Find("Canvas/leveling/UpGradePanel(Clone)/up/gold").GetComponent<Text>().text);
            // The chip icons clear away before betting reopens for the next round.
            Assert.True(Wait(() => GameObject.Find("BJGameChipIcon(Clone)") == null));
            Assert.True(Wait(() => BJGameSceneManager.intance.betButton.isActived));
        }

        [Fact]
        public void BankerSeatStandUpChangeTableAndLeave()
        {
            Enter(0);
            BJGameBeBankerButton banker = BJGameBeBankerButton.intance;
            Click("Canvas/banker");
            // The banker button moves the player to seat 0 with button status 2; the banker has no
            // bet to place.
            Assert.True(Wait(() => HallInfo.instance.player.pos == 0 && banker.status == 2));
            Assert.Equal("Ann", Seat(0).head.nameLabel.text);
            Assert.False(BJGameSceneManager.intance.betButton.isActived);
            // A second tap gives up the banker seat: seat 0 empties, the player sits at seat 1 and
            // the status returns to 0.
            Click("Canvas/banker");
            Assert.True(Wait(() => HallInfo.instance.player.pos == 1 && banker.status == 0 && Seat(0).player == null));

            // The menu panel is opened first, because GameObject.Find only reaches its change
            // button once the panel is active.
            BJGameMenuContral.intance.MovePanel(null);
            FrameLoop.Step(1);
            Click("Canvas/menu/panel/change");
            // Changing table leaves table 1, which the server then removes, and seats the player
            // at table 2; the menu panel closes.
            Assert.True(Wait(() => { lock (s.Sync) return s.Tables.Count == 1 && s.Tables[0].tableid == 2; }));
            Assert.True(Wait(() => HallInfo.instance.player.pos == 1));
            Assert.False(BJGameMenuContral.intance.panel.activeSelf);

            // Quitting empties the server's tables, destroys the table view and returns to the
            // hall, while the kept socket handler survives for the next entry.
            BJGameSceneManager.intance.QuitGame();
            Assert.True(Wait(() => { lock (s.Sync) return s.Tables.Count == 0; }));
            Assert.True(Wait(() => table == null));
            Assert.True(Global.isInHall());
            Assert.NotNull(BlackJackSocketHandler.onlyone);
        }

        // The bast room's countdown runs on the server clock; when its time is up the round's end closes the table.
        [Fact]
        public void BustBankerCountdownAndClose()
        {
            // Server time 21:00:05; the countdown below starts at 59:55.
            s.Now = DateTime.Today.AddHours(21).AddSeconds(5);
            // 200,000 golds are enough to enter, unlike the 10 in the refused-entry test.
            lock (s.Sync) Me.golds = 200000;
            HallInfo.instance.currentRoomInfo = new RoomInfo { roomidx = 7 };
            // Here the table is built before the key is sent, the reverse of the refused-entry
            // order.
            BuildTable();
            BlackJackSocketHandler.onlyone.autoSendBastPkey(7);
            Assert.True(Wait(() => BJGameSceneManager.intance.is_EnterBastRoom && BJGameSceneManager.intance.betButton.isActived));
            Text time = GameObject.Find("Canvas/bastTime/time").GetComponent<Text>();
            Assert.True(Wait(() => time.text == "59:55"));
            // These 100 frames move the client's own clock two seconds on from 59:55.
            FrameLoop.Step(100);
            Assert.Equal("59:53", time.text);
            // 59:53 is 3,593 s left; pushing systime 3,590 s ahead leaves 3 s, so the text reads
            // 00:03, or 00:02 after a tick, and is coloured red.
            HallInfo.instance.systime += 3590;
            FrameLoop.Step(50);
            Assert.Matches("00:0[23]", time.text);
            Assert.Equal(new Color(1f, 48 / 255f, 48 / 255f), time.color);

            // A close time of now makes this round the last: after stand the server drops the
            // table, the client goes back to the hall and bastChanges reads 100.
            lock (s.Sync) s.Tables[0].close = s.Now;
            // The player gets 10 and 9 (19), and the banker gets 5.
            Stack(C(0, 10), C(0, 9), C(0, 5));
            Click("Canvas/bet");
            Assert.True(Wait(() => GameObject.Find("Canvas/options/stand") != null));
            Click("Canvas/options/stand");
            Assert.True(Wait(() => { lock (s.Sync) return s.Tables.Count == 0; }));
            Assert.True(Wait(() => Global.isInHall()));
            Assert.Equal(100, Me.bastChanges);
        }

        // A duel hand is one hand against the house for the room's least bet; a win pays level x stake and climbs a level.
        [Fact]
        public void DuelWinContinuesAndLoseQuits()
        {
            // A short insurance wait on the server, in case the random first hand shows a banker
            // ace.
            s.InsuranceSeconds = 0.1;
            Enter(0);
            // The first duel hand comes from the unstacked shoe, so the loop stands on whatever is
            // dealt and accepts either result.
            BlackJackSocketHandler.onlyone.SendMatch();
            Assert.True(Wait(() =>
            {
                if (GameObject.Find("Canvas/options/stand") != null) Click("Canvas/options/stand");
                return GameObject.Find("BJGamerbuelWinOver(Clone)") != null || GameObject.Find("BJGamerbuelloseOver(Clone)") != null;
            }));
            FrameLoop.Step(2);
            int level;
            // The duel table's level, read under s.Sync, sets the expected prize.
            lock (s.Sync) level = s.Tables.Single(t => t.duel).level;
            // Next hand: the player's king and king (20) against the banker's 9 and 8 (17), a sure
            // win.
            Stack(C(0, 13), C(1, 13), C(2, 9), C(0, 8));
            Click(GameObject.Find("BJGamerbuelWinOver(Clone)") != null ? "BJGamerbuelWinOver(Clone)/sure" : "BJGamerbuelloseOver(Clone)/sure");
            Assert.True(Wait(() => GameObject.Find("Canvas/options/stand") != null));
            long golds = Me.golds;
            Click("Canvas/options/stand");
            Assert.True(Wait(() => GameObject.Find("BJGamerbuelWinOver(Clone)") != null));
            Transform win = GameObject.Find("BJGamerbuelWinOver(Clone)").transform;
            Assert.Equal("You won the match!", win.Find("msg").GetComponent<Text>().text);
            Assert.Equal(NumberUtil.formatAddDou((100 * level).ToString()), win.Find("AllPrizeContral(Clone)/1/Text").GetComponent<Text>().text);
            // After the win, golds equal the amount held before stand plus 200 and 100 × level;
            // the prize label shows only the 100 × level part.
            Assert.Equal(golds + 200 + 100 * level, Me.golds);
            FrameLoop.Step(2);
            // Then the player's 10 and 6 (16) against the banker's 9 and 9 (18), a sure loss,
            // after which close leads back to the hall.
            Stack(C(0, 10), C(0, 6), C(2, 9), C(0, 9));
            Click("BJGamerbuelWinOver(Clone)/sure");
            // win becomes null once Unity destroys the old win panel.
            Assert.True(Wait(() => win == null && GameObject.Find("Canvas/options/stand") != null));
            Click("Canvas/options/stand");
            Assert.True(Wait(() => GameObject.Find("BJGamerbuelloseOver(Clone)") != null));
            Assert.True(GameObject.Find("BJGamerbuelloseOver(Clone)/close").activeSelf);
            FrameLoop.Step(2);
            Click("BJGamerbuelloseOver(Clone)/close");
            Assert.True(Wait(() => Global.isInHall()));
        }

        // The first blackjack dealt while the crazy task is open wins its prize: the winner's card shows the two cards.
        [Fact]
        public void CrazyTaskPanelAndPrizeCard()
        {
            // The task opened a minute ago and closes in ten minutes, so its panel counts down
            // from 00:10:00.
            s.CrazyOpen = s.Now.AddMinutes(-1);
            s.CrazyClose = s.Now.AddMinutes(10);
            Enter(0);
            GameObject panel = GameObject.Find("Canvas/crazy/panel");
            Assert.True(Wait(() => panel.GetComponentInChildren<Text>().text == "00:10:00" || panel.GetComponentInChildren<Text>().text == "00:09:59"));
            Click("Canvas/crazy/tip");
            FrameLoop.Step(5);
            // The player's ace and king of suit 0 against the banker's 5 make a blackjack on the
            // first deal.
            Stack(C(0, 1), C(0, 13), C(2, 5));
            Click("Canvas/bet");
            Assert.True(Wait(() => GameObject.Find("CrazyTaskPrizeItem(Clone)") != null));
            Transform card = GameObject.Find("CrazyTaskPrizeItem(Clone)").transform;
            Assert.Equal(new[] { "poker_01(Clone)", "poker_0K(Clone)" }, card.Find("pokers").Cast<Transform>().Select(c => c.name));
            Assert.Equal("Ann", card.Find("player/name").GetComponent<Text>().text);
            // 69,900 is the 49,900 left after the 100 bet plus a 20,000 prize; once the round
            // ends, 70,150 = 69,900 + 100 stake back + 150 for the blackjack.
            Assert.Equal("69,900", card.Find("player/gold").GetComponent<Text>().text);
            Assert.True(Wait(() => !panel.activeSelf && HallInfo.instance.player.golds == 70150));
        }

        // A tap on a seat's head opens that player's profile (golds past 2^31 too); a prop thrown from it flies to the seat;
        // its befriend asks him over the table and notes him from the profile; his answer makes both friends.
        [Fact]
        public void ProfilePopUpAndAPropThrown()
        {
            Bot bob = new Bot(s, "Bob", "room1");
            // 3,000,000,000 exceeds int.MaxValue. 3 wins in 8 rounds show as 37.50%. 1,000 exp at
            // level 2 lies between LevelExp(2) = 400 and LevelExp(3) = 1,600, so (1000 - 400) /
            // 1200 = 0.5 on the slider.
            lock (s.Sync) { bob.a.golds = 3000000000L; bob.a.level = 2; bob.a.exps = 1000; bob.a.rounds = 8; bob.a.wins = 3; }
            Global.goToGame();
            FrameLoop.Step(1);
            Enter(0);
            Click("Canvas/seat1/head");
            Assert.True(Wait(() => BJUserInfoPanel.insance != null && BJUserInfoPanel.insance.chipsLabel.text != ""));
            BJUserInfoPanel info = BJUserInfoPanel.insance;
            Assert.Equal("3,000,000,000", info.chipsLabel.text);
            Assert.Equal("Bob", info.nameLabel.text);
            Assert.Equal("37.50%", info.winRatioLabel.text);
            Assert.Equal(0.5f, info.expSlider.sliderValue);
            HallInfo.instance.player.seniorVip = 1;
            Click("BJUserInfoPanel(Clone)/gift");
            Assert.True(Wait(() => GameObject.Find("GameItemAnimation(Clone)") != null));
            // The prop flies to seat 1's position with z lowered by 20.
            Assert.Equal(BJGameConfigs.getSeatPos(1) - new Vector3(0, 0, 20), GameObject.Find("GameItemAnimation(Clone)").GetComponent<TweenPosition>().to);

            // befriend notes Bob as a friend on the client at once, before any reply.
            GameObject.Find("BJUserInfoPanel(Clone)/befriend").SendMessage("OnClick");
            Assert.True(FPanelData.isMyFriend(bob.a.username));
            // Bob's answer on the game socket, naming the player, makes the server record the
            // friendship on both accounts.
            bob.Send(BlackJackMessageHead.GLID_BACCARAT_FRIEND, new { username = UserData.username });
            Assert.True(Wait(() => { lock (s.Sync) return Me.friends.Contains(bob.a.uid) && bob.a.friends.Contains(Me.uid); }));
            // The hall's user card at the table: its add-friend asks him over the table too.
            Bot cat = new Bot(s, "Cat", "room1");
            // Cat's card is opened by username through the hall's user panel; the wait ends when
            // its uid has loaded.
            UserInfoPanel.newUserInfo(cat.a.username);
            Assert.True(Wait(() => UserInfoPanel.insance._uid == cat.a.uid));
            UserInfoPanel.insance.addFriend.SendMessage("OnClick");
            cat.Send(BlackJackMessageHead.GLID_BACCARAT_FRIEND, new { username = UserData.username });
            Assert.True(Wait(() => { lock (s.Sync) return Me.friends.Contains(cat.a.uid); }));
        }

        [Fact]
        public void HandValuesAndPayouts()
        {
            // Builds suit-0 cards from ranks, so each rank reads as the card's value.
            Func<int[], List<int>> cards = r => r.Select(x => C(0, x)).ToList();
            // An ace counts 11 while the hand stays at 21 or less: A+6 = 17, A+6+10 = 17 with the
            // ace as 1, A+A+9 = 11+1+9 = 21, A+A+10 = 12. Face cards count 10, and a bust total
            // such as 25 is not capped.
            Assert.Equal(17, Server.Point(cards(new[] { 1, 6 })));
            Assert.Equal(17, Server.Point(cards(new[] { 1, 6, 10 })));
            Assert.Equal(21, Server.Point(cards(new[] { 1, 1, 9 })));
            Assert.Equal(12, Server.Point(cards(new[] { 1, 1, 10 })));
            Assert.Equal(25, Server.Point(cards(new[] { 13, 12, 5 })));
            // An ace and a king make a blackjack only on an unsplit hand.
            Server.Hand bj = new Server.Hand { bet = 100, cards = cards(new[] { 1, 13 }) }, split21 = new Server.Hand { bet = 100, split = true, cards = cards(new[] { 1, 13 }) };
            Server.Hand bust = new Server.Hand { bet = 100, cards = cards(new[] { 10, 6, 9 }) }, twenty = new Server.Hand { bet = 200, cards = cards(new[] { 10, 10 }) };
            Assert.True(Server.Blackjack(bj));
            Assert.False(Server.Blackjack(split21));
            // Win returns the net change. A blackjack against 19 pays 1.5 × 100 = 150. A split 21
            // pushes against a three-card 21 and beats 20 at even money. A blackjack against the
            // banker's blackjack pushes, while 20 loses its 200.
            Assert.Equal(150, Server.Win(bj, cards(new[] { 10, 9 })));
            Assert.Equal(0, Server.Win(split21, cards(new[] { 10, 1, 10 })));
            Assert.Equal(100, Server.Win(split21, cards(new[] { 10, 10 })));
            Assert.Equal(0, Server.Win(bj, cards(new[] { 1, 12 })));
            Assert.Equal(-200, Server.Win(twenty, cards(new[] { 1, 12 })));
            // A busted player loses the 100 even when the banker busts at 24; against that same
            // banker 20 wins 200, and 20 against 20 pushes.
            Assert.Equal(-100, Server.Win(bust, cards(new[] { 10, 6, 8 })));
            Assert.Equal(200, Server.Win(twenty, cards(new[] { 10, 6, 8 })));
            Assert.Equal(0, Server.Win(twenty, cards(new[] { 10, 5, 5 })));
            // These are the exp marks the level-up and profile tests rely on.
            Assert.Equal(400, Server.LevelExp(2));
            Assert.Equal(1600, Server.LevelExp(3));
        }
    }
}
