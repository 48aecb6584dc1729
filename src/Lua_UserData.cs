/*
 * Exposes the static members of UserData to Lua scripts through SLua. Each wrapper receives the
 * Lua state pointer, reads its arguments off the Lua stack with checkType or checkEnum, calls the
 * matching UserData method or touches the matching field, then pushes true followed by any result
 * and returns how many values it pushed. Every wrapper catches exceptions and hands them to error,
 * so Lua gets a failure result instead of an exception escaping the native callback. reg must run
 * once per Lua state to build the "UserData" type table from these wrappers and the property pairs
 * before scripts can use it.
 */
using System;
using SLua;
using LuaInterface;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

/// <summary>
/// Holds only static callbacks and the registration routine. No wrapper touches an instance, so all
/// state lives in the static members of UserData.
/// </summary>
public class Lua_UserData : LuaObject {
	public Lua_UserData() {
	}

	/// <summary>
	/// The attribute lets AOT runtimes such as IL2CPP and Mono on iOS marshal this static method as
	/// a native Lua callback; without it, handing the delegate to native code can fail on those
	/// platforms. This wrapper reads no arguments.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int clearLoginInfo_s(IntPtr l) {
		try {
			UserData.clearLoginInfo();
			// The leading true is the success flag every wrapper pushes before its results. The
			// return value counts it, so a call with no result returns 1.
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			// error reports the caught exception through the Lua stack and returns its own count
			// of pushed values, which this method passes back unchanged.
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int analyzeLoginInfo_s(IntPtr l) {
		try {
			string data;
			// Static methods read their first argument from stack index 1, unlike the property
			// setters further down.
			checkType(l,1,out data);
			UserData.analyzeLoginInfo(data);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int analyzeUserInfo_s(IntPtr l) {
		try {
			string data;
			checkType(l,1,out data);
			UserData.analyzeUserInfo(data);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int analyzeItems_s(IntPtr l) {
		try {
			System.Collections.ArrayList arr;
			// The argument has to convert to System.Collections.ArrayList. The conversion happens
			// inside checkType, before analyzeItems runs.
			checkType(l,1,out arr);
			UserData.analyzeItems(arr);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetguestHttpLoginUrl_s(IntPtr l) {
		try {
			bool isMainTen;
			checkType(l,1,out isMainTen);
			var ret=UserData.GetguestHttpLoginUrl(isMainTen);
			// Two values go back, the success flag first and then the result of
			// GetguestHttpLoginUrl, hence return 2.
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int FBLoginUrl_s(IntPtr l) {
		try {
			string data;
			checkType(l,1,out data);
			var ret=UserData.FBLoginUrl(data);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int goCheckVer_s(IntPtr l) {
		try {
			// No arguments are read; the stack is only used for output.
			var ret=UserData.goCheckVer();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int handleServerXML_s(IntPtr l) {
		try {
			string data;
			checkType(l,1,out data);
			// Only the success flag is pushed, so nothing from handleServerXML comes back to Lua.
			UserData.handleServerXML(data);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int getGardevioUrl_s(IntPtr l) {
		try {
			string gametype;
			checkType(l,1,out gametype);
			string sport_params;
			// Arguments are read in order: gametype from index 1, sport_params from index 2,
			// matching the parameter order of getGardevioUrl.
			checkType(l,2,out sport_params);
			var ret=UserData.getGardevioUrl(gametype,sport_params);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int access_token_s(IntPtr l) {
		try {
			bool isMainTen;
			checkType(l,1,out isMainTen);
			// isMainTen is read as a bool from index 1 and passed straight to access_token, whose
			// result follows the flag.
			var ret=UserData.access_token(isMainTen);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int getAppPayInfoList_s(IntPtr l) {
		try {
			// Takes no arguments and pushes only the flag, so Lua learns nothing from the call
			// except that it did not throw.
			UserData.getAppPayInfoList();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int LockAccountCommentUrl_s(IntPtr l) {
		try {
			string act_pw;
			// act_pw and extension come from indices 1 and 2. Only the success flag is returned to
			// Lua.
			checkType(l,1,out act_pw);
			string extension;
			checkType(l,2,out extension);
			UserData.LockAccountCommentUrl(act_pw,extension);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int LuaCallExtern_s(IntPtr l) {
		try {
			int type;
			checkType(l,1,out type);
			string method;
			checkType(l,2,out method);
			object data;
			// The generic checkType<object> accepts a value of any type at index 3 and passes it
			// on as object, so LuaCallExtern has to handle whatever Lua supplied. type and method
			// come from indices 1 and 2.
			checkType<object>(l,3,out data);
			UserData.LuaCallExtern(type,method,data);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int MiniJSON_Encode_s(IntPtr l) {
		try {
			object obj;
			// Like LuaCallExtern's third argument, obj is taken as a plain object, so any Lua
			// value reaches MiniJSON_Encode. Its result is pushed after the success flag.
			checkType<object>(l,1,out obj);
			var ret=UserData.MiniJSON_Encode(obj);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetStringLength_s(IntPtr l) {
		try {
			string str;
			checkType(l,1,out str);
			// str is passed unchanged to GetStringLength, and its result is pushed as the second
			// value.
			var ret=UserData.GetStringLength(str);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int IsNumber_s(IntPtr l) {
		try {
			string str;
			checkType(l,1,out str);
			// The result of IsNumber follows the flag, so the return count is 2.
			var ret=UserData.IsNumber(str);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	/// <summary>
	/// Property getters read no arguments and push the current static value. They are reached
	/// through the "configs" name given in reg.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_configs(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,UserData.configs);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_configs(IntPtr l) {
		try {
			Hashtable v;
			// Setters read the new value from index 2, not 1, because index 1 holds the receiver
			// of the property call; moving this to index 1 would read the wrong slot. Assigning
			// replaces the whole Hashtable reference rather than merging keys into it.
			checkType(l,2,out v);
			UserData.configs=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_name(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,UserData.name);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_name(IntPtr l) {
		try {
			string v;
			checkType(l,2,out v);
			// Assigning a string from Lua replaces the static UserData.name that every getter call
			// afterwards returns.
			UserData.name=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_username(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,UserData.username);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_username(IntPtr l) {
		try {
			string v;
			checkType(l,2,out v);
			UserData.username=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_param(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,UserData.param);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_param(IntPtr l) {
		try {
			string v;
			checkType(l,2,out v);
			UserData.param=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_sessionKey(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,UserData.sessionKey);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_sessionKey(IntPtr l) {
		try {
			string v;
			checkType(l,2,out v);
			UserData.sessionKey=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_gold(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,UserData.gold);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_gold(IntPtr l) {
		try {
			long v;
			// gold is a long, so the Lua number is converted to a 64-bit integer here before the
			// assignment.
			checkType(l,2,out v);
			UserData.gold=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_sex(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,UserData.sex);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_sex(IntPtr l) {
		try {
			string v;
			checkType(l,2,out v);
			UserData.sex=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_pkey(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,UserData.pkey);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_pkey(IntPtr l) {
		try {
			string v;
			checkType(l,2,out v);
			UserData.pkey=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_sysboard(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,UserData.sysboard);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_sysboard(IntPtr l) {
		try {
			string v;
			checkType(l,2,out v);
			UserData.sysboard=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_offline(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,UserData.offline);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_offline(IntPtr l) {
		try {
			bool v;
			checkType(l,2,out v);
			// offline is read as a bool, so the Lua value at index 2 must convert to a boolean.
			UserData.offline=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_shortpkey(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,UserData.shortpkey);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_shortpkey(IntPtr l) {
		try {
			string v;
			checkType(l,2,out v);
			UserData.shortpkey=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_newplayer(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,UserData.newplayer);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_newplayer(IntPtr l) {
		try {
			int v;
			checkType(l,2,out v);
			// newplayer is an int, so the Lua number is converted to a 32-bit integer before being
			// stored.
			UserData.newplayer=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_new_user_login(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,UserData.new_user_login);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_new_user_login(IntPtr l) {
		try {
			int v;
			checkType(l,2,out v);
			UserData.new_user_login=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_TableP_login_HT(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,UserData.TableP_login_HT);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_TableP_login_HT(IntPtr l) {
		try {
			Hashtable v;
			checkType(l,2,out v);
			UserData.TableP_login_HT=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_CyradorRestKey(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,UserData.CyradorRestKey);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_CyradorRestKey(IntPtr l) {
		try {
			string v;
			checkType(l,2,out v);
			UserData.CyradorRestKey=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_itemsArrayList(IntPtr l) {
		try {
			pushValue(l,true);
			// The cast to object selects the object overload of pushValue, so the ArrayList is
			// pushed as a generic object rather than through an overload picked by its static
			// type.
			pushValue(l,(object)UserData.itemsArrayList);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_itemsArrayList(IntPtr l) {
		try {
			System.Collections.ArrayList v;
			checkType(l,2,out v);
			UserData.itemsArrayList=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_payinfos(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,UserData.payinfos);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_payinfos(IntPtr l) {
		try {
			// The dictionary value type is the nested UserData.LocalPayInfo, so the Lua value must
			// convert to this exact generic dictionary type before the assignment.
			Dictionary<string, UserData.LocalPayInfo> v;
			checkType(l,2,out v);
			UserData.payinfos=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_loginType(IntPtr l) {
		try {
			pushValue(l,true);
			// The enum travels to Lua as its integer value through pushEnum; for example, a
			// LoginType member with underlying value 2 reaches Lua as the number 2.
			pushEnum(l,(int)UserData.loginType);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_loginType(IntPtr l) {
		try {
			UserData.LoginType v;
			// checkEnum is the counterpart of pushEnum in the getter. It turns the integer at
			// index 2 back into UserData.LoginType, so scripts set this property with the numeric
			// value.
			checkEnum(l,2,out v);
			UserData.loginType=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	/// <summary>
	/// The order of steps is fixed: getTypeTable opens the "UserData" table, and
	/// createTypeMetatable finishes it. Every addMember call has to sit between these two calls.
	/// </summary>
	public static void reg(IntPtr l) {
		getTypeTable(l,"UserData");
		// Function members are registered from the delegates alone; no Lua name is passed here.
		addMember(l,new LuaCSFunction(clearLoginInfo_s));
		addMember(l,new LuaCSFunction(analyzeLoginInfo_s));
		addMember(l,new LuaCSFunction(analyzeUserInfo_s));
		addMember(l,new LuaCSFunction(analyzeItems_s));
		addMember(l,new LuaCSFunction(GetguestHttpLoginUrl_s));
		addMember(l,new LuaCSFunction(FBLoginUrl_s));
		addMember(l,new LuaCSFunction(goCheckVer_s));
		addMember(l,new LuaCSFunction(handleServerXML_s));
		addMember(l,new LuaCSFunction(getGardevioUrl_s));
		addMember(l,new LuaCSFunction(access_token_s));
		addMember(l,new LuaCSFunction(getAppPayInfoList_s));
		addMember(l,new LuaCSFunction(LockAccountCommentUrl_s));
		addMember(l,new LuaCSFunction(LuaCallExtern_s));
		addMember(l,new LuaCSFunction(MiniJSON_Encode_s));
		addMember(l,new LuaCSFunction(GetStringLength_s));
		addMember(l,new LuaCSFunction(IsNumber_s));
		// Each property entry pairs a Lua name with its getter and setter, and this is the only
		// place that name is given, so it must match what scripts use. The trailing false
		// registers the property as static, matching the static UserData fields the wrappers read
		// and write.
		addMember(l,"configs",get_configs,set_configs,false);
		addMember(l,"name",get_name,set_name,false);
		addMember(l,"username",get_username,set_username,false);
		addMember(l,"param",get_param,set_param,false);
		addMember(l,"sessionKey",get_sessionKey,set_sessionKey,false);
		addMember(l,"gold",get_gold,set_gold,false);
		addMember(l,"sex",get_sex,set_sex,false);
		addMember(l,"pkey",get_pkey,set_pkey,false);
		addMember(l,"sysboard",get_sysboard,set_sysboard,false);
		addMember(l,"offline",get_offline,set_offline,false);
		addMember(l,"shortpkey",get_shortpkey,set_shortpkey,false);
		addMember(l,"newplayer",get_newplayer,set_newplayer,false);
		addMember(l,"new_user_login",get_new_user_login,set_new_user_login,false);
		addMember(l,"TableP_login_HT",get_TableP_login_HT,set_TableP_login_HT,false);
		addMember(l,"CyradorRestKey",get_CyradorRestKey,set_CyradorRestKey,false);
		addMember(l,"itemsArrayList",get_itemsArrayList,set_itemsArrayList,false);
		addMember(l,"payinfos",get_payinfos,set_payinfos,false);
		addMember(l,"loginType",get_loginType,set_loginType,false);
		// Passing null as the constructor gives Lua scripts no way to create UserData instances;
		// typeof(UserData) ties the metatable to that managed type.
		createTypeMetatable(l,null, typeof(UserData));
	}
}
