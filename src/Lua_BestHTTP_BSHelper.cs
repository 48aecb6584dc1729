/// <summary>
/// Lets Lua pass a BestHTTP `HTTPRequest` to the two static `BSHelper` calls. `GetRequestFinalUrl`
/// returns its result after the true flag, and `PrintUrl` returns only the flag.
/// </summary>
public class Lua_BestHTTP_BSHelper : SLua.LuaObject {
	public Lua_BestHTTP_BSHelper() {}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetRequestFinalUrl_s(System.IntPtr l) {
		try{
			BestHTTP.HTTPRequest a1;
			// The request must sit at stack index 1 and is converted by `checkType`.
			checkType(l,1,out a1);
			var ret=BestHTTP.BSHelper.GetRequestFinalUrl(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int PrintUrl_s(System.IntPtr l) {
		try{
			BestHTTP.HTTPRequest a1;
			checkType(l,1,out a1);
			BestHTTP.BSHelper.PrintUrl(a1);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	static public void reg(System.IntPtr l) {
		getTypeTable(l,"BestHTTP.BSHelper");
		addMember(l,GetRequestFinalUrl_s);
		addMember(l,PrintUrl_s);
		// No constructor is passed.
		createTypeMetatable(l,null, typeof(BestHTTP.BSHelper));
	}
}
