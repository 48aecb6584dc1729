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
using I2.Loc;
using SLua;
using UnityEngine;
using Xunit;

namespace Games.Tests
{
    /// <summary>Languages, the native bridge (the Android device stand-in) and the login screen's routes.</summary>
    public class LoginTests : IDisposable
    {
        public LoginTests()
        {
            FrameLoop.Reset();
            Application.SetDataFolder(Path.Combine(Path.GetTempPath(), "login-tests-" + Guid.NewGuid().ToString("N")));
            AndroidDevice.calls.Clear();
        }

        public void Dispose()
        {
            FrameLoop.Reset();
            AndroidDevice.storePays = false;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        }

        class LocalizeReceiver : MonoBehaviour
        {
            public int calls;
            void UGUI_OnLocalize(Localization loc) { calls++; }
        }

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
            Assert.Equal(LangTwPackage.lang_TW.Keys.OrderBy(k => k), LangENPackage.lang_EN.Keys.OrderBy(k => k));
            LangPack.defaultLang = "zh_TW";
            Assert.Equal("領取", LangPack.getLang("receive"));
            Assert.True(LangPack.isChinese);
            LangPack.defaultLang = "zh_CN";
            Assert.Equal("领取", LangPack.getLang("receive"));
            LangPack.defaultLang = "en_US";
            Assert.Equal("Collect", LangPack.getLang("receive"));
            Assert.False(LangPack.isChinese);
            Assert.Equal("fallback", LangPack.getLang("no such key", "fallback"));
            LangPack.defaultLang = LangPack.Lang_fr_FR;
            Assert.Equal("Collect", LangPack.getLang("receive"));
        }

        [Fact]
        public void LocaleManagerStartsInTheSavedLanguageAndOnAFirstRunInEnglish()
        {
            PlayerPrefs.SetString("Language", "zh_TW");
            LocalizeReceiver receiver = Scgui();
            new GameObject("LocaleManager").AddComponent<LocaleManager>();
            Assert.Equal("zh_TW", Localization.instance.currentLanguage);
            Assert.Equal("沒有網絡連接，請檢查您的網絡。", Localization.instance.Get("noNetWork"));
            Assert.Equal("領取", LangPack.getLang("receive"));
            Assert.Equal("zh_TW", LanguageManager.CurrentLanguage);
            Assert.Equal(1, receiver.calls);

            // A first run has no saved language: LangPack falls back to English and the screens still hear of it.
            FrameLoop.Reset();
            Application.SetDataFolder(Path.Combine(Path.GetTempPath(), "login-tests-" + Guid.NewGuid().ToString("N")));
            receiver = Scgui();
            new GameObject("LocaleManager").AddComponent<LocaleManager>();
            Assert.Equal("", Localization.instance.currentLanguage);
            Assert.Equal("Collect", LangPack.getLang("receive"));
            Assert.Equal(1, receiver.calls);
        }

        [Fact]
        public void IpadLocaleManagerLaysOutTheButtonsByTheDevicesLocale()
        {
            foreach (string culture in new[] { "zh-CN", "en-GB" })
            {
                FrameLoop.Reset();
                Application.SetDataFolder(Path.Combine(Path.GetTempPath(), "login-tests-" + Guid.NewGuid().ToString("N")));
                CultureInfo.CurrentCulture = new CultureInfo(culture);
                new GameObject("LocaleManager").AddComponent<LocaleManager>();
                GameObject buttons = new GameObject("Buttons");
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
                Assert.Equal(china ? IpadlocaleManager.Country.CHINA : IpadlocaleManager.Country.OTHER, IpadlocaleManager.currentCountry);
            }
        }

        [Fact]
        public void I2LanguagesSwitchAndListTheOthersForLuaButLocalFileRefreshFailsForWantOfADecoder()
        {
            using (LuaState lua = new LuaState())
            {
                int changes = 0;
                LanguageManager.AddHandler(() => changes++);
                LanguageManager.SetLanguage("zh_CN");
                Assert.Equal(1, changes);
                Assert.Equal("zh_CN", LanguageManager.CurrentLanguage);
                Assert.Equal("简体中文", LanguageManager.GetLang("Language"));
                Assert.Equal("en-US", LanguageManager.GetCodeFromLang("English"));
                LuaTable others = LanguageManager.GetAllLangExceptCurr();
                Assert.Equal(2, others.length());
                Assert.Equal("English", others[1]);
                Assert.Equal("Chinese (Traditional)", others[2]);
                LanguageManager.SetLanguage("en_US");

                Directory.CreateDirectory(Util.GetDataPath());
                File.WriteAllText(Util.GetDataPath() + "Localization.txt", "Key,English [en-US]\nLanguage,English\n");
                Assert.Throws<NotSupportedException>(() => LanguageManager.RefreshLocalLan());
            }
        }
        [Fact]
        public void NativeCallsAnswerTheirHandlerOnceOnALaterFrameAndAPaidNotificationReloadsThePlayer()
        {
            Server s = Server.Start();
            try
            {
                Configs.UsePort(s.Port);
                List<string> answers = new List<string>();
                ExternalInterface.callExtern(ExternalInterface.CMDID_UNITY_AND_IOS_QQ_LOGIN, a => answers.Add(a));
                ExternalInterface.callExtern(ExternalInterface.CMDID_UNITY_AND_IOS_QQ_LOGOUT, a => answers.Add("logout"), "");
                Assert.Empty(answers);
                FrameLoop.Step(3);
                Hashtable identity = (Hashtable)MiniJSON.jsonDecode(answers.Single());
                Assert.Equal(new object[] { "1", SystemInfo.deviceUniqueIdentifier }, new[] { identity["status"], identity["openid"] });

                // The store answers unpaid unless the test itself lets it take the payment.
                UserData.analyzeLoginInfo(new HttpClient().GetStringAsync(Configs.HttpServerUrl + "/facebook/mobile.php?duid=bridge-test&name=Payer").Result);
                s.Accounts.Single().golds = 777;
                s.Accounts.Single().golds = 24680;
                HallInfo.instance.player.golds = 0;
                answers.Clear();
                ExternalInterface.callExtern(ExternalInterface.CMDID_UNITY_AND_IOS_PAY_ITEM, a => answers.Add(a), "{}");
                FrameLoop.Step(30);
                Assert.Equal(new[] { "{\"status\":\"1\"}" }, answers);
                Assert.Equal(0, HallInfo.instance.player.golds);
                AndroidDevice.storePays = true;
                ExternalInterface.callExtern(ExternalInterface.CMDID_UNITY_AND_IOS_PAY_ITEM, a => answers.Add(a), "{}");
                Assert.True(FrameLoop.RunUntil(() => HallInfo.instance.player.golds == 24680));
                Assert.Equal("{\"status\":\"0\"}", answers.Last());
                Assert.Equal(2, answers.Count);
            }
            finally { s.Stop(); }
        }
    }
}
