/*
 * Runs the game's tween wrappers on a simulated frame loop and checks where the tweened transforms
 * are midway and at the end, and how completion callbacks fire. Each test builds its own objects,
 * advances FrameLoop by fixed steps and asserts the state between and after them. One test calls
 * SC_Tween from Lua through an SLua state.
 */
using System;
using DG.Tweening;
using SLua;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Games.Tests
{
    /// <summary>DOTween and iTween on the frame loop: through the game's SC_Tween, SC_LuaTween and a first-commit caller.</summary>
    public class TweenTests : IDisposable
    {
        readonly LuaState state = new LuaState();
        /// <summary>
        /// FrameLoop is reset in both constructor and Dispose so tweens left running by one test
        /// cannot advance in the next; the binding must be registered before any doString calls
        /// SC_Tween.
        /// </summary>
        public TweenTests() { FrameLoop.Reset(); Lua_SC_Tween.reg(state.L); }
        public void Dispose() { state.Dispose(); FrameLoop.Reset(); }

        /// <summary>
        /// Receives iTween's oncomplete message by method name, so the Lua table's 'Done' must
        /// match Done; done counts deliveries.
        /// </summary>
        class Receiver : MonoBehaviour
        {
            public int done;
            void Done() { done++; }
        }

        [Fact]
        public void FanFlipTurnsTheFaceAndHidesTheBackOnCompletion()
        {
            var go = new GameObject("fan");
            HallFanYeAnim fan = go.AddComponent<HallFanYeAnim>();
            fan.bg = new GameObject("bg").AddComponent<Image>();
            fan.bg.enabled = false;
            fan.isStart = true;
            FrameLoop.Step(13, 0.02f);
            Assert.True(fan.bg.enabled);
            // Recovers the rotation angle as 2·acos(|w|) in degrees: after 13 steps of 0.02 s
            // (0.26 s), the face must be partway turned, between 60 and 179 degrees.
            Assert.InRange(2f * Mathf.Acos(Math.Min(1f, Math.Abs(go.transform.localRotation.w))) * Mathf.Rad2Deg, 60f, 179f);
            FrameLoop.Step(20, 0.02f);
            Assert.False(fan.bg.enabled);
            Assert.Equal(Quaternion.identity, go.transform.localRotation);
        }

        [Fact]
        public void LuaTweensEaseToTheirEndAndCallTheLuaFunctionOnceWithTheObjectFirst()
        {
            var go = new GameObject("chip");
            state["go"] = go;
            state["tr"] = go.transform;
            state.doString(@"
                calls = ''
                local t = SC_Tween.DOLocalMoveX(tr, 10, 0.5, false)
                SC_Tween.setTweener(go, t, 1, function(o, a, b) last = o calls = calls .. a .. b .. ';' end, '+', 'x')");
            // One 0.25 s step is half the 0.5 s duration, so x must be 5 of the target 10, to
            // three decimals.
            FrameLoop.Step(1, 0.25f);
            Assert.Equal(5f, go.transform.localPosition.x, 3);
            FrameLoop.Step(3, 0.25f);
            Assert.Equal(10f, go.transform.localPosition.x);
            // Three more steps put the clock at 1 s, past the end; "+x;" shows the Lua function
            // ran exactly once, with the object passed before '+' and 'x'.
            Assert.Equal("+x;", state["calls"]);
            Assert.Same(go, state["last"]);
        }

        [Fact]
        public void KillStopsATweenWhereItIsAndDOKillCanCompleteIt()
        {
            Transform tr = new GameObject("panel").transform;
            int done = 0;
            Tweener t = SC_Tween.DOLocalMoveY(tr, 100f, 1f).OnComplete(() => done++);
            FrameLoop.Step(10, 0.02f);
            float y = tr.localPosition.y;
            Assert.InRange(y, 1f, 99f);
            // Killed without completing: 60 more steps leave y where it stopped and OnComplete
            // never runs.
            SC_Tween.TweenerKill(t, false);
            FrameLoop.Step(60, 0.02f);
            Assert.Equal(y, tr.localPosition.y);
            Assert.Equal(0, done);

            SC_Tween.DOScale(tr, new Vector3(2f, 2f, 2f), 1f).OnComplete(() => done++);
            FrameLoop.Step(5, 0.02f);
            // DOKill returns 1 because the scale tween is the only live one on tr; completing it
            // snaps the scale to 2 and fires OnComplete once.
            Assert.Equal(1, SC_Tween.DOKill(tr, true));
            FrameLoop.Step(60, 0.02f);
            Assert.Equal(new Vector3(2f, 2f, 2f), tr.localScale);
            Assert.Equal(1, done);
        }

        [Fact]
        public void ITweenMoveToFollowsALuaPathLocallyAndSendsOnComplete()
        {
            var parent = new GameObject("table");
            parent.transform.localPosition = new Vector3(100f, 0f, 0f);
            var go = new GameObject("card");
            go.transform.SetParent(parent.transform, false);
            Receiver r = go.AddComponent<Receiver>();
            state["p1"] = new Vector3(0f, 50f, 0f);
            state["p2"] = new Vector3(20f, 0f, 0f);
            var args = (LuaTable)state.doString("return { path = { p1, p2 }, time = 0.4, easetype = 21, oncomplete = 'Done' }");
            // The parent sits at x = 100, yet the card ends at local (20, 0, 0), so the path is
            // followed in local space; the global default stays false after the call.
            SC_LuaTween.IDoLoaclMove(go, args);
            Assert.False(iTween.Defaults.isLocal);
            // 11 steps of 0.02 s are 0.22 s of 0.4 s, so the card is mid-path with y between 20
            // and 50.
            FrameLoop.Step(11, 0.02f);
            Assert.InRange(go.transform.localPosition.y, 20f, 50f);
            FrameLoop.Step(20, 0.02f);
            Assert.Equal(new Vector3(20f, 0f, 0f), go.transform.localPosition);
            Assert.Equal(1, r.done);
            // By 0.62 s the card sits at p2, Done arrived once and the iTween component has
            // removed itself.
            Assert.Empty(go.GetComponents<iTween>());
        }
    }
}
