/*
 * Exposes the C# ComEvent type to Lua through SLua. It provides a constructor callback, one
 * read-only static getter for each ComEvent member listed in reg, and reg itself, which builds the
 * Lua type table. reg must run against a Lua state before scripts can reach ComEvent: it opens the
 * type table, attaches each getter under its Lua name, and finishes with createTypeMetatable,
 * which also binds constructor. Every callback follows the same protocol: push a true success
 * flag, push the value, return 2 as the result count, and send any exception to error(l,e). No
 * state is kept here, and each getter reads ComEvent's static member at the moment Lua asks for
 * it.
 */
using System;
using SLua;
/// <summary>
/// Inherits pushValue, error, getTypeTable, addMember and createTypeMetatable from LuaObject. The
/// class adds only static callbacks, so its instances carry nothing.
/// </summary>
public class Lua_ComEvent : LuaObject {
	/// <summary>
	/// Empty instance constructor. All registration work is static, so creating this object sets
	/// nothing up.
	/// </summary>
	public Lua_ComEvent() {
	}
 	/// <summary>
 	/// The MonoPInvokeCallback attribute lets this static method be handed to native Lua code as a
 	/// LuaCSFunction under ahead-of-time compilation, where delegates to unmarked methods cannot be
 	/// marshalled. Every callback in this class carries it for the same reason.
 	/// </summary>
 	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			ComEvent o;
			o=new ComEvent();
			// The leading true marks the call as successful under the SLua calling convention. The
			// object follows it, so Lua receives the new ComEvent as the second result.
			pushValue(l,true);
			pushValue(l,o);
			// The return value is the number of values pushed onto the Lua stack: the flag plus
			// the object.
			return 2;
		}
		catch(Exception e) {
			// An exception from the ComEvent constructor or from pushing is handed to error, which
			// reports it on the Lua side instead of letting it unwind through native Lua frames.
			return error(l,e);
		}
	}
 	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_BASE(IntPtr l) {
		try {
			pushValue(l,true);
			// Overload resolution on the compile-time type of ComEvent.BASE decides which
			// pushValue runs, so changing that member's type changes what Lua scripts receive.
			pushValue(l,ComEvent.BASE);
			return 2;
		}
		catch(Exception e) {
			// This catch is also where a failure in ComEvent's static initialization lands, since
			// the first read of a static member can raise a TypeInitializationException.
			return error(l,e);
		}
	}
 	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_GAME_SOCKET_ENRERHALL(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,ComEvent.GAME_SOCKET_ENRERHALL);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
 	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_GAME_SOCKET_ENRERGAME(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,ComEvent.GAME_SOCKET_ENRERGAME);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
 	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_TASK_SOCKET_RECIVE_MESSAGE(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,ComEvent.TASK_SOCKET_RECIVE_MESSAGE);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
 	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_TASK_SOCKET_SEND_MESSAGE(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,ComEvent.TASK_SOCKET_SEND_MESSAGE);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
 	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_GAME_SOCKET_CONNET(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,ComEvent.GAME_SOCKET_CONNET);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
 	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_GAME_SOCKET_RECONNET(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,ComEvent.GAME_SOCKET_RECONNET);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
 	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_GAME_SOCKET_QUITGAME(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,ComEvent.GAME_SOCKET_QUITGAME);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
 	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_GAME_SOCKET_SEND_MESSAGE(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,ComEvent.GAME_SOCKET_SEND_MESSAGE);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
 	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_GAME_SOCKET_RECIVE_MESSAGE(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,ComEvent.GAME_SOCKET_RECIVE_MESSAGE);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
 	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_GAME_SOCKET_DISCONNET(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,ComEvent.GAME_SOCKET_DISCONNET);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
 	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_GAME_ENTER_TEXAS(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,ComEvent.GAME_ENTER_TEXAS);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
 	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_GAME_SOCKET_SEND_PKEY(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,ComEvent.GAME_SOCKET_SEND_PKEY);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
 	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_GAME_CHAT_SEND_PRIVATE(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,ComEvent.GAME_CHAT_SEND_PRIVATE);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
 	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_GAME_CHAT_SEND_PUBLIC(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,ComEvent.GAME_CHAT_SEND_PUBLIC);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
 	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_GAME_CHAT_RECEIVE_DATA(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,ComEvent.GAME_CHAT_RECEIVE_DATA);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
 	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_GAME_CHAT_CHANGE_INFO_DATA(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,ComEvent.GAME_CHAT_CHANGE_INFO_DATA);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
 	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_SEND_CURR_GAME_UPDATE_NUM(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,ComEvent.SEND_CURR_GAME_UPDATE_NUM);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
 	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_START_UPDATE_HALL_GAME(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,ComEvent.START_UPDATE_HALL_GAME);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
 	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_GET_BACC_GAME_UPDATE_NUM(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,ComEvent.GET_BACC_GAME_UPDATE_NUM);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
 	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_RECIVE_BACC_GAME_UPDATE_NUM(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,ComEvent.RECIVE_BACC_GAME_UPDATE_NUM);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
 	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_START_UPDATE_BACC_GAME(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,ComEvent.START_UPDATE_BACC_GAME);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
 	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_UPDATE_BACC_GAME_UPDATE_PROGRESS(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,ComEvent.UPDATE_BACC_GAME_UPDATE_PROGRESS);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
 	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_UPDATE_BACC_GAME_UPDATE_TOTAL_PROGRESS(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,ComEvent.UPDATE_BACC_GAME_UPDATE_TOTAL_PROGRESS);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
 	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_GET_ROU_GAME_UPDATE_NUM(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,ComEvent.GET_ROU_GAME_UPDATE_NUM);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
 	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_RECIVE_ROU_GAME_UPDATE_NUM(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,ComEvent.RECIVE_ROU_GAME_UPDATE_NUM);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
 	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_START_UPDATE_ROU_GAME(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,ComEvent.START_UPDATE_ROU_GAME);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
 	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_UPDATE_ROU_GAME_UPDATE_PROGRESS(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,ComEvent.UPDATE_ROU_GAME_UPDATE_PROGRESS);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
 	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_UPDATE_ROU_GAME_UPDATE_TOTAL_PROGRESS(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,ComEvent.UPDATE_ROU_GAME_UPDATE_TOTAL_PROGRESS);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
 	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_UNINSTALL_BACC(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,ComEvent.UNINSTALL_BACC);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
 	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_UPDATE_HALL_GAME_UPDATE_PROGRESS(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,ComEvent.UPDATE_HALL_GAME_UPDATE_PROGRESS);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
 	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_UPDATE_HALL_GAME_UPDATE_TOTAL_PROGRESS(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,ComEvent.UPDATE_HALL_GAME_UPDATE_TOTAL_PROGRESS);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
 	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_UPDATE_HALL_LOGINACOUNT(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,ComEvent.UPDATE_HALL_LOGINACOUNT);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
 	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_STARTCHECKLUAUPDATE(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,ComEvent.STARTCHECKLUAUPDATE);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
 	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_INITGAMEHELP(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,ComEvent.INITGAMEHELP);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
 	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_RESET_PLAYERINFO(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,ComEvent.RESET_PLAYERINFO);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
 	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_SHOW_SHOPPANEL(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,ComEvent.SHOW_SHOPPANEL);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Registers ComEvent with the Lua state l. The calls must keep this order: getTypeTable first
	/// so there is a table to fill, then the addMember calls, and createTypeMetatable last to
	/// finish the table and bind constructor for typeof(ComEvent).
	/// </summary>
	static public void reg(IntPtr l) {
		// "ComEvent" is the name under which Lua scripts reach this type. It is separate from the
		// C# type passed to createTypeMetatable at the end.
		getTypeTable(l,"ComEvent");
		// Each addMember call passes a getter, null for the setter and false for the instance
		// flag. Every member registered here is therefore static and read-only from Lua, because
		// an assignment from a script has no setter to reach.
		addMember(l,"BASE",get_BASE,null,false);
		// The string and the callback are paired by hand. A mismatched pair would make the Lua
		// name return another member's value without any error.
		addMember(l,"GAME_SOCKET_ENRERHALL",get_GAME_SOCKET_ENRERHALL,null,false);
		addMember(l,"GAME_SOCKET_ENRERGAME",get_GAME_SOCKET_ENRERGAME,null,false);
		addMember(l,"TASK_SOCKET_RECIVE_MESSAGE",get_TASK_SOCKET_RECIVE_MESSAGE,null,false);
		addMember(l,"TASK_SOCKET_SEND_MESSAGE",get_TASK_SOCKET_SEND_MESSAGE,null,false);
		addMember(l,"GAME_SOCKET_CONNET",get_GAME_SOCKET_CONNET,null,false);
		addMember(l,"GAME_SOCKET_RECONNET",get_GAME_SOCKET_RECONNET,null,false);
		addMember(l,"GAME_SOCKET_QUITGAME",get_GAME_SOCKET_QUITGAME,null,false);
		addMember(l,"GAME_SOCKET_SEND_MESSAGE",get_GAME_SOCKET_SEND_MESSAGE,null,false);
		addMember(l,"GAME_SOCKET_RECIVE_MESSAGE",get_GAME_SOCKET_RECIVE_MESSAGE,null,false);
		addMember(l,"GAME_SOCKET_DISCONNET",get_GAME_SOCKET_DISCONNET,null,false);
		addMember(l,"GAME_ENTER_TEXAS",get_GAME_ENTER_TEXAS,null,false);
		addMember(l,"GAME_SOCKET_SEND_PKEY",get_GAME_SOCKET_SEND_PKEY,null,false);
		addMember(l,"GAME_CHAT_SEND_PRIVATE",get_GAME_CHAT_SEND_PRIVATE,null,false);
		addMember(l,"GAME_CHAT_SEND_PUBLIC",get_GAME_CHAT_SEND_PUBLIC,null,false);
		addMember(l,"GAME_CHAT_RECEIVE_DATA",get_GAME_CHAT_RECEIVE_DATA,null,false);
		addMember(l,"GAME_CHAT_CHANGE_INFO_DATA",get_GAME_CHAT_CHANGE_INFO_DATA,null,false);
		addMember(l,"SEND_CURR_GAME_UPDATE_NUM",get_SEND_CURR_GAME_UPDATE_NUM,null,false);
		addMember(l,"START_UPDATE_HALL_GAME",get_START_UPDATE_HALL_GAME,null,false);
		addMember(l,"GET_BACC_GAME_UPDATE_NUM",get_GET_BACC_GAME_UPDATE_NUM,null,false);
		addMember(l,"RECIVE_BACC_GAME_UPDATE_NUM",get_RECIVE_BACC_GAME_UPDATE_NUM,null,false);
		addMember(l,"START_UPDATE_BACC_GAME",get_START_UPDATE_BACC_GAME,null,false);
		addMember(l,"UPDATE_BACC_GAME_UPDATE_PROGRESS",get_UPDATE_BACC_GAME_UPDATE_PROGRESS,null,false);
		addMember(l,"UPDATE_BACC_GAME_UPDATE_TOTAL_PROGRESS",get_UPDATE_BACC_GAME_UPDATE_TOTAL_PROGRESS,null,false);
		addMember(l,"GET_ROU_GAME_UPDATE_NUM",get_GET_ROU_GAME_UPDATE_NUM,null,false);
		addMember(l,"RECIVE_ROU_GAME_UPDATE_NUM",get_RECIVE_ROU_GAME_UPDATE_NUM,null,false);
		addMember(l,"START_UPDATE_ROU_GAME",get_START_UPDATE_ROU_GAME,null,false);
		addMember(l,"UPDATE_ROU_GAME_UPDATE_PROGRESS",get_UPDATE_ROU_GAME_UPDATE_PROGRESS,null,false);
		addMember(l,"UPDATE_ROU_GAME_UPDATE_TOTAL_PROGRESS",get_UPDATE_ROU_GAME_UPDATE_TOTAL_PROGRESS,null,false);
		addMember(l,"UNINSTALL_BACC",get_UNINSTALL_BACC,null,false);
		addMember(l,"UPDATE_HALL_GAME_UPDATE_PROGRESS",get_UPDATE_HALL_GAME_UPDATE_PROGRESS,null,false);
		addMember(l,"UPDATE_HALL_GAME_UPDATE_TOTAL_PROGRESS",get_UPDATE_HALL_GAME_UPDATE_TOTAL_PROGRESS,null,false);
		// Like the other entries, this one must name a getter that exists above, or the file does
		// not compile. The Lua string can differ from it.
		addMember(l,"UPDATE_HALL_LOGINACOUNT",get_UPDATE_HALL_LOGINACOUNT,null,false);
		addMember(l,"STARTCHECKLUAUPDATE",get_STARTCHECKLUAUPDATE,null,false);
		addMember(l,"INITGAMEHELP",get_INITGAMEHELP,null,false);
		addMember(l,"RESET_PLAYERINFO",get_RESET_PLAYERINFO,null,false);
		addMember(l,"SHOW_SHOPPANEL",get_SHOW_SHOPPANEL,null,false);
		// Must come after every addMember call, since it finishes the table opened by
		// getTypeTable. It also binds constructor, so calling ComEvent from Lua builds a new
		// instance as described above.
		createTypeMetatable(l,constructor, typeof(ComEvent));
	}
}
