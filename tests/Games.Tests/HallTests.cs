/*
 * Tests the hall screens, profile, rank, event, settings and room views, and the image, particle
 * and packing helpers, against a local server started for each test. Login gives a fresh frame
 * loop and data folder, starts the server, logs a player in over HTTP and reads the server
 * settings. Hall then switches to the hall and instantiates the hall prefab, and Begin runs its
 * Start and waits for the player reload. FrameLoop steps frames and Until polls for asynchronous
 * replies. Tests share static state such as HallInfo.instance, PlayerPrefs and the Base platform
 * flags, and Dispose stops the server, drains pending requests and restores those flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using Cyrador.Game;
using GameServer;
using RuntimeAtlas;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Games.Tests
{
    /// <summary>The hall's screens, on host-built scenes (Resources/Tests/Hall, Rooms) and their views, against the
    /// GameServer stand-in; the rules they rest on.</summary>
    public class HallTests : IDisposable
    {
        /// <summary>
        /// Set by Login and stopped in Dispose. It stays null in tests that never log in, such as
        /// the particle and packer tests.
        /// </summary>
        Server server;
        /// <summary>
        /// The hall prefab instance, renamed "Canvas" so that lookups like
        /// "Canvas/PlayerInfoPanel(Clone)" resolve. Only Hall sets it, so Menu works only after
        /// Hall.
        /// </summary>
        GameObject canvas;
        /// <summary>
        /// Captures the static Base platform flags when the test instance is built, because several
        /// legacy tests force PC mode. Dispose writes them back in the same order.
        /// </summary>
        readonly bool[] platform = { Base.IOS_IPHONE, Base.IOS_IPAD, Base.PC };
        /// <summary>
        /// Reads the non-public static "running" field of BGHttpRequest through reflection, once
        /// for the class. Dispose watches its Count to learn when no request is still in flight.
        /// </summary>
        static readonly IDictionary requests = (IDictionary)typeof(BGHttpRequest).GetField("running", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        /// <summary>
        /// The order of steps matters: stop the server, drain the requests, reset the loop, then
        /// restore the flags.
        /// </summary>
        public void Dispose()
        {
            // The null check covers tests that never called Login. Stopping the server first lets
            // requests still waiting end at once instead of waiting for a reply.
            if (server != null) server.Stop();
            // RunUntil's result is ignored here, so a drain that takes longer than 200 steps does
            // not fail the test.
            FrameLoop.RunUntil(() => requests.Count == 0, 200);   // pending requests fail now: no reply left for the next test
            // The reset comes after draining, so the next test does not inherit the frames that
            // the draining stepped.
            FrameLoop.Reset();
            Base.IOS_IPHONE = platform[0]; Base.IOS_IPAD = platform[1]; Base.PC = platform[2];
        }

        /// <summary>A fresh engine and data folder, the stand-in, and a player logged in (again: a returning one) with the server settings read.</summary>
        Account Login(string name, bool again = false)
        {
            // Resets the frame loop first, so the scene and timers start from nothing before any
            // object is made.
            FrameLoop.Reset();
            // Each call gets its own temporary folder, named with a GUID in "N" form (32 hex
            // digits, no hyphens), so data written by an earlier test is never read back.
            Application.SetDataFolder(Path.Combine(Path.GetTempPath(), "hall-tests-" + Guid.NewGuid().ToString("N")));
            // Kept in the field so Dispose can stop it. The port is read from the started server,
            // not fixed.
            server = Server.Start();
            // Must run before Configs.HttpServerUrl is used below, so every client URL points at
            // this server's port.
            Configs.UsePort(server.Port);
            HttpClient http = new HttpClient();
            // The device id is "hall-" plus the name, for example duid=hall-Starter&name=Starter.
            // The same name always yields the same device id, which is how the second request logs
            // in the same account again.
            string login = Configs.HttpServerUrl + "/facebook/mobile.php?duid=hall-" + name + "&name=" + name;
            // With again set, this first request's reply is thrown away, so the reply parsed below
            // is the one for an account that already exists.
            if (again) http.GetStringAsync(login).Wait();
            // Must run before Reread, which builds its URL from the UserData.param this parse
            // sets.
            UserData.analyzeLoginInfo(http.GetStringAsync(login).Result);
            Reread();
            // Single throws when no account or more than one account has this nickname, so each
            // test logs in under a name of its own.
            return server.Accounts.Single(a => a.nickname == name);
        }

        /// <summary>
        /// Fetches the settings from the URL made of UserData.param plus nowver=Configs.version and
        /// hands the reply to UserData.handleServerXML. Tests call it again after changing an
        /// account on the server, so the client sees the new values.
        /// </summary>
        void Reread() { UserData.handleServerXML(new HttpClient().GetStringAsync(Configs.HttpServerUrl + UserData.param + "&nowver=" + Configs.version).Result); }

        /// <summary>A returning player in the hall, with the host-built hall scene (its Start not yet run).</summary>
        Account Hall(string name)
        {
            // Logs in with again set, so the player is a returning one.
            Account me = Login(name, true);
            Global.goToHall();
            FrameLoop.Step(1);
            // The prefab is created after the frame step, so its Start runs only on the next Step,
            // which Begin or the test itself performs.
            canvas = View("Tests/Hall");
            // Renamed so that both the tests and the "Canvas/..." lookups find the hall's
            // children.
            canvas.name = "Canvas";
            // An empty object named "3DCanvas". The start-up test expects the hall to set its z
            // position.
            new GameObject("3DCanvas");
            return me;
        }

        /// <summary>Runs the hall's Start and waits for its reload of the player, so no late reply undoes what a test sets.</summary>
        void Begin(Account me)
        {
            // Raises the golds on the server and remembers the new value: an account holding 5000
            // makes the wait below look for 5001. When the client's player shows that number, the
            // reload that Start triggers has arrived.
            long golds = ++me.golds;
            // This one frame runs the Start of the hall objects made by Hall.
            FrameLoop.Step(1);
            // The assertion fails if 20000 steps pass without the reload.
            Assert.True(Until(() => HallInfo.instance.player.golds == golds));
        }

        /// <summary>Steps frames until done holds; a busy machine may keep the stand-in's replies waiting a while.</summary>
        static bool Until(Func<bool> done) { return FrameLoop.RunUntil(done, 20000); }

        /// <summary>
        /// Loads a prefab from Resources by path and instantiates it. A parent is optional, and
        /// SetParent keeps the object's world position.
        /// </summary>
        static GameObject View(string path, Transform parent = null)
        {
            GameObject go = (GameObject)Object.Instantiate(Resources.Load(path));
            if (parent != null) go.transform.SetParent(parent);
            return go;
        }

        /// <summary>
        /// Sends a pointer click with no EventSystem only to the handlers on this very object;
        /// ExecuteEvents.Execute does not pass the click up to the parents.
        /// </summary>
        static void Click(GameObject go) { ExecuteEvents.Execute(go, new PointerEventData(null), ExecuteEvents.pointerClickHandler); }
        /// <summary>
        /// Looks under HallPanel/menu of the hall canvas. If the path is missing, Find returns null
        /// and .gameObject throws.
        /// </summary>
        GameObject Menu(string name) { return canvas.transform.Find("HallPanel/menu/" + name).gameObject; }

        // ---- Hall start-up ----

        [Fact]
        public void HallStartUpReloadsThePlayerShowsTheOfferAndQueuesTheFirstVisitPopUps()
        {
            // Hall builds the prefab but does not step it, so the server change on the next line
            // comes before Start.
            Account me = Hall("Starter");
            // Set before the first Step, so the reload triggered by Start picks up this value and
            // the wait below ends.
            me.golds = 777777;
            FrameLoop.Step(1);
            Assert.True(Until(() => HallInfo.instance.player.golds == 777777));
            // Expects z to equal 8.4 times the root height divided by 640, checked to 3 decimal
            // places. A root height of 640 gives 8.4 and a height of 1280 gives 16.8.
            Assert.Equal(8.4f * UGUI_RootHelper.intance.mRootHight / 640, GameObject.Find("3DCanvas").transform.localPosition.z, 3);
            // The single-player offer runs until a day after sign-up.
            BJPreferentialValuePanel offer = canvas.GetComponentInChildren<BJPreferentialValuePanel>();
            // The timer text is empty until the offer's data arrives.
            Assert.True(Until(() => offer.timeText.text != ""));
            // A one-day countdown read moments after sign-up, so it may show 24:00:00 or any time
            // within the 23rd hour.
            Assert.Matches("^(24:00:00|23:[0-5][0-9]:[0-5][0-9])$", offer.timeText.text);
            // The first price label is the server's first pay offer's "money" value with a "$" in
            // front.
            Assert.Equal("$" + server.PayOffers()[0]["money"], offer.priceTexts[0].text);
            // First visit: the first-pay gift at 1.6 s, the rating notice 2 s later, queued behind it.
            HallSceneManager hall = HallSceneManager.intance;
            // dialoglst maps each HallDialog kind to its dialog object, and the entry appears only
            // when the delayed dialog is made.
            Assert.True(Until(() => hall.dialoglst.ContainsKey(HallSceneManager.HallDialog.active)));
            GameObject gift = hall.dialoglst[HallSceneManager.HallDialog.active];
            Assert.True(gift.activeSelf);
            // The first visit stores 1 under "fiveStarRate".
            Assert.Equal(1, PlayerPrefs.GetInt("fiveStarRate"));
            Assert.True(Until(() => hall.dialoglst.ContainsKey(HallSceneManager.HallDialog.rate)));
            GameObject rate = hall.dialoglst[HallSceneManager.HallDialog.rate];
            // The rating dialog is created but stays hidden while the gift is open.
            Assert.False(rate.activeSelf);
            // The rating dialog's title is the server's "mobile_notice" setting.
            Assert.Equal(server.Configs["mobile_notice"], rate.transform.Find("title").GetComponent<Text>().text);
            // The gift's inner "panle" child shows up later than the gift itself, so the test
            // waits for it before clicking inside it.
            Assert.True(Until(() => gift.transform.Find("panle").gameObject.activeSelf));
            Click(gift.transform.Find("panle/GetBonus").gameObject);    // not paid yet: closes, and the queue moves on
            // Closing the gift both shows the next queued dialog and removes the gift's own entry
            // from dialoglst.
            Assert.True(rate.activeSelf);
            Assert.False(hall.dialoglst.ContainsKey(HallSceneManager.HallDialog.active));
        }

        // ---- Header and menu ----

        [Fact]
        public void HeaderFollowsThePlayerAndTheMenuOpensEachPanelByItsButtonsName()
        {
            // Begin waits for the reload, so later changes to the player are not overwritten by a
            // late reply.
            Begin(Hall("Header"));
            HallPlayerInfoManger header = HallPlayerInfoManger.intance;
            Player player = HallInfo.instance.player;
            Assert.Equal(new[] { "Header", "LV:1" }, new[] { header.nickname.text, header.levelValue.text });
            // No frame is stepped between these assignments and the assertions, so the header must
            // update as soon as the Player fields change.
            player.golds = 1234567;
            player.level = 2;
            player.exps = 1000;                   // level 2 spans 400 to 1600 exp: the bar follows the exps too
            Assert.Equal(NumberUtil.formatLongNumber("1234567", 9), header.goldsValue.text);
            Assert.Equal("LV:2", header.levelValue.text);
            // With level 2 spanning 400 to 1600 exp, 1000 exp gives (1000 - 400) / (1600 - 400) =
            // 600 / 1200 = 0.5.
            Assert.Equal(0.5f, header.levelImage.fillAmount, 3);
            header.chipAnim("+500");
            // Single throws unless exactly one Text beside the golds value reads "+500".
            Text rise = header.goldsValue.transform.parent.GetComponentsInChildren<Text>().Single(t => t.text == "+500");
            FrameLoop.Step(100);
            // Unity's overloaded == reports a destroyed object as null, so this checks that the
            // rising text is removed within 100 frames.
            Assert.True(rise == null);
            Assert.True(Until(() => header.headphoto.sprite != null));

            // Every panel is opened in turn without closing the one before, and all of them are
            // checked after.
            Click(Menu("emailButt"));
            Click(Menu("friendButt"));
            Click(Menu("activeButt"));
            Click(Menu("topButt"));
            Click(Menu("setButt"));
            Click(Menu("propButt"));
            Click(header.headButt.gameObject);
            // These panels are instantiated as "(Clone)" children of the canvas.
            foreach (string panel in new[] { "HallEmailPanel", "HallfriendPanel", "HallNewActivePanel", "gradeRankPanel", "PlayerInfoPanel" })
                Assert.NotNull(GameObject.Find("Canvas/" + panel + "(Clone)"));
            // The settings and prop panels are not instantiated: they are existing children that
            // get switched active.
            Assert.True(canvas.transform.Find("HallPanel/setPanel").gameObject.activeSelf);
            Assert.True(canvas.transform.Find("HallPanel/PropPanel").gameObject.activeSelf);

            // More games: the list of the settings' server, each entry's link in its slot.
            Click(header.moreGamesButt.gameObject);
            HallMoreGamePanel more = GameObject.Find("Canvas/MoreGamesPrefab(Clone)").GetComponent<HallMoreGamePanel>();
            // The list entries are filled in from the server's reply. Waiting for the second
            // entry's url means both entries checked below are ready.
            Assert.True(Until(() => more.games[1].GetComponent<HallMoreGameItem>().url != ""));
            // Compares only the query part after '?', so the host and path of each link do not
            // matter.
            Assert.Equal(new[] { "gid=6", "gid=9" }, more.games.Take(2).Select(g => g.GetComponent<HallMoreGameItem>().url.Split('?')[1]));
            more.games[0].GetComponent<HallMoreGameItem>().butt.onClick.Invoke();
            // Clicking an entry closes the panel and clears its static intance.
            Assert.Null(HallMoreGamePanel.intance);

            // The Lua test button calls the main script's OpenTestLuaObj on GameManager (the first scene's GlobalGenerator makes it).
            GlobalGenerator.onlyone = null;
            new GameObject("GlobalGenerator").AddComponent<GlobalGenerator>();
            Assert.True(Until(() => GameObject.Find("GameManager") != null));
            // Console output is captured to read the log line that the click writes.
            StringWriter log = new StringWriter();
            TextWriter stdout = Console.Out;
            Console.SetOut(log);
            try { Click(header.testLuaBtn.gameObject); }
            finally { Console.SetOut(stdout); }
            Assert.Contains("OpenTestLuaObj: ", log.ToString());
        }

        [Fact]
        public void MenuRedDotsFollowTheHallCountsFromTheMailList()
        {
            // No hall prefab here: a HallMenu is built by hand from bare Images.
            Login("Menu");
            GameObject menu = new GameObject("menu");
            Image prop = new GameObject("prop").AddComponent<Image>(), email = new GameObject("email").AddComponent<Image>(), active = new GameObject("active").AddComponent<Image>();
            // The count text is a child of the email dot.
            Text count = new GameObject("txtText").AddComponent<Text>();
            count.transform.SetParent(email.transform);
            HallMenu hall = menu.AddComponent<HallMenu>();
            hall.propPoint = prop; hall.emailPoint = email; hall.activePoint = active;
            FrameLoop.Step(1);
            // After one frame with no mail loaded, the email dot is inactive.
            Assert.False(email.gameObject.activeSelf);
            HallStartAllPointUrl.StartEmailUrl();  // the welcome mail is unread
            Assert.True(Until(() => email.gameObject.activeSelf));
            // One unread welcome mail gives a count of "1".
            Assert.Equal("1", count.text);
            // No frame is stepped, so setting the count must enable the prop dot at once. The
            // email dot is checked through activeSelf, while the prop and active dots are checked
            // through Image.enabled.
            HallInfo.instance.pointInfo.propPointNum = 2;
            Assert.True(prop.enabled);
            Assert.False(active.enabled);
        }

        // ---- Profile and rename ----

        [Fact]
        public void ProfileFillsFromThePersonalInfoSwitchesTabsAndSavesTheSignature()
        {
            Account me = Hall("Profile");
            // Set on the server before Begin, so the reloaded player carries them.
            me.rounds = 8; me.wins = 3; me.exps = 1000; me.level = 2;
            Begin(me);
            Click(HallPlayerInfoManger.intance.headButt.gameObject);
            GameObject panel = GameObject.Find("Canvas/PlayerInfoPanel(Clone)");
            FPBaseValueDriver values = panel.GetComponent<FPBaseValueDriver>();
            Assert.True(Until(() => values.player != null));
            Assert.Equal(new[] { "2", "Profile", "ID:" + me.uid }, new[] { values.levelNum.text, values.nickname.text, values.IDNum.text });
            // Level 2 at 1000 exp fills half the bar, just as in the header test.
            Assert.Equal(0.5f, values.levelline.fillAmount, 3);
            FPBaseInfoDriver info = panel.GetComponent<FPBaseInfoDriver>();
            Click(info.recodeButt.gameObject);
            FpBase_playInfo record = FpBase_playInfo.intance;
            Assert.True(record.gameObject.activeSelf);
            // Opening the record tab hides the name panel.
            Assert.False(values.namePanel.activeSelf);
            // 3 wins out of 8 rounds is 37.5 percent, shown with two decimals as "37.50%".
            Assert.Equal(new[] { "8", "3", "37.50%" }, new[] { record.roundsText.text, record.winsText.text, record.winRateText.text });
            Click(record.roubutt);
            Assert.Equal("0", record.roundsText.text);

            // Edit opens the rename panel.
            Click(info.editButt.gameObject);
            Assert.NotNull(GameObject.Find("Canvas/changeNamePanel(Clone)"));

            // Closing saves the signature.
            values.signStr.text = "Lucky today";
            Click(info.closeButt.gameObject);
            // The client shows the signature once the server has answered, and the server account
            // holds it too.
            Assert.True(Until(() => HallInfo.instance.player.sign == "Lucky today"));
            Assert.Equal("Lucky today", me.sign);
            // The closed panel is destroyed, so Unity's == reports it as null.
            Assert.True(panel == null);
        }

        [Fact]
        public void ProfilePhotoUploadsThePlayersPictureAndReloadsTheAvatarAndAFailedUploadSaysSo()
        {
            Account me = Hall("Photo");
            Begin(me);
            Click(HallPlayerInfoManger.intance.headButt.gameObject);
            FPBaseInfoDriver info = GameObject.Find("Canvas/PlayerInfoPanel(Clone)").GetComponent<FPBaseInfoDriver>();
            // Collects the payloads of every RESET_PLAYERINFO event raised after this point.
            List<object> resets = new List<object>();
            API.AddListener2("ComEvent::RESET_PLAYERINFO", o => resets.Add(o));
            Assert.True(Until(() => info.headphoto.imageUrl != null));
            // The URL shown before the upload, used to see the avatar being reloaded.
            string shown = info.headphoto.imageUrl;

            // The device uploads the picked picture: the server serves it as the player's avatar, and the profile asks again.
            Click(info.photoButt.gameObject);
            Assert.True(Until(() => resets.Contains("headImage")));
            // The bytes the server serves at the avatar URL are the bytes the upload stored on the
            // account.
            Assert.Equal(me.avatar, new HttpClient().GetByteArrayAsync(Configs.HttpServerAvatarUrl + me.username).Result);
            // Texture2D.LoadImage returns true only for PNG or JPG data it can decode, so this
            // proves the upload is a real picture.
            Assert.True(new Texture2D(2, 2).LoadImage(me.avatar));
            Assert.True(Until(() => info.headphoto.imageUrl != shown));

            // With the server gone the upload fails, and the player is told.
            server.Stop();
            Click(info.photoButt.gameObject);
            // The alert is a canvas child whose name starts with "FP_AlertDialog_" and whose title
            // is the localized "upload_photo_fail" text.
            Assert.True(Until(() => GameObject.Find("Canvas").transform.Cast<Transform>().Any(c => c.name.StartsWith("FP_AlertDialog_")
                && c.Find("title").GetComponent<Text>().text == LangPack.getLang("upload_photo_fail", string.Empty))));
        }

        [Fact]
        public void RenamePanelRenamesThroughTheServerAndTellsThePlayerInfo()
        {
            // Only Login is used: the rename panel is created directly, not through the hall.
            Account me = Login("Namer");
            // Another account already holds the nickname "Taken".
            server.NewAccount("guest", "guest:other", "Taken");
            // A bare "Canvas" object with a Canvas component, since the hall prefab is never
            // created here.
            new GameObject("Canvas").AddComponent<Canvas>();
            List<object> resets = new List<object>();
            API.AddListener2("ComEvent::RESET_PLAYERINFO", o => resets.Add(o));
            FPChangeNameDr panel = View("changeNamePanel").GetComponent<FPChangeNameDr>();
            FrameLoop.Step(1);
            panel.InputName.text = "Taken";       // someone has it: the panel stays for another try
            Click(panel.okButt.gameObject);
            // The OK button hides while the request is in flight and comes back when the refusal
            // arrives.
            Assert.False(panel.okButt.gameObject.activeSelf);
            Assert.True(Until(() => panel.okButt.gameObject.activeSelf));
            // The refused name leaves the client's nickname as it was.
            Assert.Equal("Namer", HallInfo.instance.player.nickname);
            panel.InputName.text = "Renamed";
            Click(panel.okButt.gameObject);
            // Success destroys the panel.
            Assert.True(Until(() => panel == null));
            Assert.Equal(new[] { "Renamed", "Renamed" }, new[] { me.nickname, HallInfo.instance.player.nickname });
            // Exactly one reset event is raised, so the refused attempt raised none.
            Assert.Single(resets);
        }

        [Fact]
        public void LegacyProfileOpensOnItsTabLoadsThePlayersCardsAndKeepsTheBankForBankers()
        {
            Account me = Hall("Legacy");
            // Gives the account a prop on the server, so the card list loaded at the end holds one
            // entry.
            server.AddProp(me, 1, 1);
            // Cleared so the final wait sees a fresh load and not a list left by an earlier test.
            FPanelData.MyWorkCardList = null;
            // Restored by Dispose.
            Base.IOS_IPHONE = Base.IOS_IPAD = false; Base.PC = true;
            // The profile is expected to appear as a child of this object named "Panel".
            GameObject panel = new GameObject("Panel");
            HallsPersonInfoDr bank = new GameObject("bankTab").AddComponent<HallsPersonInfoDr>(), info = new GameObject("infoTab").AddComponent<HallsPersonInfoDr>();
            bank.infoType = FPStartPerInfo.FPanelInfoType.PersonBank;
            info.infoType = FPStartPerInfo.FPanelInfoType.BaseInfo;
            bank.OnPress(true);                   // not a banker: no panel
            Assert.Equal(0, panel.transform.childCount);
            info.OnPress(false);
            info.OnPress(true);
            FPStartPerInfo profile = panel.GetComponentInChildren<FPStartPerInfo>();
            // The profile is placed at z = -200 inside the panel.
            Assert.Equal(new Vector3(0, 0, -200), profile.transform.localPosition);
            FrameLoop.Step(1);
            // The stepped frame lets the profile check the tab that matches infoType, here
            // BaseInfo.
            Assert.True(profile.checkTabs.transform.Find("BaseInfoBt").GetComponent<UICheckbox>().isChecked);
            Assert.True(Until(() => FPanelData.MyWorkCardList != null && FPanelData.MyWorkCardList.Count == 1));
        }

        // ---- Rank panel ----

        [Fact]
        public void RankPanelListsEachTabLikesARowAndOpensThePlayersCard()
        {
            Account me = Hall("Ranker");
            Account rich = server.NewAccount("guest", "guest:rich", "Rich");
            // Gives the other account higher values on every tab, so its row comes first.
            rich.golds = 9000000; rich.wingolds = 50000; rich.lotto = 3000; me.lotto = 100;
            // Rereads the settings so the client sees these server changes.
            Reread();
            Begin(me);
            Click(Menu("topButt"));
            HallGradeRankManger ranks = HallGradeRankManger.intance;
            // At 20 ms a step, 110 steps are 2.2 s, just past the 2 s delay.
            FrameLoop.Step(110);                  // the world win list shows after 2 s
            HallGradeRankPrefab[] rows = ranks.grid[0].GetComponentsInChildren<HallGradeRankPrefab>();
            // The world win list is ordered by wingolds: Rich with 50,000 comes before the player
            // with 0.
            Assert.Equal(new[] { "Rich", "Ranker" }, rows.Select(r => r.nametxt.text));
            Assert.Equal(new[] { "50,000", "0" }, rows.Select(r => r.goldtxt.text));
            // The like button is enabled only on the other player's row, never on the player's
            // own.
            Assert.True(rows[0].zanButt.enabled);
            Assert.False(rows[1].zanButt.enabled);
            long golds = HallInfo.instance.player.golds;
            rows[0].zanButt.onClick.Invoke();
            // A like pays the liker the server's LikeReward.
            Assert.True(Until(() => HallInfo.instance.player.golds == golds + server.LikeReward));
            // The server counts the like on the liked account, and the cached rank entry marks it
            // liked.
            Assert.Equal(new[] { 1, 1 }, new[] { rich.likesGot, ((FriendInfo)FPanelData.worldRankWins[0]).liked });
            Assert.False(rows[0].zanButt.enabled);

            Click(ranks.goldsRankButt.gameObject);
            // grid[3] holds the golds tab.
            rows = ranks.grid[3].GetComponentsInChildren<HallGradeRankPrefab>();
            Assert.Equal("9,000,000", rows[0].goldtxt.text);
            rows[0].showInfoButt.onClick.Invoke();
            // The card opens under ranks.infoParent.
            OtherPlayerInfo card = ranks.infoParent.GetComponentInChildren<OtherPlayerInfo>();
            Assert.Equal("Rich", card.nickname.text);

            Click(ranks.lottoRankButt.gameObject);
            // The lotto list arrives from the server into grid[1]: the richer account and the
            // player make 2 rows.
            Assert.True(Until(() => ranks.grid[1].childCount == 2));
            Assert.Equal("3,000", ranks.grid[1].GetChild(0).GetComponent<HallGradeRankPrefab>().goldtxt.text);
            // The player's own lotto value is also shown in a separate self row.
            Assert.Equal("100", ranks.selfRankObj.GetComponent<HallGradeRankPrefab>().goldtxt.text);
            Click(ranks.fbRankButt);              // friends' lotto: only the player, no friends yet
            Assert.True(Until(() => ranks.grid[5].childCount == 1));
            Click(ranks.closeButt);
            // Closing destroys the rank panel.
            Assert.True(ranks == null);
        }

        [Fact]
        public void OtherPlayerCardShowsTheRowsPlayerWithAvatarAndClosesOnTheBox()
        {
            Account me = Login("Card");
            // The card prefab is created with no parent.
            OtherPlayerInfo card = View("otherPlayerInfoPanel").GetComponent<OtherPlayerInfo>();
            // Nothing is stepped after this assignment, so setting friendInfo must fill the labels
            // at once.
            card.friendInfo = new FriendInfo { name = "Card", username = me.username, golds = 1234567, vip = "2", seniorVip = "0" };
            // Golds get thousands separators. With no signature set, the sign label shows the
            // localized "signatureTitle".
            Assert.Equal(new[] { "Card", "1,234,567", Localization.instance.Get("signatureTitle") }, new[] { card.nickname.text, card.chipValue.text, card.signValue.text });
            // The vip string "2" shows the vip mark; the seniorVip string "0" hides the senior
            // one.
            Assert.True(card.vip.enabled);
            Assert.False(card.seniorVip.enabled);
            Assert.True(Until(() => card.headphoto.texture != null));
            // The default avatar size served here is 64 wide; the "&type=large" URL in the atlas
            // test gives 128.
            Assert.Equal(64, card.headphoto.texture.width);
            Click(card.boxButt.gameObject);
            // Destroy takes effect only at the end of a frame, so one step is needed before the
            // null check.
            FrameLoop.Step(1);
            Assert.True(card == null);
        }

        // ---- Special-room event ----

        [Fact]
        public void SpecialRoomEventCountsDownToItsWindowEntersARoomAndPaysTheRanks()
        {
            Account me = Hall("Eventer");
            // Well above the 100,000 entry minimum checked below. Reread makes the client see it.
            me.golds = 2000000;
            Reread();
            // server.BastOpen is a time of day, so adding it to today gives today's opening.
            DateTime open = DateTime.Today + server.BastOpen;
            // The server clock starts 60 s before the window opens.
            server.Now = open.AddSeconds(-60);
            new GameObject("Socket").AddComponent<BlackJackSocketHandler>();
            Begin(me);
            Click(Menu("activeButt"));
            HallBastRoomEvent ev = HallBastRoomEvent.intance;
            Assert.True(Until(() => ev._timeState == HallBastRoomEvent.TimeState.openTime && ev.enterText.text != ""));
            // About 60 s before opening the countdown reads 00:01:00 or 00:00:xx.
            Assert.Matches("^00:0[01]:[0-5][0-9]$", ev.bastCountDownTxt.text);
            Assert.Equal(ev.bastCountDownTxt.text, ev.buttTimeVale.text);
            Assert.Equal(Localization.instance.Get("bastEnterMinGold") + "100,000", ev.enterText.text);
            // Only the prize rows named 1, 2 and 31 are active. The names are sorted as strings.
            Assert.Equal(new[] { "1", "2", "31" }, ev.prizeContral.Cast<Transform>().Where(c => c.gameObject.activeSelf).Select(c => c.name).OrderBy(n => n));
            Assert.Equal("500000 " + Localization.instance.Get("chips"), ev.prizeContral.Find("1/Text").GetComponent<Text>().text);
            // The hall's event button counts down too (mm:ss under half an hour).
            Text button = canvas.transform.Find("HallPanel/bastRoom/time/label").GetComponent<Text>();
            Assert.True(Until(() => button.text.StartsWith("00:")));
            Assert.False(HallBastRoomEvent.is_BastTimeOut);

            // Waits until the client's own countdown runs out; only then is the server clock moved
            // 5 s past the opening.
            Assert.True(Until(() => HallBastRoomEvent.is_BastTimeOut));
            server.Now = open.AddSeconds(5);
            Assert.Equal(Localization.instance.Get("activeTimestate"), ev.buttTimeVale.text);
            // Inside the window the countdown runs to its end. 5 s in, a two-hour window has
            // 1:59:55 left.
            Assert.True(Until(() => ev.bastCountDownTxt.text.StartsWith("1:59:")));
            Click(ev.bastEnterButt.gameObject);
            // Entering records the room on the server account.
            Assert.True(Until(() => me.bastRoom == 1));

            // The event chip result the rank panel reports, shown with a separator as "5,000".
            me.bastChanges = 5000;
            Click(ev.bastRankButt.gameObject);
            HallBastTop top = GameObject.Find("Canvas/HallBastRankPanel(Clone)").GetComponent<HallBastTop>();
            Assert.True(Until(() => top.myRecord.text != ""));
            Assert.Equal(Localization.instance.Get("myRecord") + "5,000 " + Localization.instance.Get("bast_chip"), top.myRecord.text);
            Assert.Equal("Eventer", top.listContral.GetComponentInChildren<HallBastTopPlayer>()._Player.name);
            Assert.True(top.requireButt.enabled);
            long golds = HallInfo.instance.player.golds;
            Click(top.requireButt.gameObject);
            // Claiming pays 500,000, the same sum the first prize row shows.
            Assert.True(Until(() => HallInfo.instance.player.golds == golds + 500000));
            // The client and server golds agree after the payout.
            Assert.Equal(me.golds, HallInfo.instance.player.golds);
            // The claim button disables after one use.
            Assert.False(top.requireButt.enabled);
            Assert.NotNull(GameObject.Find("Canvas/RebateDialogPrefab(Clone)"));

            // Once the event is over the panel asks for the next window and counts down to it.
            server.Now = open + server.BastLength + TimeSpan.FromSeconds(1);
            // The client clock follows the server clock; the cast takes the Unix seconds to int.
            HallInfo.instance.systime = (int)server.Systime;
            Assert.True(Until(() => ev._timeState == HallBastRoomEvent.TimeState.openTime));
            // With the window at eight and two hours long, one second after its end the next
            // opening is 22 h minus 1 s away, which is 21:59:59.
            Assert.StartsWith("21:59:", ev.bastCountDownTxt.text);   // tomorrow at eight
        }

        [Fact]
        public void EventCountdownsFormatTheTimeLeftOnTheHallClock()
        {
            Hall("Clock");
            DateTime open = DateTime.Today + server.BastOpen;
            // 1200 s is 20 minutes before opening, which is under half an hour.
            server.Now = open.AddSeconds(-1200);
            GameObject panel = new GameObject("Panel");
            panel.transform.SetParent(new GameObject("Camera").transform);
            // Builds the hierarchy UI Root (3D)/Camera/Panel. The help and top clicks below are
            // expected to place their panels under Panel.
            panel.transform.parent.SetParent(new GameObject("UI Root (3D)").transform);
            GameObject legacy = new GameObject("bastButton");
            // A legacy NGUI event button assembled from bare components, one for each field it
            // uses.
            HallBastButtFuction fn = legacy.AddComponent<HallBastButtFuction>();
            fn.tip1 = new GameObject("tip").AddComponent<UILabel>();
            fn.timeLabel = new GameObject("time").AddComponent<UILabel>();
            fn.Bastlogo = new GameObject("logo").AddComponent<UISprite>();
            fn.helpButt = new GameObject("help").AddComponent<ButttonEventListener>();
            fn.topButt = new GameObject("top").AddComponent<ButttonEventListener>();
            fn.closeButt = new GameObject("close").AddComponent<ButttonEventListener>();
            legacy.SetActive(false); legacy.SetActive(true);  // OnEnable takes the buttons
            FrameLoop.Step(1);
            Text button = canvas.transform.Find("HallPanel/bastRoom/time/label").GetComponent<Text>();
            // Under half an hour before the start: mm:ss on the hall's button, 00:mm:ss on the legacy one.
            Assert.True(Until(() => button.text != "" && fn.timeLabel.text != ""));
            // 20 minutes before opening, allowing for the seconds that pass while the test waits.
            Assert.Matches("^(20:00|19:[0-5][0-9])$", button.text);
            Assert.Matches("^00:(20:00|19:[0-5][0-9])$", fn.timeLabel.text);
            fn.helpButt.SendMessage("OnClick");
            fn.topButt.SendMessage("OnClick");
            // The panels are added in the order the clicks were sent: help first, then top.
            Assert.Equal(new[] { "bast_info(Clone)", "topPanel(Clone)" }, panel.transform.Cast<Transform>().Select(c => c.name));
            // During the event: the hall's button says so; the legacy one counts to the end, hours unpadded.
            HallInfo.instance.systime = (int)Server.Unix(open) + 10;
            // 160 steps at 20 ms are 3.2 s.
            FrameLoop.Step(160);
            Assert.Equal(Localization.instance.Get("bast"), button.text);
            // Two hours minus 10 s minus the seconds since is 1:59:50 or a few seconds less, with
            // the hours unpadded.
            Assert.Matches("^1:59:[45][0-9]$", fn.timeLabel.text);
        }

        // ---- Settings ----

        [Fact]
        public void SettingsToggleSoundAndMusicKeepTheChoiceShowTheIntroRateAndLogOut()
        {
            Account me = Hall("Setter");
            // The socket carries both handlers. Logging out is expected to remove this whole
            // object.
            GameObject socket = new GameObject("Socket");
            socket.AddComponent<BlackJackSocketHandler>();
            socket.AddComponent<ByteSocketHanler>();
            Begin(me);
            Click(Menu("setButt"));
            FrameLoop.Step(1);
            HallSettingPanel set = HallSettingPanel.intance;
            Assert.Equal("Ver:" + Configs.version, set.virText1.text);
            // Both volumes start at full.
            Assert.Equal(new[] { 1f, 1f }, new[] { SoundsManager._soundvol, SoundsManager._musicvol });
            Click(set.soundButt.gameObject);
            Click(set.volumeButt.gameObject);
            Assert.Equal(new[] { 0f, 0f }, new[] { SoundsManager._soundvol, SoundsManager._musicvol });
            // Each muted choice is stored as 2 in PlayerPrefs.
            Assert.Equal(new[] { 2, 2 }, new[] { PlayerPrefs.GetInt("flagSound"), PlayerPrefs.GetInt("flagVolume") });
            Click(set.soundButt.gameObject);
            // A second click on the sound button turns the sound back on.
            Assert.Equal(1f, SoundsManager._soundvol);

            set.taqButt.GetComponent<Button>().onClick.Invoke();
            Assert.True(set.taqText.enabled);
            Assert.True(set.backButt.gameObject.activeSelf);
            Click(set.backButt.gameObject);
            // Back hides itself again after being shown by the intro.
            Assert.False(set.backButt.gameObject.activeSelf);

            set.rateButt.GetComponent<Button>().onClick.Invoke();
            // Rating hides the settings panel, and the newest "title" text on the canvas is the
            // server's "mobile_notice".
            Assert.False(set.gameObject.activeSelf);
            Assert.Equal(server.Configs["mobile_notice"], GameObject.Find("Canvas").GetComponentsInChildren<Text>().Last(x => x.name == "title").text);

            // Shown again by hand, since rating hid the panel and the logout button must be
            // clicked.
            set.gameObject.SetActive(true);
            Click(set.logout.gameObject);
            // Two frames let the switch away from the hall and the socket's destruction take
            // effect.
            FrameLoop.Step(2);
            Assert.False(Global.isInHall());
            Assert.Null(GameObject.Find("Socket"));
        }

        [Fact]
        public void LegacySettingsPanelKeepsTheChoicesAndSetsVolumesAndLanguage()
        {
            Login("Settings");
            new GameObject("Panel");
            // Sending OnPress with false opens the legacy SettingPanelControl under "Panel".
            GameObject.Find("Panel").AddComponent<HallsSettingDr>().SendMessage("OnPress", false);
            SettingPanelControl settings = GameObject.Find("Panel").GetComponentInChildren<SettingPanelControl>();
            FrameLoop.Step(1);
            // Auto-login starts checked.
            Assert.True(settings.autologin.isChecked);
            settings.autologin.OnClick();
            settings.soundSlider.sliderValue = 0.25f;
            settings.musicSlider.sliderValue = 0f;
            settings.TWLang.OnClick();
            // After the click auto-login is stored as 0. GetInt is given a default of 1, so a
            // missing key would read as 1.
            Assert.Equal(new[] { 0, 1 }, new[] { PlayerPrefs.GetInt("autoLogin", 1), PlayerPrefs.GetInt("zh_TW") });
            Assert.Equal(new[] { 0.25f, 0f }, new[] { SoundsManager._soundvol, SoundsManager._musicvol });
            // Choosing zh_TW sets both the localization language and LangPack's default.
            Assert.Equal(new[] { "zh_TW", "zh_TW" }, new[] { Localization.instance.currentLanguage, LangPack.defaultLang });
            settings.EnglishLang.OnClick();
            Assert.Equal("en_US", LangPack.defaultLang);
            // Choosing English sets LangPack back to en_US and stores zh_TW as 0.
            Assert.Equal(0, PlayerPrefs.GetInt("zh_TW"));
        }

        // ---- Rooms and quick start (NGUI) ----

        [Fact]
        public void RoomListSortsLocksAndEntersOnASecondTapAndQuickStartSendsTheBrokeToTheShop()
        {
            Account me = Hall("Roomer");
            Account other = server.NewAccount("guest", "guest:seated", "Seated");
            // Set on the server, and Reread makes the client see it.
            me.golds = 60000;
            Reread();
            Base.IOS_IPHONE = Base.IOS_IPAD = false; Base.PC = true;
            new GameObject("Socket").AddComponent<BlackJackSocketHandler>();
            // The hall canvas is deactivated before the NGUI rooms prefab is created.
            GameObject.Find("Canvas").SetActive(false);
            Object.Instantiate(Resources.Load("Tests/Rooms"));
            FrameLoop.Step(1);
            // A snapshot of the item objects. Sorting refills their labels in place, so the same
            // array reads the new order.
            TableInfoItem[] rows = TableInfoItem.items.ToArray();
            Assert.Equal(6, rows.Length);
            // In the starting order the first three rooms are open and the last three are locked.
            Assert.Equal(new[] { false, false, false, true, true, true }, rows.Select(r => BGTools.FindChild(r.gameObject, "Roomlock").activeSelf));
            // The third column sorts by the least bet, the next click on it the other way.
            FrameLoop.Step(1);
            TabelInfoScript.tmps[2].SendMessage("OnPress", false);
            TabelInfoScript.tmps[2].SendMessage("OnPress", false);
            // Two presses on the third column sort by the least bet and then reverse it: 312500
            // down to 100.
            Assert.Equal(new[] { "312500", "62500", "12500", "2500", "500", "100" }, rows.Select(r => r.betleast.Text));
            // The lock marks move with the rows: after the reverse the three highest bets are
            // locked.
            Assert.Equal(new[] { true, true, true, false, false, false }, rows.Select(r => r.ilock.gameObject.activeSelf));

            // The carousel shows the seated players' avatars on the centred table (the first room).
            HallInfo.instance.onlineListSort[other.uid] = new NChatInfo { id = int.Parse(HallInfo.instance.roomlist[0].id), username = other.username };
            Assert.True(Until(() => newcoverflow.currentIndex == 0));
            Assert.Equal(6, GameObject.Find("CoverFlow/desks").transform.childCount);
            BitmapUtils head = GameObject.Find("CoverFlow/desks").GetComponentsInChildren<BitmapUtils>().First(b => b.username == other.username);
            Assert.True(Until(() => head.ut != null));
            // The seated player's avatar texture is the default 64 wide.
            Assert.Equal(64, head.ut.mainTexture.width);

            rows[0].SendMessage("OnClick");   // a locked room: only the highlight moves
            rows[0].SendMessage("OnClick");
            // The highlight stays on the first row, and the game is not entered.
            Assert.Equal(0, TableInfoItem.currentIndex);
            Assert.False(Global.isInGame());
            rows[4].SendMessage("OnClick");
            // The first tap on an open room highlights it with alpha 1.
            Assert.Equal(1f, rows[4].bg.GetComponent<UISprite>().alpha);
            rows[4].SendMessage("OnClick");
            // The second tap makes that room current and enters the game.
            Assert.Same(HallInfo.instance.roomlist[4], HallInfo.instance.currentRoomInfo);
            Assert.Equal("Bronze", HallInfo.instance.currentRoomInfo.tableName);
            Assert.True(Global.isInGame());

            // Back to the hall to try quick start.
            Global.goToHall();
            GameObject quick = GameObject.Find("QuickStart");
            HallInfo.instance.player.chip = 100;
            quick.SendMessage("OnClick");
            // With only 100 chips, quick start disables the table camera and opens the recharge
            // panel.
            Assert.False(GameObject.Find("TableCamera").GetComponent<Camera>().enabled);
            Assert.NotNull(GameObject.Find("Panel/FPanel-Recharge(Clone)"));
            HallInfo.instance.player.chip = 60000;
            // With 60,000 chips the same click enters a game.
            quick.SendMessage("OnClick");
            Assert.True(Global.isInGame());
        }

        [Fact]
        public void TopBarFollowsThePlayerAndPollsMailAndTheUserCardAsksTheServer()
        {
            Account me = Hall("Topper");
            // Restored by Dispose.
            Base.IOS_IPHONE = Base.IOS_IPAD = false; Base.PC = true;
            GameObject.Find("Canvas").SetActive(false);
            // The hall canvas is hidden, and the top bar is taken from the rooms prefab.
            TopBarControl bar = ((GameObject)Object.Instantiate(Resources.Load("Tests/Rooms"))).GetComponentInChildren<TopBarControl>();
            // The level label shows only the number, unlike the "LV:" form in the hall header.
            Assert.Equal(new[] { "Topper", "1" }, new[] { bar.playerNameLabel.text, bar.playerLevelLabel.text });
            Assert.True(Until(() => bar.mailNum.text == "1"));   // the welcome mail, polled after a second
            HallInfo.instance.player.golds += 500;
            // Adding golds shows the rise as the last label of the bar, with no frame stepped.
            Assert.Equal("+500", bar.GetComponentsInChildren<UILabel>().Last().text);

            UserInfoPanel.newUserInfo(me.username, 0);
            UserInfoPanel card = UserInfoPanel.insance;
            // The card opens under TablePanel.
            Assert.Same(GameObject.Find("TablePanel").transform, card.transform.parent);
            UILabel money = BGTools.FindChild(card.gameObject, "MoneyLabel").GetComponent<UILabel>();
            // The money label and the avatar texture both come from the server, so the test waits
            // for both.
            Assert.True(Until(() => money.text != "" && card.GetComponentInChildren<UITexture>() != null));
            Assert.Equal(NumberUtil.formatLongNumber(me.golds.ToString(), 0), money.text);
            Assert.Equal("Topper", BGTools.FindChild(card.gameObject, "PlayerNameLabel").GetComponent<UILabel>().Text);
            // Another player's card asked for while this one is open shows that player.
            Account other = server.NewAccount("guest", "topper-2", "Second");
            UserInfoPanel.newUserInfo(other.username, 0);
            card = UserInfoPanel.insance;
            // A new request while a card is open shows the new player.
            Assert.True(Until(() => BGTools.FindChild(card.gameObject, "PlayerNameLabel").GetComponent<UILabel>().Text == "Second"));
            // One asked for by uid shows that player's picture.
            UserInfoPanel.newUserInfo((int)other.uid, 0);
            card = UserInfoPanel.insance;
            Assert.True(Until(() => card.GetComponentInChildren<UITexture>() != null));
        }

        [Fact]
        public void RoomsAreEnterableByGoldsAndQuickStartPicksTheConfigOfTheGoldsRange()
        {
            Hall("Rules");
            Player player = HallInfo.instance.player;
            player.chip = 10000;
            // With 10,000 chips rooms 0 and 1 can be entered and room 2 cannot.
            Assert.Equal(new[] { true, true, false }, new[] { 0, 1, 2 }.Select(TabelInfoScript.canEnter));
            player.golds = 1999;
            // The golds bound for the first range is 2000: 1999 gives 0 and 2000 gives 1.
            Assert.Equal(0, TabelInfoScript.canQuickEnter("10"));
            player.golds = 2000;
            Assert.Equal(1, TabelInfoScript.canQuickEnter("10"));
            player.golds = 9999;
            Assert.Equal(1, TabelInfoScript.canQuickEnter("10"));
            // 5,000,000,000 is above int's 2,147,483,647, so the golds must be held as a long to
            // reach range 4.
            player.golds = 5000000000;
            Assert.Equal(4, TabelInfoScript.canQuickEnter("10"));
        }

        [Fact]
        public void SortTemplateOrdersRoomsByANamedPropertyEitherWay()
        {
            List<RoomInfo> rooms = new List<RoomInfo> {
                new RoomInfo { rid = 2, tableName = "bronze", betLeast = 500 },
                new RoomInfo { rid = 1, tableName = "Gold", betLeast = 2500 },
                new RoomInfo { rid = 3, tableName = "Azure", betLeast = 100 } };
            // SortTemplate sorts by a property named as a string. Ascending betLeast 100, 500,
            // 2500 gives rids 3, 2, 1.
            rooms.Sort(new SortTemplate<RoomInfo>(typeof(RoomInfo), "betLeast", SortOrder.Direction.ASC));
            Assert.Equal(new[] { 3, 2, 1 }, rooms.Select(r => r.rid));
            // Descending by name gives Gold, bronze, Azure. An ordinal compare would put "bronze"
            // first, because 'b' is 98 and 'G' is 71, so names are compared alphabetically without
            // regard to case.
            rooms.Sort(new SortTemplate<RoomInfo>(typeof(RoomInfo), "tableName", SortOrder.Direction.DESC));
            Assert.Equal(new[] { "Gold", "bronze", "Azure" }, rooms.Select(r => r.tableName));
            // This overload takes an instance, rooms[0], in place of the type.
            rooms.Sort(new SortTemplate<RoomInfo>(rooms[0], "rid", SortOrder.Direction.ASC));
            Assert.Equal(new[] { 1, 2, 3 }, rooms.Select(r => r.rid));
        }

        // ---- Images and effects ----

        [Fact]
        public void AvatarsLoadIntoTheSceneAtlasOnceAndLeaveItWithTheirLastImage()
        {
            Account me = Login("Atlas");
            // "&type=large" serves the 128-wide avatar.
            string url = Configs.HttpServerAvatarUrl + me.username + "&type=large";
            RuntimeImage first = new GameObject("first").AddComponent<RuntimeImage>(), second = new GameObject("second").AddComponent<RuntimeImage>();
            first.Download(url, "HallTests");
            Assert.True(Until(() => first.sprite != null));
            // The sprite is packed into the atlas named "HallTests", which both the request and
            // the check below use.
            Assert.Equal(128f, first.sprite.rect.width);
            // The first download is already cached by its url: the second image takes it at once.
            second.Download(url, "HallTests");
            Assert.Same(first.sprite, second.sprite);
            // A picture asked for and left before it came does not replace the one shown since.
            RuntimeImage third = new GameObject("third").AddComponent<RuntimeImage>();
            // first asks for the small picture and then at once for the large one, so the small
            // one's later arrival must not replace it.
            first.Download(Configs.HttpServerAvatarUrl + me.username, "HallTests");
            first.Download(url, "HallTests");
            third.Download(Configs.HttpServerAvatarUrl + me.username, "HallTests");
            Assert.True(Until(() => third.sprite != null));
            // Five more frames give any late small reply time to land on first.
            FrameLoop.Step(5);
            Assert.Same(second.sprite, first.sprite);
            third.Clear();
            first.Clear();
            // The atlas stays while any image still uses it.
            Assert.NotNull(AtlasManager.Get("HallTests"));
            second.Clear();
            // Clearing the last user removes the atlas.
            Assert.Null(AtlasManager.Get("HallTests"));

            // FPDownLoadPic swaps its placeholder for the picture once the download is done.
            GameObject pic = new GameObject("pic");
            UITexture texture = pic.AddComponent<UITexture>();
            FPDownLoadPic loader = pic.AddComponent<FPDownLoadPic>();
            loader.uiFilledSpriteObj = new GameObject("placeholder");
            loader.downLoadStart(url);
            FrameLoop.Step(1);
            // After one frame the download is not done, so the placeholder is still there.
            Assert.NotNull(loader.uiFilledSpriteObj);
            Assert.True(Until(() => loader.uiFilledSpriteObj == null));
            // The loaded large avatar is 128 wide.
            Assert.Equal(128, texture.mainTexture.width);
        }

        [Fact]
        public void TheStarEffectPlaysItsParticleDesignerFileAndLoopsAfterItsDelay()
        {
            // Only the frame loop is reset; this test needs no server.
            FrameLoop.Reset();
            ParticleSystem ps = View("Effects/star").GetComponent<ParticleSystem>();
            Assert.True(ps.isPlaying);
            // Lifetime 2 and an emission rate of 20, as read from the effect's file.
            Assert.Equal(new[] { 2f, 20f }, new[] { ps.startLifetime, ps.emissionRate });
            ps.time = 1.6f;                       // the system has run past the file's 1.5 s
            FrameLoop.Step(1);
            Assert.False(ps.enableEmission);
            // 1 step plus these 24 is 25 steps, the 500 ms delay.
            FrameLoop.Step(24);                   // 25 fixed steps of 20 ms: the 500 ms delay, not yet over
            Assert.False(ps.enableEmission);
            FrameLoop.Step(1);
            // The 26th step ends the delay: emission is back on and the time is set to 0.
            Assert.True(ps.enableEmission);
            Assert.Equal(0f, ps.time);

            // On a comma-decimal locale the file's numbers read the same: emission stops after 1.5 s.
            System.Globalization.CultureInfo was = System.Globalization.CultureInfo.CurrentCulture;
            // de-DE writes decimals with a comma, so a culture-bound number parse would read the
            // file differently.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                ps = View("Effects/star").GetComponent<ParticleSystem>();
                ps.time = 1.6f;
                FrameLoop.Step(1);
                Assert.False(ps.enableEmission);
            }
            finally { System.Globalization.CultureInfo.CurrentCulture = was; }

            // A source set after the effect is enabled starts it.
            GameObject fx = new GameObject("fx");
            ps = fx.AddComponent<ParticleSystem>();
            CyradorPdParticleSystem designer = fx.AddComponent<CyradorPdParticleSystem>();
            // The effect is enabled for a frame before it has any source.
            FrameLoop.Step(1);
            designer.source = Resources.Load<TextAsset>("Effects/star.pex");
            FrameLoop.Step(1);
            // Setting the source later still loads the file's values.
            Assert.Equal(new[] { 2f, 20f }, new[] { ps.startLifetime, ps.emissionRate });
        }

        [Fact]
        public void AtlasPackerPlacesByBestAreaFitWithoutOverlapAndReusesFreedSpace()
        {
            AtlasPacker.FreeRectChoiceHeuristic fit = AtlasPacker.FreeRectChoiceHeuristic.RectBestAreaFit;
            // A 256 by 256 area.
            AtlasPacker packer = new AtlasPacker(256, 256, false);
            Rect a = packer.Insert(128, 128, fit);
            Rect b = packer.Insert(128, 64, fit);
            Rect c = packer.Insert(256, 128, fit);
            // The best area fit puts a at (0,0) and b beside it at (128,0), and the full-width c
            // below both at (0,128). That leaves only the free space (128,64,128,64).
            Assert.Equal(new[] { new Rect(0, 0, 128, 128), new Rect(128, 0, 128, 64), new Rect(0, 128, 256, 128) }, new[] { a, b, c });
            // 200 by 100 fits nowhere, and an empty Rect marks the failure.
            Assert.Equal(new Rect(), packer.Insert(200, 100, fit));
            // 128 by 64 fits that last space exactly, which fills the area.
            Assert.Equal(new Rect(128, 64, 128, 64), packer.Insert(128, 64, fit));
            // Once the area is full, even 1 by 1 fails.
            Assert.Equal(new Rect(), packer.Insert(1, 1, fit));
            packer.freeRectangles.Add(a);         // as AtlasManager gives a freed sprite's space back
            // The returned 128 by 128 space takes a 100 by 100 request at its corner (0,0).
            Assert.Equal(new Rect(0, 0, 100, 100), packer.Insert(100, 100, fit));
        }
    }
}
