/*
 * Exposes WheelSpeed to Lua as an enum table: FAST is 0, SLOW is 1.
 */
using UnityEngine;
using SLua;
using System;
using LuaInterface;
public class Lua_WheelSpeed : LuaObject {
	static public void reg(IntPtr l) {
		getEnumTable(l,"WheelSpeed");
		addMember(l,0,"FAST");
		addMember(l,1,"SLOW");
		LuaDLL.lua_pop(l, 1);
	}
}
