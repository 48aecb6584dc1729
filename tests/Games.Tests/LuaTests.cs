/*
 * Two groups of tests run Lua through SLua. The first registers a small class and a binding
 * written in the style of the generated Lua_* bindings into a new LuaState for each test. Lua
 * scripts then construct instances, call overloads, cross value types as tables, add and remove
 * event handlers, and hit the binding's error paths. The second group boots the Lua game from
 * GlobalGenerator in a temporary data folder, with console output captured. It checks that calls
 * in both directions work through the registered bindings, that broadcasts reach C# and Lua
 * listeners, and that a restart replaces the main state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SLua;
using LuaInterface;
using UnityEngine;
using Xunit;

namespace Games.Tests
{
	// A tiny class and binding in the generated Lua_* style, for what the bindings in the build don't reach yet:
	// a bound base type, value types as tables, delegates, and the convention's error paths.
	public class Thing
	{
		/// <summary>
		/// A static count of constructions. Lua can read it as a member but cannot set it.
		/// </summary>
		public static int made;
		public string name;
		public int count;
		public Vector3 pos;
		/// <summary>
		/// Lua adds and removes handlers for this event through set_hit with {'+=', f} and {'-=',
		/// f} tables.
		/// </summary>
		public event Action<string> hit;
		public Thing(string n) { name = n; made++; }
		public string Greet(string who) { return name + " greets " + who; }
		public string Add(int n) { count += n; return "int"; }
		public string Add(string s) { name += s; return "string"; }
		public void Hit() { if (hit != null) hit(name); }
	}
	public class BigThing : Thing { public BigThing() : base("big") { } }

	/// <summary>
	/// Every binding function pushes true and then its results, and returns how many values it
	/// pushed. When no overload matches it pushes false and a message, and any exception goes to
	/// error, which the tests see as a Lua error.
	/// </summary>
	public class Lua_Thing : LuaObject
	{
		static public int constructor(IntPtr l)
		{
			// The argument is read from index 2 because Lua's call on the type table passes that
			// table as the first argument. The name "big" builds a BigThing instead.
			try { string a1; checkType(l, 2, out a1); pushValue(l, true); pushValue(l, a1 == "big" ? new BigThing() : new Thing(a1)); return 2; }
			catch (Exception e) { return error(l, e); }
		}
		static public int Greet(IntPtr l)
		{
			try { Thing self = (Thing)checkSelf(l); string a1; checkType(l, 2, out a1); pushValue(l, true); pushValue(l, self.Greet(a1)); return 2; }
			catch (Exception e) { return error(l, e); }
		}
		static public int Add(IntPtr l)
		{
			try
			{
				// The argument count feeds matchType. int is tried before string, so a Lua number
				// picks Add(int), a string picks Add(string), and a boolean matches neither.
				int argc = LuaDLL.lua_gettop(l);
				Thing self = (Thing)checkSelf(l);
				if (matchType(l, argc, 2, typeof(int))) { int a1; checkType(l, 2, out a1); pushValue(l, true); pushValue(l, self.Add(a1)); return 2; }
				if (matchType(l, argc, 2, typeof(string))) { string a1; checkType(l, 2, out a1); pushValue(l, true); pushValue(l, self.Add(a1)); return 2; }
				pushValue(l, false);
				LuaDLL.lua_pushstring(l, "No matched override function to call");
				return 2;
			}
			catch (Exception e) { return error(l, e); }
		}
		static public int Hit(IntPtr l)
		{
			// Only the success flag is pushed, so the return is 1.
			try { ((Thing)checkSelf(l)).Hit(); pushValue(l, true); return 1; }
			catch (Exception e) { return error(l, e); }
		}
		static public int get_count(IntPtr l)
		{
			try { pushValue(l, true); pushValue(l, ((Thing)checkSelf(l)).count); return 2; }
			catch (Exception e) { return error(l, e); }
		}
		static public int set_count(IntPtr l)
		{
			// checkType raises the error when the value is not an Int32, including for nil.
			try { Thing self = (Thing)checkSelf(l); int v; checkType(l, 2, out v); self.count = v; pushValue(l, true); return 1; }
			catch (Exception e) { return error(l, e); }
		}
		static public int get_pos(IntPtr l)
		{
			try { pushValue(l, true); pushValue(l, ((Thing)checkSelf(l)).pos); return 2; }
			catch (Exception e) { return error(l, e); }
		}
		static public int set_pos(IntPtr l)
		{
			try { Thing self = (Thing)checkSelf(l); Vector3 v; checkType(l, 2, out v); self.pos = v; pushValue(l, true); return 1; }
			catch (Exception e) { return error(l, e); }
		}
		static public int get_made(IntPtr l)
		{
			try { pushValue(l, true); pushValue(l, Thing.made); return 2; }
			catch (Exception e) { return error(l, e); }
		}
		static public int set_hit(IntPtr l)
		{
			try
			{
				Thing self = (Thing)checkSelf(l);
				Action<string> v;
				// checkDelegate turns a {'+=', f} or {'-=', f} table into an Action<string>. Its
				// result 1 means add and 2 means remove; an unknown operator such as '*=' fails
				// with a "delegate expects" error.
				int op = LuaDelegation.checkDelegate(l, 2, out v);
				if (op == 1) self.hit += v; else if (op == 2) self.hit -= v;
				pushValue(l, true);
				return 1;
			}
			catch (Exception e) { return error(l, e); }
		}
		static public void reg(IntPtr l)
		{
			getTypeTable(l, "Test.Thing");
			addMember(l, Greet);
			addMember(l, Add);
			addMember(l, Hit);
			// The last argument marks an instance member. made is static and has no setter, so
			// setting it fails with "cannot be set". hit has no getter, so reading it fails with
			// "cannot be read".
			addMember(l, "count", get_count, set_count, true);
			addMember(l, "pos", get_pos, set_pos, true);
			addMember(l, "made", get_made, null, false);
			addMember(l, "hit", null, set_hit, true);
			createTypeMetatable(l, constructor, typeof(Thing));
		}
	}

	public class Lua_BigThing : LuaObject
	{
		static public void reg(IntPtr l)
		{
			getTypeTable(l, "Test.BigThing");
			// BigThing gets no constructor of its own and names Thing as its base, so its
			// instances reach Thing's members.
			createTypeMetatable(l, null, typeof(BigThing), typeof(Thing));
		}
	}

	public class LuaTests : IDisposable
	{
		readonly LuaState state = new LuaState();
		/// <summary>
		/// Each test gets its own state with both types registered, and Dispose releases it.
		/// </summary>
		public LuaTests() { Lua_BigThing.reg(state.L); Lua_Thing.reg(state.L); }
		public void Dispose() { state.Dispose(); }

		object Run(string code) { return state.doString(code); }
		/// <summary>
		/// doString raises an Exception that carries the Lua error message.
		/// </summary>
		string Fails(string code) { return Assert.Throws<Exception>(() => state.doString(code)).Message; }

		[Fact]
		public void InstancesReachBoundBaseTypesAndValueTypesCrossAsTables()
		{
			Thing.made = 0;
			object[] r = (object[])Run(@"
				local t = Test.Thing('ann')
				t.count = 5
				t.pos = {x = 1, y = 2, z = 3}
				local b = Test.Thing('big')
				return t:Add(3), t:Add('!'), t.count, t.pos.z, {t.pos}, b:Greet('x'), Test.Thing.made, t == t");
			// Lua numbers come back as doubles: count is 5 + 3 = 8.
			Assert.Equal(new object[] { "int", "string", 8.0, 3.0 }, r[0..4]);
			// The Vector3 read back from pos is the single value of the table built around it.
			Assert.Equal(new Vector3(1, 2, 3), System.Linq.Enumerable.Single((LuaTable)r[4]).value);
			// made is 2 because both constructions come after it is reset to 0.
			Assert.Equal(new object[] { "big greets x", 2.0, true }, r[5..]);
		}

		[Fact]
		public void ConventionErrorsBecomeLuaErrors()
		{
			Assert.Contains("No matched override", Fails("Test.Thing('a'):Add(true)"));
			Assert.Contains("Int32 expected, got string", Fails("Test.Thing('a').count = 'x'"));
			Assert.Contains("Int32 expected, got nil", Fails("Test.Thing('a').count = nil"));
			Assert.Contains("expect self", Fails("local t = Test.Thing('a') t.Greet(5, 'x')"));
			Assert.Contains("cannot be read", Fails("return Test.Thing('a').hit"));
			Assert.Contains("cannot be set", Fails("Test.Thing.made = 3"));
			// A nil where a reference is wanted arrives as null; errors can be caught in Lua.
			Assert.Equal(new object[] { "a greets ", false, "arg 1 expect self, but get number" }, Run("local t = Test.Thing('a') return t:Greet(nil), pcall(t.Greet, 1)"));
		}

		[Fact]
		public void DelegatesFromLuaFunctions()
		{
			Run(@"hits = ''
				t = Test.Thing('a')
				function f(n) hits = hits .. n end
				t.hit = {'+=', f}
				t:Hit()
				t.hit = {'+=', function(n) hits = hits .. n:upper() end}
				t:Hit()
				t.hit = {'-=', f}
				t:Hit()");
			// The first Hit appends "a". The second runs f and the upper-casing handler, giving
			// "aaA". After f is removed, the third adds only "A", which gives "aaAA".
			Assert.Equal("aaAA", state["hits"]);
			Assert.Contains("delegate expects", Fails("t.hit = {'*=', f}"));
		}

		[Fact]
		public void CSharpCallsLuaWithValuesAndTables()
		{
			Run("function sum(a, b, t) local s = a + b for _, v in ipairs(t) do s = s + v end return s, #t end");
			LuaTable t = new LuaTable(state);
			t[1] = 10; t[2] = 20;
			Assert.Equal(2, t.length());
			// The sum is 1 + 2 + 10 + 20 = 33, and #t is 2.
			Assert.Equal(new object[] { 33.0, 2.0 }, state.getFunction("sum").call(1, 2, t));
			LuaTable back = (LuaTable)Run("return {'x', 'y', k = true}");
			// Count enumerates every entry: two array items plus the key k makes 3.
			Assert.Equal(3, System.Linq.Enumerable.Count(back));
			Assert.Equal("y", back[2]);
			// A Lua error raised inside a function called from C# surfaces as an Exception with
			// the error text.
			Assert.Contains("boom", Assert.Throws<Exception>(() => ((LuaFunction)Run("return function() error('boom') end")).call()).Message);
		}
	}

	// The Lua game as it starts: GlobalGenerator unpacks data.zip, GameManager's SC_LuaGameStarter runs the main script.
	public class LuaGameTests : IDisposable
	{
		/// <summary>
		/// Each test unpacks the game into its own folder, and Dispose deletes it.
		/// </summary>
		readonly string data = Path.Combine(Path.GetTempPath(), "lua-game-" + Guid.NewGuid().ToString("N"));
		readonly StringWriter log = new StringWriter();
		readonly TextWriter console = Console.Out;
		SC_LuaGameStarter starter;

		public LuaGameTests()
		{
			FrameLoop.Reset();
			Application.SetDataFolder(data);
			// The Lua game's startup line goes to the console, so it is captured here and checked
			// by the tests.
			Console.SetOut(log);
			// onlyone is static and would still point at the previous test's instance, so it is
			// cleared first.
			GlobalGenerator.onlyone = null;
			new GameObject("GlobalGenerator").AddComponent<GlobalGenerator>();
			// The bootstrap creates GameManager on a later frame, and the starter is taken from
			// it.
			Assert.True(FrameLoop.RunUntil(() => GameObject.Find("GameManager") != null));
			starter = GameObject.Find("GameManager").GetComponent<SC_LuaGameStarter>();
		}

		public void Dispose()
		{
			Console.SetOut(console);
			FrameLoop.Reset();
			Directory.Delete(data, true);
		}

		[Fact]
		public void MainScriptRunsThroughTheBindingsAtStart()
		{
			string version = (string)LuaState.main.doString("return Configs and Configs.version or '?'");
			// The startup line carries the version read from Lua and its md5.
			Assert.Contains("Lua game start: version " + version + ", md5 " + StringTools.md5(version), log.ToString());
		}

		[Fact]
		public void CSharpCallsTheMainScriptsFunctions()
		{
			List<object> heard = new List<object>();
			API.AddListener2(ComEvent.GAME_ENTER_TEXAS, heard.Add);
			// OpenTexasGame returns its argument and broadcasts GAME_ENTER_TEXAS with it. A
			// missing function returns null instead of throwing.
			Assert.Equal(3.0, starter.CallMethod("OpenTexasGame", 3));
			Assert.Equal(new object[] { 3.0 }, heard);
			Assert.IsType<Track>(starter.CallMethod("OpenTestLuaObj"));
			Assert.Null(starter.CallMethod("NoSuchFunction"));
			API.RemoveListener(ComEvent.GAME_ENTER_TEXAS, (Action<object>)heard.Add);
		}

		[Fact]
		public void LuaCallsCSharpThroughEachRegisteredBinding()
		{
			string file = Path.Combine(data, "hello.txt");
			File.WriteAllText(file, "hello");
			LuaState.main["file"] = file;
			object[] r = (object[])LuaState.main.doString(@"
				local wc = System.Net.WebClient()
				local t = Track()
				t.WinZone = 17
				return wc:DownloadString(file), select(2, pcall(wc.DownloadString, wc, true)),
					ComEvent.GAME_SOCKET_CONNET, ComEvent() ~= nil, StringTools.md5('a'),
					TrackList.GetListFileName(1, BallType.B21, WheelSpeed.SLOW), t.WinZone,
					CardType.CT_FLUSH + CellType.Number0, _SC_API.GetInstance() == _SC_API.GetInstance(), Activity() ~= nil");
			// pcall with a boolean where a string is wanted returns the binding's no-match message
			// as its second value.
			Assert.Equal(new object[] { "hello", "No matched override function to call", ComEvent.GAME_SOCKET_CONNET, true,
				StringTools.md5("a"), "RouletteR38B21SLOW", 17.0, 7.0, true, true }, r);
		}

		[Fact]
		public void LuaClassifiesAHandAndPicksATrackThroughMarkedClassesWithoutABinding()
		{
			object[] r = (object[])LuaState.main.doString(@"
				local hand = PokerUtil.classifyPokers({'17', '27', '1K', '37'})
				local desc = RouletteTools.PickTrack(RouletteType.European, BallType.B18, 1, 1100, 1600)
				return hand.Rtype, hand.Rcardlist[3].Sname, desc.WheelSpeed, desc.Track.WinZone, RouletteTools.CurrentTrackDesc == desc,
					TrackListStore(RouletteType.European, BallType.B18):GetTrack(1).WheelSpeed, select(2, pcall(FPanelData.isMyFriend, true))");
			// The four cards classify as three of a kind, with "37" third in the result's card
			// list. PickTrack also stores its choice in CurrentTrackDesc.
			Assert.Equal(new object[] { (double)CardType.CT_THREEOFKIND, "37", (double)WheelSpeed.FAST, (double)RouletteTools.CurrentTrackDesc.Track.WinZone,
				true, (double)WheelSpeed.SLOW, "No matched override function to call" }, r);
		}

		[Fact]
		public void BroadcastReachesCSharpAndLuaListenersWithItsArguments()
		{
			List<string> heard = new List<string>();
			Action<object> one = a => heard.Add("1:" + a);
			Action<object, object> two = (a, b) => heard.Add("2:" + a + "," + b);
			Action<object, object, object, object> four = (a, b, c, d) => heard.Add("4:" + a + "," + b + "," + c + "," + (d == null));
			Action none = () => heard.Add("0");
			API.AddListener2("E", one);
			API.AddListener3("E", two);
			API.AddListener4("E", four);
			Cyrador.Event.API.AddListener("E", none);
			LuaState.main.doString("API.AddListener('E', function(...) got = (got or '') .. '[' .. table.concat({...}, ',') .. ']' end)");
			API.Broadcast("E", "x", 2, "z");
			LuaState.main.doString("API.Broadcast('E', 'lua', 2)");
			Cyrador.Event.API.RemoveListener("E", none);
			API.Broadcast("E");
			// Each C# listener receives as many of the broadcast's arguments as its delegate
			// takes, with the missing ones null, so the four-argument listener always sees a null
			// fourth. The no-argument listener is removed before the last broadcast.
			Assert.Equal(new[] { "1:x", "2:x,2", "4:x,2,z,True", "0", "1:lua", "2:lua,2", "4:lua,2,,True", "0", "1:", "2:,", "4:,,,True" }, heard);
			// The Lua listener receives every argument passed, and none for the empty broadcast.
			Assert.Equal("[x,2,z][lua,2][]", LuaState.main["got"]);
			Assert.Equal(Cyrador.Event.ComEvent.GAME_SOCKET_CONNET, ComEvent.GAME_SOCKET_CONNET);
			foreach (Delegate d in new Delegate[] { one, two, four }) API.RemoveListener("E", d);
		}

		[Fact]
		public void LuaHelperAndActivityDriveTheLuaGame()
		{
			// The Lua game outlives the login scene: a hall row's script runs in it.
			LuaState game = LuaState.main;
			Global.goToHall();
			FrameLoop.Step();
			// Moving to the hall keeps the same main state.
			Assert.Same(game, LuaState.main);
			Directory.CreateDirectory(Path.Combine(data, "res/hall"));
			File.WriteAllText(Path.Combine(data, "res/hall/item.lua"), "function ItemName(n) return 'item ' .. n end");
			GameObject item = new GameObject("item");
			LuaHelper.bindingLua(item, "hall/item.lua");
			FrameLoop.Step();
			Assert.Equal("item 5", item.GetComponent<SC_LuaBehaviour>().CallMethod("ItemName", 5));
			LuaHelper.SetBackGround(true);
			// SetBackGround sets the Lua global background.
			Assert.Equal(true, LuaState.main["background"]);

			LuaState before = LuaState.main;
			LuaFunction kept = (LuaFunction)before.doString("Activity():ReStart() return ItemName");
			FrameLoop.Step();
			// ReStart takes effect on the next frame with a new main state: the global is gone and
			// the start line is logged a second time.
			Assert.NotSame(before, LuaState.main);
			Assert.Null(LuaState.main["background"]);
			Assert.Equal(2, log.ToString().Split("Lua game start").Length - 1);
			// A function taken from the old state throws ObjectDisposedException once that state
			// has been replaced.
			Assert.Throws<ObjectDisposedException>(() => kept.call(1));
		}
	}
}
