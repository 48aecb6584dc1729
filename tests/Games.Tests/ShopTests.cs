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

namespace Games.Tests
{
    /// <summary>The money screens against the GameServer stand-in, the store answering unpaid unless a test says so.</summary>
    public class ShopTests : IDisposable
    {
        readonly string data = Path.Combine(Path.GetTempPath(), "shop-" + Guid.NewGuid().ToString("N"));
        readonly Server s = Server.Start();
        readonly Account a;
        readonly Transform hallPanel;

        public ShopTests()
        {
            FrameLoop.Reset();
            requests.Clear(); // replies that an earlier test's reset dropped
            AndroidDevice.calls.Clear();
            Global.goToHall();
            FrameLoop.Step();
            UnityPlayer.LoadFirstScene(data);
            Assert.True(FrameLoop.RunUntil(() => GameObject.Find("GameManager") != null));
            Configs.UsePort(s.Port);
            LangPack.defaultLang = "en_US";
            HttpClient http = new HttpClient();
            UserData.analyzeLoginInfo(http.GetStringAsync(Configs.HttpServerUrl + "/facebook/mobile.php?duid=shop-test&name=Buyer").Result);
            UserData.loginType = UserData.LoginType.FACEBOOK;
            a = s.Accounts.Single();
            a.stones = 300; a.bank = 100000; a.isbanker = 1;
            UserData.handleServerXML(http.GetStringAsync(Configs.HttpServerUrl + UserData.param + "&nowver=" + Configs.version).Result);
            HallInfo.instance.pointInfo = new HallHotPointInfo();
            FPanelData.QuitHallClear(); // as a new session starts: no lists kept from an earlier test
            FPanelData.ProplistStr = null;
            GameObject scgui = new GameObject("SCGUI");
            scgui.AddComponent<RectTransform>();
            scgui.AddComponent<UGUI_RootHelper>();
            hallPanel = new GameObject("HallPanel").transform;
            hallPanel.SetParent(scgui.transform);
            new GameObject("Panel");
        }

        public void Dispose()
        {
            FrameLoop.RunUntil(() => requests.Count == 0); // no reply left to land in the next test
            AndroidDevice.storePays = false;
            FrameLoop.Reset();
            s.Stop();
            Directory.Delete(data, true);
        }

        static readonly IDictionary requests = (IDictionary)typeof(BGHttpRequest).GetField("running", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        /// <summary>Steps frames until every HTTP request has been answered.</summary>
        static void Settle() { FrameLoop.Step(); Assert.True(FrameLoop.RunUntil(() => requests.Count == 0)); FrameLoop.Step(); }
        static void Click(GameObject go) { ExecuteEvents.Execute(go, new PointerEventData(null), ExecuteEvents.pointerClickHandler); }
        static GameObject View(string path, Transform parent)
        {
            GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(path));
            go.name = path.Split('/').Last();
            go.transform.SetParent(parent);
            return go;
        }
        static Transform Dialog() { return GameObject.Find("SCGUI").transform.Cast<Transform>().FirstOrDefault(c => c.name.StartsWith("FP_AlertDialog")); }
        /// <summary>Waits for an alert, answers it with its sure button and gives its message.</summary>
        static string Alert()
        {
            Func<Transform> dialog = Dialog;
            Assert.True(FrameLoop.RunUntil(() => dialog() != null));
            string text = dialog().Find("title").GetComponent<Text>().text;
            Click(dialog().Find("sureButton").gameObject);
            return text;
        }
        /// <summary>The store calls (command, its JSON) the device has taken so far.</summary>
        static string[] StoreCalls() { return AndroidDevice.calls.Select(c => (object[])c[2]).Where(c => (int)c[0] == 7).Select(c => (string)c[2]).ToArray(); }

