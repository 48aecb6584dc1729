/*
 * Exercises NGUI components without a running player: each test builds its game objects in code,
 * advances time through the shared FrameLoop with Step or RunUntil, then asserts positions,
 * alphas, recorded messages or component states. Messages reach components through SendMessage, so
 * a misspelled handler name fails quietly and only the assertions catch it. Recorder logs the
 * messages a checkbox or button delivers, in order, so tests compare whole lists. The only state
 * the tests share is FrameLoop, which the constructor resets before each one.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Games.Tests
{
    /// <summary>The NGUI rules the old panels rest on: layout, tweens, checkboxes, button messages, dragging.</summary>
    public class NguiTests
    {
        /// <summary>
        /// Every test drives FrameLoop, so it starts from a reset loop and sees no objects or time
        /// left by an earlier test.
        /// </summary>
        public NguiTests() { FrameLoop.Reset(); }

        /// <summary>
        /// Takes OnActivate from a checkbox, and the function a UIButtonMessage names, and logs
        /// each call with its object's name so the tests can check both order and count.
        /// </summary>
        class Recorder : MonoBehaviour
        {
            public readonly List<string> calls = new List<string>();
            void OnActivate(bool state) { calls.Add(name + ":" + state); }
            void Reply(GameObject sender) { calls.Add("Reply from " + sender.name); }
        }

        /// <summary>
        /// In these tests a widget's size is its local scale, so (100, 40, 1) makes a 100x40
        /// sprite; T must be a UIWidget so AddComponent yields a drawable widget.
        /// </summary>
        static GameObject Widget<T>(GameObject parent, string name, Vector3 scale) where T : UIWidget
        {
            GameObject go = NGUITools.AddChild(parent);
            go.name = name;
            go.AddComponent<T>();
            go.transform.localScale = scale;
            return go;
        }

        [Fact]
        public void GridAndTableLayOutTheirChildren()
        {
            UIGrid grid = new GameObject("Grid").AddComponent<UIGrid>();
            grid.maxPerLine = 2; grid.cellWidth = 100; grid.cellHeight = 76; grid.sorted = true;
            foreach (string n in new[] { "c", "a", "b" }) NGUITools.AddChild(grid.gameObject).name = n;
            // One frame lays out the grid: sorted by name, the children are a, b, c whatever order
            // they were added in, and maxPerLine 2 wraps c to the second row at -cellHeight, which
            // is -76.
            FrameLoop.Step();
            Assert.Equal(new Vector3(0, 0, 0), grid.transform.Find("a").localPosition);
            Assert.Equal(new Vector3(100, 0, 0), grid.transform.Find("b").localPosition);
            Assert.Equal(new Vector3(0, -76, 0), grid.transform.Find("c").localPosition);
            // A hidden child is left out of the next layout, so b moves into a's cell and c moves
            // up beside it.
            grid.transform.Find("a").gameObject.SetActive(false);
            // The grid lays out again only when repositionNow asks it to.
            grid.repositionNow = true;
            FrameLoop.Step();
            Assert.Equal(new Vector3(0, 0, 0), grid.transform.Find("b").localPosition);
            Assert.Equal(new Vector3(100, 0, 0), grid.transform.Find("c").localPosition);

            // NewBehaviourScript fills a two-column table with ten rows (a 100x40 sprite each) at its start.
            GameObject row = NGUITools.AddChild(new GameObject("Prefabs"));
            row.AddComponent<UIDragCamera>();
            Widget<UISprite>(row, "Back", new Vector3(100, 40, 1));
            GameObject table = new GameObject("Table");
            table.AddComponent<UITable>().columns = 2;
            NewBehaviourScript filler = table.AddComponent<NewBehaviourScript>();
            filler.perfave = row;
            filler.seeCam = new GameObject("Camera");
            filler.seeCam.AddComponent<UIDraggableCamera>();
            // This frame runs the filler's start, which instantiates the rows into the table.
            FrameLoop.Step();
            Assert.Equal(10, table.transform.childCount);
            // Child i sits in column i % 2 and row i / 2, centred in its 100x40 cell: for i = 3
            // that is (150, -60).
            for (int i = 0; i < 10; i++)
                Assert.Equal(new Vector3(i % 2 * 100 + 50, -(i / 2) * 40 - 20, 0), table.transform.GetChild(i).localPosition);
        }

        [Fact]
        public void TweensEndOnTheirTargetThenCallBackOnce()
        {
            // A prop flies to its end, then (callWhenFinished "moveDone") plays its frames once and removes itself.
            GameObject item = new GameObject("Item");
            UISprite sprite = item.AddComponent<UISprite>();
            UISpriteAnimation frames = item.AddComponent<UISpriteAnimation>();
            frames.enabled = false; frames.loop = false; frames.framesPerSecond = 10;
            TweenPosition move = item.AddComponent<TweenPosition>();
            move.enabled = false; move.duration = 0.5f; move.eventReceiver = item; move.callWhenFinished = "moveDone";
            item.AddComponent<GameItemAnimation>();
            UIAtlas atlas = new GameObject("Atlas").AddComponent<UIAtlas>();
            foreach (string n in new[] { "GamePropMc30001", "GamePropMc30002", "GamePropMc30003" })
                atlas.spriteList.Add(new UIAtlas.Sprite { name = n, outer = new Rect(0, 0, 40, 30) });
            FrameLoop.Step();
            // The item takes its size from the atlas sprite, 40x30, as soon as the call returns,
            // before any frame runs.
            item.GetComponent<GameItemAnimation>().startAnimation(1, new Vector3(0, 0, 0), new Vector3(300, 200, 0), atlas);
            Assert.Equal(new Vector3(40, 30, 1), item.transform.localScale);
            // The frames are enabled only when the 0.5 s move ends and calls moveDone.
            Assert.True(FrameLoop.RunUntil(() => frames.enabled, 100));
            // The move ends on its target with z at -20, and the tween is switched off.
            Assert.Equal(new Vector3(300, 200, -20), item.transform.localPosition);
            Assert.False(move.enabled);
            // The item destroys itself after a single pass of its frames; Unity's overloaded ==
            // makes a destroyed object compare equal to null.
            Assert.True(FrameLoop.RunUntil(() => item == null, 100));
            // A non-looping animation is left on its last sprite.
            Assert.Equal("GamePropMc30003", sprite.spriteName);

            // The game's four-argument fade starts from the given alpha; Toggle plays it back.
            UITexture avatar = NGUITools.AddWidget<UITexture>(new GameObject("Head"));
            int finished = 0;
            TweenAlpha fade = TweenAlpha.Begin(avatar.gameObject, 0.5f, 1f, 0f);
            fade.onFinished = t => finished++;
            FrameLoop.Step(5);
            // Five frames into a 0.5 s fade from 0 to 1, the range allows a frame of slack either
            // way.
            Assert.InRange(avatar.alpha, 0.1f, 0.3f);
            FrameLoop.Step(100);
            Assert.Equal(1f, avatar.alpha);
            Assert.Equal(1, finished);
            // Toggle plays the tween in reverse, back to its starting alpha, and onFinished fires
            // once more.
            fade.Toggle();
            FrameLoop.Step(100);
            Assert.Equal(0f, avatar.alpha);
            Assert.Equal(2, finished);
        }

        [Fact]
        public void CheckboxesSendOnActivateOnCheckAndUncheckOneOfARadioGroup()
        {
            GameObject tabs = new GameObject("Tabs");
            var boxes = new Dictionary<string, UICheckbox>();
            foreach (string n in new[] { "Inbox", "Write" })
            {
                GameObject tab = NGUITools.AddChild(tabs);
                tab.name = n;
                tab.AddComponent<Recorder>();
                boxes[n] = tab.AddComponent<UICheckbox>();
                boxes[n].startsChecked = n == "Inbox";
                // A shared radioButtonRoot puts both tabs in one group, where checking one
                // unchecks the other.
                boxes[n].radioButtonRoot = tabs.transform;
            }
            FPEmailReplyDriver reply = new GameObject("Reply").AddComponent<FPEmailReplyDriver>();
            reply.WriteEmailTab = boxes["Write"].gameObject;
            // On their first frame both checkboxes report their starting state through OnActivate.
            FrameLoop.Step();
            Assert.Equal(new[] { "Inbox:True" }, boxes["Inbox"].GetComponent<Recorder>().calls);
            Assert.Equal(new[] { "Write:False" }, boxes["Write"].GetComponent<Recorder>().calls);

            // Clicking reply checks the Write tab, the group unchecks Inbox, and the reply object
            // hides itself.
            reply.SendMessage("OnClick");
            Assert.Equal(new[] { "Inbox:True", "Inbox:False" }, boxes["Inbox"].GetComponent<Recorder>().calls);
            Assert.Equal(new[] { "Write:False", "Write:True" }, boxes["Write"].GetComponent<Recorder>().calls);
            Assert.False(reply.gameObject.activeSelf);

            boxes["Write"].SendMessage("OnClick"); // a checked radio button stays checked
            Assert.True(boxes["Write"].isChecked);
            Assert.Equal(2, boxes["Write"].GetComponent<Recorder>().calls.Count);
        }

        [Fact]
        public void ButtonMessageSendsItsFunctionToItsTargetOnClick()
        {
            Recorder target = new GameObject("Panel").AddComponent<Recorder>();
            UIButtonMessage button = new GameObject("OkButton").AddComponent<UIButtonMessage>();
            button.target = target.gameObject;
            button.functionName = "Reply";
            button.SendMessage("OnPress", true);
            button.SendMessage("OnPress", false);
            // Neither the press nor the release sends anything; the function goes out only on
            // OnClick.
            Assert.Empty(target.calls);
            button.SendMessage("OnClick");
            Assert.Equal(new[] { "Reply from OkButton" }, target.calls);
        }

        [Fact]
        public void ADraggedShortListSpringsItsFirstRowToTheStopPosition()
        {
            GameObject panel = NGUITools.AddChild(new GameObject("UI Root"));
            // The clip is centred on the origin and 300 tall, so its top edge is at y 150.
            panel.AddComponent<UIPanel>().clipRange = new Vector4(0, 0, 400, 300);
            // A scale of 0 on x lets the panel move only vertically.
            panel.AddComponent<UIDraggablePanel>().scale = new Vector3(0, 1, 0);
            GameObject list = NGUITools.AddChild(panel);
            UIGrid grid = list.AddComponent<UIGrid>();
            grid.arrangement = UIGrid.Arrangement.Vertical; grid.cellHeight = 80;
            // Rows 70 tall stacked every 80 make a list much shorter than the clip.
            for (int i = 0; i < 2; i++) Widget<UISprite>(list, "Row" + i, new Vector3(300, 70, 1)).AddComponent<UIDragPanelContents>();
            list.SetActive(false); // as a view does, the stop position is set before the list wakes
            list.AddComponent<UWhereToStopOnChild>().StopPositionY = 50;
            list.SetActive(true);
            // Once the list wakes, a SpringPanel carries Row0 to the stop position; the spring is
            // finished when it disables itself.
            Assert.True(FrameLoop.RunUntil(() => !panel.GetComponent<SpringPanel>().enabled, 300));
            Assert.Equal(50f, list.transform.Find("Row0").position.y, 3);

            GameObject row = list.transform.Find("Row1").gameObject;
            row.SendMessage("OnPress", true);
            row.SendMessage("OnDrag", new Vector2(0, -100));
            // While the row is pressed, the drag moves the panel at once by its y amount, with no
            // spring involved.
            Assert.Equal(-50f, panel.transform.localPosition.y, 3);
            row.SendMessage("OnPress", false);
            // Releasing the row lets the spring bring Row0 back to the stop position instead of
            // leaving it where the drag ended.
            Assert.True(FrameLoop.RunUntil(() => !panel.GetComponent<SpringPanel>().enabled, 300));
            Assert.Equal(50f, list.transform.Find("Row0").position.y, 3);
            // The clip centre moves against the panel's offset, so their sum stays at zero and the
            // content holds still relative to the clip.
            Assert.Equal(0f, panel.transform.localPosition.y + panel.GetComponent<UIPanel>().clipRange.y, 3);
        }
    }
}
