/*
 * Checks the game's shared static state: Configs URLs, the HallInfo server clock driven by
 * FrameLoop, FrameDelayCall scheduling, the login reply and server settings fetched from a local
 * GameServer.Server, scene moves through Global, and the saved login type. The login test must run
 * analyzeLoginInfo before handleServerXML, because the settings request reuses UserData.param.
 * Most tests call FrameLoop.Reset first because state carries over between tests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using Cyrador.Game;
using GameServer;
using UnityEngine;
using Xunit;

namespace Games.Tests
{
    /// <summary>The game's core state: settings, the server clock, delayed calls, the login reply and server settings.</summary>
    public class CoreTests
    {
        /// <summary>
        /// Empty component used only as the owner of a delayed call; destroying it should cancel
        /// that call.
        /// </summary>
        class Owner : MonoBehaviour { }

        [Fact]
        public void SettingsPointEveryAddressAtTheLocalServerOnTheGivenPort()
        {
            Configs.UsePort(4321);
            // Reflection collects every public static string holding "://", so new URL fields are
            // checked without changing the test. The check that at least 15 were found stops the
            // filter from passing while matching nothing.
            string[] urls = typeof(Configs).GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(string))
                .Select(f => (string)f.GetValue(null)).Where(v => v != null && v.Contains("://")).ToArray();
            Assert.True(urls.Length >= 15);
            Assert.All(urls, u => Assert.StartsWith("http://127.0.0.1:4321", u));
            Assert.Equal("http://127.0.0.1:4321", Cyrador.Configs.HttpServerUrl);
            Assert.Equal("http://127.0.0.1:4321/sina/mobile.php?", Configs.HttpServerSinaWeiBoUrl);
            Assert.Equal("1.0", Configs.version);
        }

        [Fact]
        public void SystimeAdvancesOneSecondPerSecondOfTheFrameLoop()
        {
            FrameLoop.Reset();
            // The counts work out to 50 frames per simulated second: frames 1 to 50 move 1000 to
            // 1001, and 100 more frames add two. Assigning 50 replaces the value, and 10 further
            // frames are under a second, so it stays 50.
            HallInfo.instance.systime = 1000;
            FrameLoop.Step(49);
            Assert.Equal(1000, HallInfo.instance.systime);
            FrameLoop.Step(1);
            Assert.Equal(1001, HallInfo.instance.systime);
            FrameLoop.Step(100);
            Assert.Equal(1003, HallInfo.instance.systime);
            HallInfo.instance.systime = 50;
            FrameLoop.Step(10);
            Assert.Equal(50, HallInfo.instance.systime);
        }

        [Fact]
        public void DelayedCallsRunWhenDueInTheOrderAddedUnlessRemovedOrTheirOwnerIsGone()
        {
            FrameLoop.Reset();
            List<string> log = new List<string>();
            // After one frame only the 1-frame call has run. By frame 11 the 3-frame and 0.05 s
            // calls have run in that order. The removed call and the owned call never run, and
            // remove(null) must not throw.
            FrameDelayCall.Add(() => log.Add("3 frames"), 3);
            FrameDelayCall.Add(() => log.Add("1 frame"), 1);
            FrameDelayCall.AddTime(() => log.Add("0.05 s"), 0.05f);
            FrameDelayCall.remove(FrameDelayCall.Add(() => log.Add("removed"), 2));
            FrameDelayCall.remove(null);
            Owner owner = new GameObject("owner").AddComponent<Owner>();
            FrameDelayCall.Add(() => log.Add("owned"), 2, owner);
            UnityEngine.Object.Destroy(owner.gameObject);
            FrameLoop.Step(1);
            Assert.Equal(new[] { "1 frame" }, log);
            FrameLoop.Step(10);
            Assert.Equal(new[] { "1 frame", "3 frames", "0.05 s" }, log);
        }

        [Fact]
        public async Task LoginReplyAndServerSettingsFillTheSessionThePlayerAndTheRooms()
        {
            Server s = Server.Start();
            try
            {
                Configs.UsePort(s.Port);
                HttpClient http = new HttpClient();
                // The local server creates one account on this first login; analyzeLoginInfo
                // copies its session key and uid into UserData and HallInfo.
                UserData.analyzeLoginInfo(await http.GetStringAsync(Configs.HttpServerUrl + "/facebook/mobile.php?duid=core-test&name=Tester"));
                Account a = s.Accounts.Single();
                Assert.Equal(a.sessionKey, UserData.sessionKey);
                Assert.Equal(a.uid, HallInfo.instance.player.uid);
                Assert.Equal(1, UserData.new_user_login);
                Assert.Equal("ANDROID,IPHONE,IPAD", UserData.configs["MobileGuestNotice"]);

                a.golds = 123456789012L;
                // UserData.param was built while the login reply was handled, so this request has
                // to come after analyzeLoginInfo.
                UserData.handleServerXML(await http.GetStringAsync(Configs.HttpServerUrl + UserData.param + "&nowver=" + Configs.version));
                HallInfo hall = HallInfo.instance;
                Assert.Equal(123456789012L, hall.player.golds);
                Assert.Equal(hall.player.golds, hall.player.chip);
                Assert.Equal("Tester", hall.player.nickname);
                Assert.Equal(-1, hall.player.pos);
                Assert.Equal(1, Convert.ToInt32(hall.player.game_switch["blackjack"]));
                // The server clock keeps moving after the reply is sent, so up to two seconds of
                // lag is accepted.
                Assert.InRange(hall.systime, s.Systime - 2, s.Systime);
                Assert.Equal(new[] { "Novice", "Bronze", "Silver", "Gold", "Platinum", "Diamond" }, hall.roomlist.Select(r => r.tableName));
                Assert.Equal(10000, hall.roomlist[1].minBringChip);
                Assert.Single(hall.baccRoomlist);
                Assert.Single(hall.rouRoomlist);
                Assert.Same(hall.rouRoomlist[0], RoomData.FindRoomByID("21"));
                Assert.Equal(new[] { "127.0.0.1" }, RoomData.chatServices.Cast<RoomServiceInfo>().Select(r => r.ipAddress));
                Assert.Single(RoomData.roomServices);
                Assert.IsType<ArrayList>(((Hashtable)hall.quickJoin["10"])["1"]);
                FriendInfo top = (FriendInfo)FPanelData.worldRanksGolds[0];
                Assert.Equal(new object[] { a.uid, "Tester", 123456789012L }, new object[] { top.uid, top.name, top.golds });
                Assert.Single(FPanelData.friendRankWins);
                Assert.Equal(a.wingolds, FPanelData.SelfWorldWinGold);
                a.golds = 777;
                Global.reloadUserInfo();
                // reloadUserInfo finishes over later frames, so the test pumps frames until the
                // new golds value arrives.
                Assert.True(FrameLoop.RunUntil(() => hall.player.golds == 777));
                // selectRoom indexes into roomlist: 2 gives the third room, and -1 clears the
                // current room.
                RoomData.selectRoom(2);
                Assert.Same(hall.roomlist[2], hall.currentRoomInfo);
                RoomData.selectRoom(-1);
                Assert.Null(hall.currentRoomInfo);
            }
            finally { s.Stop(); }
        }

        [Fact]
        public void SceneMovesClearTheSceneAndTellWhereThePlayerIs()
        {
            FrameLoop.Reset();
            GameObject loginView = new GameObject("login view");
            // Moving to the hall destroys existing scene objects, which takes effect once the
            // frame steps, so loginView reads as null after one step.
            Global.goToHall();
            FrameLoop.Step(1);
            Assert.True(loginView == null);
            Assert.True(Global.isInHall() && !Global.isInGame());
            Global.goToGame();
            // Per these checks, seat position 0 counts as banker and 3 does not.
            HallInfo.instance.player.pos = 0;
            Assert.True(Global.isInGame() && Global.isBanker());
            HallInfo.instance.player.pos = 3;
            Assert.False(Global.isBanker());
            Global.goToLogin();
            Assert.False(Global.isInHall() || Global.isInGame());
        }

        [Fact]
        public void LoginTypeIsKeptAcrossLaunchesAndLogouts()
        {
            string dir = Path.Combine(Path.GetTempPath(), "core-tests-" + Guid.NewGuid().ToString("N"));
            // Setting the data folder again acts as a relaunch: loginType is read back from that
            // folder, and clearLoginInfo must not erase it.
            Application.SetDataFolder(dir);
            Assert.Equal(UserData.LoginType.NONE, UserData.loginType);
            UserData.loginType = UserData.LoginType.FACEBOOK;
            UserData.clearLoginInfo();
            Application.SetDataFolder(dir);
            Assert.Equal(UserData.LoginType.FACEBOOK, UserData.loginType);
            Directory.Delete(dir, true);
        }
    }
}
