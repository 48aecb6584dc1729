/*
 * Registers the CardType enum with Lua, pairing eleven names with the integers 0 to 10 in the
 * order listed, from CT_INVALID to CT_ROYALFLUSH.
 */
using System;
using SLua;
using LuaInterface;

public class Lua_CardType : LuaObject {
	public Lua_CardType() {}

	static public void reg(IntPtr l) {
		getEnumTable(l, "CardType");
		addMember(l,0,"CT_INVALID");
		addMember(l,1,"CT_HIGHCARD");
		addMember(l,2,"CT_ONEPAIR");
		addMember(l,3,"CT_TWOPAIRS");
		addMember(l,4,"CT_THREEOFKIND");
		addMember(l,5,"CT_STRAIGHT");
		addMember(l,6,"CT_FLUSH");
		addMember(l,7,"CT_FULLHOUSE");
		addMember(l,8,"CT_FOUROFAKIND");
		addMember(l,9,"CT_STRAIGHTFLUSH");
		addMember(l,10,"CT_ROYALFLUSH");
		LuaDLL.lua_pop(l, 1);
	}
}
