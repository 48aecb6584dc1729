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
    /// <summary>The hall's bonuses and activities through their views against the GameServer stand-in, HallInfo.systime running on the frame loop.</summary>
    public class ActivityTests : IDisposable
    {
        /// <summary>
        /// A fresh folder per test instance, named by a new GUID, so files one test writes under
        /// the data folder cannot be read by another; Dispose deletes it with everything in it.
        /// </summary>
        readonly string data = Path.Combine(Path.GetTempPath(), "activity-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// xUnit builds a new instance of this class for each test, so each test gets its own
        /// server, port and account; Dispose stops it.
        /// </summary>
        readonly Server s = Server.Start();
        /// <summary>
        /// The one account the constructor's login creates. Tests set its fields to choose what the
        /// server answers and read them back to see what the client made the server do.
        /// </summary>
        readonly Account a;

        /// <summary>
        /// The order matters. FrameLoop is cleared before anything registers with it. The data
        /// folder and port are set before the first request. The XML request is built from
        /// UserData.param, so the login reply must be parsed first. The Canvas comes last because
        /// View parents its instances under it.
        /// </summary>
        public ActivityTests()
        {
            FrameLoop.Reset();
            Application.SetDataFolder(data);
            Configs.UsePort(s.Port);
            HttpClient http = new HttpClient();
            // The login name "Lucky" is the nickname the ranking tests later expect to see for
            // this account.
            UserData.analyzeLoginInfo(http.GetStringAsync(Configs.HttpServerUrl + "/facebook/mobile.php?duid=activity-test&name=Lucky").Result);
            // Single fails the test unless the login left exactly one account on the server.
            a = s.Accounts.Single();
            UserData.handleServerXML(http.GetStringAsync(Configs.HttpServerUrl + UserData.param + "&nowver=" + Configs.version).Result);
            new GameObject("Canvas").AddComponent<RectTransform>();
        }

        public void Dispose()
        {
            // Reset before stopping the server, so tweens and delayed calls left by this test
            // cannot fire into the next one or into a stopped server.
            FrameLoop.Reset();
            s.Stop();
            Directory.Delete(data, true);
        }

        /// <summary>
        /// Sends the click straight to the object through the event system, with no raycast, so the
        /// object needs no graphic, camera or EventSystem to be hit.
        /// </summary>
        static void Click(GameObject go) { ExecuteEvents.Execute(go, new PointerEventData(null), ExecuteEvents.pointerClickHandler); }
        /// <summary>
        /// Loads the prefab by its Resources path, instantiates it, and hangs it under the Canvas
        /// built in the constructor; the instance keeps Unity's "(Clone)" suffix.
        /// </summary>
        static GameObject View(string path)
        {
            GameObject go = (GameObject)Object.Instantiate(Resources.Load(path));
            go.transform.SetParent(GameObject.Find("Canvas").transform);
            return go;
        }
        /// <summary>
        /// Reads the Text on the child named "Text" under the given path; a missing child ends in a
        /// NullReferenceException, not a failed assertion.
        /// </summary>
        static string Label(GameObject panel, string path) { return panel.transform.Find(path + "/Text").GetComponent<Text>().text; }
        /// <summary>
        /// FrameDelayCall's private static list of pending calls, read once when this class is
        /// first used. It tracks the pending calls only as long as FrameDelayCall keeps the same
        /// list object in that field.
        /// </summary>
        static readonly IList delayed = (IList)typeof(FrameDelayCall).GetField("calls", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        [Fact]
        public void FirstPayBonusShowsItsPrizeAndIsClaimedOnceAfterTheFirstPayment()
        {
            // The client's gold before the claim; the later assertion expects exactly this plus
            // the 100,000 prize.
            long golds = HallInfo.instance.player.golds;
            new GameObject("HallManager").AddComponent<HallSceneManager>().enabled = false;    // the hall's pop-up queue, not started
            GameObject panel = View("firstBuyChipGiftPanel");
            // After the first frame the inner panel is still hidden. It only shows once RunUntil
            // has let the reply arrive; RunUntil gives false when its frames run out, and
            // Assert.True turns that into a failure.
            FrameLoop.Step();
            Assert.False(panel.transform.Find("panle").gameObject.activeSelf);
            Assert.True(FrameLoop.RunUntil(() => panel.transform.Find("panle").gameObject.activeSelf));
            // Before any payment the panel shows the prize with thousands separators and labels
            // the button "Top up".
            Assert.Equal(new[] { "100,000", "50", "Top up" }, new[] { Label(panel, "panle/golds"), Label(panel, "panle/stones"), Label(panel, "panle/GetBonus") });
            // Not paid yet: the button only closes the panel; the server still refuses the claim.
            Click(panel.transform.Find("panle/GetBonus").gameObject);
            // One frame lets the Destroy take effect; Unity's overloaded == then makes the
            // destroyed panel compare equal to null.
            FrameLoop.Step();
            Assert.True(panel == null);
            Assert.Equal(0, a.first_pay_bonus);

            // Marks the payment as made on the server. 1 is the paid-but-unclaimed state; the
            // claim should move it to 2 on both sides.
            a.first_pay_bonus = 1;
            panel = View("firstBuyChipGiftPanel");
            Assert.True(FrameLoop.RunUntil(() => Label(panel, "panle/GetBonus") == "Collect"));
            Click(panel.transform.Find("panle/GetBonus").gameObject);
            Assert.True(FrameLoop.RunUntil(() => panel == null));
            // The claim pays 100,000 gold once and sets first_pay_bonus to 2 in the client's
            // player as well as on the server.
            Assert.Equal(new long[] { golds + 100000, 2 }, new[] { HallInfo.instance.player.golds, HallInfo.instance.player.first_pay_bonus });
            Assert.Equal(2, a.first_pay_bonus);
            // The claim also leaves an alert dialog under the Canvas, found by its name prefix.
            Assert.Contains(GameObject.Find("Canvas").transform.Cast<Transform>(), c => c.name.StartsWith("FP_AlertDialog_"));
        }

        [Fact]
        public void TurnPlateTimerFollowsItsWindowsWithOnePollerBetweenThem()
        {
            // A fixed clock, so the two windows below are exact: the first runs from now to now+3,
            // the second from now+30 to now+40.
            int now = 1500000000;
            HallInfo.instance.systime = now;
            HallInfo.instance.player.activity_time = new ArrayList {
                new Hashtable { { "start_time", now }, { "end_time", now + 3 } }, new Hashtable { { "start_time", now + 30 }, { "end_time", now + 40 } } };
            HallStartTurnPlateData timer = new GameObject("turnplate").AddComponent<HallStartTurnPlateData>();
            // isStart is private; reflection lets the test see whether the timer thinks a window
            // is open.
            FieldInfo isStart = typeof(HallStartTurnPlateData).GetField("isStart", BindingFlags.NonPublic | BindingFlags.Instance);
            // A single frame is enough here because systime already lies inside the first window.
            FrameLoop.Step();
            Assert.True((bool)isStart.GetValue(timer));
            // The window closes at +3; from then on one retry at a time waits for the next window.
            Assert.True(FrameLoop.RunUntil(() => !(bool)isStart.GetValue(timer), 500, 0.05f));
            // Another 20 s brings the clock to about +23, still between the windows. Exactly one
            // delayed call must be pending then: the single retry. Two or more would mean the
            // retries pile up.
            FrameLoop.Step(400, 0.05f);
            Assert.Single(delayed);
            // The next 20 s reach +30. The timer must have started again, and systime must lie in
            // the second window's first 5 seconds.
            Assert.True(FrameLoop.RunUntil(() => (bool)isStart.GetValue(timer), 400, 0.05f));
            Assert.InRange(HallInfo.instance.systime, now + 30, now + 35);
        }

        [Fact]
        public void PropBadgeCountsThePolishingCardsOfEachReplyAfresh()
        {
            // Gives the account two of prop 31, the polishing card, so the badge should count 2.
            s.AddProp(a, 31, 2);
            HallInfo.instance.pointInfo = new HallHotPointInfo();
            // Two rounds with the same stock. The count must be 2 after each reply, not 4 after
            // the second, so a reply must not add to the count of the one before.
            for (int i = 0; i < 2; i++)
            {
                // Cleared so that RunUntil waits for a new reply and not the one left from the
                // round before.
                FPanelData.ProplistStr = null;
                HallStartAllPointUrl.DiamondListUrl();
                Assert.True(FrameLoop.RunUntil(() => FPanelData.ProplistStr != null));
                Assert.Equal(2, HallInfo.instance.pointInfo.propPointNum);
            }
        }

        [Fact]
        public void FeedbackListsAnswersUnderTheirQuestionsAndSendsANewOne()
        {
            // The second question has an empty answer, which the list must show as still
            // unanswered.
            a.feedback.Add(new[] { "How do I bank?", "Use the bank tab." });
            a.feedback.Add(new[] { "Lost chips", "" });
            // Base.init changes these global layout flags. They are restored in the finally, even
            // if OnPress throws, so later tests see the layout they had.
            bool[] layout = { Base.IOS_IPHONE, Base.IOS_IPAD, Base.PC };
            Base.init();                                  // the phone layout: Android at 1280x720
            // The support button instantiates its panel under this object; the lookup two lines
            // down relies on it.
            new GameObject("Panel");
            try { new GameObject("SupportButton").AddComponent<HallsSupportsDr>().SendMessage("OnPress", true); }
            finally { Base.IOS_IPHONE = layout[0]; Base.IOS_IPAD = layout[1]; Base.PC = layout[2]; }
            GameObject panel = GameObject.Find("Panel/FPanel-Supports(Clone)");
            Assert.Equal(new Vector3(FPanelHelper.scrW(), 0, -200), panel.transform.localPosition);
            Transform table = panel.transform.Find("List/Table");
            // The rows listed top to bottom: a higher y comes first by sorting on the negated y,
            // and each row is read by the content of its item.
            Func<string[]> rows = () => table.Cast<Transform>().OrderBy(r => -r.localPosition.y).Select(r => r.GetComponent<FPQuestionItemDr>().content).ToArray();
            // Four rows means two questions and two answers. The extra frame lets the table lay
            // them out before their order is read.
            Assert.True(FrameLoop.RunUntil(() => table.childCount == 4));
            FrameLoop.Step();
            // The newest question comes first. Its empty answer shows the language pack's
            // question_answer text in its place; the older question follows with its answer.
            Assert.Equal(new[] { "Lost chips", LangPack.getLang("question_answer"), "How do I bank?", "Use the bank tab." }, rows());

            UIInputSysfont input = panel.transform.Find("Input").GetComponent<UIInputSysfont>();
            input.text = "Where is my bonus?";
            panel.transform.Find("Send").SendMessage("OnClick");
            input.text = "And";    // still typing when the reply comes: the row shows what was sent
            // Six rows means the sent question has been added along with its answer row. The next
            // frame lays them out.
            Assert.True(FrameLoop.RunUntil(() => table.childCount == 6));
            FrameLoop.Step();
            Assert.Equal("Where is my bonus?", rows()[0]);
            Assert.Equal("Where is my bonus?", a.feedback.Last()[0]);
            // The row, the server and the cleared input show that the sent text was taken when
            // Send was clicked, not when the reply came.
            Assert.Equal("", input.text);
        }

        /// <summary>
        /// Requests the server XML again with the login's parameters, so a changed s.Now or account
        /// reaches HallInfo, systime included.
        /// </summary>
        void Reread() { UserData.handleServerXML(new HttpClient().GetStringAsync(Configs.HttpServerUrl + UserData.param + "&nowver=" + Configs.version).Result); }
        /// <summary>
        /// BGHttpRequest's private static table of running requests, keyed by their int id, read
        /// once through reflection.
        /// </summary>
        static readonly IDictionary requests = (IDictionary)typeof(BGHttpRequest).GetField("running", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        /// <summary>No request made after the one numbered since is running (an earlier test's may be left over).</summary>
        static bool Idle(int since) { return requests.Keys.Cast<int>().All(id => id <= since); }
        static int LastRequest() { return (int)typeof(BGHttpRequest).GetField("lastId", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); }

        [Fact]
        public void TurnPlateActivityCountsDownToItsCloseThenShowsItClosedWithTheLastFivePrizes()
        {
            // Enough gems and chips for the six spins below.
            a.stones = 100; a.golds = 300000;
            // Six spins are made over plain HTTP, so the server holds six prize records; the panel
            // must list only the last five.
            for (int i = 0; i < 6; i++) new HttpClient().GetStringAsync(Configs.HttpServerUrl + "/main/ajax.php?ac=turnPlate&sk=" + a.sessionKey).Wait();
            // Thirteen seconds before today's first turn-plate window closes; Reread passes this
            // time on to systime.
            s.Now = DateTime.Today + s.TurnPlateOpen[0] + s.TurnPlateLength - TimeSpan.FromSeconds(13);
            Reread();
            HallTurnPlateTimeInfo spin = View("HallNewActivePanel").GetComponentInChildren<HallTurnPlateTimeInfo>();
            Assert.True(FrameLoop.RunUntil(() => spin.grid.childCount == 5));
            // Each row reads as nickname, "Collect", amount with separators, unit, two spaces,
            // then date and time to the minute.
            Assert.All(spin.grid.Cast<Transform>(), r => Assert.Matches(@"^Lucky Collect [\d,]+ (chips|gems)  \d{4}-\d\d-\d\d \d\d:\d\d$", r.GetComponent<Text>().text));
            // Five rows 20 apart, centred on y 0.
            Assert.Equal(new[] { 40f, 20f, 0f, -20f, -40f }, spin.grid.Cast<Transform>().Select(r => r.localPosition.y));
            Assert.False(spin.noSpintip.activeSelf);
            // Open: the countdown to the close, gold above 10 s, red at 10 s and under.
            Assert.True(spin.hotImage.enabled);
            Assert.Equal(new[] { "Ends in", "On now" }, new[] { spin.turnPlateTimeTip.text, spin.buttTimeVale.text });
            // At most 13 s are left, and a few frames may already have passed, so the countdown
            // shows 10 to 13 seconds.
            Assert.Matches("^00:00:1[0-3]$", spin.turnTime.text);
            // While more than 10 s remain, the red channel is below 1. The wait further down holds
            // until it reaches 1, the red colour for the last ten seconds.
            Assert.Equal(0.9372549f, spin.turnTime.color.r, 3);
            // Entering the room goes through this socket handler, so it must exist before the
            // click.
            new GameObject("Socket").AddComponent<BlackJackSocketHandler>();
            Click(spin.enterButt.gameObject);
            // Up to 10 s until the server lists a game client of this account in room4. s.Sync is
            // held because the server's own threads change that list.
            Assert.True(FrameLoop.RunUntil(() => { lock (s.Sync) return s.GameClients.Any(c => c.account == a && c.roomid == "room4"); }, 200, 0.05f));
            Assert.True(FrameLoop.RunUntil(() => spin.turnTime.color.r == 1f, 200, 0.05f));
            Assert.Matches("^00:00:(10|0[1-9])$", spin.turnTime.text);
            // The second it closes (systime == end_time): closed, and it stays so; entering is refused.
            Assert.True(FrameLoop.RunUntil(() => spin.turnPlateTimeTip.text == LangPack.getLang("BJRoomResult9"), 400, 0.05f));
            Assert.Equal(new[] { "", "" }, new[] { spin.turnTime.text, spin.buttTimeVale.text });
            Assert.False(spin.hotImage.enabled);
            // Two more seconds in which no later tick may reopen the closed state.
            FrameLoop.Step(40, 0.05f);
            Assert.Equal(LangPack.getLang("BJRoomResult9"), spin.turnPlateTimeTip.text);
            Click(spin.enterButt.gameObject);
            // Entering after the close gives an alert dialog under the Canvas instead of a room.
            Assert.Contains(GameObject.Find("Canvas").transform.Cast<Transform>(), c => c.name.StartsWith("FP_AlertDialog_"));
        }

        [Fact]
        public void LottoRankingListsTodaysWinnersOneRowEachWithItsOwnAvatar()
        {
            // Ranked by win: Bea 80,000, Cid 50,000, Lucky 30,000, Dan 10,000. Today's sum is
            // 170,000.
            string[] names = { "Bea", "Cid", "Lucky", "Dan" };
            long[] won = { 80000, 50000, 30000, 10000 };
            a.lotto = 30000;
            // Index 2 is skipped because Lucky is the test's own account, set above.
            foreach (int i in new[] { 0, 1, 3 }) s.NewAccount("guest", "lotto-" + i, names[i]).lotto = won[i];
            // The hall's lotto panel is a scene object (NGUI): the row fields of Hall_ToplottoItemRefesh are the row view's
            // own, as the scene's were: each row is set on the view and then cloned from it.
            GameObject row = (GameObject)Resources.Load("Hall_TopLotttoItem");
            GameObject hall = new GameObject("Hall"), lotto = new GameObject("TopLotto"), freeGems = new GameObject("FreeGems"), grid = new GameObject("Grid");
            hall.AddComponent<BJGameOptionsController>();
            // Both panels start hidden; opening must show the lotto panel, which is asserted after
            // the click.
            lotto.SetActive(false); freeGems.SetActive(false);
            lotto.transform.SetParent(hall.transform); freeGems.transform.SetParent(hall.transform);
            GameObject values = new GameObject("values");
            values.AddComponent<Hall_TopLottoValue>();
            Hall_ToplottoItemRefesh list = values.AddComponent<Hall_ToplottoItemRefesh>();
            list.nickname = row.transform.Find("nickname").GetComponent<UISysFontLabel>(); list.changes = row.transform.Find("changes").GetComponent<UILabel>();
            list.RankNum = row.transform.Find("RankNum").GetComponent<UILabel>(); list.Top_lottoSprite = row.transform.Find("Top_lottoSprite").GetComponent<UISprite>();
            list.Bg = row.transform.Find("Bg").gameObject; list.Sumcahnges = new GameObject("sum").AddComponent<UILabel>(); list.ToplottoGrid = grid;
            Hall_openTopLotto open = new GameObject("openButton").AddComponent<Hall_openTopLotto>();
            open.Hall = hall; open.Hall_TopLottoPrefab = lotto; open.Hall_FreeGemsPrefab = freeGems;
            // A loading view appears at once. The wait below holds until today's sum has arrived
            // and that view is gone.
            Assert.NotNull(GameObject.Find("Load(login)(Clone)"));
            Assert.True(FrameLoop.RunUntil(() => Hall_TopLottoValue.todaysum == "170000" && GameObject.Find("Load(login)(Clone)") == null));

            open.SendMessage("OnClick");
            Assert.True(FrameLoop.RunUntil(() => grid.transform.childCount == 4 && hall.GetComponent<BJGameOptionsController>().isShow && lotto.activeSelf));
            Assert.Equal("170000", list.Sumcahnges.Text);
            for (int i = 0; i < 4; i++)
            {
                Transform r = grid.transform.GetChild(i);
                // For row i: its name and its win in NGUI colour markup; Bg shown on even rows; y
                // of -80·i; a sprite for the top three. Rows 0 to 2 name sprites Hall_TopLotto_1
                // to _3; row 3 has no sprite and RankNum "4".
                Assert.Equal(new object[] { names[i], "Won [FCCD4B]" + won[i] + "[-]", i % 2 == 0, -80f * i, i < 3, i < 3 ? "Hall_TopLotto_" + (i + 1) : "" + (i + 1) },
                    new object[] { r.Find("nickname").GetComponent<UISysFontLabel>().Text, r.Find("changes").GetComponent<UILabel>().Text, r.Find("Bg").gameObject.activeSelf,
                        r.localPosition.y, r.Find("Top_lottoSprite").GetComponent<UISprite>().enabled,
                        i < 3 ? r.Find("Top_lottoSprite").GetComponent<UISprite>().spriteName : r.Find("RankNum").GetComponent<UILabel>().Text });
                // Cloned rows must not each bring a UIPanel of their own.
                Assert.Null(r.GetComponent<UIPanel>());
            }
            // Each row swaps its own Profile sprite for its player's avatar.
            Assert.True(FrameLoop.RunUntil(() => grid.transform.Cast<Transform>().All(r => r.Find("Profile") == null)));
            for (int i = 0; i < 4; i++)
            {
                UITexture avatar = grid.transform.GetChild(i).GetComponentInChildren<UITexture>();
                // The expected colour is the first three bytes of the MD5 hex of that row's
                // username. The first pixel matching it shows each row got its own player's avatar
                // and not a neighbour's.
                byte[] c = Convert.FromHexString(Server.Md5(s.Accounts.Single(x => x.nickname == names[i]).username).Substring(0, 6));
                Color px = ((Texture2D)avatar.mainTexture).GetPixels()[0];
                Assert.Equal(new[] { (int)c[0], c[1], c[2] }, new[] { Mathf.RoundToInt(px.r * 255), Mathf.RoundToInt(px.g * 255), Mathf.RoundToInt(px.b * 255) });
                Assert.Equal(new Vector3(-150, 0, -1), avatar.transform.localPosition);
            }

            // Opened again after a new win: the list shows the fresh ranking.
            s.NewAccount("guest", "lotto-4", "Eve").lotto = 90000;
            // Opened a second time, with a new top winner at 90,000.
            open.SendMessage("OnClick");
            // Up to 300 frames for five rows. Eve tops the list and the sum grows to 170,000 +
            // 90,000 = 260,000.
            Assert.True(FrameLoop.RunUntil(() => grid.transform.childCount == 5, 300));
            Assert.Equal("Eve", grid.transform.GetChild(0).Find("nickname").GetComponent<UISysFontLabel>().Text);
            Assert.Equal("260000", list.Sumcahnges.Text);
        }

        [Fact]
        public void LikesRankingShowsTheTopThreeAndPaysMyPrizeOnceIntoTheRebateDialog()
        {
            // Likes of 9, 5 and 2 put Bea first, this account (Lucky) second and Cid third.
            Account bea = s.NewAccount("guest", "likes-b", "Bea"), cid = s.NewAccount("guest", "likes-c", "Cid");
            bea.likesGot = 9; a.likesGot = 5; cid.likesGot = 2;
            // The rebate dialog is expected under the Canvas, which carries this helper.
            GameObject.Find("Canvas").AddComponent<UGUI_RootHelper>();
            long stones = HallInfo.instance.player.stones;
            HallDianZanInfoPanel likes = View("HallNewActivePanel").GetComponentInChildren<HallDianZanInfoPanel>();
            Assert.True(FrameLoop.RunUntil(() => likes.pointPanel.childCount == 3));
            // The three names, then the three like counts, in rank order.
            Assert.Equal(new[] { "Bea", "Lucky", "Cid", "9", "5", "2" }, likes.topNickname.Concat(likes.topPointtimes).Select(t => t.text));
            Assert.Equal("Likes\n5", likes.my_Rank.text);
            // The prizes by place: chips, gems, a polishing card.
            Assert.Equal(new[] { "1", "2", "31" }, likes.pointPanel.Cast<Transform>().Select(p => p.Cast<Transform>().Single(c => c.gameObject.activeSelf).name));
            // First place pays 100,000 chips and second 20 gems, so this account's claim is worth
            // 20 gems.
            Assert.Equal(new[] { "100000", "20" }, new[] { likes.pointPanel.GetChild(0).Find("1/Text"), likes.pointPanel.GetChild(1).Find("2/Text") }.Select(t => t.GetComponent<Text>().text));
            Assert.True(likes.receiveButt.enabled && likes.hotImage.enabled);

            Click(likes.receiveButt.gameObject);
            Assert.True(FrameLoop.RunUntil(() => GameObject.Find("Canvas/RebateDialogPrefab(Clone)") != null));
            RebateDialog dialog = GameObject.Find("Canvas/RebateDialogPrefab(Clone)").GetComponent<RebateDialog>();
            // The dialog for this claim shows only gems, centred at the origin, with the chips
            // part hidden.
            Assert.Equal(new object[] { "Rewards collected", true, "20", Vector3.zero, false }, new object[] { dialog.title.text, dialog.stoneParent.gameObject.activeSelf,
                dialog.stoneParent.Find("Text").GetComponent<Text>().text, dialog.stoneParent.localPosition, dialog.chipParent.gameObject.activeSelf });
            // The 20 gems reach the client's player and the server account alike.
            Assert.Equal(new[] { stones + 20, stones + 20 }, new[] { HallInfo.instance.player.stones, a.stones });
            Assert.False(likes.receiveButt.enabled || likes.hotImage.enabled);
            Click(dialog.surebutt.gameObject);
            FrameLoop.Step();
            Assert.True(dialog == null);
            // Once a day: the panel opened again offers no claim.
            likes = View("HallNewActivePanel").GetComponentInChildren<HallDianZanInfoPanel>();
            Assert.True(FrameLoop.RunUntil(() => likes.pointPanel.childCount == 3));
            Assert.False(likes.receiveButt.enabled);
        }

        [Fact]
        public void RebateDialogLaysOutSeveralPrizesThreeToARow()
        {
            RebateDialog dialog = View("RebateDialogPrefab").GetComponent<RebateDialog>();
            RebateDialog.RebateCardsInfo cards = new RebateDialog.RebateCardsInfo();
            // One card id is given as a string and one as an int; both must be laid out.
            cards.pidlist.Add("31"); cards.pidlist.Add(39);
            dialog.ShowPrizePanel("Prizes", new RebateDialog.RebateChipsInfo { golds = 1500000 }, new RebateDialog.RebateStonesInfo { num = 30 }, cards);
            // Three to a row, 150 apart: the fourth prize (index 3) wraps to column 0 of the
            // second row, at x -150 and y 50 - 100 = -50.
            Assert.Equal(new[] { new Vector3(-150, 50, 0), new Vector3(0, 50, 0), new Vector3(150, 50, 0), new Vector3(-150, -50, 0) },
                new[] { "chips", "stones", "31", "39" }.Select(n => dialog.prizeContral.Find(n).localPosition));
            // Chips are shown with thousands separators, gems as a plain number.
            Assert.Equal(new[] { "1,500,000", "30" }, new[] { dialog.chipParent, dialog.stoneParent }.Select(p => p.GetComponentInChildren<Text>().text));
            Assert.True(dialog.prizeContral.Cast<Transform>().All(c => c.gameObject.activeSelf));
        }

        [Fact]
        public void ActivityCentreShowsTheLikesActivityAndItsRechargeEntryOpensTheShop()
        {
            // The shop is built first so that the recharge entry can find it.
            HallShopManger shop = Shop();
            GameObject panel = View("HallNewActivePanel");
            HallActiveManger centre = panel.GetComponent<HallActiveManger>();
            FrameLoop.Step();
            // A loading placeholder is added on the first frame and must be gone once the centre
            // has its activity.
            Assert.Contains(panel.transform.Cast<Transform>(), c => c.name.StartsWith("loadPanel___"));
            Assert.True(FrameLoop.RunUntil(() => centre.buttName.text == "Likes ranking"));
            Assert.DoesNotContain(panel.transform.Cast<Transform>(), c => c.name.StartsWith("loadPanel___"));
            Assert.Equal("The most liked players of the day win chips, gems and cards.", centre.dianZanScrip.msg.text);
            Assert.True(FrameLoop.RunUntil(() => centre.dianZanScrip.photoImage.texture != null));
            // The activity's photo must be loaded, at its full width of 200.
            Assert.Equal(200, centre.dianZanScrip.photoImage.texture.width);

            NormalActiveInfoPanel recharge = panel.GetComponentInChildren<NormalActiveInfoPanel>();
            Click(recharge.enterButt.gameObject);
            // The recharge entry's hot dot goes off at once, in the click itself; the panel is
            // destroyed a frame later.
            Assert.False(recharge.hallActivePanel.hotImage.enabled);
            FrameLoop.Step();
            Assert.True(panel == null);
            // Using the recharge entry stores 1 under "recharge" in PlayerPrefs.
            Assert.Equal(1, PlayerPrefs.GetInt("recharge"));
            Assert.True(shop.AlllistPanel.activeSelf);

            panel = View("HallNewActivePanel");
            FrameLoop.Step();
            Click(panel.GetComponent<HallActiveManger>().closeButt.gameObject);
            FrameLoop.Step();
            Assert.True(panel == null);
        }

        /// <summary>The lobby's shop under "Panel", where the web activities look for it.</summary>
        static HallShopManger Shop()
        {
            HallShopManger shop = View("ShopPrefab").GetComponent<HallShopManger>();
            // Renamed without its "(Clone)" suffix so a lookup by name finds it. The parent is set
            // after View, so the shop ends up under a new "Panel" and not the Canvas.
            shop.name = "ShopPrefab";    // a scene object, as in the hall
            shop.transform.SetParent(new GameObject("Panel").transform);
            return shop;
        }

        [Fact]
        public void WorldCupIconFollowsTheLoginConfigsAndItsPageOpensClosesAndLeadsToTheShop()
        {
            Func<bool, WorldCupAct> hall = on => {
                // Sets the login config and logs in again, so the flag reaches the client before
                // the icon is built.
                s.Configs["worldCup"] = on ? "1" : "0";
                UserData.analyzeLoginInfo(new HttpClient().GetStringAsync(Configs.HttpServerUrl + "/facebook/mobile.php?duid=activity-test").Result);
                // The NGUI hall's icon (host-built): the icon, its twinkling star, the tip and the page's panel.
                GameObject root = new GameObject("hall"), icon = new GameObject("worldCup");
                // The root stays inactive while components are added. Unity then holds back their
                // Awake and OnEnable until the activation below, when every field is already set.
                root.SetActive(false);
                icon.transform.SetParent(root.transform);
                icon.AddComponent<UIAnchor>();
                WorldCupAct act = icon.AddComponent<WorldCupAct>();
                Func<string, GameObject> child = n => { GameObject g = new GameObject(n); g.transform.SetParent(icon.transform); g.AddComponent<UISprite>(); return g; };
                child("show_worldCup").transform.localScale = new Vector3(80, 80, 1);
                act.jumpingStar = child("star").GetComponent<UISprite>(); act.jumpingStar.gameObject.SetActive(false);
                act.ActiveNew = child("new").GetComponent<UISprite>(); act.tip = child("tip"); act.tipbg = child("tipbg"); act.tiplb = child("tiplb");
                act.Texture_hall_bg = new GameObject("bg").AddComponent<UIWidget>();
                act.webView = new GameObject("web").AddComponent<WebViewObject>();
                act.detailPanel = new GameObject("detail");
                ActivityManager m = root.AddComponent<ActivityManager>();
                m.hallPanel = root; m.worldcupPrefab = icon;
                root.SetActive(true);
                // One frame runs the components' Start.
                FrameLoop.Step();
                return act;
            };
            // With the flag off, the icon deactivates itself.
            Assert.False(hall(false).gameObject.activeSelf);
            WorldCupAct wc = hall(true);
            HallShopManger shop = Shop();
            Assert.True(wc.gameObject.activeSelf);
            Assert.Equal(-5, wc.transform.localPosition.z);
            // Stars twinkle around the icon for a second each.
            Func<int> stars = () => wc.transform.Cast<Transform>().Count(c => c.name == "star(Clone)");
            // After 100 frames and again after 200, 20 to 50 star clones must be alive, so stars
            // both keep coming and go again.
            FrameLoop.Step(100);
            int shining = stars();
            FrameLoop.Step(100);
            Assert.InRange(stars(), 20, 50);
            Assert.InRange(shining, 20, 50);

            wc.ShowOrHideWCDetails();
            // Opening the details shows the web view and the detail panel, and the manager reports
            // the panel as showing.
            Assert.True(ActivityManager.IsShowingWorldCupPanel() && wc.webView.visible && wc.detailPanel.activeSelf);
            // The page served at the web view's URL is the one for the default language.
            Assert.Equal("<html><body><h1>World cup (" + LangPack.defaultLang + ")</h1></body></html>", new HttpClient().GetStringAsync(wc.webView.url).Result);
            // The close message goes in through Server.Escape, while the offer message below goes
            // in raw; the page's handler must act on both.
            wc.webView.Call(Server.Escape("{\"close\":true}"));
            Assert.False(ActivityManager.IsShowingWorldCupPanel() || wc.webView.visible || wc.detailPanel.activeSelf);
            // The page's monthly offer leads to the shop on its gems tab.
            wc.ShowOrHideWCDetails();
            wc.webView.Call("{\"monthPromotion\":\"true\"}");
            // The offer closes the page before opening the shop.
            Assert.False(wc.webView.visible || wc.detailPanel.activeSelf);
            Assert.True(shop.gameObject.activeSelf && shop.AlllistPanel.activeSelf);
            Assert.Equal(new[] { false, true }, new[] { shop.buyChipPanel.parent.gameObject.activeSelf, shop.buyStonePanel.parent.gameObject.activeSelf });

            // The thanksgiving pop-up leads to it on the chips tab and goes.
            Thanksgiving thanks = View("RebateDialogPrefab").AddComponent<Thanksgiving>();
            thanks.MoveShop();
            Assert.Equal(new[] { true, false }, new[] { shop.buyChipPanel.parent.gameObject.activeSelf, shop.buyStonePanel.parent.gameObject.activeSelf });
            // The pop-up must destroy itself within 10 frames of sending the player to the shop.
            Assert.True(FrameLoop.RunUntil(() => thanks == null, 10));
        }

        [Fact]
        public void DiamondDropPopsTheGemThenSpinsItsGlowAndGoes()
        {
            GameObject drop = new GameObject("Diamond_Drop");
            // Kept inactive until its fields are set, so the effect's Awake and OnEnable see them.
            drop.SetActive(false);
            Diamond_DropPrefab fx = drop.AddComponent<Diamond_DropPrefab>();
            Func<string, GameObject> child = n => { GameObject g = new GameObject(n); g.transform.SetParent(drop.transform); return g; };
            fx.bg = child("bg").AddComponent<Image>(); fx.iconbg = child("icon").AddComponent<Image>(); fx.stoneTxt = child("num").AddComponent<Text>();
            drop.SetActive(true);
            FrameLoop.Step();
            // On the first frame the glow is hidden and the gem has only begun to grow from small.
            Assert.False(fx.bg.enabled);
            Assert.InRange(fx.iconbg.transform.localScale.x, 0f, 0.2f);
            // The glow turns on once the gem has popped to full size, within 30 frames.
            Assert.True(FrameLoop.RunUntil(() => fx.bg.enabled, 30));
            Assert.Equal(Vector3.one, fx.iconbg.transform.localScale);
            FrameLoop.Step(50);
            Assert.InRange(fx.bg.transform.localRotation.eulerAngles.z, 220f, 250f);   // about -125 degrees a second in
            // The whole effect destroys itself within another 70 frames.
            Assert.True(FrameLoop.RunUntil(() => drop == null, 70));
        }

        [Fact]
        public void SpecialRoomTimerRunsThroughTheEventThenAsksOnceForTheNextOne()
        {
            // Today's opening of the special room, by the server's schedule, with the server clock
            // 2 seconds before it.
            DateTime open = DateTime.Today + s.BastOpen;
            s.Now = open.AddSeconds(-2);
            // The last request id before the timer exists, so Idle can ignore requests from
            // earlier tests.
            int since = LastRequest();
            HallStartBastData timer = new GameObject("bast").AddComponent<HallStartBastData>();
            FieldInfo state = typeof(HallStartBastData).GetField("_timeState", BindingFlags.NonPublic | BindingFlags.Instance);
            Func<object> at = () => state.GetValue(timer);
            Assert.True(FrameLoop.RunUntil(() => at().Equals(HallStartBastData.TimeState.openTime)));
            // Up to 5 s (100 frames of 0.05 s) for the timer to pass the opening and count to the
            // close.
            Assert.True(FrameLoop.RunUntil(() => at().Equals(HallStartBastData.TimeState.closeTime), 100, 0.05f));
            // It ends: one request, then the count to tomorrow's opening, and no more requests.
            s.Now = open + s.BastLength;
            HallInfo.instance.systime = (int)s.Systime - 1;
            Assert.True(FrameLoop.RunUntil(() => at().Equals(HallStartBastData.TimeState.endTime), 100, 0.05f));
            // After the end it counts to the next opening again, and every request it made has
            // finished.
            Assert.True(FrameLoop.RunUntil(() => at().Equals(HallStartBastData.TimeState.openTime) && Idle(since)));
            // Five more seconds without any new request: the timer asked for the next event once
            // and then stops asking.
            FrameLoop.Step(100, 0.05f);
            Assert.True(Idle(since));
            Assert.Equal(HallStartBastData.TimeState.openTime, at());
            // The next opening is tomorrow's at the same time, in Unix seconds.
            Assert.Equal((int)Server.Unix(open.AddDays(1)), typeof(HallStartBastData).GetField("open_time", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(timer));
        }

        [Fact]
        public void RedPacketTimerCountsToTheNextRoundOnlyWhilePacketsAreLeft()
        {
            // The start of the next whole hour by the local clock; at 23:xx this rolls over to the
            // next day's midnight.
            DateTime next = DateTime.Now.Date.AddHours(DateTime.Now.Hour + 1);
            s.Now = next.AddSeconds(-2);
            HallInfo.instance.systime = (int)s.Systime;
            FieldInfo isStart = typeof(HallStartRedPackData).GetField("isStart", BindingFlags.NonPublic | BindingFlags.Instance);
            HallStartRedPackData red = new GameObject("redpack").AddComponent<HallStartRedPackData>();
            Assert.True(FrameLoop.RunUntil(() => (bool)isStart.GetValue(red), 2000, 0.001f));    // small frames: the client's clock hardly moves before the reply
            // Once the round has begun, the timer stops within 5 s, and the client's clock has
            // passed the hour.
            Assert.True(FrameLoop.RunUntil(() => !(bool)isStart.GetValue(red), 100, 0.05f));
            Assert.True(HallInfo.instance.systime >= Server.Unix(next));

            // No packets are left, and the server clock is 30 s before the hour after.
            s.RedpackTotal = 0;
            s.Now = next.AddHours(1).AddSeconds(-30);
            HallInfo.instance.systime = (int)s.Systime;
            int since = LastRequest();
            red = new GameObject("redpack").AddComponent<HallStartRedPackData>();
            // The new timer's requests finish, and 5 more frames pass; with no packets left it
            // must not start.
            Assert.True(FrameLoop.RunUntil(() => Idle(since)));
            FrameLoop.Step(5);
            Assert.False((bool)isStart.GetValue(red));
        }
    }
}
