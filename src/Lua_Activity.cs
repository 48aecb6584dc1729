/// <summary>
/// Exposes the Activity type to Lua through SLua. `reg` builds the type table and adds `ReStart` as
/// a member. It then installs a metatable that uses `constructor` to create objects and names
/// `SC_LuaBehaviour` as the parent type. Each callback pushes true as a success flag before any
/// result and hands exceptions to `error`.
/// </summary>
public class Lua_Activity : SLua.LuaObject {
	public Lua_Activity() {}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int constructor(System.IntPtr l) {
		try{
			Activity o;
			o=new Activity();
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o);
			// The count covers both pushed values: the true flag and the new Activity.
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	public static int ReStart(System.IntPtr l) {
		try{
			Activity self=(Activity)SLua.LuaObject.checkSelf(l);
			self.ReStart();
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	static public void reg(System.IntPtr l) {
		SLua.LuaObject.getTypeTable(l,"Activity");
		SLua.LuaObject.addMember(l,new LuaInterface.LuaCSFunction(Lua_Activity.ReStart));
		SLua.LuaObject.createTypeMetatable(l,new LuaInterface.LuaCSFunction(Lua_Activity.constructor), typeof(Activity),typeof(SC_LuaBehaviour));
	}
}
