// Stand-in for SLua's LuaState, LuaTable and LuaFunction: a real Lua 5.4 state (KeraLua), its globals, and Lua values held from C# by registry reference.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using KeraLua;

namespace SLua
{
	public class LuaState : IDisposable
	{
		public static LuaState main;
		static readonly Dictionary<IntPtr, LuaState> states = new Dictionary<IntPtr, LuaState>();
		internal readonly Lua lua;
		// C# objects held by Lua userdata (id -> object), the newest id of each object, and the metatables of bound types.
		internal readonly Dictionary<int, object> objs = new Dictionary<int, object>();
		internal readonly Dictionary<object, int> ids = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
		internal readonly Dictionary<Type, int> metas = new Dictionary<Type, int>(), insts = new Dictionary<Type, int>();
		internal readonly Dictionary<int, LuaFunction> funcs = new Dictionary<int, LuaFunction>();
		internal int nextId, helper;
		internal bool closed;

		// Lua side of the calling convention: a C# function answers (true, results...) or (false, message), which becomes a Lua error.
		const string Helper = @"
local log = ...
local function check(ok, ...) if not ok then error((...), 0) end return ... end
function print(...) local t = table.pack(...) for i = 1, t.n do t[i] = tostring(t[i]) end log(table.concat(t, '\t')) end
local H = {}
function H.wrap(f) return function(...) return check(f(...)) end end
function H.class(I, SP, S, ctor, name, gc)
	local function prop(t, k, v, i) if not v[i] then error(name .. '.' .. k .. (i == 1 and ' cannot be read' or ' cannot be set'), 3) end return v[i] end
	setmetatable(S, {__call = ctor,
		__index = function(t, k) local v = SP[k] if v then return prop(t, k, v, 1)(t) end end,
		__newindex = function(t, k, x) local v = SP[k] if v then prop(t, k, v, 2)(t, x) else rawset(t, k, x) end end})
	return {__name = name, __gc = gc, __slua = true,
		__index = function(o, k) local v = I[k] if type(v) == 'table' then return prop(o, k, v, 1)(o) end return v end,
		__newindex = function(o, k, x) local v = I[k] if type(v) ~= 'table' then error('no property ' .. name .. '.' .. tostring(k), 2) end prop(o, k, v, 2)(o, x) end}
end
return H";

		public LuaState()
		{
			lua = new Lua();
			lua.Encoding = Encoding.UTF8;
			states[lua.Handle] = this;
			main = this;
			lua.NewTable(); lua.NewTable(); lua.PushString("v"); lua.SetField(-2, "__mode"); lua.SetMetaTable(-2);
			lua.SetField((int)LuaRegistry.Index, "slua_cache");
			lua.NewTable(); lua.SetField((int)LuaRegistry.Index, "slua_funcs");
			lua.LoadString(Helper, "slua");
			LuaObject.pushFunction(lua, Log);
			lua.Call(1, 1);
			helper = lua.Ref(LuaRegistry.Index);
		}

		[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
		static int Log(IntPtr l) { UnityEngine.Debug.Log(Lua.FromIntPtr(l).ToString(1)); return 0; }

		public IntPtr L { get { return lua.Handle; } }

		internal static LuaState get(IntPtr l) { return states[Lua.FromIntPtr(l).MainThread.Handle]; }

		public object doString(string code, string name = "chunk") { return run(Encoding.UTF8.GetBytes(code), name); }

		/// <summary>
		/// This stub reads the path straight from disk and runs it under the chunk name "@" plus
		/// the path, with no loader or search, unlike SLua, which goes through its own file loader.
		/// </summary>
		public object doFile(string path) { return run(File.ReadAllBytes(path), "@" + path); }

		object run(byte[] code, string name)
		{
			int top = lua.GetTop();
			if (lua.LoadBuffer(code, name) != LuaStatus.OK) { string msg = lua.ToString(-1); lua.SetTop(top); throw new Exception(msg); }
			return pcall(top, 0);
		}

		// Calls the function above the n arguments on the stack; answers null, the one result, or all results as object[].
		internal object pcall(int top, int n)
		{
			if (lua.PCall(n, -1, 0) != LuaStatus.OK) { string msg = lua.ToString(-1); lua.SetTop(top); throw new Exception(msg); }
			int count = lua.GetTop() - top;
			object[] ret = new object[count];
			for (int i = 0; i < count; i++) ret[i] = LuaObject.toObject(lua, top + 1 + i, typeof(object));
			lua.SetTop(top);
			return count == 0 ? null : count == 1 ? ret[0] : ret;
		}

		// Globals by name.
		public object this[string name]
		{
			get { lua.GetGlobal(name); object o = LuaObject.toObject(lua, -1, typeof(object)); lua.Pop(1); return o; }
			set { LuaObject.pushValue(L, value); lua.SetGlobal(name); }
		}

		public LuaFunction getFunction(string name) { return this[name] as LuaFunction; }

		public void Dispose()
		{
			if (closed) return;
			closed = true;
			IntPtr h = lua.Handle;
			lua.Close();
			states.Remove(h);
			if (main == this) main = null;
		}
	}

	// A Lua value kept alive from C# by a registry reference.
	public class LuaVar
	{
		internal readonly LuaState state;
		internal readonly int r;
		internal LuaVar(LuaState s, int r) { state = s; this.r = r; }
		internal void push(Lua l)
		{
			if (state.closed) throw new ObjectDisposedException("LuaState");
			l.RawGetInteger(LuaRegistry.Index, r);
		}
	}

	public class LuaTable : LuaVar, IEnumerable<LuaTable.TablePair>
	{
		public struct TablePair { public object key; public object value; }

		internal LuaTable(LuaState s, int r) : base(s, r) { }
		public LuaTable(LuaState s) : base(s, newTable(s)) { }
		static int newTable(LuaState s) { s.lua.NewTable(); return s.lua.Ref(LuaRegistry.Index); }

		public object this[int i]
		{
			get { Lua l = state.lua; push(l); l.RawGetInteger(-1, i); object o = LuaObject.toObject(l, -1, typeof(object)); l.Pop(2); return o; }
			set { Lua l = state.lua; push(l); LuaObject.pushValue(l.Handle, value); l.RawSetInteger(-2, i); l.Pop(1); }
		}

		public int length() { Lua l = state.lua; push(l); int n = l.RawLen(-1); l.Pop(1); return n; }

		/// <summary>
		/// This stub copies every pair into a list before returning, so the loop sees the table as
		/// it was then and leaves the Lua stack as it found it, unlike SLua's enumerator, which
		/// steps lua_next on the live stack at each move.
		/// </summary>
		public IEnumerator<TablePair> GetEnumerator()
		{
			Lua l = state.lua;
			List<TablePair> list = new List<TablePair>();
			push(l);
			l.PushNil();
			while (l.Next(-2))
			{
				list.Add(new TablePair { key = LuaObject.toObject(l, -2, typeof(object)), value = LuaObject.toObject(l, -1, typeof(object)) });
				l.Pop(1);
			}
			l.Pop(1);
			return list.GetEnumerator();
		}
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	public class LuaFunction : LuaVar
	{
		internal Delegate d; // the C# delegate made for this function, so that -= removes what += added
		internal LuaFunction(LuaState s, int r) : base(s, r) { }

		public object call(params object[] args)
		{
			Lua l = state.lua;
			push(l);
			int top = l.GetTop() - 1;
			foreach (object a in args ?? new object[0]) LuaObject.pushValue(l.Handle, a);
			return state.pcall(top, args == null ? 0 : args.Length);
		}
	}
}
