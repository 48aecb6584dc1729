/*
 * Exposes one static call on _SC_API, GetInstance, to Lua, registered under the _SC_API type table
 * with MonoBehaviour as parent.
 */
using UnityEngine;
using SLua;
using System;
using LuaInterface;

public class Lua__SC_API : LuaObject {
	public Lua__SC_API() {
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetInstance_s(IntPtr l) {
		try {
			// No arguments are read, and the success flag is pushed before the instance.
			var ret=_SC_API.GetInstance();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"_SC_API");
		addMember(l,GetInstance_s);
		createTypeMetatable(l,null, typeof(_SC_API),typeof(UnityEngine.MonoBehaviour));
	}
}
