/*
 * Registers the CellType enum with Lua as a table of 39 names keyed to the integers 0 to 38.
 */
using System;
using SLua;
using LuaInterface;


public class Lua_CellType : LuaObject {
	public Lua_CellType() {}

	static public void reg(IntPtr l) {
		getEnumTable(l, "CellType");
		addMember(l,0,"Unknown");
		// Unknown takes 0, so each NumberN gets N plus one; for example, Number7 gets 8 and
		// Number36 gets 37.
		addMember(l,1,"Number0");
		addMember(l,2,"Number1");
		addMember(l,3,"Number2");
		addMember(l,4,"Number3");
		addMember(l,5,"Number4");
		addMember(l,6,"Number5");
		addMember(l,7,"Number6");
		addMember(l,8,"Number7");
		addMember(l,9,"Number8");
		addMember(l,10,"Number9");
		addMember(l,11,"Number10");
		addMember(l,12,"Number11");
		addMember(l,13,"Number12");
		addMember(l,14,"Number13");
		addMember(l,15,"Number14");
		addMember(l,16,"Number15");
		addMember(l,17,"Number16");
		addMember(l,18,"Number17");
		addMember(l,19,"Number18");
		addMember(l,20,"Number19");
		addMember(l,21,"Number20");
		addMember(l,22,"Number21");
		addMember(l,23,"Number22");
		addMember(l,24,"Number23");
		addMember(l,25,"Number24");
		addMember(l,26,"Number25");
		addMember(l,27,"Number26");
		addMember(l,28,"Number27");
		addMember(l,29,"Number28");
		addMember(l,30,"Number29");
		addMember(l,31,"Number30");
		addMember(l,32,"Number31");
		addMember(l,33,"Number32");
		addMember(l,34,"Number33");
		addMember(l,35,"Number34");
		addMember(l,36,"Number35");
		addMember(l,37,"Number36");
		// Number00 comes last with 38 rather than next to Number0, so its integer does not follow
		// the N plus one pattern.
		addMember(l,38,"Number00");
		// Removes the enum table from the Lua stack once every member has been added.
		LuaDLL.lua_pop(l, 1);
	}
}