        [Fact]
        public void BankTabLoadsBalancesAndMovesChipsWithinTheServersLimits()
        {
            GameObject bank = View("FPanel-MyBank", GameObject.Find("Panel").transform);
            FrameLoop.Step();
            FPMyBankPanel panel = bank.GetComponentInChildren<FPMyBankPanel>();
            Func<string> shown = () => panel.LabelBankGolds.GetComponent<UILabel>().text + "/" + panel.LabelGameGolds.GetComponent<UILabel>().text;
            bank.transform.Find("MyBankBt").SendMessage("OnClick");
            Assert.True(FrameLoop.RunUntil(() => shown() == "100000/50000"));

            panel.InputStore.GetComponent<UIInput>().text = "5000";
            panel.transform.Find("ButtonStore").SendMessage("OnClick");
            Assert.True(FrameLoop.RunUntil(() => shown() == "105000/45000"));
            Assert.Equal(new long[] { 105000, 45000, 45000 }, new[] { a.bank, a.golds, HallInfo.instance.player.golds });
            Assert.Equal("", panel.InputStore.GetComponent<UIInput>().text);

            // More than the bank holds: the server refuses, nothing moves and the amount stays for another try.
            panel.InputGetOut.GetComponent<UIInput>().text = "200000";
            panel.transform.Find("ButtonGetOut").SendMessage("OnClick");
            Settle();
            Assert.Equal("105000/45000", shown());
            Assert.Equal("200000", panel.InputGetOut.GetComponent<UIInput>().text);
            panel.InputGetOut.GetComponent<UIInput>().text = "105000";
            panel.transform.Find("ButtonGetOut").SendMessage("OnClick");
            Assert.True(FrameLoop.RunUntil(() => shown() == "0/150000"));
            Assert.Equal(new long[] { 0, 150000, 150000 }, new[] { a.bank, a.golds, HallInfo.instance.player.golds });
        }

        [Fact]
        public void BankPanelMovesChipsWithinTheServersLimits()
        {
            GameObject bank = View("myBank", GameObject.Find("Panel").transform);
            bank.SetActive(true);
            Settle();
            BankInfo info = bank.GetComponent<BankInfo>();
            Assert.Equal(new[] { "[E7C660]100000[-]", "[E7C660]50000[-]" }, new[] { info.Bankchip.text, info.Gamechip.text });

            info.GetInPut.text = "30000";
            bank.transform.Find("getButton").SendMessage("OnClick");
            Settle();
            Assert.Equal(new[] { "[E7C660]70000[-]", "[E7C660]80000[-]" }, new[] { info.Bankchip.text, info.Gamechip.text });
            Assert.Equal(new long[] { 70000, 80000, 80000 }, new[] { a.bank, a.golds, HallInfo.instance.player.golds });
            info.StoreInPut.text = "80001";
            bank.transform.Find("storeButton").SendMessage("OnClick");
            Settle();
            Assert.Equal("80001", info.StoreInPut.text);
            Assert.Equal(new long[] { 70000, 80000 }, new[] { a.bank, a.golds });
        }

        [Fact]
        public void DayCellStampsAFreshClaimAndABankRecordTakesItsTypesColours()
        {
            GameObject cell = new GameObject("day");
            cell.SetActive(false);
            FPDayDr day = cell.AddComponent<FPDayDr>();
            Func<string, GameObject> part = n => { GameObject g = new GameObject(n); g.transform.SetParent(cell.transform); return g; };
            day.Award = part("Award"); day.showPrizeInfo = part("info"); day.light = part("light");
            day.selectIamge = part("select").AddComponent<Image>(); day.goldtext = part("gold").AddComponent<Text>(); day.received = part("received").AddComponent<Image>();
            cell.SetActive(true);
            day.dayType = FPDayDr.DayType.now;
            Assert.Equal(new[] { true, false }, new[] { day.selectIamge.enabled, day.received.gameObject.activeSelf });
            day.dayType = FPDayDr.DayType.again;
            Assert.Equal(new[] { false, true, false }, new[] { day.selectIamge.enabled, day.received.gameObject.activeSelf, day.received.enabled });
            FrameLoop.Step(30);
            Assert.True(day.received.enabled);
            Assert.Equal(new Vector3(1, 1, 0), day.received.transform.localScale);
            Assert.Equal(Vector3.zero, day.received.transform.localPosition);

            BankRecordInfo record = new GameObject("record").AddComponent<BankRecordInfo>();
            record.textTip = new GameObject("tip").AddComponent<Text>(); record.chipNum = new GameObject("chip").AddComponent<Text>(); record.timedate = new GameObject("time").AddComponent<Text>();
            record.bankRecord = new BankRecordInfo.bankInfo { bankType = 2, chip = "500", daytime = "05-03" };
            Assert.Equal(new[] { "Withdrawal", "<color=#58c534>500</color>", "<color=#5a94aa>05-03</color>" }, new[] { record.textTip.text, record.chipNum.text, record.timedate.text });
            record.bankRecord = new BankRecordInfo.bankInfo { bankType = 3, chip = "500", daytime = "05-03" };
            Assert.Equal(new[] { "<color=#ed4137>Transfer</color>", "<color=#ed4137>500</color>" }, new[] { record.textTip.text, record.chipNum.text });
        }
    }
}
