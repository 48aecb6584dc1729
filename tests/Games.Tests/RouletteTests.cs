using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SLua;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Games.Tests
{
	/// <summary>The roulette (shipped tracks replayed by Wheel and Ball), the clock, the poker-hand classifier and the camera fit.</summary>
	public class RouletteTests : IDisposable
	{
		readonly LuaState lua;

		public RouletteTests()
		{
			FrameLoop.Reset();
			lua = new LuaState();
			BindCustom.Bind(lua.L);
		}

		public void Dispose()
		{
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
