/// <summary>
/// Registers `BallType`'s B18 and B21 as named integers in a Lua enum table, then pops it.
/// </summary>
public class Lua_BallType : SLua.LuaObject {
	public Lua_BallType() {}
	static public void reg(System.IntPtr l) {
		SLua.LuaObject.getEnumTable(l,"BallType");
		SLua.LuaObject.addMember(l,(int)BallType.B18,"B18");
		SLua.LuaObject.addMember(l,(int)BallType.B21,"B21");
		LuaInterface.LuaDLL.lua_pop(l,1);
	}
}
