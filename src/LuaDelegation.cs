using System;

namespace SLua
{
	/// <summary>
	/// SLua generates this class per project: it makes the C# delegate a binding takes (Action,
	/// ExternalInterfaceCallback, BestHTTP's request callbacks...) from a Lua function, or from
	/// {"+=", f} / {"-=", f}, and answers the op (0 "=", 1 "+=", 2 "-="). The delegate passes its
	/// arguments on to the Lua function.
	/// </summary>
	public static class LuaDelegation
	{
		public static int checkDelegate<T>(IntPtr l, int p, out T ua) where T : Delegate
		{
			return LuaObject.checkDelegate(l, p, out ua, f => (T)LuaObject.makeDelegate(typeof(T), f));
		}
	}
}
