/*
 * Registers the HTTPRequestStates enum with Lua as a table of eight names paired with the integers
 * 0 to 7.
 */
using System;
using SLua;
using LuaInterface;
using BestHTTP;

public class Lua_BestHTTP_HTTPRequestStates : LuaObject {
	public Lua_BestHTTP_HTTPRequestStates() {}

	static public void reg(IntPtr l) {
		getEnumTable(l, "BestHTTP.HTTPRequestStates");
		addMember(l,0,"Initial");
		addMember(l,1,"Queued");
		addMember(l,2,"Processing");
		addMember(l,3,"Finished");
		addMember(l,4,"Error");
		addMember(l,5,"Aborted");
		addMember(l,6,"ConnectionTimedOut");
		addMember(l,7,"TimedOut");
		// Pops the enum table that getEnumTable left on the Lua stack.
		LuaDLL.lua_pop(l, 1);
	}
}
