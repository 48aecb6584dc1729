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
        readonly string data = Path.Combine(Path.GetTempPath(), "activity-" + Guid.NewGuid().ToString("N"));
        readonly Server s = Server.Start();
        readonly Account a;

        public ActivityTests()
        {
            FrameLoop.Reset();
            Application.SetDataFolder(data);
            Configs.UsePort(s.Port);
            HttpClient http = new HttpClient();
            UserData.analyzeLoginInfo(http.GetStringAsync(Configs.HttpServerUrl + "/facebook/mobile.php?duid=activity-test&name=Lucky").Result);
            a = s.Accounts.Single();
            UserData.handleServerXML(http.GetStringAsync(Configs.HttpServerUrl + UserData.param + "&nowver=" + Configs.version).Result);
            new GameObject("Canvas").AddComponent<RectTransform>();
        }

        public void Dispose()
        {
            FrameLoop.Reset();
            s.Stop();
            Directory.Delete(data, true);
        }

        static void Click(GameObject go) { ExecuteEvents.Execute(go, new PointerEventData(null), ExecuteEvents.pointerClickHandler); }
        static GameObject View(string path)
        {
            GameObject go = (GameObject)Object.Instantiate(Resources.Load(path));
            go.transform.SetParent(GameObject.Find("Canvas").transform);
            return go;
        }
        static string Label(GameObject panel, string path) { return panel.transform.Find(path + "/Text").GetComponent<Text>().text; }
        static readonly IList delayed = (IList)typeof(FrameDelayCall).GetField("calls", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        [Fact]
        public void FirstPayBonusShowsItsPrizeAndIsClaimedOnceAfterTheFirstPayment()
        {
            long golds = HallInfo.instance.player.golds;
            GameObject panel = View("firstBuyChipGiftPanel");
            FrameLoop.Step();
            Assert.False(panel.transform.Find("panle").gameObject.activeSelf);
            Assert.True(FrameLoop.RunUntil(() => panel.transform.Find("panle").gameObject.activeSelf));
            Assert.Equal(new[] { "100,000", "50", "Top up" }, new[] { Label(panel, "panle/golds"), Label(panel, "panle/stones"), Label(panel, "panle/GetBonus") });
            // Not paid yet: the button only closes the panel; the server still refuses the claim.
            Click(panel.transform.Find("panle/GetBonus").gameObject);
            FrameLoop.Step();
            Assert.True(panel == null);
            Assert.Equal(0, a.first_pay_bonus);

            a.first_pay_bonus = 1;
            panel = View("firstBuyChipGiftPanel");
            Assert.True(FrameLoop.RunUntil(() => Label(panel, "panle/GetBonus") == "Collect"));
            Click(panel.transform.Find("panle/GetBonus").gameObject);
            Assert.True(FrameLoop.RunUntil(() => panel == null));
            Assert.Equal(new long[] { golds + 100000, 2 }, new[] { HallInfo.instance.player.golds, HallInfo.instance.player.first_pay_bonus });
            Assert.Equal(2, a.first_pay_bonus);
            Assert.Contains(GameObject.Find("Canvas").transform.Cast<Transform>(), c => c.name.StartsWith("FP_AlertDialog_"));
        }

        [Fact]
        public void TurnPlateTimerFollowsItsWindowsWithOnePollerBetweenThem()
        {
            int now = 1500000000;
            HallInfo.instance.systime = now;
            HallInfo.instance.player.activity_time = new ArrayList {
                new Hashtable { { "start_time", now }, { "end_time", now + 3 } }, new Hashtable { { "start_time", now + 30 }, { "end_time", now + 40 } } };
            HallStartTurnPlateData timer = new GameObject("turnplate").AddComponent<HallStartTurnPlateData>();
            FieldInfo isStart = typeof(HallStartTurnPlateData).GetField("isStart", BindingFlags.NonPublic | BindingFlags.Instance);
            FrameLoop.Step();
            Assert.True((bool)isStart.GetValue(timer));
            // The window closes at +3; from then on one retry at a time waits for the next window.
            Assert.True(FrameLoop.RunUntil(() => !(bool)isStart.GetValue(timer), 500, 0.05f));
            FrameLoop.Step(400, 0.05f);
            Assert.Single(delayed);
            Assert.True(FrameLoop.RunUntil(() => (bool)isStart.GetValue(timer), 400, 0.05f));
            Assert.InRange(HallInfo.instance.systime, now + 30, now + 35);
        }

        [Fact]
        public void PropBadgeCountsThePolishingCardsOfEachReplyAfresh()
        {
            s.AddProp(a, 31, 2);
            HallInfo.instance.pointInfo = new HallHotPointInfo();
            for (int i = 0; i < 2; i++)
            {
                FPanelData.ProplistStr = null;
                HallStartAllPointUrl.DiamondListUrl();
                Assert.True(FrameLoop.RunUntil(() => FPanelData.ProplistStr != null));
                Assert.Equal(2, HallInfo.instance.pointInfo.propPointNum);
            }
        }

        [Fact]
        public void FeedbackListsAnswersUnderTheirQuestionsAndSendsANewOne()
        {
            a.feedback.Add(new[] { "How do I bank?", "Use the bank tab." });
            a.feedback.Add(new[] { "Lost chips", "" });
            GameObject panel = View("Profabs/FunctionPanel/FPanel-Supports/FPanel-Supports");
            Transform table = panel.transform.Find("List/Table");
            Func<string[]> rows = () => table.Cast<Transform>().OrderBy(r => -r.localPosition.y).Select(r => r.GetComponent<FPQuestionItemDr>().content).ToArray();
            Assert.True(FrameLoop.RunUntil(() => table.childCount == 4));
            FrameLoop.Step();
            Assert.Equal(new[] { "Lost chips", LangPack.getLang("question_answer"), "How do I bank?", "Use the bank tab." }, rows());

            UIInputSysfont input = panel.transform.Find("Input").GetComponent<UIInputSysfont>();
            input.text = "Where is my bonus?";
            panel.transform.Find("Send").SendMessage("OnClick");
            input.text = "And";    // still typing when the reply comes: the row shows what was sent
            Assert.True(FrameLoop.RunUntil(() => table.childCount == 6));
            FrameLoop.Step();
            Assert.Equal("Where is my bonus?", rows()[0]);
            Assert.Equal("Where is my bonus?", a.feedback.Last()[0]);
            Assert.Equal("", input.text);
        }
    }
}
