using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using Cyrador.Game;
using GameServer;
using SLua;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Games.Tests
{
	/// <summary>The roulette (shipped tracks replayed by Wheel and Ball), the hall's lucky wheel, the clock, the poker-hand
	/// classifier and the camera fit.</summary>
	public class RouletteTests : IDisposable
	{
		readonly LuaState lua;
		Server server;

		public RouletteTests()
		{
			FrameLoop.Reset();
			lua = new LuaState();
			BindCustom.Bind(lua.L);
		}

		public void Dispose()
		{
			if (server != null) server.Stop();
			lua.Dispose();
			FrameLoop.Reset();
		}

		[Fact]
		public void TrackStorePicksByWindowFromTheNamedFiles()
		{
			Assert.Equal("RouletteR37B18FAST", TrackList.GetListFileName(RouletteType.French, BallType.B18, WheelSpeed.FAST));
			Assert.Equal("RouletteR38B21SLOW", TrackList.GetListFileName(RouletteType.American, BallType.B21, WheelSpeed.SLOW));
			Assert.Equal("RouletteR37B21SLOW", TrackList.GetListFileName(RouletteType.European, BallType.B21, WheelSpeed.SLOW));
			// The store holds FAST and SLOW, shortest first: 1.0 s FAST, 1.25 SLOW, 1.5 FAST, 2.0 SLOW.
			TrackListStore store = new TrackListStore(RouletteType.European, BallType.B18);
			float[] d = Enumerable.Range(0, 4).Select(i => store.GetTrack(i).Track.AnimationDuration).ToArray();
			Assert.Equal(new[] { 1.0, 1.25, 1.5, 2.0 }, d.Select(x => Math.Round(x, 3)));
			Assert.Equal(WheelSpeed.SLOW, store.GetTrack(1).WheelSpeed);
			// A window picks among the tracks inside it, by magic; the rest of the window is free spin.
			TrackListStore.TrackDesc a = store.GetTrack(0, 1100, 1600), b = store.GetTrack(1, 1100, 1600);
			Assert.Equal(new[] { d[1], d[2] }, new[] { a.Track.AnimationDuration, b.Track.AnimationDuration });
			Assert.Equal(1.6f - d[1], a.FreeSpinDuration, 4);
			Assert.Same(a, store.GetTrack(2, 1100, 1600));
			// A track lasting exactly the maximum fits (it divided by zero), with no free spin left.
			float max = new[] { -1, 0, 1 }.Select(k => BitConverter.Int32BitsToSingle(BitConverter.SingleToInt32Bits(d[1] * 1000f) + k)).First(m => m / 1000f == d[1]);
			Assert.Equal(0f, store.GetTrack(3, 1100, max).FreeSpinDuration);
			Assert.Same(a.Track, store.GetTrack(3, 1100, max).Track);
			// No track in the window: magic over all tracks.
			Assert.Equal(d[3], store.GetTrack(3, 3000, 4000).Track.AnimationDuration);

			// Saving optimizes (60 keys a second) and keeps the trim at its times.
			Track t = new Track { WinZone = 9 };
			for (int i = 0; i <= 40; i++)
			{
				t.BallKeys.Add(new Track.BallAnimKey(i * 0.05f, new Vector3(i, 0, 0), Quaternion.identity, BallSoundType.NONE, -1));
				t.WheelKeys.Add(new Track.WheelAnimKey(i * 0.05f, i * 10 % 360));
			}
			t.TrackEdit.StartKey = 10;
			t.TrackEdit.EndKey = 30;
			MemoryStream ms = new MemoryStream();
			t.SaveToFile(new BinaryWriter(ms));
			ms.Position = 0;
			Track u = new Track(new BinaryReader(ms));
			Assert.Equal(new[] { 30, 90, 9 }, new[] { u.TrackEdit.StartKey, u.TrackEdit.EndKey, u.WinZone });
			foreach (float s in new[] { 0f, 0.3f, 0.7f, 1.2f })
			{
				Assert.Equal(Math.Min(10 + s * 20, 30), u.ApproximateBallPosition(s).x, 3);
				Assert.Equal(Math.Min(10 + s * 20, 30) * 10 % 360, u.ApproximateWhellAngle(s) % 360, 2);
			}
		}

		// The yaw of a direction about the vertical axis, as Unity turns it (Rotate(0, a, 0) takes x to (cos a, 0, -sin a)).
		static float Yaw(Vector3 v) { return Mathf.Repeat(Mathf.Atan2(-v.z, v.x) * Mathf.Rad2Deg, 360f); }

		// The pocket (its index in Wheel.GetCells) under the ball: the ball's yaw from the wheel's zero, in pockets.
		static int Pocket(Ball ball, Wheel wheel, int cells)
		{
			return Mathf.RoundToInt(Mathf.Repeat(Yaw(ball.transform.position) - Yaw(wheel.transform.rotation * Vector3.right), 360f) / (360f / cells)) % cells;
		}

		// A spin as the game's Lua plays it: wheel and ball sampled each frame while the bets run (17 s), then stopped,
		// after which they run on by themselves (FixedUpdate); the ball drops at 20 s (Ball/Wheel.Play).
		static void Spin(Action<float> sampleWheel, Action<float> stopWheel, Ball ball, TrackListStore.TrackDesc desc, float[] radius)
		{
			ball.OnReset();
			ball.Play(0, desc, 0, 17);
			for (float t0 = Time.time; Time.time - t0 < 16.99f; )
			{
				FrameLoop.Step();
				sampleWheel(Time.time - t0);
				ball.Sample(Time.time - t0);
			}
			Vector3 p = ball.transform.position;
			radius[0] = new Vector2(p.x, p.z).magnitude;
			stopWheel(17);
			ball.Stop(17);
			FrameLoop.Step(Mathf.CeilToInt((3.5f + desc.Track.AnimationDuration) / 0.02f));
			p = ball.transform.position;
			radius[1] = new Vector2(p.x, p.z).magnitude;
		}

		[Fact]
		public void RouletteSpinEndsInTheTracksPocketFromCSharpAndLua()
		{
			GameObject table = new GameObject("roulette");
			table.AddComponent<AudioSource>();
			RouMusicManager music = table.AddComponent<RouMusicManager>();
			music.m_BallLaunch = music.m_BallLoopPlastic = music.m_BallLoopWood = music.m_BallStrike1 = music.m_BallStrike2 =
				music.m_BallStrike3 = music.m_BallStrikeDot = new[] { new AudioClip { length = 0.5f } };
			Wheel wheel = new GameObject("wheel").AddComponent<Wheel>();
			Ball ball = new GameObject("ball").AddComponent<Ball>();
			FrameLoop.Step();
			float[] radius = new float[2];

			// C#: a 1.1-1.6 s track of the European wheel (magic 1: the 1.5 s FAST one).
			TrackListStore.TrackDesc desc = RouletteTools.PickTrack(RouletteType.European, BallType.B18, 1, 1100, 1600);
			Assert.Equal(WheelSpeed.FAST, desc.WheelSpeed);
			wheel.OnReset();
			wheel.Play(0, desc, 0, 17);
			Spin(wheel.Sample, wheel.Stop, ball, desc, radius);
			Assert.Equal(desc.Track.WinZone, Pocket(ball, wheel, 37));
			// Circling on the rim until the drop, then down into the pocket.
			Assert.Equal(2.1f, radius[0], 3);
			Assert.Equal(1.5f, radius[1], 3);

			// Lua: the wheel through its binding, on the track made current for the American wheel (magic 2: the 1.5 s FAST one).
			desc = RouletteTools.PickTrack(RouletteType.American, BallType.B21, 2);
			lua["wheel"] = wheel;
			object[] r = (object[])lua.doString(@"
				wheel:OnReset()
				wheel:Play(0, wheel.CurrentTrack, 0, 17)
				function sample(t) wheel:Sample(t) end
				function stop(t) wheel:Stop(t) end
				local cells = Wheel.GetCells(1)
				return #cells, Wheel.GetNumberIndexByCellType(cells, CellType.Number00), TrackList(false, 1, BallType.B21, WheelSpeed.FAST):GetTrack(1).WinZone");
			Spin(t => lua.getFunction("sample").call(t), t => lua.getFunction("stop").call(t), ball, desc, radius);
			Assert.Equal(new object[] { 38.0, 37.0, (double)desc.Track.WinZone }, r);
			Assert.Equal(desc.Track.WinZone, Pocket(ball, wheel, 38));
		}

		// The hand PokerUtil.classifyPokers makes of card codes (suit digit, rank 1 = ace, T J Q K) in a Lua table: type and cards.
		string Hand(string codes)
		{
			PokersInfo info = PokerUtil.classifyPokers((LuaTable)lua.doString("return {'" + codes.Replace(" ", "','") + "'}"));
			return info.Rtype + ":" + string.Join(" ", info.Rcardlist.Select(p => ((PokerInfo)p.value).Sname));
		}

		[Fact]
		public void PokerHandsFromLuaCodes()
		{
			Assert.Equal("CT_HIGHCARD:35 12", Hand("12 35"));
			Assert.Equal("CT_ONEPAIR:1K 2K", Hand("35 1K 2K"));
			Assert.Equal("CT_TWOPAIRS:1K 2K 35 45", Hand("1K 35 2K 45 19"));
			Assert.Equal("CT_THREEOFKIND:17 27 37", Hand("17 27 1K 37"));
			Assert.Equal("CT_STRAIGHT:29 18 37 26 15", Hand("15 26 37 18 29 3K 42"));
			// The wheel straight: the ace plays low, listed first.
			Assert.Equal("CT_STRAIGHT:11 22 43 14 35", Hand("11 22 43 14 35 2K 19"));
			Assert.Equal("CT_FLUSH:1K 1J 19 15 12", Hand("12 15 19 1J 1K 23"));
			// Two triples in seven cards: one full house of five (it gave ten cards).
			Assert.Equal("CT_FULLHOUSE:1K 2K 3K 19 29", Hand("1K 2K 3K 1Q 19 29 39"));
			Assert.Equal("CT_FOUROFAKIND:17 27 37 47", Hand("17 27 37 47 1K"));
			// A wheel straight flush is no royal flush.
			Assert.Equal("CT_STRAIGHTFLUSH:11 12 13 14 15", Hand("11 12 13 14 15 2K"));
			Assert.Equal("CT_ROYALFLUSH:11 1K 1Q 1J 1T", Hand("1T 1J 1Q 1K 11"));
			Assert.Equal("CT_INVALID:", Hand("11 12 13 14 15 16 17 18"));
		}

		static void Click(GameObject go) { ExecuteEvents.Execute(go, new PointerEventData(null), ExecuteEvents.pointerClickHandler); }

		static Transform Dialog(GameObject canvas) { return canvas.transform.Cast<Transform>().LastOrDefault(c => c.name.StartsWith("FP_AlertDialog_")); }

		[Fact]
		public void LuckyWheelSpinsFreeFirstLoginPaidAndRefused()
		{
			Application.SetDataFolder(Path.Combine(Path.GetTempPath(), "wheel-tests-" + Guid.NewGuid().ToString("N")));
			server = Server.Start();
			Configs.UsePort(server.Port);
			HttpClient http = new HttpClient();
			UserData.analyzeLoginInfo(http.GetStringAsync(Configs.HttpServerUrl + "/facebook/mobile.php?duid=wheel&name=Spinner").Result);
			UserData.handleServerXML(http.GetStringAsync(Configs.HttpServerUrl + UserData.param + "&nowver=" + Configs.version).Result);
			Account me = server.Accounts.Single();
			Player player = HallInfo.instance.player;
			// A new player's hall (the host-built hall of the hall tests) opens it by the header's handler, 0.2 s after its start.
			GameObject canvas = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Tests/Hall"));
			canvas.name = "Canvas";
			Assert.True(FrameLoop.RunUntil(() => TurnTable.intance != null));
			FrameLoop.Step();
			TurnTable wheel = TurnTable.intance;
			Transform[] items = wheel.itemParent.Cast<Transform>().ToArray();
			Assert.Equal(player.product.Cast<object>().Select(Convert.ToString), items.Select(t => t.Find("Text").GetComponent<Text>().text));
			Button spin = wheel.spinButt.GetComponent<Button>();
			// One spin: the wheel turns until the server's prize is known, then eases onto its slot under the pointer (at the top).
			Func<string> stopped = () =>
			{
				Assert.False(spin.enabled);
				Assert.True(FrameLoop.RunUntil(() => spin.enabled, 3000));
				Vector3 c = wheel.Turntable_bottom1.transform.position;
				Assert.Equal(items.OrderBy(t => t.position.y - c.y).Last(), items[wheel.GiftIndex]);
				return items[wheel.GiftIndex].Find("Text").GetComponent<Text>().text;
			};
			Func<long[], string> prize = p => p[0] > 0 ? p[0].ToString("N0") : p[1] + " gems";

			// The first login's free spin lands on the prize drawn at login, and reports it (new_user_login=1) to be credited.
			int num = me.turnPending;
			Click(wheel.spinButt.gameObject);
			Assert.Equal(prize(server.TurnPrizes[num]), stopped());
			Assert.True(FrameLoop.RunUntil(() => me.turnPending < 0 && player.golds == me.golds));
			Assert.Equal(new[] { me.golds, me.stones, 0 }, new[] { player.golds, player.stones, UserData.new_user_login });

			// A free spin: the server draws the prize, the wheel shows it, both sides credit it.
			me.turn_plate = player.turn_plate = 1;
			long golds = me.golds, stones = me.stones;
			Click(wheel.spinButt.gameObject);
			Assert.Equal(stopped(), prize(new[] { me.golds - golds, me.stones - stones }));
			Assert.Equal(new[] { me.golds, me.stones, 0 }, new[] { player.golds, player.stones, me.turn_plate });

			// No free spin left: a spin costs 5 gems, once the player agrees.
			golds = me.golds;
			stones = me.stones;
			Click(wheel.spinButt.gameObject);
			Assert.True(spin.enabled);
			Click(Dialog(canvas).Find("sureButton").gameObject);
			Assert.Equal(stopped(), prize(new[] { me.golds - golds, me.stones - stones + 5 }));
			Assert.Equal(new[] { me.golds, me.stones }, new[] { player.golds, player.stones });

			// Without 5 gems it is refused: the shop is offered instead, nothing is asked of the server.
			me.stones = player.stones = 3;
			Click(wheel.spinButt.gameObject);
			Click(Dialog(canvas).Find("sureButton").gameObject);
			FrameLoop.Step(10);
			Assert.Equal(LangPack.getLang("pay_fail", string.Empty), Dialog(canvas).Find("title").GetComponent<Text>().text);
			Assert.True(spin.enabled);
			Assert.Equal(3, me.stones);
			// The log shows the three spins.
			Assert.True(FrameLoop.RunUntil(() => wheel.recordParent.childCount == 3));
			Assert.All(wheel.recordParent.Cast<Transform>(), r => Assert.StartsWith("Spinner ", r.GetComponent<Text>().text));
		}

		[Fact]
		public void ClockCountsDownAndBroadcastsDone()
		{
			Text label = new GameObject("label").AddComponent<Text>();
			Image fill = new GameObject("fill").AddComponent<Image>();
			lua["label"] = label;
			lua["fill"] = fill;
			lua.doString(@"done = nil
				API.AddListener('BACC_CLOCK_DONE', function(d) done = d end)
				Clock.GetInstance():startInfo(1, 1, label, fill, function() Clock.GetInstance():countDownDone() end)");
			Assert.Equal("1", label.text);
			FrameLoop.Step();
			Assert.Equal(1 - 2 * 0.02f, fill.fillAmount, 3);
			Assert.True(Clock.isCountingDown);
			Assert.True(FrameLoop.RunUntil(() => lua["done"] != null, 5000, 0.0005f));
			Assert.Equal("0", label.text);
			Assert.False(Clock.isCountingDown);
			Hashtable data = (Hashtable)((LuaTable)lua.doString("return {done}"))[1];
			Assert.Equal("tt", data["ttt"]);
		}

		[Fact]
		public void CameraHelperUguiFitsTheScreensAspect()
		{
			float aspect = (float)Screen.width / Screen.height, k = 1.775f - aspect;
			Transform[] t = new Transform[4];
			for (int m = 0; m < 4; m++)
			{
				GameObject go = new GameObject("fit" + m);
				t[m] = go.transform;
				t[m].localPosition = new Vector3(40, 946, -1374);
				if (m == 2)
				{
					GameObject parent = new GameObject("parent");
					parent.AddComponent<RectTransform>().sizeDelta = new Vector2(1280, 720);
					go.AddComponent<RectTransform>();
					t[m] = go.transform;
					t[m].SetParent(parent.transform);
				}
				go.AddComponent<CameraHelperUgui>()._currentType = (CameraHelperUgui.AdaptationType)m;
			}
			FrameLoop.Step();
			Assert.Equal(aspect / 1.775f, t[0].localScale.x, 5);
			Assert.Equal(-1374 * 1.775f / aspect, t[1].localPosition.z, 2);
			Assert.Equal(new Vector2(1280, 720), ((RectTransform)t[2]).sizeDelta);
			// Between the 16:9 and 4:3 camera positions, by the aspect.
			Assert.Equal(946 + 214 / (1.775f - 4f / 3f) * k, t[3].localPosition.y, 2);
			Assert.Equal(-1374 - 467 / (1.775f - 4f / 3f) * k, t[3].localPosition.z, 2);
		}
	}
}
