/*
 * Exercises the hall's daily rewards through their prefabs. Each test logs a player in over HTTP
 * against an in-process Server, loads the hall canvas, clicks the views, and checks both the
 * client's fields and the server's Account. Sync ties the server clock to the frame loop as t0 +
 * shift + Time.time, so Pass moves both ahead in half-second frames, while Until waits for replies
 * in millisecond frames without moving the countdowns. Tests change the Account directly and call
 * Reread so the client reloads the same values before a view is created.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using Cyrador.Game;
using GameServer;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Games.Tests
{
    /// <summary>The daily bonuses in the hall (sign-in, timed gift, free-chip list, relief fund) through their views against the
    /// GameServer stand-in, whose clock follows the frame loop's (noon today plus Time.time).</summary>
    public class BonusTests : IDisposable
    {
        readonly string data = Path.Combine(Path.GetTempPath(), "bonus-" + Guid.NewGuid().ToString("N"));
        readonly Server s = Server.Start();
        readonly Account a;
        /// <summary>
        /// Noon today is the server time at Time.time zero; shift adds whole days to it.
        /// </summary>
        readonly DateTime t0 = DateTime.Today.AddHours(12);
        TimeSpan shift;
        readonly GameObject canvas;
        /// <summary>
        /// BGHttpRequest's private statics, read by reflection: running holds the requests in
        /// flight by id, and lastId is the latest id issued.
        /// </summary>
        static readonly IDictionary requests = (IDictionary)typeof(BGHttpRequest).GetField("running", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        static readonly FieldInfo lastId = typeof(BGHttpRequest).GetField("lastId", BindingFlags.NonPublic | BindingFlags.Static);

        /// <summary>A returning player in the hall (Tests/Hall, and SCGUI/HallPanel where the sign-in panel opens), its start-up's requests answered.</summary>
        public BonusTests()
        {
            FrameLoop.Reset();
            Application.SetDataFolder(data);
            Configs.UsePort(s.Port);
            s.Now = t0;
            HttpClient http = new HttpClient();
            string login = Configs.HttpServerUrl + "/facebook/mobile.php?duid=bonus-test&name=Lucky";
            // The first login's reply is dropped and the second one parsed; s.Accounts.Single then
            // confirms both logins reached one account.
            http.GetStringAsync(login).Wait();
            UserData.analyzeLoginInfo(http.GetStringAsync(login).Result);
            a = s.Accounts.Single();
            // Loads the player's data, so HallInfo holds the golds and stones the tests compare
            // against.
            Reread();
            Global.goToHall();
            FrameLoop.Step(1);
            // Requests issued after this point get ids above first; the wait below ends once none
            // of them is still running and half a second of frame time has passed.
            int first = (int)lastId.GetValue(null);
            canvas = (GameObject)Object.Instantiate(Resources.Load("Tests/Hall"));
            canvas.name = "Canvas";
            // The sign-in panel is looked for under this SCGUI/HallPanel path.
            new GameObject("HallPanel").AddComponent<RectTransform>().transform.SetParent(new GameObject("SCGUI").transform);
            Assert.True(Until(() => Time.time > 0.5f && !requests.Keys.Cast<int>().Any(id => id > first)));
        }

        public void Dispose()
        {
            s.Stop();
            // The wait is bounded to 200 frames, since the server is already stopped.
            FrameLoop.RunUntil(() => requests.Count == 0, 200);
            FrameLoop.Reset();
            Directory.Delete(data, true);
        }

        /// <summary>
        /// Reloads the player's data after a test has changed the Account.
        /// </summary>
        void Reread() { UserData.handleServerXML(new HttpClient().GetStringAsync(Configs.HttpServerUrl + UserData.param + "&nowver=" + Configs.version).Result); }
        /// <summary>The server's clock at the frame loop's time.</summary>
        void Sync() { s.Now = t0 + shift + TimeSpan.FromSeconds(Time.time); }
        /// <summary>Waits for replies in small frames (by default), so the clocks hardly move meanwhile.</summary>
        bool Until(Func<bool> done, float dt = 0.001f) { return FrameLoop.RunUntil(() => { Sync(); return done(); }, 20000, dt); }
        /// <summary>
        /// Two 0.5 s frames per second, with the server clock synced after each, so countdowns on
        /// both sides advance together; Pass(296) moves both ahead 296 s.
        /// </summary>
        void Pass(int seconds) { for (int i = 0; i < seconds * 2; i++) { FrameLoop.Step(1, 0.5f); Sync(); } }
        static void Click(GameObject go) { ExecuteEvents.Execute(go, new PointerEventData(null), ExecuteEvents.pointerClickHandler); }
        /// <summary>
        /// Instantiates a view prefab under the canvas's HallPanel and returns its component T.
        /// </summary>
        T Put<T>(string view) where T : Component
        {
            GameObject go = (GameObject)Object.Instantiate(Resources.Load(view));
            go.transform.SetParent(canvas.transform.Find("HallPanel"));
            return go.GetComponent<T>();
        }
        static string Board() { return GameIPHONEMessageShowBoard.gameIPHONEMessageShowBoard.GetComponent<GameIPHONEMessageShowBoard>().textLabel.text; }
        /// <summary>
        /// Counts the active lamps among the gift's light panel children.
        /// </summary>
        static bool Lit(HallTimeGift gift, int n) { return gift.caijinlightPanel.transform.Cast<Transform>().Count(l => l.gameObject.activeSelf) == n; }
        /// <summary>
        /// Counts the coin animations currently on the canvas.
        /// </summary>
        int CoinCount() { return canvas.transform.Cast<Transform>().Count(c => c.name == "levelUpGoldAnim(Clone)"); }
        /// <summary>Steps whole seconds until the countdown shows text (the client's clock ticks at its own phase).</summary>
        bool Reach(Func<string> countdown, string text) { return FrameLoop.RunUntil(() => { Sync(); return countdown() == text; }, 8, 0.5f); }

        // ---- Daily sign-in ----

        static FPFreeGoldsDr SignPanel() { GameObject p = GameObject.Find("SCGUI/HallPanel/HallSignPrizePanel(Clone)"); return p == null ? null : p.GetComponent<FPFreeGoldsDr>(); }
        /// <summary>
        /// Sorts the day cells left to right, so index 0 is day 1.
        /// </summary>
        static FPDayDr[] Days(FPFreeGoldsDr panel) { return panel.grid.Cast<Transform>().OrderBy(c => c.localPosition.x).Select(c => c.GetComponent<FPDayDr>()).ToArray(); }

        [Fact]
        public void SignInOpensUntilSignedTodayShowsTheFiveDaysAndPaysOnceADay()
        {
            long golds = HallInfo.instance.player.golds, stones = HallInfo.instance.player.stones, server = a.golds;
            Put<HallTimeGift>("Tests/TimeGift");
            // The panel opens on its own for a player with no sign-in recorded today; 0.02 s
            // frames give its start-up requests time.
            Assert.True(Until(() => SignPanel() != null, 0.02f));
            FPFreeGoldsDr panel = SignPanel();
            FrameLoop.Step(1);
            FPDayDr[] days = Days(panel);
            Assert.Equal(new[] { "1,000chips", "2,000chips", "3,000chips", "5,000chips", "8,000chips" }, days.Select(d => d.goldtext.text));
            Assert.Equal(new[] { "Day 1", "Day 5" }, new[] { days[0].daytxt.text, days[4].daytxt.text });
            Assert.Equal("5gems", days[4].stoneValue.text);
            Assert.True(days[4].stoneValue.gameObject.activeSelf);
            // A first sign-in highlights only day 1.
            Assert.Equal(new[] { true, false, false, false, false }, days.Select(d => d.selectIamge.enabled));
            Assert.Equal("Collect", panel.buttTxt.text);

            Click(panel.sureButt.gameObject);
            Assert.True(Until(() => HallInfo.instance.player.golds == golds + 1000));
            // Day 1 pays 1,000 chips on client and server alike and no gems.
            Assert.Equal(new[] { server + 1000, stones, stones }, new[] { a.golds, HallInfo.instance.player.stones, a.stones });
            Assert.True(days[0].received.gameObject.activeSelf);
            Assert.Equal("Collected", panel.buttTxt.text);
            Assert.False(panel.sureButt.enabled);
            Click(panel.closeButt.gameObject);
            FrameLoop.Step(1);
            Assert.Null(SignPanel());

            // Back in the hall the same day: signed, so no panel; the next day it opens on day 2.
            FPFreeBtDr again = new GameObject("again").AddComponent<FPFreeBtDr>();
            // islogin "1" reports today's sign-in as done, so no panel opens.
            Assert.True(Until(() => again.islogin == "1"));
            FrameLoop.Step(1);
            Assert.Null(SignPanel());
            // One day later on the server clock the panel opens on day 2; its 2,000 brings the
            // total to 1,000 + 2,000 = 3,000.
            shift = TimeSpan.FromDays(1);
            again = new GameObject("nextDay").AddComponent<FPFreeBtDr>();
            Assert.True(Until(() => SignPanel() != null, 0.02f));
            FrameLoop.Step(1);
            Assert.Equal(new[] { false, true, false, false, false }, Days(SignPanel()).Select(d => d.selectIamge.enabled));
            Assert.Equal("2,000chips", Days(SignPanel())[1].goldtext.text);
            Click(SignPanel().sureButt.gameObject);
            Assert.True(Until(() => HallInfo.instance.player.golds == golds + 3000));
            Assert.Equal(server + 3000, a.golds);
        }

        [Fact]
        public void SignInPaysTheGemsWithTheFifthDayOnly()
        {
            // Four days signed up to yesterday make today day 5: 8,000 chips and 5 gems on both
            // sides.
            a.signDay = 4;
            a.signDate = t0.Date.AddDays(-1);
            long golds = HallInfo.instance.player.golds, stones = HallInfo.instance.player.stones, server = a.stones;
            new GameObject("sign").AddComponent<FPFreeBtDr>();
            Assert.True(Until(() => SignPanel() != null, 0.02f));
            FrameLoop.Step(1);
            FPDayDr[] days = Days(SignPanel());
            Assert.True(days[4].selectIamge.enabled);
            Assert.Equal(new[] { "8,000chips", "5gems" }, new[] { days[4].goldtext.text, days[4].stoneValue.text });
            Click(SignPanel().sureButt.gameObject);
            Assert.True(Until(() => HallInfo.instance.player.golds == golds + 8000));
            Assert.Equal(new[] { stones + 5, server + 5 }, new[] { HallInfo.instance.player.stones, a.stones });
        }

        // ---- Timed gift ----

        [Fact]
        public void TimedGiftCountsDownToItsStageLightsALampAndFliesTheCoins()
        {
            long golds = HallInfo.instance.player.golds, server = a.golds;
            HallTimeGift gift = Put<HallTimeGift>("Tests/TimeGift");
            // After 1 s the first stage shows $500 with about five minutes left.
            Pass(1);
            Assert.True(Lit(gift, 0));
            Assert.Equal("$500", gift.ValueText.text);
            Assert.Matches("^0(5:00|4:59)$", gift.timeText.text);
            Assert.True(gift.doingPanel.activeSelf);
            // 1 + 296 = 297 s; Reach then steps to 00:01, one second before the gift is ready.
            Pass(296);
            Assert.True(Reach(() => gift.timeText.text, "00:01"));
            Assert.False(gift.recivePanel.activeSelf);
            Pass(1);
            Assert.True(gift.recivePanel.activeSelf);
            Assert.False(gift.doingPanel.activeSelf);
            Assert.Equal("Collect", gift.recivePanel.transform.Find("Text").GetComponent<Text>().text);

            // Collecting pays 500 on both sides, flies 5 coins and starts stage 2: $1,000 after
            // 10:00.
            Click(gift.ImageButt);
            Assert.True(Until(() => HallInfo.instance.player.golds == golds + 500));
            Assert.Equal(server + 500, a.golds);
            Assert.Equal(5, CoinCount());
            FrameLoop.Step(1);
            Assert.True(Lit(gift, 1));
            Assert.Equal("$1,000", gift.ValueText.text);
            Assert.True(gift.doingPanel.activeSelf);
            Assert.Equal("10:00", gift.timeText.text);
            // Three seconds later the coins are gone, the board reports the 500, and the countdown
            // reads 09:57.
            Pass(3);
            Assert.Equal(0, CoinCount());
            Assert.Equal(LangPack.getLang("getGiftText", "") + 500, Board());
            Assert.Equal("09:57", gift.timeText.text);
        }

        [Fact]
        public void TimedGiftAfterTheFifthStageShowsAllLampsAndOpensTheList()
        {
            // Five stages already taken today: every lamp is on, no countdown runs, and the list
            // row shows 5/5 collected.
            a.tbDate = t0.Date;
            a.tbSeq = 5;
            Reread();
            HallTimeGift gift = Put<HallTimeGift>("Tests/TimeGift");
            Pass(2);
            Assert.True(Lit(gift, 5));
            Assert.False(gift.doingPanel.activeSelf);
            Assert.Equal(Localization.instance.Get("timeReceived"), gift.recivePanel.transform.Find("Text").GetComponent<Text>().text);
            Assert.Equal("Online gift|5/5|ReceButt:Collected", Shown(OpenList(gift)[1]));
        }

        // ---- Free-chip list ----

        HallFreeChipInfo[] OpenList(HallTimeGift gift)
        {
            // A click on the gift while it counts down opens the free-chip list; the list is ready
            // once its five rows exist.
            Click(gift.ImageButt);
            Transform grid = GameObject.Find("Canvas/FreeChipPanel(Clone)").GetComponent<HallFreeChipManger>().grid;
            Assert.True(Until(() => grid.childCount == 5));
            // Two short frames let the rows fill their texts.
            FrameLoop.Step(2, 0.001f);
            return grid.Cast<Transform>().Select(r => r.GetComponent<HallFreeChipInfo>()).ToArray();
        }
        static void CloseList()
        {
            Click(GameObject.Find("Canvas/FreeChipPanel(Clone)").GetComponent<HallFreeChipManger>().closeButt);
            FrameLoop.Step(1, 0.001f);
        }
        static string Shown(HallFreeChipInfo row)
        {
            // Exactly one of the three buttons must be active, or Single throws; the result reads
            // like "Online gift|0/5|doingButt:04:59".
            GameObject b = new[] { row.noReceButt, row.ReceButt, row.doingButt }.Single(g => g.activeSelf);
            return row.nameTxt.text + "|" + row.numText.text + "|" + b.name + ":" + b.transform.Find("Text").GetComponent<Text>().text;
        }

        [Fact]
        public void FreeChipListCountsTheTimeBonusDownAndPaysItAtZero()
        {
            long golds = HallInfo.instance.player.golds;
            HallTimeGift gift = Put<HallTimeGift>("Tests/TimeGift");
            Pass(1);
            HallFreeChipInfo[] rows = OpenList(gift);
            // The five rows in order: sign-in, online gift, relief, like reward, VIP rebate; for
            // this player the relief row shows ReceButt.
            Assert.Equal(new[] { "Daily sign-in||doingButt:View", "Online gift|0/5|doingButt:" + rows[1].doingButt.GetComponentInChildren<Text>().text,
                "Relief chips|Next relief in|ReceButt:" + LangPack.getLang("receive", ""), "Like reward|0/10|doingButt:View", "VIP rebate|0|doingButt:View" }, rows.Select(Shown));
            Assert.Matches("^0(5:00|4:59)$", rows[1].doingButt.GetComponentInChildren<Text>().text);
            Pass(296);
            Assert.True(Reach(() => Shown(rows[1]), "Online gift|0/5|doingButt:00:01"));
            Pass(1);
            Assert.Equal("Online gift|0/5|noReceButt:" + LangPack.getLang("receive", ""), Shown(rows[1]));

            // Collecting from the list pays the same 500 and moves both the row and the hall gift
            // to stage 2.
            Click(rows[1].noReceButt);
            Assert.True(Until(() => HallInfo.instance.player.golds == golds + 500));
            FrameLoop.Step(1, 0.001f);
            Assert.Equal("Online gift|1/5|doingButt:10:00", Shown(rows[1]));
            Assert.True(Lit(gift, 1));
            Assert.Equal("10:00", gift.timeText.text);
        }

        [Fact]
        public void VipRebateIsPaidOnceADayAndOthersGetTheTip()
        {
            HallTimeGift gift = Put<HallTimeGift>("Tests/TimeGift");
            Pass(1);
            // At vip 0 the rebate row's View button only opens an alert dialog.
            Click(OpenList(gift)[4].doingButt);
            Assert.Contains(GameObject.Find("SCGUI").transform.Cast<Transform>(), c => c.name.StartsWith("FP_AlertDialog"));
            CloseList();

            // At vip 2 the row offers 10,000; after payment ReceButt shows, and a reopened list
            // shows View again for the rest of the day.
            a.vip = 2;
            long golds = HallInfo.instance.player.golds, server = a.golds;
            HallFreeChipInfo vip = OpenList(gift)[4];
            Assert.Equal("VIP rebate|10000|noReceButt:" + LangPack.getLang("receive", ""), Shown(vip));
            Click(vip.noReceButt);
            Assert.True(Until(() => vip.ReceButt.activeSelf));
            Assert.Equal(new[] { golds + 10000, server + 10000 }, new[] { HallInfo.instance.player.golds, a.golds });
            CloseList();
            Assert.Equal("VIP rebate|10000|doingButt:View", Shown(OpenList(gift)[4]));
        }

        // ---- Relief fund ----

        void Broke(long golds, long bank) { a.golds = golds; a.bank = bank; Reread(); }

        [Fact]
        public void ReliefFundCountsDownTurnsRedAtTenSecondsAndPaysWhenFree()
        {
            // 400 in chips plus 500 in the bank is 900, under 1,000, so relief is offered after a
            // 05:00 wait.
            Broke(400, 500);
            Hall_ReliefFund relief = Put<Hall_ReliefFund>("Tests/Relief");
            Assert.True(Until(() => relief.AlmsButton.activeSelf));
            Assert.Equal("05:00", relief.timeLabel.text);
            Color yellow = relief.timeLabel.color;
            // After 289 s the label reads 00:11 in its first colour; one second more, at 00:10,
            // the colour changes.
            Pass(289);
            Assert.Equal("00:11", relief.timeLabel.text);
            Assert.Equal(yellow, relief.timeLabel.color);
            Pass(1);
            Assert.Equal("00:10", relief.timeLabel.text);
            Assert.NotEqual(yellow, relief.timeLabel.color);
            // Too early: the server refuses.
            Click(relief.AlmsButton);
            // Tapping before the wait is over brings the getGiftText1 refusal on the message
            // board.
            Assert.True(Until(() => GameIPHONEMessageShowBoard.gameIPHONEMessageShowBoard != null));
            Assert.Equal(LangPack.getLang("getGiftText1", ""), Board());
            // After 10 s more the label reads Free; the 2,000 paid takes 400 to 2,400 on the
            // client, the server and the hall label.
            Pass(10);
            Assert.Equal("Free", relief.timeLabel.text);
            Assert.True(relief.timebg2.enabled);
            Click(relief.AlmsButton);
            Assert.True(Until(() => !relief.AlmsButton.activeSelf));
            Assert.Equal(LangPack.getLang("getGiftText", "") + 2000, Board());
            Assert.Equal(new[] { 2400L, 2400L }, new[] { HallInfo.instance.player.golds, a.golds });
            Assert.Equal("2,400", HallPlayerInfoManger.intance.goldsValue.text);
        }

        [Fact]
        public void ReliefIsOfferedOnlyUnderAThousandInChipsAndBankAndTheListPaysItToo()
        {
            // The client asks only under 1000 (the server here would pay: it sees nothing).
            Broke(0, 0);
            // On the client, 500 + 500 is exactly 1,000, not under it, so no relief button
            // appears.
            HallInfo.instance.player.golds = 500;
            HallInfo.instance.player.bank = 500;
            Hall_ReliefFund relief = Put<Hall_ReliefFund>("Tests/Relief");
            Pass(2);
            Assert.False(relief.AlmsButton.activeSelf);
            Object.Destroy(relief.gameObject);

            // 499 + 500 = 999, so relief is offered.
            Broke(499, 500);
            relief = Put<Hall_ReliefFund>("Tests/Relief");
            Assert.True(Until(() => relief.AlmsButton.activeSelf));
            HallTimeGift gift = Put<HallTimeGift>("Tests/TimeGift");
            Pass(1);
            // The list's relief row counts the same five-minute wait; paying 2,000 takes 499 to
            // 2,499.
            HallFreeChipInfo row = OpenList(gift)[2];
            Assert.Matches("^Relief chips\\|Next relief in\\|doingButt:04:5[89]$", Shown(row));
            Pass(296);
            Assert.True(Reach(() => Shown(row), "Relief chips|Next relief in|doingButt:00:01"));
            Pass(1);
            Assert.Equal("Relief chips|Next relief in|noReceButt:" + LangPack.getLang("receive", ""), Shown(row));
            Click(row.noReceButt);
            Assert.True(Until(() => HallInfo.instance.player.golds == 2499));
            Assert.Equal(2499, a.golds);
            // The list is drawn again: no longer broke.
            Transform grid = GameObject.Find("Canvas/FreeChipPanel(Clone)").GetComponent<HallFreeChipManger>().grid;
            // The list is rebuilt, so the wait is for a new row object at index 2.
            Assert.True(Until(() => grid.childCount == 5 && grid.GetChild(2) != row.transform));
            FrameLoop.Step(1, 0.001f);
            Assert.Equal("Relief chips|Next relief in|ReceButt:" + LangPack.getLang("receive", ""), Shown(grid.GetChild(2).GetComponent<HallFreeChipInfo>()));
        }
    }
}
