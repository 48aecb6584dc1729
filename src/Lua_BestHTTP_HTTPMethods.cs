/// <summary>
/// Publishes the `BestHTTP.HTTPMethods` values as named integers in a Lua table; for example, Post
/// maps to `(int)HTTPMethods.Post`. The table is then popped to rebalance the stack.
/// </summary>
public class Lua_BestHTTP_HTTPMethods : SLua.LuaObject {
	public Lua_BestHTTP_HTTPMethods() {}
	static public void reg(System.IntPtr l) {
		SLua.LuaObject.getEnumTable(l,"BestHTTP.HTTPMethods");
		SLua.LuaObject.addMember(l,(int)BestHTTP.HTTPMethods.Get,"Get");
		SLua.LuaObject.addMember(l,(int)BestHTTP.HTTPMethods.Head,"Head");
		SLua.LuaObject.addMember(l,(int)BestHTTP.HTTPMethods.Post,"Post");
		SLua.LuaObject.addMember(l,(int)BestHTTP.HTTPMethods.Put,"Put");
		SLua.LuaObject.addMember(l,(int)BestHTTP.HTTPMethods.Delete,"Delete");
		SLua.LuaObject.addMember(l,(int)BestHTTP.HTTPMethods.Patch,"Patch");
		LuaInterface.LuaDLL.lua_pop(l,1);
	}
}
