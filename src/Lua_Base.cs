/// <summary>
/// Exposes `Base`'s static `GetAd` and `init` calls and its `IOS_IPAD`, `IOS_IPHONE` and `PC` flags
/// to Lua. Getters push true and then the current value. Setters read the new value from stack
/// index 2 and push only true. `reg` registers the type with no constructor and `MonoBehaviour` as
/// the parent type.
/// </summary>
public class Lua_Base : SLua.LuaObject {
	public Lua_Base() {}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetAd_s(System.IntPtr l) {
		try{
			System.String o;
			// Returns the flag followed by the string from `Base.GetAd`.
			o=Base.GetAd();
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int init_s(System.IntPtr l) {
		try{
			// Takes no arguments and returns only the flag.
			Base.init();
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_IOS_IPAD(System.IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,Base.IOS_IPAD);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_IOS_IPAD(System.IntPtr l) {
		try {
			bool v;
			// The new flag value comes from index 2 and is written straight to the static field.
			checkType(l,2,out v);
			Base.IOS_IPAD=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_IOS_IPHONE(System.IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,Base.IOS_IPHONE);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_IOS_IPHONE(System.IntPtr l) {
		try {
			bool v;
			// Same pattern as `set_IOS_IPAD`: reads a bool at index 2 and assigns it.
			checkType(l,2,out v);
			Base.IOS_IPHONE=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_PC(System.IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,Base.PC);
			return 2;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_PC(System.IntPtr l) {
		try {
			bool v;
			// Reads a bool at index 2 into `Base.PC`, so Lua can change this flag at run time.
			checkType(l,2,out v);
			Base.PC=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l,e);
		}
	}
	static public void reg(System.IntPtr l) {
		getTypeTable(l,"Base");
		addMember(l,GetAd_s);
		addMember(l,init_s);
		// All three flags get both a getter and a setter, so Lua can read and overwrite each of
		// them.
		addMember(l,"IOS_IPAD",get_IOS_IPAD,set_IOS_IPAD,false);
		addMember(l,"IOS_IPHONE",get_IOS_IPHONE,set_IOS_IPHONE,false);
		addMember(l,"PC",get_PC,set_PC,false);
		// The null constructor gives Lua no way to build a `Base`; `MonoBehaviour` is named as its
		// parent.
		createTypeMetatable(l,null, typeof(Base),typeof(UnityEngine.MonoBehaviour));
	}
}
