/// <summary>
/// Exposes the static BGTools helpers to Lua as class-level functions and properties. Each callback
/// reads its arguments by stack position with `checkType` and calls the matching BGTools member. It
/// then pushes true followed by any result, and the returned count includes that flag. Thrown
/// exceptions go to `error` instead. `reg` gathers every callback and property into the "BGTools"
/// type table and builds the metatable with a null constructor.
/// </summary>
public class Lua_BGTools : SLua.LuaObject {
	public Lua_BGTools() {}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int OpenURL_s(System.IntPtr l) {
		try{
			System.String a1;
			SLua.LuaObject.checkType(l,1,out a1);
			BGTools.OpenURL(a1);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int FindChild_s(System.IntPtr l) {
		try{
			// `lua_gettop` gives the argument count, which `matchType` checks together with the
			// expected types to pick an overload.
			int count = LuaInterface.LuaDLL.lua_gettop(l);
			// First overload: a GameObject at index 1 and a string at index 2.
			if(matchType(l,count,1,typeof(UnityEngine.GameObject),typeof(System.String))){
				UnityEngine.GameObject a1;
				checkType<UnityEngine.GameObject>(l,1,out a1);
				System.String a2;
				checkType(l,2,out a2);
				var ret=BGTools.FindChild(a1,a2);
				pushValue(l,true);
				// Returns two values: the flag, then whatever `FindChild` gave back.
				pushValue(l,ret);
				return 2;
			}
			else if(matchType(l,count,1,typeof(System.String),typeof(System.String))){
				System.String a1;
				checkType(l,1,out a1);
				System.String a2;
				checkType(l,2,out a2);
				var ret=BGTools.FindChild(a1,a2);
				pushValue(l,true);
				pushValue(l,ret);
				return 2;
			}
			// No overload matched, so it returns false and a message as two values rather than
			// throwing.
			pushValue(l,false);
			LuaInterface.LuaDLL.lua_pushstring(l,"No matched override function to call");
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetNewId_s(System.IntPtr l) {
		try{
			System.String o;
			// Takes no arguments, so nothing on the Lua stack is read.
			o=BGTools.GetNewId();
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetPackageName_s(System.IntPtr l) {
		try{
			System.String o;
			o=BGTools.GetPackageName();
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetAdvertiseID_s(System.IntPtr l) {
		try{
			System.String o;
			o=BGTools.GetAdvertiseID();
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetDeviceLoginModel_s(System.IntPtr l) {
		try{
			System.String o;
			o=BGTools.GetDeviceLoginModel();
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetMacAddress_s(System.IntPtr l) {
		try{
			System.String o;
			o=BGTools.GetMacAddress();
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetDeviceID_s(System.IntPtr l) {
		try{
			System.String o;
			o=BGTools.GetDeviceID();
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetNewID_s(System.IntPtr l) {
		try{
			System.String o;
			// Binds `GetNewID`, a separate BGTools member from the `GetNewId` bound above; each
			// has its own wrapper and registration.
			o=BGTools.GetNewID();
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetDeviceName_s(System.IntPtr l) {
		try{
			System.String o;
			o=BGTools.GetDeviceName();
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetDeviceModel_s(System.IntPtr l) {
		try{
			System.String o;
			o=BGTools.GetDeviceModel();
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetToken_s(System.IntPtr l) {
		try{
			System.String o;
			o=BGTools.GetToken();
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int MoveYPanel_s(System.IntPtr l) {
		try{
			UnityEngine.RectTransform a1;
			// Arguments are taken strictly by position: RectTransform at 1, two Vector2 values at
			// 2 and 3, and a float at 4.
			checkType(l,1,out a1);
			UnityEngine.Vector2 a2;
			checkType(l,2,out a2);
			UnityEngine.Vector2 a3;
			checkType(l,3,out a3);
			System.Single a4;
			checkType(l,4,out a4);
			BGTools.MoveYPanel(a1,a2,a3,a4);
			// Nothing but the flag is pushed, so one value is returned.
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int MoveXPanel_s(System.IntPtr l) {
		try{
			UnityEngine.RectTransform a1;
			// Same argument layout as `MoveYPanel_s`: RectTransform, two Vector2 values, then a
			// float.
			checkType(l,1,out a1);
			UnityEngine.Vector2 a2;
			checkType(l,2,out a2);
			UnityEngine.Vector2 a3;
			checkType(l,3,out a3);
			System.Single a4;
			checkType(l,4,out a4);
			BGTools.MoveXPanel(a1,a2,a3,a4);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int changeButtState_s(System.IntPtr l) {
		try{
			EventTriggerListener a1;
			// Expects an EventTriggerListener at 1, a float at 2 and a bool at 3.
			checkType(l,1,out a1);
			System.Single a2;
			checkType(l,2,out a2);
			System.Boolean a3;
			checkType(l,3,out a3);
			BGTools.changeButtState(a1,a2,a3);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int changeButtUI_s(System.IntPtr l) {
		try{
			// Overloads are told apart by argument count alone, not by type checks as in
			// `FindChild_s`.
			int count = LuaInterface.LuaDLL.lua_gettop(l);
			// Two arguments select the Transform-and-Color form, for example `changeButtUI(t,
			// color)`.
			if(count==2){
				UnityEngine.Transform a1;
				checkType(l,1,out a1);
				UnityEngine.Color a2;
				checkType(l,2,out a2);
				BGTools.changeButtUI(a1,a2);
				pushValue(l,true);
				return 1;
			}
			else if(count==3){
				UnityEngine.Transform a1;
				checkType(l,1,out a1);
				System.Boolean a2;
				checkType(l,2,out a2);
				UnityEngine.Color a3;
				checkType(l,3,out a3);
				BGTools.changeButtUI(a1,a2,a3);
				pushValue(l,true);
				return 1;
			}
			// Any other count, such as one or four arguments, falls through to the
			// false-plus-message result.
			pushValue(l,false);
			LuaInterface.LuaDLL.lua_pushstring(l,"No matched override function to call");
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_m_bundleVersion(System.IntPtr l) {
		try {
			pushValue(l,true);
			// Pushes the current static value of `m_bundleVersion` after the flag.
			pushValue(l,BGTools.m_bundleVersion);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_m_bundleVersion(System.IntPtr l) {
		try {
			string v;
			// The assigned value is read from index 2; index 1 is not used here.
			checkType(l,2,out v);
			// The new string replaces the static field, so later reads from C# or Lua see it.
			BGTools.m_bundleVersion=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_BundleID(System.IntPtr l) {
		try {
			pushValue(l,true);
			// Read-only from Lua: `reg` gives `BundleID` a getter but no setter.
			pushValue(l,BGTools.BundleID);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_IsWiFI(System.IntPtr l) {
		try {
			pushValue(l,true);
			// Gives Lua the value of `BGTools.IsWiFI` at the moment of the call.
			pushValue(l,BGTools.IsWiFI);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_Is3G(System.IntPtr l) {
		try {
			pushValue(l,true);
			// Like `get_IsWiFI`, it reads `BGTools.Is3G` on each access rather than caching it.
			pushValue(l,BGTools.Is3G);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	static public void reg(System.IntPtr l) {
		getTypeTable(l,"BGTools");
		// Each function is added under its own name in the type table opened by `getTypeTable`.
		addMember(l,OpenURL_s);
		addMember(l,FindChild_s);
		addMember(l,GetNewId_s);
		addMember(l,GetPackageName_s);
		addMember(l,GetAdvertiseID_s);
		addMember(l,GetDeviceLoginModel_s);
		addMember(l,GetMacAddress_s);
		addMember(l,GetDeviceID_s);
		addMember(l,GetNewID_s);
		addMember(l,GetDeviceName_s);
		addMember(l,GetDeviceModel_s);
		addMember(l,GetToken_s);
		addMember(l,MoveYPanel_s);
		addMember(l,MoveXPanel_s);
		addMember(l,changeButtState_s);
		addMember(l,changeButtUI_s);
		// Only `m_bundleVersion` is registered with both getter and setter; the last argument is
		// false for all four properties.
		addMember(l,"m_bundleVersion",get_m_bundleVersion,set_m_bundleVersion,false);
		// A null setter leaves `BundleID`, `IsWiFI` and `Is3G` without a write path from Lua.
		addMember(l,"BundleID",get_BundleID,null,false);
		addMember(l,"IsWiFI",get_IsWiFI,null,false);
		addMember(l,"Is3G",get_Is3G,null,false);
		// Passing null as the constructor gives the metatable no creation function, and no parent
		// type is named.
		createTypeMetatable(l,null, typeof(BGTools));
	}
}
