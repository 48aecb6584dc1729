using System;
using System.Collections;
using System.Reflection;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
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
    /// <summary>The hall's screens on host-built scenes and their views, against the GameServer stand-in; the rules they rest on.</summary>
    public class HallTests : IDisposable
    {
        Server server;

        static readonly IDictionary requests = (IDictionary)typeof(BGHttpRequest).GetField("running", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        public void Dispose()
        {
            if (server != null) server.Stop();
            FrameLoop.RunUntil(() => requests.Count == 0, 200);   // pending requests fail now: no reply left for the next test
            FrameLoop.Reset();
        }

        /// <summary>A fresh engine and data folder, the stand-in, and a player logged in with the server settings read.</summary>
        Account Login(string name)
        {
            FrameLoop.Reset();
            Application.SetDataFolder(Path.Combine(Path.GetTempPath(), "hall-tests-" + Guid.NewGuid().ToString("N")));
            server = Server.Start();
            Configs.UsePort(server.Port);
            HttpClient http = new HttpClient();
            UserData.analyzeLoginInfo(http.GetStringAsync(Configs.HttpServerUrl + "/facebook/mobile.php?duid=hall-" + name + "&name=" + name).Result);
            UserData.handleServerXML(http.GetStringAsync(Configs.HttpServerUrl + UserData.param + "&nowver=" + Configs.version).Result);
            return server.Accounts.Single(a => a.nickname == name);
        }

        static GameObject View(string path, Transform parent = null)
        {
            GameObject go = (GameObject)Object.Instantiate(Resources.Load(path));
            if (parent != null) go.transform.SetParent(parent);
            return go;
        }

        /// <summary>Steps frames until done holds; a busy machine may keep the stand-in's replies waiting a while.</summary>
        static bool Until(Func<bool> done) { return FrameLoop.RunUntil(done, 20000); }

        static void Click(GameObject go) { ExecuteEvents.Execute(go, new PointerEventData(null), ExecuteEvents.pointerClickHandler); }

        // ---- Images and effects ----

        [Fact]
        public void AvatarsLoadIntoTheSceneAtlasOnceAndLeaveItWithTheirLastImage()
        {
            Account me = Login("Atlas");
            string url = Configs.HttpServerAvatarUrl + me.username + "&type=large";
            RuntimeImage first = new GameObject("first").AddComponent<RuntimeImage>(), second = new GameObject("second").AddComponent<RuntimeImage>();
            first.Download(url, "HallTests");
            Assert.True(Until(() => first.sprite != null));
            Assert.Equal(128f, first.sprite.rect.width);
            // The first download is already cached by its url: the second image takes it at once.
            second.Download(url, "HallTests");
            Assert.Same(first.sprite, second.sprite);
            first.Clear();
            Assert.NotNull(AtlasManager.Get("HallTests"));
            second.Clear();
            Assert.Null(AtlasManager.Get("HallTests"));

            // FPDownLoadPic swaps its placeholder for the picture once the download is done.
            GameObject pic = new GameObject("pic");
            UITexture texture = pic.AddComponent<UITexture>();
            FPDownLoadPic loader = pic.AddComponent<FPDownLoadPic>();
            loader.uiFilledSpriteObj = new GameObject("placeholder");
            loader.downLoadStart(url);
            FrameLoop.Step(1);
            Assert.NotNull(loader.uiFilledSpriteObj);
            Assert.True(Until(() => loader.uiFilledSpriteObj == null));
            Assert.Equal(128, texture.mainTexture.width);
        }

        [Fact]
        public void TheStarEffectPlaysItsParticleDesignerFileAndLoopsAfterItsDelay()
        {
            FrameLoop.Reset();
            ParticleSystem ps = View("Effects/star").GetComponent<ParticleSystem>();
            Assert.True(ps.isPlaying);
            Assert.Equal(new[] { 2f, 20f }, new[] { ps.startLifetime, ps.emissionRate });
            ps.time = 1.6f;                       // the system has run past the file's 1.5 s
            FrameLoop.Step(1);
            Assert.False(ps.enableEmission);
            FrameLoop.Step(24);                   // 25 fixed steps of 20 ms: the 500 ms delay, not yet over
            Assert.False(ps.enableEmission);
            FrameLoop.Step(1);
            Assert.True(ps.enableEmission);
            Assert.Equal(0f, ps.time);
        }

        [Fact]
        public void AtlasPackerPlacesByBestAreaFitWithoutOverlapAndReusesFreedSpace()
        {
            AtlasPacker.FreeRectChoiceHeuristic fit = AtlasPacker.FreeRectChoiceHeuristic.RectBestAreaFit;
            AtlasPacker packer = new AtlasPacker(256, 256, false);
            Rect a = packer.Insert(128, 128, fit);
            Rect b = packer.Insert(128, 64, fit);
            Rect c = packer.Insert(256, 128, fit);
            Assert.Equal(new[] { new Rect(0, 0, 128, 128), new Rect(128, 0, 128, 64), new Rect(0, 128, 256, 128) }, new[] { a, b, c });
            Assert.Equal(new Rect(), packer.Insert(200, 100, fit));
            Assert.Equal(new Rect(128, 64, 128, 64), packer.Insert(128, 64, fit));
            Assert.Equal(new Rect(), packer.Insert(1, 1, fit));
            packer.freeRectangles.Add(a);         // as AtlasManager gives a freed sprite's space back
            Assert.Equal(new Rect(0, 0, 100, 100), packer.Insert(100, 100, fit));
        }

        // ---- Rooms (rules) ----

        [Fact]
        public void SortTemplateOrdersRoomsByANamedPropertyEitherWay()
        {
            List<RoomInfo> rooms = new List<RoomInfo> {
                new RoomInfo { rid = 2, tableName = "bronze", betLeast = 500 },
                new RoomInfo { rid = 1, tableName = "Gold", betLeast = 2500 },
                new RoomInfo { rid = 3, tableName = "Azure", betLeast = 100 } };
            rooms.Sort(new SortTemplate<RoomInfo>(typeof(RoomInfo), "betLeast", SortOrder.Direction.ASC));
            Assert.Equal(new[] { 3, 2, 1 }, rooms.Select(r => r.rid));
            rooms.Sort(new SortTemplate<RoomInfo>(typeof(RoomInfo), "tableName", SortOrder.Direction.DESC));
            Assert.Equal(new[] { "Gold", "bronze", "Azure" }, rooms.Select(r => r.tableName));
            rooms.Sort(new SortTemplate<RoomInfo>(rooms[0], "rid", SortOrder.Direction.ASC));
            Assert.Equal(new[] { 1, 2, 3 }, rooms.Select(r => r.rid));
        }

        // ---- Header and menu ----

        [Fact]
        public void MenuRedDotsFollowTheHallCountsFromTheMailList()
        {
            Login("Menu");
            GameObject menu = new GameObject("menu");
            Image prop = new GameObject("prop").AddComponent<Image>(), email = new GameObject("email").AddComponent<Image>(), active = new GameObject("active").AddComponent<Image>();
            Text count = new GameObject("txtText").AddComponent<Text>();
            count.transform.SetParent(email.transform);
            HallMenu hall = menu.AddComponent<HallMenu>();
            hall.propPoint = prop; hall.emailPoint = email; hall.activePoint = active;
            FrameLoop.Step(1);
            Assert.False(email.gameObject.activeSelf);
            HallStartAllPointUrl.StartEmailUrl();  // the welcome mail is unread
            Assert.True(Until(() => email.gameObject.activeSelf));
            Assert.Equal("1", count.text);
            HallInfo.instance.pointInfo.propPointNum = 2;
            Assert.True(prop.enabled);
            Assert.False(active.enabled);
        }

        // ---- Profile and rename ----

        [Fact]
        public void RenamePanelRenamesThroughTheServerAndTellsThePlayerInfo()
        {
            Account me = Login("Namer");
            server.NewAccount("guest", "guest:other", "Taken");
            new GameObject("Canvas").AddComponent<Canvas>();
            List<object> resets = new List<object>();
            API.AddListener2("ComEvent::RESET_PLAYERINFO", o => resets.Add(o));
            FPChangeNameDr panel = View("changeNamePanel").GetComponent<FPChangeNameDr>();
            FrameLoop.Step(1);
            panel.InputName.text = "Taken";       // someone has it: the panel stays for another try
            Click(panel.okButt.gameObject);
            Assert.False(panel.okButt.gameObject.activeSelf);
            Assert.True(Until(() => panel.okButt.gameObject.activeSelf));
            Assert.Equal("Namer", HallInfo.instance.player.nickname);
            panel.InputName.text = "Renamed";
            Click(panel.okButt.gameObject);
            Assert.True(Until(() => panel == null));
            Assert.Equal(new[] { "Renamed", "Renamed" }, new[] { me.nickname, HallInfo.instance.player.nickname });
            Assert.Single(resets);
        }

        // ---- Settings ----

        [Fact]
        public void LegacySettingsPanelKeepsTheChoicesAndSetsVolumesAndLanguage()
        {
            Login("Settings");
            new GameObject("Panel");
            GameObject.Find("Panel").AddComponent<HallsSettingDr>().SendMessage("OnPress", false);
            SettingPanelControl settings = GameObject.Find("Panel").GetComponentInChildren<SettingPanelControl>();
            FrameLoop.Step(1);
            Assert.True(settings.autologin.isChecked);
            settings.autologin.OnClick();
            settings.soundSlider.sliderValue = 0.25f;
            settings.musicSlider.sliderValue = 0f;
            settings.TWLang.OnClick();
            Assert.Equal(new[] { 0, 1 }, new[] { PlayerPrefs.GetInt("autoLogin", 1), PlayerPrefs.GetInt("zh_TW") });
            Assert.Equal(new[] { 0.25f, 0f }, new[] { SoundsManager._soundvol, SoundsManager._musicvol });
            Assert.Equal(new[] { "zh_TW", "zh_TW" }, new[] { Localization.instance.currentLanguage, LangPack.defaultLang });
            settings.EnglishLang.OnClick();
            Assert.Equal("en_US", LangPack.defaultLang);
            Assert.Equal(0, PlayerPrefs.GetInt("zh_TW"));
        }

        // ---- Rank panel ----

        [Fact]
        public void OtherPlayerCardShowsTheRowsPlayerWithAvatarAndClosesOnTheBox()
        {
            Account me = Login("Card");
            OtherPlayerInfo card = View("otherPlayerInfoPanel").GetComponent<OtherPlayerInfo>();
            card.friendInfo = new FriendInfo { name = "Card", username = me.username, golds = 1234567, vip = "2", seniorVip = "0" };
            Assert.Equal(new[] { "Card", "1,234,567", Localization.instance.Get("signatureTitle") }, new[] { card.nickname.text, card.chipValue.text, card.signValue.text });
            Assert.True(card.vip.enabled);
            Assert.False(card.seniorVip.enabled);
            Assert.True(Until(() => card.headphoto.texture != null));
            Assert.Equal(64, card.headphoto.texture.width);
            Click(card.boxButt.gameObject);
            FrameLoop.Step(1);
            Assert.True(card == null);
        }
    }
}
