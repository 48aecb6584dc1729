// Stand-in for SLua's LuaInterface: the callback delegate, its AOT attribute and the three Lua C API calls the bindings make, handed on to KeraLua's Lua 5.4.
using System;
using KeraLua;

namespace LuaInterface
{
	public delegate int LuaCSFunction(IntPtr l);

	[AttributeUsage(AttributeTargets.Method)]
	public class MonoPInvokeCallbackAttribute : Attribute
	{
		public MonoPInvokeCallbackAttribute(Type t) { }
	}

	public static class LuaDLL
	{
		public static int lua_gettop(IntPtr l) { return Lua.FromIntPtr(l).GetTop(); }
		public static void lua_pop(IntPtr l, int n) { Lua.FromIntPtr(l).Pop(n); }
		public static void lua_pushstring(IntPtr l, string s) { Lua.FromIntPtr(l).PushString(s); }
	}
}
