/*
 * Exposes the static StringTools helpers to Lua. Each wrapper reads its arguments from the Lua
 * stack by position, calls the matching StringTools method, and pushes a true flag followed by the
 * result; any exception is handed to error instead. reg binds all five wrappers under the name
 * StringTools.
 */
using System;
using System.Collections;
using SLua;
using LuaInterface;

public class Lua_StringTools : LuaObject {
	public Lua_StringTools() {}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int urlDecode_s(System.IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);

			var ret = StringTools.urlDecode(a1);
			// The leading true comes before the result, so Lua receives two values, matching the
			// returned count of 2.
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CutString_s(System.IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			System.Int32 a2;
			// Lua argument positions start at 1, so the string is read from slot 1 and the integer
			// from slot 2.
			checkType(l,2,out a2);

			var ret = StringTools.CutString(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int md5_s(System.IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);

			var ret = StringTools.md5(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int EncryptVars_s(System.IntPtr l) {
		try {
			System.Collections.Hashtable a1;
			checkType(l,1,out a1);
			System.String a2;
			checkType(l,2,out a2);

			var ret = StringTools.EncryptVars(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int EncryptLoginVars_s(System.IntPtr l) {
		try {
			System.Collections.Hashtable a1;
			checkType(l,1,out a1);

			var ret = StringTools.EncryptLoginVars(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// The wrappers are added after getTypeTable and before createTypeMetatable.
	/// </summary>
	static public void reg(IntPtr l) {
		getTypeTable(l,"StringTools");
		addMember(l,urlDecode_s);
		addMember(l,CutString_s);
		addMember(l,md5_s);
		addMember(l,EncryptVars_s);
		addMember(l,EncryptLoginVars_s);
		createTypeMetatable(l,null, typeof(StringTools));
	}
}
