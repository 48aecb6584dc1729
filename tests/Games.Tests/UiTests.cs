using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Games.Tests
{
    /// <summary>Alerts, loading overlays, panel helpers and the UGUI event and tween helpers, on the frame loop.</summary>
    public class UiTests : System.IDisposable
    {
        public UiTests() { FrameLoop.Reset(); }
        public void Dispose() { FrameLoop.Reset(); }

        static void Click(GameObject go) { ExecuteEvents.Execute(go, new PointerEventData(null), ExecuteEvents.pointerClickHandler); }

        [Fact]
        public void UUIEventListenerGetReusesItsListenerAndADisabledOneIgnoresClicks()
        {
            GameObject butt = new GameObject("butt");
            int a = 0, b = 0;
            UUIEventListener.Get(butt).onClick += g => a++;
            UUIEventListener.Get(butt).onClick += g => b++;
            Assert.Single(butt.GetComponents<UUIEventListener>());
            Click(butt);
            Assert.Equal(1, a); Assert.Equal(1, b);
            butt.GetComponent<UUIEventListener>().enabled = false;
            Click(butt);
            Assert.Equal(1, a);
        }

        [Fact]
        public void UguiTweensReachTheirEndsAndCallBackOnce()
        {
            GameObject star = new GameObject("star");
            Image image = star.AddComponent<Image>();
            int fadeIns = 0, fadeOuts = 0;
            // As UpGradeAnim chains them: the fade-in's onFinished starts the fade-out on the same tween.
            UGUI_TweenAlpha fade = UGUI_TweenAlpha.Begin(star, 0.5f, 1, 0);
            fade.method = UGUI_UITweener.Method.EaseInOut;
            Assert.Equal(0f, image.color.a);
            fade.onFinished = tw => { fadeIns++; UGUI_TweenAlpha.Begin(tw.gameObject, 0.5f, 0).onFinished = t => fadeOuts++; };
            UGUI_TweenScale.Begin(star, 0.3f, new Vector3(2, 2, 2));
            FrameLoop.Step(10);
            Assert.InRange(image.color.a, 0.1f, 0.9f);
            FrameLoop.Step(16);
            Assert.Equal(new Vector3(2, 2, 2), star.transform.localScale);
            Assert.Equal(1, fadeIns);
            Assert.True(image.color.a < 1f);
            FrameLoop.Step(30);
            Assert.Equal(0f, image.color.a);
            Assert.Equal(1, fadeIns); Assert.Equal(1, fadeOuts);
        }

        [Fact]
        public void HidePanelShrinksItsPanelOnClickAndDestroysIt()
        {
            GameObject panel = new GameObject("panel");
            HidePanel hide = new GameObject("close").AddComponent<HidePanel>();
            hide.hidePanel = panel;
            hide.SendMessage("OnClick");
            FrameLoop.Step(8);
            Assert.InRange(panel.transform.localScale.x, 0.21f, 0.99f);
            FrameLoop.Step(10);
            Assert.True(panel == null);
        }

        [Fact]
        public void MessageBoxShowsItsTextFadesAfterASecondAndClosesOrClosesOnClick()
        {
            GameObject panel = new GameObject("Panel");
            int done = 0;
            GameMessageBoxBuilder.show(panel, "Table is full", () => done++);
            GameObject box = panel.transform.GetChild(0).gameObject;
            UILabel label = BGTools.FindChild(box, "Label").GetComponent<UILabel>();
            Assert.Equal("Table is full", label.text);
            FrameLoop.Step(60);
            Assert.InRange(label.color.a, 0.01f, 0.99f);
            Assert.True(FrameLoop.RunUntil(() => box == null, 100));
            Assert.Equal(1, done);
            Assert.False(GameMessageBoxBuilder.currentIsShow);

            GameMessageBoxBuilder.show(panel, "Bet placed", () => done++);
            box = panel.transform.GetChild(0).gameObject;
            BGTools.FindChild(box, "Button").SendMessage("OnClick");
            FrameLoop.Step();
            Assert.True(box == null);
            Assert.Equal(2, done);
        }
    }
}
