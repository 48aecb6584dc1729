/*
 * These tests run the game's localisation packs, its native-call bridge and its login screen
 * against a simulated frame loop and a local game server. Each test gets a reset frame loop, a new
 * temporary data folder, an empty record of device calls and a freshly started server whose port
 * the game's URLs use; Dispose stops the server and restores the static flags and the culture that
 * tests change. Scene builds the login screen's object graph and steps it through its startup.
 * Most tests then trigger a login route and step frames with RunUntil until the login Canvas is
 * destroyed. Game state such as LangPack.defaultLang and UserData.loginType is static, so it
 * carries from one step of a test to the next.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using Cyrador.Game;
using GameServer;
using GardeVio.Lang;
using GardeVio.Social;
using I2.Loc;
using SLua;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Games.Tests
{
    /// <summary>Languages, the native bridge (the Android device stand-in) and the login screen's routes.</summary>
    public class LoginTests : IDisposable
    {
        /// <summary>
        /// The local game server. Tests read and edit its Accounts, set the version it reports, and
        /// one test stops it so that logins fail.
        /// </summary>
        readonly Server server;

        public LoginTests()
        {
            FrameLoop.Reset();
            // A GUID-named folder for each test works as a fresh install: saved preferences and
            // unpacked files from one test never reach another.
            Application.SetDataFolder(Path.Combine(Path.GetTempPath(), "login-tests-" + Guid.NewGuid().ToString("N")));
            AndroidDevice.calls.Clear();
            server = Server.Start();
            // The server picks its port when it starts, so Configs must be told it before any game
            // URL such as Configs.HttpServerUrl is built.
            Configs.UsePort(server.Port);
            // The flag is static and the logout test sets it to true, so it is cleared before
            // every test.
            LuaHelper.isLogoutLogin = false;
        }

        public void Dispose()
        {
            FrameLoop.Reset();
            server.Stop();
            // Both of these are changed inside single tests, by the bridge test and the iPad
            // locale test, and would otherwise leak into later tests.
            AndroidDevice.storePays = false;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        }

        /// <summary>
        /// Counts the UGUI_OnLocalize messages that reach it, so a test can check how often a
        /// language change was announced to the screens.
        /// </summary>
        class LocalizeReceiver : MonoBehaviour
        {
            public int calls;
            void UGUI_OnLocalize(Localization loc) { calls++; }
        }

        /// <summary>
        /// The receiver sits on a child named Label under a root named SCGUI, so its count shows
        /// whether the localisation message reaches children of that root.
        /// </summary>
        static LocalizeReceiver Scgui()
        {
            GameObject scgui = new GameObject("SCGUI");
            GameObject label = new GameObject("Label");
            label.transform.SetParent(scgui.transform);
            return label.AddComponent<LocalizeReceiver>();
        }

        [Fact]
        public void LangPackGivesEachPacksTextAndEnglishForALanguageWithoutAPack()
        {
            // Sorting both key lists makes the comparison independent of order; it requires every
            // key to have text in both the Traditional Chinese and the English pack.
            Assert.Equal(LangTwPackage.lang_TW.Keys.OrderBy(k => k), LangENPackage.lang_EN.Keys.OrderBy(k => k));
            LangPack.defaultLang = "zh_TW";
            Assert.Equal("領取", LangPack.getLang("receive"));
            Assert.True(LangPack.isChinese);
            LangPack.defaultLang = "zh_CN";
            Assert.Equal("领取", LangPack.getLang("receive"));
            LangPack.defaultLang = "en_US";
            Assert.Equal("Collect", LangPack.getLang("receive"));
            Assert.False(LangPack.isChinese);
            // A key that no pack has returns the default passed in as the second argument.
            Assert.Equal("fallback", LangPack.getLang("no such key", "fallback"));
            // French has no pack of its own, so getLang falls back to the English text.
            LangPack.defaultLang = LangPack.Lang_fr_FR;
            Assert.Equal("Collect", LangPack.getLang("receive"));
        }

        [Fact]
        public void LangSelectGivesAnEnglishHallSpriteItsLanguageAtlas()
        {
            LangPack.defaultLang = LangPack.Lang_en_US;
            UISlicedSprite sprite = new GameObject("hallSprite").AddComponent<UISlicedSprite>();
            sprite.gameObject.AddComponent<LangSelect>();
            // A single frame is enough for LangSelect to give the sprite the US atlas, since the
            // language is already English.
            FrameLoop.Step();
            Assert.Equal("hallSceneAtlas_US", sprite.atlas.name);
        }

        [Fact]
        public void LocaleManagerStartsInTheSavedLanguageAndOnAFirstRunInEnglish()
        {
            // LocaleManager reads the saved Language preference when it is added, so the
            // preference must be set first.
            PlayerPrefs.SetString("Language", "zh_TW");
            LocalizeReceiver receiver = Scgui();
            new GameObject("LocaleManager").AddComponent<LocaleManager>();
            Assert.Equal("zh_TW", Localization.instance.currentLanguage);
            Assert.Equal("沒有網絡連接，請檢查您的網絡。", Localization.instance.Get("noNetWork"));
            Assert.Equal("領取", LangPack.getLang("receive"));
            Assert.Equal("zh_TW", LanguageManager.CurrentLanguage);
            // The screens get exactly one localise message per LocaleManager start.
            Assert.Equal(1, receiver.calls);

            // A first run has no saved language: LangPack and the texts fall back to English and the screens still hear of it.
            FrameLoop.Reset();
            // A new data folder leaves no saved Language preference, which is what a first run
            // looks like.
            Application.SetDataFolder(Path.Combine(Path.GetTempPath(), "login-tests-" + Guid.NewGuid().ToString("N")));
            receiver = Scgui();
            new GameObject("LocaleManager").AddComponent<LocaleManager>();
            Assert.Equal("", Localization.instance.currentLanguage);
            Assert.Equal("No network connection; please check your network.", Localization.instance.Get("noNetWork"));
            Assert.Equal("Collect", LangPack.getLang("receive"));
            Assert.Equal(1, receiver.calls);
        }

        [Fact]
        public void IpadLocaleManagerLaysOutTheButtonsByTheDevicesLocale()
        {
            // One Chinese and one non-Chinese culture. The device culture picks the language and
            // decides which social buttons show: QQ and Weibo for China, Facebook for every other
            // culture.
            foreach (string culture in new[] { "zh-CN", "en-GB" })
            {
                FrameLoop.Reset();
                Application.SetDataFolder(Path.Combine(Path.GetTempPath(), "login-tests-" + Guid.NewGuid().ToString("N")));
                CultureInfo.CurrentCulture = new CultureInfo(culture);
                new GameObject("LocaleManager").AddComponent<LocaleManager>();
                GameObject buttons = new GameObject("Buttons");
                // The object stays inactive while the button fields are assigned, so that
                // IpadlocaleManager's startup already sees all three buttons; it is then activated
                // and stepped two frames.
                buttons.SetActive(false);
                IpadlocaleManager ipad = buttons.AddComponent<IpadlocaleManager>();
                ipad.facebookButton = new GameObject("facebook");
                ipad.sinaWeiBoButton = new GameObject("sina");
                ipad.QQButton = new GameObject("qq");
                buttons.SetActive(true);
                FrameLoop.Step(2);
                bool china = culture == "zh-CN";
                Assert.Equal(china ? "zh_CN" : "en_US", Localization.instance.currentLanguage);
                Assert.Equal(china, ipad.QQButton.activeSelf);
                Assert.Equal(china, ipad.sinaWeiBoButton.activeSelf);
                Assert.Equal(!china, ipad.facebookButton.activeSelf);
                // currentCountry is static and follows the culture of the latest run.
                Assert.Equal(china ? IpadlocaleManager.Country.CHINA : IpadlocaleManager.Country.OTHER, IpadlocaleManager.currentCountry);
            }
        }

        [Fact]
        public void I2LanguagesSwitchAndListTheOthersForLuaButLocalFileRefreshFailsForWantOfADecoder()
        {
            // GetAllLangExceptCurr returns a LuaTable, which needs a live LuaState to exist.
            using (LuaState lua = new LuaState())
            {
                int changes = 0;
                LanguageManager.AddHandler(() => changes++);
                LanguageManager.SetLanguage("zh_CN");
                // The handler runs once for each SetLanguage call.
                Assert.Equal(1, changes);
                Assert.Equal("zh_CN", LanguageManager.CurrentLanguage);
                Assert.Equal("简体中文", LanguageManager.GetLang("Language"));
                Assert.Equal("en-US", LanguageManager.GetCodeFromLang("English"));
                LuaTable others = LanguageManager.GetAllLangExceptCurr();
                // Three languages in all, minus the current one, leave two entries, which sit at
                // the Lua table indexes 1 and 2.
                Assert.Equal(2, others.length());
                Assert.Equal("English", others[1]);
                Assert.Equal("Chinese (Traditional)", others[2]);
                // The current language is static, so it is set back to English before the file
                // refresh.
                LanguageManager.SetLanguage("en_US");

                Directory.CreateDirectory(Util.GetDataPath());
                File.WriteAllText(Util.GetDataPath() + "Localization.txt", "Key,English [en-US]\nLanguage,English\n");
                // The data-path file is written in the Key,English [en-US] column layout; the test
                // expects RefreshLocalLan to throw NotSupportedException when it reads it.
                Assert.Throws<NotSupportedException>(() => LanguageManager.RefreshLocalLan());
            }
        }

        [Fact]
        public void NativeCallsAnswerTheirHandlerOnceOnALaterFrameAndAPaidNotificationReloadsThePlayer()
        {
            List<string> answers = new List<string>();
            // The QQ login answers with status "1" and the device id as its openid.
            ExternalInterface.callExtern(ExternalInterface.CMDID_UNITY_AND_IOS_QQ_LOGIN, a => answers.Add(a));
            ExternalInterface.callExtern(ExternalInterface.CMDID_UNITY_AND_IOS_QQ_LOGOUT, a => answers.Add("logout"), "");
            // Neither handler runs at once: answers only arrive on later frames.
            Assert.Empty(answers);
            FrameLoop.Step(3);
            // Single requires that only the login produced an answer within these three frames, so
            // the logout handler was not called.
            Hashtable identity = (Hashtable)MiniJSON.jsonDecode(answers.Single());
            Assert.Equal(new object[] { "1", SystemInfo.deviceUniqueIdentifier }, new[] { identity["status"], identity["openid"] });

            // The store answers unpaid unless the test itself lets it take the payment.
            UserData.analyzeLoginInfo(new HttpClient().GetStringAsync(Configs.HttpServerUrl + "/facebook/mobile.php?duid=bridge-test&name=Payer").Result);
            // The server-side balance is changed after the login and the local one is zeroed, so a
            // reload can be seen as golds going back to 24680.
            server.Accounts.Single().golds = 24680;
            HallInfo.instance.player.golds = 0;
            answers.Clear();
            // While storePays is off, the store answers status "1" and the player is not reloaded,
            // so golds stays at 0.
            ExternalInterface.callExtern(ExternalInterface.CMDID_UNITY_AND_IOS_PAY_ITEM, a => answers.Add(a), "{}");
            FrameLoop.Step(30);
            Assert.Equal(new[] { "{\"status\":\"1\"}" }, answers);
            Assert.Equal(0, HallInfo.instance.player.golds);
            // With storePays on, the same call answers status "0" and triggers a reload of the
            // player from the server.
            AndroidDevice.storePays = true;
            ExternalInterface.callExtern(ExternalInterface.CMDID_UNITY_AND_IOS_PAY_ITEM, a => answers.Add(a), "{}");
            Assert.True(FrameLoop.RunUntil(() => HallInfo.instance.player.golds == 24680));
            Assert.Equal("{\"status\":\"0\"}", answers.Last());
            // Each pay call is answered exactly once: one unpaid answer plus one paid answer make
            // two.
            Assert.Equal(2, answers.Count);
        }

        [Fact]
        public void FirstLoginFeedGoesOutOncePerDeviceThroughTheSignedInPlatform()
        {
            // English text is needed for the feed name suffix asserted below.
            LangPack.defaultLang = "en_US";
            // Two Facebook logins on the same device. Single below then shows that the first-login
            // feed is sent once, not once per login.
            for (int i = 0; i < 2; i++)
            {
                FrameLoop.Reset();
                Scene();
                FacebookPlugin.login();
                Assert.True(FrameLoop.RunUntil(() => GameObject.Find("Canvas") == null));
            }
            // Each recorded device call has the method name at index 1 and an argument array at
            // index 2. In that array, the command id is at 0 and the JSON feed payload at 2.
            Hashtable feed = AndroidDevice.calls.Where(c => c[1].Equals("unityCall") && ((object[])c[2])[0].Equals(ExternalInterface.CMDID_UNITY_AND_IOS_FACEBOOK_SEND_FEED))
                .Select(c => (Hashtable)MiniJSON.jsonDecode((string)((object[])c[2])[2])).Single();
            Assert.Equal(HallInfo.instance.player.nickname + "I am playing Blackjack!", feed["name"]);
            // The picture URL is the CDN base, then /images/feed/, then the feed number, then
            // ".1.png".
            Assert.Equal(Configs.CdnServer + "/images/feed/" + (int)FeedNO.FEED_FIRST_LOGIN + ".1.png", feed["picture"]);

            // Logged in as a guest, seedFeed makes no device call at all, so the call count stays
            // the same.
            UserData.loginType = UserData.LoginType.GUEST;
            int calls = AndroidDevice.calls.Count;
            GardeVio.Social.FeedRequest.seedFeed(FeedNO.FEED_BANKER);
            Assert.Equal(calls, AndroidDevice.calls.Count);
        }

        static GameObject Child(GameObject parent, string name)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent.transform);
            return go;
        }

        /// <summary>
        /// Runs the object's pointer-click handlers directly through the event system, with no
        /// raycast and no input module.
        /// </summary>
        static void Click(GameObject go) { ExecuteEvents.Execute(go, new PointerEventData(null), ExecuteEvents.pointerClickHandler); }

        // The login screen as the scene holds it: the manager, its buttons, progress bar, cancel button and notice.
        static LoginSceneManager Scene()
        {
            // The test helpers treat the login screen as finished once this Canvas has been
            // destroyed.
            new GameObject("Canvas").AddComponent<RectTransform>();
            GameObject progress = new GameObject("LoginProgress");
            // The bar's fill starts at 0 so that the progress samples start from empty.
            Child(progress, "Foregroundbg").AddComponent<Image>().fillAmount = 0;
            GameObject buttons = new GameObject("LoginButtons");
            buttons.AddComponent<RectTransform>();
            Child(buttons, "guest_Button");
            GameObject notice = new GameObject("Notice");
            LoginNotice n = notice.AddComponent<LoginNotice>();
            n.sure = Child(notice, "sure").AddComponent<EventTriggerListener>();
            n.skipButt = Child(notice, "skip").AddComponent<EventTriggerListener>();
            n.text = Child(notice, "text").AddComponent<Text>();
            // The notice starts hidden; the tests wait for it to become active.
            notice.SetActive(false);
            GameObject go = new GameObject("LoginSceneManager");
            // The manager's object stays inactive until every field is set, so its startup never
            // sees unassigned references. The 30 frames after activation let the startup settle.
            go.SetActive(false);
            LoginSceneManager m = go.AddComponent<LoginSceneManager>();
            m.notice = notice;
            m.progresspanel = progress;
            m.loginTypeButtContral = buttons;
            m.canclelogin = Child(progress, "cancel").AddComponent<EventTriggerListener>();
            go.SetActive(true);
            FrameLoop.Step(30);
            return m;
        }

        /// <summary>
        /// In these tests the button row sits at y -200 while hidden and at 100 once it has slid in
        /// for a choice.
        /// </summary>
        static float ButtonsY(LoginSceneManager m) { return m.loginTypeButtContral.GetComponent<RectTransform>().anchoredPosition.y; }
        static float Bar() { return GameObject.Find("Foregroundbg").GetComponent<Image>().fillAmount; }

        [Fact]
        public void VersionCheckThenGuestLoginFillsTheBarAndMovesToTheHall()
        {
            // The Lua game, whose update check (STARTCHECKLUAUPDATE) ends in FPanelHelper.ToCheckAutoLogin; no login screen yet at its start.
            new GameObject("GlobalGenerator").AddComponent<GlobalGenerator>();
            // The bootstrap creates the main Lua state asynchronously, so the test waits for it
            // before building the login screen.
            Assert.True(FrameLoop.RunUntil(() => LuaState.main != null));
            FrameLoop.Step();
            // A newer version on the server makes the version check show the notice with a skip
            // button.
            server.LatestVersion = "2.0";
            LoginSceneManager m = Scene();
            Assert.Equal(-200, ButtonsY(m));
            m.sendCheckVerUrl();
            Assert.True(FrameLoop.RunUntil(() => m.notice.activeSelf));
            LoginNotice notice = m.notice.GetComponent<LoginNotice>();
            Assert.Equal("Version 2.0 is out.", notice.text.text);
            Assert.True(notice.skipButt.gameObject.activeSelf);
            // Skipping closes the notice, and the login buttons then slide in to y 100.
            Click(notice.skipButt.gameObject);
            Assert.False(m.notice.activeSelf);
            Assert.True(FrameLoop.RunUntil(() => ButtonsY(m) == 100));

            // Starting a login pulls the buttons out of view at once, before any reply arrives.
            m.GuestHttpLogin();
            Assert.Equal(-200, ButtonsY(m));
            List<float> bar = new List<float>();
            // The bar is sampled on every frame until the progress object is destroyed by the move
            // to the hall.
            Assert.True(FrameLoop.RunUntil(() => { if (GameObject.Find("Foregroundbg") == null) return true; bar.Add(Bar()); return false; }));
            Assert.True(Global.isInHall());
            Assert.Equal(1f, bar.Last());
            // The fill never goes down and ends full. At least one sample lies in the first half,
            // so the bar did not jump straight to the end.
            Assert.Contains(bar, v => v > 0 && v <= 0.5f);
            Assert.True(bar.Zip(bar.Skip(1), (a, b) => a <= b).All(x => x));
            Account a = server.Accounts.Single();
            Assert.Equal(a.uid, HallInfo.instance.player.uid);
            Assert.Equal(UserData.LoginType.GUEST, UserData.loginType);
            // A guest login leaves autoLogin at 0.
            Assert.Equal(0, PlayerPrefs.GetInt("autoLogin"));
            // Unity's overloaded equality makes this a check that the manager was not destroyed on
            // the way into the hall.
            Assert.True(m != null);

            // Share bonus, once a day: the hall's canvas shows the answer.
            new GameObject("Canvas");
            LangPack.defaultLang = "en_US";
            // The first share of the day adds 2000 chips; a second share that day is refused with
            // a message.
            long gold = UserData.gold;
            m.SharePlatform("facebook");
            Assert.True(FrameLoop.RunUntil(() => Alert() != null));
            Assert.Equal("Congratulations, you got 2000 chips for sharing; share every day for more gifts!", Alert().text);
            Assert.Equal(gold + 2000, UserData.gold);
            // The alert's parent is destroyed at once, so that the next Alert() lookup waits for a
            // new alert rather than finding the old one.
            UnityEngine.Object.DestroyImmediate(Alert().transform.parent.gameObject);
            m.SharePlatform("facebook");
            Assert.True(FrameLoop.RunUntil(() => Alert() != null));
            Assert.StartsWith("You already got today's share reward", Alert().text);
        }

        [Fact]
        public void LuasUpdateCheckShowsTheLoginButtonsOnAFirstLaunchAndLogsInByTheSavedTypeOnTheNext()
        {
            // The first scene: the bootstrap (the Lua game, unpacked on this first launch) beside the login screen.
            new GameObject("GlobalGenerator").AddComponent<GlobalGenerator>();
            LoginSceneManager m = Scene();
            // On a first launch the update check ends with the buttons shown for a choice.
            Assert.True(FrameLoop.RunUntil(() => ButtonsY(m) == 100));
            m.GuestHttpLogin();
            Assert.True(FrameLoop.RunUntil(() => GameObject.Find("Canvas") == null));
            // The next launch: the main script runs at once, before the login screen starts, and its check answers after it.
            FrameLoop.Reset();
            new GameObject("GlobalGenerator").AddComponent<GlobalGenerator>();
            Scene();
            // The next launch logs in by itself by the saved guest type. Assert.Single shows that
            // it reused the existing account.
            Assert.True(FrameLoop.RunUntil(() => GameObject.Find("Canvas") == null));
            Assert.Equal(UserData.LoginType.GUEST, UserData.loginType);
            Assert.Single(server.Accounts);
        }

        static Text Alert()
        {
            // Alerts are found through their object named "title", and the text on it is returned;
            // null means no alert is showing.
            GameObject title = GameObject.Find("title");
            return title == null ? null : title.GetComponent<Text>();
        }

        [Fact]
        public void EachRouteLogsInAndTheNextLaunchLogsInAgainByTheSavedType()
        {
            // The token used by the own-account route, which is the guestHttpLogin(true) entry
            // with the GardeVio type.
            CyradorRegLoginManager.cyradorAccess_token = "own-account-token";
            // Each entry pairs the login type that should be saved with the action that logs in by
            // it; QQ has no action.
            var routes = new (UserData.LoginType type, Action<LoginSceneManager> login)[] {
                (UserData.LoginType.GUEST, m => m.GuestHttpLogin()), (UserData.LoginType.GardeVio, m => m.guestHttpLogin(true)),
                (UserData.LoginType.FACEBOOK, m => FacebookPlugin.login()), (UserData.LoginType.SINA, m => SinaWeiboPlugin.login()),
                (UserData.LoginType.QQ, null) };
            foreach (var route in routes)
            {
                // Each route on a fresh install: no saved login type, auto-login off.
                FrameLoop.Reset();
                Application.SetDataFolder(Path.Combine(Path.GetTempPath(), "login-tests-" + Guid.NewGuid().ToString("N")));
                if (route.login != null)
                {
                    LoginSceneManager m = Scene();
                    route.login(m);
                    Assert.True(FrameLoop.RunUntil(() => GameObject.Find("Canvas") == null));
                }
                else
                {
                    // The QQ button (the plug-in's own) is not the game's: its saved type stands for it.
                    UserData.loginType = route.type;
                    PlayerPrefs.SetInt("autoLogin", 0);
                }
                FrameLoop.Reset();
                // A relaunch on the same data folder, so the saved type and preferences are still
                // there.
                LoginSceneManager again = Scene();
                again.checkAutoLogin();
                // checkAutoLogin hides the buttons at once and then logs in again by the saved
                // type.
                Assert.Equal(-200, ButtonsY(again));
                Assert.True(FrameLoop.RunUntil(() => GameObject.Find("Canvas") == null), route.type.ToString());
                Assert.Equal(route.type, UserData.loginType);
            }
            // One account per route, in route order. Five accounts in all means every relaunch
            // reused the account its route created.
            Assert.Equal(new[] { "guest", "gardevio", "facebook", "sina", "qq" }, server.Accounts.Select(a => a.platform));
        }

        [Fact]
        public void ARefusedAFailedOrACancelledLoginBringsTheButtonsBack()
        {
            LangPack.defaultLang = "en_US";
            // Calling the login URL once creates this device's account on the server, so it can be
            // locked before the screen tries to log in.
            new HttpClient().GetStringAsync(Configs.HttpServerUrl + "/facebook/mobile.php?duid=" + SystemInfo.deviceUniqueIdentifier).Wait();
            Account a = server.Accounts.Single();
            a.locked = true; a.lockAction = "Locked for 7 days";
            LoginSceneManager m = Scene();
            // The screen counts as back when the buttons are at y 100 and the progress panel is
            // hidden.
            Func<bool> back = () => ButtonsY(m) == 100 && !m.progresspanel.activeSelf;

            m.GuestHttpLogin();
            Assert.True(FrameLoop.RunUntil(() => Alert() != null && back()));
            Assert.Equal("Your account has been locked; please contact the administrator!\nLocked for 7 days", Alert().text);
            // Confirming the lock alert opens the feedback web view with the account's uid in the
            // query string, and then closes the alert.
            Click(GameObject.Find("sureButton"));
            object[] feedback = AndroidDevice.calls.Last();
            Assert.Equal("startFeedbackWebView", feedback[1]);
            Assert.Contains("uid=" + a.uid + "&", (string)((object[])feedback[2])[0]);
            Assert.Null(Alert());

            // An empty Facebook callback has no account id, so the login fails with an alert and
            // the buttons come back.
            m.FBLoginCallBack("");
            Assert.Equal(-200, ButtonsY(m));
            Assert.True(FrameLoop.RunUntil(() => Alert() != null && back()));
            Assert.Equal("Login failed: no account id", Alert().text);
            Click(GameObject.Find("sureButton"));

            a.locked = false;
            m.GuestHttpLogin();
            // Cancelling straight after the start brings the buttons back. Fifty more frames show
            // that the login never completes behind the screen.
            Click(m.canclelogin.gameObject);
            Assert.True(FrameLoop.RunUntil(() => back()));
            FrameLoop.Step(50);
            Assert.NotNull(GameObject.Find("Canvas"));

            // With the server stopped, the screen does not come back at once; it returns only
            // after the request fails, leaving loginType at NONE.
            server.Stop();
            m.GuestHttpLogin();
            Assert.False(back());
            Assert.True(FrameLoop.RunUntil(() => back()));
            Assert.Equal(UserData.LoginType.NONE, UserData.loginType);
        }

        static LoginSceneManager LogInAsGuest()
        {
            LoginSceneManager m = Scene();
            m.GuestHttpLogin();
            Assert.True(FrameLoop.RunUntil(() => GameObject.Find("Canvas") == null));
            return m;
        }

        [Fact]
        public void LeavingTheTableAndLoggingOutCloseTheSocketsClearTheStateAndGoBackToLogin()
        {
            LoginSceneManager m = LogInAsGuest();
            GameObject socket = new GameObject("Socket");
            // Kept across scene loads so the sockets survive the move from the hall to the table;
            // only logging out destroys them.
            UnityEngine.Object.DontDestroyOnLoad(socket);
            ByteSocketHanler chat = socket.AddComponent<ByteSocketHanler>();
            BlackJackSocketHandler game = socket.AddComponent<BlackJackSocketHandler>();
            chat.connectServer();
            // A room must be selected and the key sent before going to the game, so that the game
            // socket connects to that room.
            RoomData.selectRoom(0);
            game.autoSendPkey();
            Global.goToGame();
            Assert.True(FrameLoop.RunUntil(() => chat.isConnected && game.isConnected));

            // Leaving the table closes only the game socket and clears the room. Five frames later
            // the chat socket is still connected.
            QuitButtonScript.QuitGame();
            Assert.False(game.isConnected);
            Assert.Null(HallInfo.instance.currentRoomInfo);
            Assert.True(Global.isInHall());
            FrameLoop.Step(5);
            Assert.True(chat.isConnected);

            // Logging out destroys the socket object within two frames and clears both socket
            // singletons, the chat services and the room list.
            QuitButtonScript.OnClick();
            FrameLoop.Step(2);
            Assert.True(socket == null);
            Assert.Null(ByteSocketHanler.onlyone);
            Assert.Null(BlackJackSocketHandler.onlyone);
            Assert.Empty(RoomData.chatServices);
            Assert.Empty(HallInfo.instance.roomlist);
            Assert.False(Global.isInHall() || Global.isInGame());
            Assert.True(LuaHelper.isLogoutLogin);

            // The login scene again: the old manager goes, the version is checked and the buttons wait for a choice.
            LoginSceneManager next = Scene();
            // By the time the new scene has finished its 30 startup frames, the old manager has
            // been destroyed.
            Assert.True(m == null);
            Assert.True(FrameLoop.RunUntil(() => ButtonsY(next) == 100));
            // After a logout autoLogin is 1. The 50 frames below then show that the screen stays
            // waiting rather than logging in by itself.
            Assert.Equal(1, PlayerPrefs.GetInt("autoLogin"));
            FrameLoop.Step(50);
            Assert.NotNull(GameObject.Find("Canvas"));
        }

        [Fact]
        public void AppCentreAnswersThePagesCallsAndShowsTheDailyAdOnce()
        {
            LogInAsGuest();
            Account a = server.Accounts.Single();
            // The page URL carries the session key.
            AppCenter.show(Configs.HttpServerUrl + "/mobile/promote/index.php?sk=" + UserData.sessionKey);
            WebViewObject web = AppCenter.webViewObject;
            Assert.True(web.visible);
            // The first script injected into the page defines callProxy.
            Assert.StartsWith("function callProxy", web.scripts.Single());
            // Takes the latest injected script, checks its _dataCb(n, prefix and decodes the JSON
            // between that prefix and the closing parenthesis. For n = 1, the decoded length is
            // the script length minus the prefix length minus 1.
            Func<int, Hashtable> answer = n => {
                string js = web.scripts.Last(), head = "App.Utils.getNativeProxy()._dataCb(" + n + ",";
                Assert.StartsWith(head, js);
                return (Hashtable)MiniJSON.jsonDecode(js.Substring(head.Length, js.Length - head.Length - 1));
            };
            // Page messages take the form cb_N| followed by URL-escaped JSON. getSig answers with
            // the md5 of the params string with a fixed suffix appended, as asserted.
            web.Call("cb_1|" + Uri.EscapeDataString("{\"act\":\"getSig\",\"type\":\"1\",\"params\":\"order=5\"}"));
            Assert.Equal(StringTools.md5("order=5abc"), answer(1)["data"]);

            // A call without a type (start) gets its answer too.
            web.Call("cb_2|{\"act\":\"start\"}");
            // A start call first injects a script that sets localStorage.uid, which is why it is
            // the second-last script; the answer comes after it.
            Assert.Contains("localStorage.uid=" + a.uid + ";", web.scripts[web.scripts.Count - 2]);
            Assert.Equal(1.0, answer(2)["ret"]);
            // Start also dismisses the native progress HUD through a device call.
            Assert.Contains(AndroidDevice.calls, c => c[1].Equals("unityCall") && ((object[])c[2])[0].Equals(ExternalInterface.CMDID_UNITY_AND_IOS_SV_HUD_DISMISS));
            a.golds = 4321;
            HallInfo.instance.player.golds = 0;
            web.Call("cb_3|{\"act\":\"reloadUserInfo\"}");
            // reloadUserInfo answers ret 1 straight away; the balance then catches up with the
            // server on later frames.
            Assert.Equal(1.0, answer(3)["ret"]);
            Assert.True(FrameLoop.RunUntil(() => HallInfo.instance.player.golds == 4321));
            // close destroys the web view, so the static reference reads as null.
            web.Call("cb_4|{\"act\":\"close\"}");
            Assert.True(AppCenter.webViewObject == null);

            // The hall asks for news: the day's ad shows centred over a grey mask; a click on the mask closes it.
            new GameObject("Anchor");
            // The ad's web view is parented under the object named Panel; Anchor is created beside
            // it.
            new GameObject("Panel");
            AppCenter.CheckNewApp();
            Assert.True(FrameLoop.RunUntil(() => AppCenter.webViewObject != null));
            web = AppCenter.webViewObject;
            Assert.Equal(Configs.HttpServerUrl + "/mobile/promote/ad.php", web.url);
            Assert.Equal(new[] { 340, 160, 340, 160 }, web.margins);
            Assert.Equal("Panel", web.transform.parent.name);
            // A click on the mask child named clickarea closes the ad.
            web.transform.Find("clickarea").SendMessage("OnClick");
            Assert.True(AppCenter.webViewObject == null);
            // A second check on the same day shows no ad.
            AppCenter.CheckNewApp();
            FrameLoop.Step(20);
            Assert.True(AppCenter.webViewObject == null);
        }

        [Fact]
        public void TheBlackjackLoaderTakesTheFirstTripToTheTable()
        {
            // The game type is static, so it is set back to none at the end of the test.
            GameTypeScript._gameType = GameTypeScript.GameType.blackjack;
            GameObject loader = new GameObject("Loading");
            // The loader stays inactive while its fields are assigned, so its startup sees the
            // room objects and the progress widgets.
            loader.SetActive(false);
            LoadLevelAsyncScene l = loader.AddComponent<LoadLevelAsyncScene>();
            l._loadData = loader.AddComponent<LoadingData>();
            l.cancleButt = Child(loader, "cancel");
            // The room objects are given in the order baccarat, blackjack, roulette.
            l.roomtypeObj = new[] { Child(loader, "baccarat"), Child(loader, "blackjack"), Child(loader, "roulette") };
            l.progressIamge = Child(loader, "bar").AddComponent<Image>();
            l.progressTxtValue = Child(loader, "percent").AddComponent<Text>();
            loader.SetActive(true);
            FrameLoop.Step(60);
            Assert.Equal("Game", LoadLevelAsyncScene.sceneName);
            // The percentage stops at 90% when the Game scene is loaded, and the loader's object
            // is destroyed.
            Assert.Equal("90%", l.progressTxtValue.text);
            Assert.True(loader == null);
            GameTypeScript._gameType = GameTypeScript.GameType.none;
        }

        [Fact]
        public void ChangingTheLanguageSwitchesEveryPackAndTellsTheScreens()
        {
            // The saved language before the screen starts is English.
            PlayerPrefs.SetString("Language", "en_US");
            GameObject scgui = new GameObject("SCGUI");
            LocalizeReceiver screen = Child(scgui, "screen").AddComponent<LocalizeReceiver>();
            LoginSceneManager m = Scene();
            GameObject butt = Child(m.gameObject, "languageButt");
            butt.AddComponent<Button>();
            // ChangeLanguage is added to an inactive object so that languageButt is set before its
            // startup runs.
            m.gameObject.SetActive(false);
            m.gameObject.AddComponent<ChangeLanguage>().languageButt = butt;
            m.gameObject.SetActive(true);
            FrameLoop.Step();
            Assert.Equal("Collect", LangPack.getLang("receive"));
            Assert.Equal("en_US", I2.Loc.LanguageManager.CurrentLanguage);
            int calls = screen.calls;
            // One click from English switches to Traditional Chinese, updates every pack and tells
            // the screens once.
            Click(butt);
            Assert.Equal("zh_TW", Localization.instance.currentLanguage);
            Assert.Equal("領取", LangPack.getLang("receive"));
            Assert.Equal("zh_TW", I2.Loc.LanguageManager.CurrentLanguage);
            Assert.Equal("沒有網絡連接，請檢查您的網絡。", Localization.instance.Get("noNetWork"));
            Assert.Equal(calls + 1, screen.calls);
            GameObject item = Child(scgui, "item");
            // ClickLanguage picks the language from the text of its label child and saves the
            // choice to the Language preference.
            Child(item, "label").AddComponent<UISysFontLabel>().Text = "简体中文";
            item.AddComponent<ClickLanguage>().SendMessage("OnClick");
            Assert.Equal("领取", LangPack.getLang("receive"));
            Assert.Equal("zh_CN", I2.Loc.LanguageManager.CurrentLanguage);
            Assert.Equal("zh_CN", PlayerPrefs.GetString("Language"));
        }
    }
}
