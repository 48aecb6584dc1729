/*
 * Exercises the game's UI helpers on a simulated frame loop: alert dialogs and loading overlays
 * under a canvas, click listeners, UGUI and fixed-clock tweens, sliding iPhone panels, stacked
 * float panels, the gray back mask, the message box and the queued toast board. Tests drive them
 * the way the game does, through pointer events, SendMessage calls or static show methods, then
 * step frames and assert positions, scales, texts, callback counts and whether objects were
 * destroyed. Static state is shared between tests, so the constructor and Dispose reset the frame
 * loop, and Dispose puts back the platform flags saved when the class was built.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Games.Tests
{
    /// <summary>Alerts, loading overlays, panel helpers and the UGUI event and tween helpers, on the frame loop.</summary>
    public class UiTests : System.IDisposable
    {
        /// <summary>
        /// Snapshot of the static platform flags taken at construction; Dispose writes them back so
        /// a test that switches platform cannot change later tests.
        /// </summary>
        readonly bool[] platform = { Base.IOS_IPHONE, Base.IOS_IPAD, Base.PC };
        public UiTests() { FrameLoop.Reset(); }
        public void Dispose() { FrameLoop.Reset(); Base.IOS_IPHONE = platform[0]; Base.IOS_IPAD = platform[1]; Base.PC = platform[2]; }
        /// <summary>
        /// Picks iPhone or PC, and never iPad: true gives IOS_IPHONE on and PC off, false the
        /// reverse.
        /// </summary>
        static void Platform(bool iphone) { Base.IOS_IPHONE = iphone; Base.IOS_IPAD = false; Base.PC = !iphone; }

        /// <summary>
        /// Fires the UGUI click handler directly, with no EventSystem passed, so no raycast or
        /// input module is involved.
        /// </summary>
        static void Click(GameObject go) { ExecuteEvents.Execute(go, new PointerEventData(null), ExecuteEvents.pointerClickHandler); }
        static Vector2 Size(GameObject go) { return ((RectTransform)go.transform).sizeDelta; }
        static string TextOf(GameObject go, string child) { return BGTools.FindChild(go, child).GetComponent<Text>().text; }
        /// <summary>
        /// Minimal canvas with UGUI_RootHelper; the dialogs and overlays need it, and tests read
        /// the root width and height through its static instance.
        /// </summary>
        static GameObject Canvas()
        {
            GameObject canvas = new GameObject("Canvas");
            canvas.AddComponent<Canvas>();
            canvas.AddComponent<UGUI_RootHelper>();
            return canvas;
        }

        [Fact]
        public void AlertShowsItsTextAndItsButtonsCallBackAndClose()
        {
            int sure = 0, cancel = 0;
            // With no canvas in the scene showDialog returns null and the sure callback is never
            // called.
            Assert.Null(FPAlertDialog.showDialog(null, g => sure++, FPAlertDialog.AlertStyle.Warnning, "no canvas"));
            GameObject canvas = Canvas();
            GameObject alert = FPAlertDialog.showDialog(null, g => sure++, FPAlertDialog.AlertStyle.Warnning, "Not enough chips");
            Assert.Same(canvas.transform, alert.transform.parent);
            Assert.Equal("Not enough chips", TextOf(alert, "title"));
            Assert.Equal(LangPack.getLang("alert"), TextOf(alert, "head"));
            Click(BGTools.FindChild(alert, "sureButton"));
            // Unity's overloaded == reports a destroyed object as null, so this checks the click
            // destroyed the alert; Assert.Null would still see the live C# reference.
            Assert.True(alert == null);
            Assert.Equal(1, sure);

            // Message style with the final flag set: empty head text, hidden cancel button and the
            // sure button centred at x = 0.
            alert = FPAlertDialog.showDialog(null, null, FPAlertDialog.AlertStyle.Message, "Saved", true);
            Assert.Equal("", TextOf(alert, "head"));
            Assert.False(BGTools.FindChild(alert, "cancleButton").activeSelf);
            Assert.Equal(0f, BGTools.FindChild(alert, "sureButton").transform.localPosition.x);
            Click(BGTools.FindChild(alert, "sureButton"));
            Assert.True(alert == null);

            // The two-button dialog routes cancel to its own callback: cancel becomes 1 while sure
            // stays at 1 from the first alert.
            GameObject dialog = FPAlertDialog.showDialog_1(null, g => sure++, g => cancel++, FPAlertDialog.AlertStyle.Message, "Leave the table?");
            Assert.Equal("Leave the table?", TextOf(dialog, "title"));
            Click(BGTools.FindChild(dialog, "cancleButton"));
            Assert.True(dialog == null);
            Assert.Equal(1, cancel);
            Assert.Equal(1, sure);

            GameObject first = FPAlertDialog.showDialog_1(null, null, null, FPAlertDialog.AlertStyle.Message, "Leave the table?");
            dialog = FPAlertDialog.showDialog_1(null, g => sure++, null, FPAlertDialog.AlertStyle.Message, "Buy chips?");
            Assert.Equal("Buy chips?", TextOf(dialog, "title"));
            Click(BGTools.FindChild(dialog, "sureButton"));
            // With two dialogs open, clicking the newer one's sure button closes only it, and the
            // older dialog stays.
            Assert.True(dialog == null && first != null);
            Assert.Equal(2, sure);
        }

        [Fact]
        public void LoadingOverlayTurnsIntoAWarningAfterFiveSecondsUnlessRemovedFirst()
        {
            GameObject canvas = Canvas();
            int sure = 0;
            // Vector2.zero as size makes the overlay fill the root; an explicit size is kept as
            // given.
            GameObject load = FPAlertDialog.showloading(canvas.transform, Vector2.zero, g => sure++, "Network is slow");
            Assert.Equal(new Vector2(UGUI_RootHelper.intance.mRootWidth, UGUI_RootHelper.intance.mRootHight), Size(load));
            GameObject removed = FPAlertDialog.showloading(canvas.transform, new Vector2(300, 200), null, "never shown", true);
            Assert.Equal(new Vector2(300, 200), Size(removed));
            // Destroyed before its timeout, this overlay must never turn into a warning, which the
            // single alert found below confirms.
            Object.Destroy(removed);
            // After 240 frames the first overlay still stands; within 20 more it must be gone and
            // replaced.
            FrameLoop.Step(240);
            Assert.True(load != null);
            Assert.True(FrameLoop.RunUntil(() => load == null, 20));
            // Alerts are found by their name prefix anywhere under the canvas; exactly one exists,
            // carrying the overlay's text, and its sure button calls the overlay's callback.
            Transform[] alerts = System.Array.FindAll(canvas.GetComponentsInChildren<Transform>(), t => t.name.StartsWith("FP_AlertDialog_"));
            Assert.Single(alerts);
            Assert.Equal("Network is slow", TextOf(alerts[0].gameObject, "title"));
            Click(BGTools.FindChild(alerts[0].gameObject, "sureButton"));
            Assert.Equal(1, sure);
        }

        [Fact]
        public void OtherOverlaysFillTheRootOrSitWhereAskedAndStay()
        {
            GameObject canvas = Canvas();
            Vector2 root = new Vector2(UGUI_RootHelper.intance.mRootWidth, UGUI_RootHelper.intance.mRootHight);
            GameObject load2 = FPAlertDialog.showloading2(canvas.transform, Vector2.zero);
            GameObject resources = FPAlertDialog.showloadResorce(canvas.transform);
            // The Vector3 overload places the overlay at that local position and leaves its size
            // at zero, unlike the two fill-the-root overlays above.
            GameObject placed = FPAlertDialog.showloading(canvas.transform, new Vector3(10, 20, 30));
            Assert.Equal(root, Size(load2));
            Assert.Equal(root, Size(resources));
            Assert.Equal(new Vector3(10, 20, 30), placed.transform.localPosition);
            Assert.Equal(Vector2.zero, Size(placed));
            // 300 frames pass with no timeout: none of these three overlays removes itself.
            FrameLoop.Step(300);
            Assert.True(load2 != null && resources != null && placed != null);
        }

        [Fact]
        public void UUIEventListenerGetReusesItsListenerAndADisabledOneIgnoresClicks()
        {
            GameObject butt = new GameObject("butt");
            int a = 0, b = 0;
            UUIEventListener.Get(butt).onClick += g => a++;
            UUIEventListener.Get(butt).onClick += g => b++;
            // Get returns the listener already on the object, so both handlers share one component
            // and one click runs each once.
            Assert.Single(butt.GetComponents<UUIEventListener>());
            Click(butt);
            Assert.Equal(1, a); Assert.Equal(1, b);
            // Disabling the listener component is enough to stop clicks reaching its handlers.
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
            // Begin applies the start alpha of 0 at once, before any frame runs.
            Assert.Equal(0f, image.color.a);
            fade.onFinished = tw => { fadeIns++; UGUI_TweenAlpha.Begin(tw.gameObject, 0.5f, 0).onFinished = t => fadeOuts++; };
            UGUI_TweenScale.Begin(star, 0.3f, new Vector3(2, 2, 2));
            FrameLoop.Step(10);
            Assert.InRange(image.color.a, 0.1f, 0.9f);
            // After 26 frames the 0.3 s scale tween has ended exactly at 2 and the fade-in has
            // finished once; alpha is below 1 because the chained fade-out has started.
            FrameLoop.Step(16);
            Assert.Equal(new Vector3(2, 2, 2), star.transform.localScale);
            Assert.Equal(1, fadeIns);
            Assert.True(image.color.a < 1f);
            FrameLoop.Step(30);
            // Thirty more frames end the fade-out at 0 with each callback run exactly once, so the
            // chained Begin did not re-fire the fade-in's handler.
            Assert.Equal(0f, image.color.a);
            Assert.Equal(1, fadeIns); Assert.Equal(1, fadeOuts);
        }

        [Fact]
        public void HidePanelShrinksItsPanelOnClickAndDestroysIt()
        {
            GameObject panel = new GameObject("panel");
            HidePanel hide = new GameObject("close").AddComponent<HidePanel>();
            hide.hidePanel = panel;
            // Sent as a message, as a UI click would deliver it; after 8 frames the panel is
            // shrinking (scale between 0.21 and 0.99) and by 18 it is destroyed.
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
            // show adds the box as the panel's first child.
            GameObject box = panel.transform.GetChild(0).gameObject;
            UILabel label = BGTools.FindChild(box, "Label").GetComponent<UILabel>();
            Assert.Equal("Table is full", label.text);
            // After 60 frames the label is partly faded; within 100 more the box is destroyed, the
            // callback has run once and the shown flag is cleared.
            FrameLoop.Step(60);
            Assert.InRange(label.color.a, 0.01f, 0.99f);
            Assert.True(FrameLoop.RunUntil(() => box == null, 100));
            Assert.Equal(1, done);
            Assert.False(GameMessageBoxBuilder.currentIsShow);

            GameMessageBoxBuilder.show(panel, "Bet placed", () => done++);
            box = panel.transform.GetChild(0).gameObject;
            BGTools.FindChild(box, "Button").SendMessage("OnClick");
            // A click closes the box; the destruction is seen only after one frame, and the
            // callback has run.
            FrameLoop.Step();
            Assert.True(box == null);
            Assert.Equal(2, done);

            // A second box closes the first, which runs its callback.
            GameMessageBoxBuilder.show(panel, "Your turn", () => done++);
            box = panel.transform.GetChild(0).gameObject;
            // Showing while a box is up closes the old one and runs its callback, bringing done to
            // 3.
            GameMessageBoxBuilder.show(panel, "Bet placed", () => done++);
            FrameLoop.Step();
            Assert.True(box == null);
            Assert.Equal(3, done);
        }

        [Fact]
        public void FixedTweenFuncStepsOnTheFixedClockThenStopsAndARestartReplacesIt()
        {
            GameObject wheel = new GameObject("wheel");
            var factors = new System.Collections.Generic.List<float>();
            bool finished = false;
            // Each callback gets a factor and a done flag: duration 0.05 gives three calls rising
            // by 0.4 (0.4, 0.8, 1.2), the last one over 1 and marked done, after which the
            // component disables itself.
            FixedTweenFunc.BeginFixedAnim(wheel, 0.05f, (f, done) => { factors.Add(f); finished = done; });
            FrameLoop.Step(10);
            Assert.Equal(new[] { 0.4f, 0.8f, 1.2f }, factors.ConvertAll(f => (float)System.Math.Round(f, 3)));
            Assert.True(finished);
            Assert.False(wheel.GetComponent<FixedTweenFunc>().enabled);
            int other = 0;
            FixedTweenFunc.BeginFixedAnim(wheel, 0.1f, (f, done) => { factors.Add(f); });
            // A second start on the same object replaces the first before any tick: the first
            // callback never runs (the count stays 3), and the replacement runs five times.
            FixedTweenFunc.BeginFixedAnim(wheel, 0.09f, (f, done) => { other++; });
            FrameLoop.Step(10);
            Assert.Equal(3, factors.Count);
            Assert.Equal(5, other);
        }

        [Fact]
        public void ADialogClonedFromItsViewPopsOpenAndItsButtonGrowsBackOnRelease()
        {
            GameObject canvas = Canvas();
            // An unknown prefab name yields null instead of a clone.
            Assert.Null(FPanelHelper.CloneObj(canvas.transform, "NoSuchPanel"));
            // As HallBastTop opens its reward: cloned at the parent's centre, then popped 0 -> 1.2 -> 1.
            canvas.transform.localPosition = new Vector3(300, 0, 0);
            canvas.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            // The parent is moved and scaled, yet the clone gets local position zero and local
            // scale one, so it sits at the parent's centre.
            GameObject dialog = FPanelHelper.CloneObj(canvas.transform, "RebateDialogPrefab");
            Assert.Same(canvas.transform, dialog.transform.parent);
            Assert.Equal(Vector3.zero, dialog.transform.localPosition);
            Assert.Equal(Vector3.one, dialog.transform.localScale);
            // The pop starts from scale 0, reaches 1.2 by frame 10 and settles at 1 by frame 16.
            FPanelHelper.OpenPanelAnim(dialog);
            Assert.Equal(Vector3.zero, dialog.transform.localScale);
            FrameLoop.Step(5);
            Assert.InRange(dialog.transform.localScale.x, 0.1f, 1.1f);
            FrameLoop.Step(5);
            Assert.Equal(1.2f, dialog.transform.localScale.x, 3);
            FrameLoop.Step(6);
            Assert.Equal(Vector3.one, dialog.transform.localScale);

            // RebateDialog's sure button (the one-argument ButtEnlargeAnim): pressed it shrinks, released it grows back.
            GameObject sure = BGTools.FindChild(dialog, "surebutt");
            // Pointer down shrinks the button to 0.95 within 5 frames; pointer up grows it back to
            // 1, and a click then closes the dialog.
            ExecuteEvents.Execute(sure, new PointerEventData(null), ExecuteEvents.pointerDownHandler);
            FrameLoop.Step(5);
            Assert.Equal(new Vector3(0.95f, 0.95f, 0.95f), sure.transform.localScale);
            ExecuteEvents.Execute(sure, new PointerEventData(null), ExecuteEvents.pointerUpHandler);
            FrameLoop.Step(5);
            Assert.Equal(Vector3.one, sure.transform.localScale);
            Click(sure);
            FrameLoop.Step();
            Assert.True(dialog == null);
        }

        [Fact]
        public void OnIPhoneAPanelSlidesInAndANewOneWaitsForTheTopToSlideBack()
        {
            Platform(true);
            GameObject root = new GameObject("UI Root"), panel = new GameObject("Panel");
            panel.transform.SetParent(root.transform, false);
            Canvas();
            // Slide distance; the root moves left by this width to bring a panel in.
            float w = FPanelHelper.scrW();
            System.Func<string, FPanelHelper.MoveType, GameObject> open = (name, type) =>
            {
                GameObject p = new GameObject(name);
                p.transform.SetParent(panel.transform, false);
                p.AddComponent<FPanelHelper>().currentType = type;
                return p;
            };
            // SubAdd slides the UI Root to -w within 20 frames.
            GameObject first = open("first", FPanelHelper.MoveType.SubAdd);
            FrameLoop.Step(20);
            Assert.Equal(-w, root.transform.localPosition.x, 2);
            // SubNew first slides the root back toward 0, then the old panel is destroyed and the
            // root slides in again, leaving only the new panel on the stack and nothing waiting to
            // move.
            GameObject second = open("second", FPanelHelper.MoveType.SubNew);
            FrameLoop.Step(10);
            Assert.InRange(root.transform.localPosition.x, -w + 1, 0);
            Assert.True(FrameLoop.RunUntil(() => first == null, 50));
            FrameLoop.Step(20);
            Assert.Equal(-w, root.transform.localPosition.x, 2);
            Assert.Equal(1, FPanelHelper.currentFPanel.size);
            Assert.Same(second, FPanelHelper.currentFPanel[0]);
            Assert.Null(FPanelHelper.waitForMove);
            // Going back slides the root to 0, destroys the top panel and empties the stack.
            FPanelHelper.goBackCurrent();
            Assert.True(FrameLoop.RunUntil(() => second == null, 50));
            Assert.Equal(0f, root.transform.localPosition.x, 2);
            Assert.Equal(0, FPanelHelper.currentFPanel.size);
        }

        [Fact]
        public void AClosePressSlidesTheRootBackOnIPhoneThenDestroysItsPanelElseAtOnce()
        {
            Platform(true);
            Canvas();
            float w = FPanelHelper.scrW();
            GameObject root = new GameObject("UI Root"), target = new GameObject("FPanel-setting"), close = new GameObject("close");
            root.transform.localPosition = new Vector3(-w, 0, 0);
            target.transform.SetParent(root.transform, false);
            close.transform.SetParent(NGUITools.AddChild(NGUITools.AddChild(target)).transform, false);
            close.AddComponent<FPanelCloseDriver>().target = target;
            // A release (false) starts no slide; only a press (true) does.
            close.SendMessage("OnPress", false);
            FrameLoop.Step(12);
            Assert.Empty(root.GetComponents<TweenPosition>());
            close.SendMessage("OnPress", true);
            FrameLoop.Step(12);
            // The root begins at -w and is still there 12 frames after the press; 26 frames later
            // it is back at 0 with its TweenPosition removed, and the target is destroyed within
            // 26 more.
            Assert.Equal(-w, root.transform.localPosition.x, 2);
            FrameLoop.Step(26);
            Assert.Equal(0f, root.transform.localPosition.x);
            Assert.Empty(root.GetComponents<TweenPosition>());
            Assert.True(target != null);
            Assert.True(FrameLoop.RunUntil(() => target == null, 26));

            // Off iPhone the press destroys the target immediately, with no frame step.
            Platform(false);
            target = new GameObject("FPanel-setting");
            FPanelCloseDriver driver = new GameObject("close").AddComponent<FPanelCloseDriver>();
            driver.target = target;
            driver.SendMessage("OnPress", true);
            Assert.True(target == null);
        }

        [Fact]
        public void FloatPanelsStackUnderOneBlackMaskThatFollowsTheTopOne()
        {
            GameObject panel = new GameObject("Panel"), a = NGUITools.AddChild(panel), b = NGUITools.AddChild(panel);
            // The first float panel gets a black mask child scaled to the screen with alpha 0.8;
            // the panel sits at z -220 and the mask one unit behind at -219.
            DepthManager.SET_FLOAT(a);
            Transform mask = panel.transform.Find("Black(Clone)");
            Assert.Equal(new Vector3(FPanelHelper.scrW(), FPanelHelper.scrH(), 1), mask.localScale);
            Assert.Equal(0.8f, mask.GetComponent<UIPanel>().alpha);
            Assert.Equal(-220f, a.transform.localPosition.z);
            Assert.Equal(-219f, mask.localPosition.z);
            // A second float goes 10 units further forward, at -230, and the true flag hides the
            // panel below it and the mask.
            DepthManager.SET_FLOAT(b, true);
            Assert.Equal(-230f, b.transform.localPosition.z);
            Assert.False(a.activeSelf);
            Assert.False(mask.gameObject.activeSelf);
            DepthManager.HideAll();
            Assert.False(b.activeSelf);
            DepthManager.ShowAll();
            Assert.True(b.activeSelf);
            // Removing the top float shows the one beneath it again, together with the mask.
            DepthManager.DEL_FLOAT(b);
            Assert.True(a.activeSelf && mask.gameObject.activeSelf);
            Object.Destroy(a);
            FrameLoop.Step();
            DepthManager.ShowAll(); // the destroyed panel leaves the stack, and the mask goes with the last one
            FrameLoop.Step();
            Assert.True(mask == null);
        }

        [Fact]
        public void GrayBackBlocksAllButItsMarginsWhoseClickCallsBackOrClosesIt()
        {
            // The gray back is scaled to the screen size on creation.
            GameObject back = Object.Instantiate(Resources.Load("GrayBack")) as GameObject;
            GrayHelper gray = back.GetComponent<GrayHelper>();
            Assert.Equal(new Vector3(Screen.width, Screen.height, 1), back.transform.localScale);
            gray.SetMargins(100, 60, 50, 60);
            // Margins 100, 60, 50, 60 shrink the block area from 1280 by 720: 1280 − 100 − 50 =
            // 1130 wide and 720 − 60 − 60 = 600 high.
            Assert.Equal(new Vector3(1130f / 1280, 600f / 720, 1), gray.blockarea.GetComponent<BoxCollider>().size);
            // Its centre shifts right by (100 − 50) / 2 = 25 over 1280; equal vertical margins
            // keep y at 0, and z is -2.
            Assert.Equal(new Vector3(25f / 1280, 0, -2), gray.blockarea.transform.localPosition);
            int clicks = 0;
            gray.clickListener += () => clicks++;
            // With a listener, a margin click calls it and the back stays.
            gray.clickarea.SendMessage("OnClick");
            FrameLoop.Step();
            Assert.Equal(1, clicks);
            Assert.True(back != null);
            back = Object.Instantiate(Resources.Load("GrayBack")) as GameObject;
            // Without a listener, the same click destroys the back.
            back.GetComponent<GrayHelper>().clickarea.SendMessage("OnClick");
            FrameLoop.Step();
            Assert.True(back == null);
        }

        [Fact]
        public void TheToastBoardSlidesDownWithItsMessageSmallerWhenLongThenSlidesAway()
        {
            Canvas();
            // The message queue is static, so it is emptied so that earlier tests cannot leave
            // messages in it.
            GameIPHONEMessageShowBoard.messageArray.Clear();
            // A 70-character message is shown at font size 28, on a board that starts at y 400 and
            // has slid down to 20 after 30 frames.
            GameIPHONEMessageShowBoard.showBoard(new string('m', 70));
            GameObject board = GameIPHONEMessageShowBoard.gameIPHONEMessageShowBoard;
            Text text = board.GetComponent<GameIPHONEMessageShowBoard>().textLabel;
            Assert.Equal(new string('m', 70), text.text);
            Assert.Equal(28, text.fontSize);
            Assert.Equal(400f, board.transform.localPosition.y);
            FrameLoop.Step(30);
            Assert.Equal(20f, board.transform.localPosition.y);
            Assert.True(FrameLoop.RunUntil(() => board == null, 200));
            Assert.Null(GameIPHONEMessageShowBoard.gameIPHONEMessageShowBoard);

            // Messages show in turn, each callback runs, and one arriving as the board slides away stays.
            int done = 0;
            // Queued messages show in turn: the second replaces the first after 110 frames, and
            // both callbacks run.
            GameIPHONEMessageShowBoard.showBoard("first", () => done++);
            GameIPHONEMessageShowBoard.showBoard("second", () => done++);
            board = GameIPHONEMessageShowBoard.gameIPHONEMessageShowBoard;
            text = board.GetComponent<GameIPHONEMessageShowBoard>().textLabel;
            Assert.Equal("first", text.text);
            FrameLoop.Step(110);
            Assert.Equal("second", text.text);
            FrameLoop.Step(110);
            // Arriving as the board leaves, the third message keeps the same board showing its
            // text; it has no callback, so done ends at 2.
            GameIPHONEMessageShowBoard.showBoard("third");
            FrameLoop.Step(60);
            Assert.True(board != null);
            Assert.Equal("third", text.text);
            Assert.True(FrameLoop.RunUntil(() => board == null, 300));
            Assert.Equal(2, done);
        }
    }
}
