using System;
using System.Linq;
using SLua;

/// <summary>
/// The project's list of Lua bindings (SLua generates it as BindCustom): every Lua_* binding in the
/// build, in name order, then the SLua stand-in's registrations of the classes marked [CustomLuaClass]
/// that have no Lua_* binding. SC_LuaGameStarter registers each (its reg) when the Lua state starts,
/// so a binding joins as soon as the class it binds compiles.
/// </summary>
public static class BindCustom
{
	public static Action<IntPtr>[] GetBindList()
	{
		return typeof(BindCustom).Assembly.GetTypes()
			.Where(t => t.Name.StartsWith("Lua_") && t.IsSubclassOf(typeof(LuaObject)))
			.OrderBy(t => t.Name)
			.Select(t => (Action<IntPtr>)Delegate.CreateDelegate(typeof(Action<IntPtr>), t.GetMethod("reg")))
			.Concat(LuaObject.reflectedBindings(typeof(BindCustom).Assembly))
			.ToArray();
	}

	public static void Bind(IntPtr l)
	{
		foreach (Action<IntPtr> reg in GetBindList()) reg(l);
	}
}
