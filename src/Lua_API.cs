using System;
using SLua;
using LuaInterface;

/// <summary>
/// Lua binding for the API event bus, in the generated Lua_* style: Lua adds and removes listener
/// functions and broadcasts events that C# listeners hear, e.g. API.Broadcast(ComEvent.GAME_CHAT_SEND_PUBLIC, text, 1).
/// </summary>
public class Lua_API : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int AddListener_s(IntPtr l) {
		try {
			string a1;
			checkType(l,1,out a1);
			LuaFunction a2;
			checkType(l,2,out a2);
			API.AddListener(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int RemoveListener_s(IntPtr l) {
		try {
			string a1;
			checkType(l,1,out a1);
			LuaFunction a2;
			checkType(l,2,out a2);
			API.RemoveListener(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Broadcast_s(IntPtr l) {
		try {
			string a1;
			checkType(l,1,out a1);
			object[] a2;
			checkParams(l,2,out a2);
			API.Broadcast(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"API");
		addMember(l,AddListener_s);
		addMember(l,RemoveListener_s);
		addMember(l,Broadcast_s);
		createTypeMetatable(l,null, typeof(API));
	}
}
