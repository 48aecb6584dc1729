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
            Application.SetDataFolder(data);
            Configs.UsePort(s.Port);
            HttpClient http = new HttpClient();
            UserData.analyzeLoginInfo(http.GetStringAsync(Configs.HttpServerUrl + "/facebook/mobile.php?duid=shop-test&name=Buyer").Result);
            UserData.loginType = UserData.LoginType.FACEBOOK;
            a = s.Accounts.Single();
            a.stones = 300; a.bank = 100000; a.isbanker = 1;
            UserData.handleServerXML(http.GetStringAsync(Configs.HttpServerUrl + UserData.param + "&nowver=" + Configs.version).Result);
            HallInfo.instance.pointInfo = new HallHotPointInfo();
            Global.goToHall();
            FrameLoop.Step();
            GameObject scgui = new GameObject("SCGUI");
            scgui.AddComponent<RectTransform>();
            scgui.AddComponent<UGUI_RootHelper>();
            hallPanel = new GameObject("HallPanel").transform;
            hallPanel.SetParent(scgui.transform);
            new GameObject("Panel");
        }

        public void Dispose()
        {
            FrameLoop.Reset();
            s.Stop();
            Directory.Delete(data, true);
        }

        static readonly IDictionary requests = (IDictionary)typeof(BGHttpRequest).GetField("running", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        /// <summary>Steps frames until every HTTP request has been answered.</summary>
        static void Settle() { Assert.True(FrameLoop.RunUntil(() => requests.Count == 0)); FrameLoop.Step(); }
        static void Click(GameObject go) { ExecuteEvents.Execute(go, new PointerEventData(null), ExecuteEvents.pointerClickHandler); }
        static GameObject View(string path, Transform parent)
        {
            GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(path));
            go.name = path.Split('/').Last();
            go.transform.SetParent(parent);
            return go;
        }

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
    }
}
