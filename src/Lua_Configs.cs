/*
 * Exposes the static settings class Configs to Lua scripts through SLua, so Lua can read and write
 * its values and call two of its static methods. Each getter pushes true and then the current
 * value, and tells Lua there are two results. Each setter reads the new value from stack index 2,
 * assigns it straight to Configs and pushes only true. Any exception thrown while reading or
 * assigning goes to the inherited error helper, and its return value becomes the result count. reg
 * must run against a Lua state to build the "Configs" type table before Lua code can reach any of
 * these functions.
 */
using System;
using SLua;
using LuaInterface;
/// <summary>
/// Stateless binding class: it derives from LuaObject only to use the checkType, checkArray,
/// pushValue, error and registration helpers, and each member forwards to static members of
/// Configs.
/// </summary>
public class Lua_Configs : LuaObject {
	/// <summary>
	/// Empty constructor; nothing here keeps per-instance data, because every binding function is
	/// static.
	/// </summary>
	public Lua_Configs(){}
	/// <summary>
	/// The MonoPInvokeCallback attribute marks a static method that native Lua code calls back
	/// into, which ahead-of-time compiled builds need in order to build the native entry point;
	/// every binding function below carries it for the same reason.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ContralLogShow_s(IntPtr l) {
		try {
			// Static method arguments start at index 1; argument 1 and argument 2 are read in call
			// order, and if checkType rejects either one by throwing, control jumps to the catch
			// block.
			bool a1;
			checkType(l,1,out a1);
			bool a2;
			checkType(l,2,out a2);
			// Both arguments are converted before the call, so a bad second argument stops the
			// function before Configs.ContralLogShow runs.
			Configs.ContralLogShow(a1,a2);
			// Only the status value true is pushed, so the method returns 1, and nothing from
			// Configs.ContralLogShow reaches Lua; the return count must always match the number of
			// values pushed.
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			// Errors are not rethrown into native code; the exception is handed to the inherited
			// error helper, and whatever count it returns is passed back to Lua.
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ChangeLocalOrLine_s(IntPtr l) {
		try {
			// System.Single is a 32-bit float, while Lua numbers are doubles, so the value is
			// narrowed on the way in; for example, 0.1 from Lua arrives as the nearest float, not
			// as exact 0.1.
			System.Single a1;
			checkType(l,1,out a1);
			Configs.ChangeLocalOrLine(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_DebugMode(IntPtr l) {
		try {
			// Getter pattern used by every get_ function: true goes first and the value second, so
			// a Lua caller sees (true, value), and the return 2 must stay in step with these two
			// pushes.
			pushValue(l,true);
			pushValue(l,Configs.DebugMode);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_DebugMode(IntPtr l) {
		try {
			bool v;
			// Property setters read the new value from index 2, not index 1, because index 1 holds
			// the object or type table the property is reached through; changing this to 1 would
			// read the wrong slot.
			checkType(l,2,out v);
			Configs.DebugMode=v;
			// Setter pattern used by every set_ function: the assignment has already run when true
			// is pushed, so one result means the new value is stored in Configs.
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_DefaultUseLang(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,Configs.DefaultUseLang);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_DefaultUseLang(IntPtr l) {
		try {
			bool v;
			checkType(l,2,out v);
			Configs.DefaultUseLang=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_mainLua(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,Configs.mainLua);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_mainLua(IntPtr l) {
		try {
			string v;
			// The string is stored as it arrives, with no check here on its content or length.
			checkType(l,2,out v);
			Configs.mainLua=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_TimerInterval(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,Configs.TimerInterval);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_TimerInterval(IntPtr l) {
		try {
			int v;
			// TimerInterval is an int, so checkType must turn the Lua number into an integer; this
			// binding adds no range check, and any value that checkType accepts is written to
			// Configs.
			checkType(l,2,out v);
			Configs.TimerInterval=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_GameFrameRate(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,Configs.GameFrameRate);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_GameFrameRate(IntPtr l) {
		try {
			int v;
			// GameFrameRate follows the same int path as TimerInterval: no bounds are enforced
			// here, so zero or a negative number is stored unchanged if checkType lets it through.
			checkType(l,2,out v);
			Configs.GameFrameRate=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_luaScripts(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,Configs.luaScripts);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_luaScripts(IntPtr l) {
		try {
			UnityEngine.TextAsset[] v;
			// Arrays go through checkArray instead of checkType, which builds a
			// UnityEngine.TextAsset[] from the Lua value at index 2; the whole array reference in
			// Configs is replaced, not merged.
			checkArray(l,2,out v);
			Configs.luaScripts=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_UserId(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,Configs.UserId);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_UserId(IntPtr l) {
		try {
			string v;
			checkType(l,2,out v);
			Configs.UserId=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_AppName(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,Configs.AppName);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_AppName(IntPtr l) {
		try {
			string v;
			checkType(l,2,out v);
			Configs.AppName=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_AppPrefix(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,Configs.AppPrefix);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_AppPrefix(IntPtr l) {
		try {
			string v;
			checkType(l,2,out v);
			Configs.AppPrefix=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_ResDirectory(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,Configs.ResDirectory);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_ResDirectory(IntPtr l) {
		try {
			string v;
			checkType(l,2,out v);
			Configs.ResDirectory=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_WebUrl(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,Configs.WebUrl);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_WebUrl(IntPtr l) {
		try {
			string v;
			checkType(l,2,out v);
			Configs.WebUrl=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_SocketAddress(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,Configs.SocketAddress);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_SocketAddress(IntPtr l) {
		try {
			string v;
			checkType(l,2,out v);
			Configs.SocketAddress=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_SocketPort(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,Configs.SocketPort);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_SocketPort(IntPtr l) {
		try {
			int v;
			// The port is taken as a plain int with no range check in this binding, so values
			// outside the usual port range are passed to Configs as given.
			checkType(l,2,out v);
			Configs.SocketPort=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_HttpServerUrl(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,Configs.HttpServerUrl);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_HttpServerUrl(IntPtr l) {
		try {
			string v;
			checkType(l,2,out v);
			Configs.HttpServerUrl=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_CheckverUrl(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,Configs.CheckverUrl);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_CheckverUrl(IntPtr l) {
		try {
			string v;
			checkType(l,2,out v);
			Configs.CheckverUrl=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IAPListUrl(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,Configs.IAPListUrl);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_IAPListUrl(IntPtr l) {
		try {
			string v;
			checkType(l,2,out v);
			Configs.IAPListUrl=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_LoginGuestUrl(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,Configs.LoginGuestUrl);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_LoginGuestUrl(IntPtr l) {
		try {
			string v;
			checkType(l,2,out v);
			Configs.LoginGuestUrl=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_LoginFacebookUrl(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,Configs.LoginFacebookUrl);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_LoginFacebookUrl(IntPtr l) {
		try {
			string v;
			checkType(l,2,out v);
			Configs.LoginFacebookUrl=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_LoginRegUrl(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,Configs.LoginRegUrl);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_LoginRegUrl(IntPtr l) {
		try {
			string v;
			checkType(l,2,out v);
			Configs.LoginRegUrl=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_CyradorUrl(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,Configs.CyradorUrl);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_CyradorUrl(IntPtr l) {
		try {
			string v;
			checkType(l,2,out v);
			Configs.CyradorUrl=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_HttpServerQQUrl(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,Configs.HttpServerQQUrl);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_HttpServerQQUrl(IntPtr l) {
		try {
			string v;
			checkType(l,2,out v);
			Configs.HttpServerQQUrl=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_HttpServerSinaWeiBoUrl(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,Configs.HttpServerSinaWeiBoUrl);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_HttpServerSinaWeiBoUrl(IntPtr l) {
		try {
			string v;
			checkType(l,2,out v);
			Configs.HttpServerSinaWeiBoUrl=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_HttpServerAvatarUrl1(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,Configs.HttpServerAvatarUrl1);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_HttpServerAvatarUrl1(IntPtr l) {
		try {
			string v;
			checkType(l,2,out v);
			Configs.HttpServerAvatarUrl1=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_HttpServerAvatarUrl(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,Configs.HttpServerAvatarUrl);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_HttpServerAvatarUrl(IntPtr l) {
		try {
			string v;
			checkType(l,2,out v);
			Configs.HttpServerAvatarUrl=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_HttpServerAvatarUrlUid(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,Configs.HttpServerAvatarUrlUid);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_HttpServerAvatarUrlUid(IntPtr l) {
		try {
			string v;
			checkType(l,2,out v);
			Configs.HttpServerAvatarUrlUid=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_CdnServer(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,Configs.CdnServer);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_CdnServer(IntPtr l) {
		try {
			string v;
			checkType(l,2,out v);
			Configs.CdnServer=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_UserInfo(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,Configs.UserInfo);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_UserInfo(IntPtr l) {
		try {
			string v;
			checkType(l,2,out v);
			// Like the other string setters, this overwrites the previous value entirely; a later
			// get_UserInfo returns whatever string was last assigned from either C# or Lua.
			Configs.UserInfo=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_version(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,Configs.version);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_version(IntPtr l) {
		try {
			string v;
			checkType(l,2,out v);
			Configs.version=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_devicetype(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,Configs.devicetype);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_devicetype(IntPtr l) {
		try {
			string v;
			checkType(l,2,out v);
			Configs.devicetype=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_bundleid(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,Configs.bundleid);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_bundleid(IntPtr l) {
		try {
			string v;
			checkType(l,2,out v);
			Configs.bundleid=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_downloadURL(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,Configs.downloadURL);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_downloadURL(IntPtr l) {
		try {
			string v;
			checkType(l,2,out v);
			Configs.downloadURL=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_GAME_ID(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,Configs.GAME_ID);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_GAME_ID(IntPtr l) {
		try {
			int v;
			// GAME_ID takes the same int conversion as the other numeric setters, with no
			// validation added here.
			checkType(l,2,out v);
			Configs.GAME_ID=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_FRIEND(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,Configs.FRIEND);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_FRIEND(IntPtr l) {
		try {
			System.Collections.Hashtable v;
			// A System.Collections.Hashtable is read through the generic checkType overload, and
			// the reference it gives back replaces Configs.FRIEND as a whole.
			checkType(l,2,out v);
			Configs.FRIEND=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_cyradorAccess_token(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,Configs.cyradorAccess_token);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_cyradorAccess_token(IntPtr l) {
		try {
			string v;
			// The token string is written straight into Configs with no transformation, so any Lua
			// script that can call this setter can replace it.
			checkType(l,2,out v);
			Configs.cyradorAccess_token=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Registration entry point: it must be called once with the target Lua state before any Lua
	/// code uses Configs. The order matters, because getTypeTable opens the table that the
	/// following addMember calls fill, and createTypeMetatable finishes it last.
	/// </summary>
	static public void reg(IntPtr l) {
		// Opens the table under the Lua name "Configs", so Lua code refers to the type by that
		// name whatever the C# namespace is.
		getTypeTable(l,"Configs");
		// These two calls pass only the delegate, with no name string, so the Lua name comes from
		// the function itself; the _s suffix marks them as static functions, not properties.
		addMember(l,ContralLogShow_s);
		addMember(l,ChangeLocalOrLine_s);
		// Each property entry ties a Lua field name to its getter and setter; the trailing false
		// registers it as static, not per-instance, which matches every accessor touching Configs
		// directly, and renaming the string changes what Lua code must write.
		addMember(l,"DebugMode",get_DebugMode,set_DebugMode,false);
		addMember(l,"DefaultUseLang",get_DefaultUseLang,set_DefaultUseLang,false);
		addMember(l,"mainLua",get_mainLua,set_mainLua,false);
		addMember(l,"TimerInterval",get_TimerInterval,set_TimerInterval,false);
		addMember(l,"GameFrameRate",get_GameFrameRate,set_GameFrameRate,false);
		// luaScripts is exposed for reading and writing like the scalar fields, so Lua can replace
		// the whole script array at runtime.
		addMember(l,"luaScripts",get_luaScripts,set_luaScripts,false);
		addMember(l,"UserId",get_UserId,set_UserId,false);
		addMember(l,"AppName",get_AppName,set_AppName,false);
		addMember(l,"AppPrefix",get_AppPrefix,set_AppPrefix,false);
		addMember(l,"ResDirectory",get_ResDirectory,set_ResDirectory,false);
		addMember(l,"WebUrl",get_WebUrl,set_WebUrl,false);
		addMember(l,"SocketAddress",get_SocketAddress,set_SocketAddress,false);
		addMember(l,"SocketPort",get_SocketPort,set_SocketPort,false);
		addMember(l,"HttpServerUrl",get_HttpServerUrl,set_HttpServerUrl,false);
		addMember(l,"CheckverUrl",get_CheckverUrl,set_CheckverUrl,false);
		addMember(l,"IAPListUrl",get_IAPListUrl,set_IAPListUrl,false);
		addMember(l,"LoginGuestUrl",get_LoginGuestUrl,set_LoginGuestUrl,false);
		addMember(l,"LoginFacebookUrl",get_LoginFacebookUrl,set_LoginFacebookUrl,false);
		addMember(l,"LoginRegUrl",get_LoginRegUrl,set_LoginRegUrl,false);
		addMember(l,"CyradorUrl",get_CyradorUrl,set_CyradorUrl,false);
		addMember(l,"HttpServerQQUrl",get_HttpServerQQUrl,set_HttpServerQQUrl,false);
		addMember(l,"HttpServerSinaWeiBoUrl",get_HttpServerSinaWeiBoUrl,set_HttpServerSinaWeiBoUrl,false);
		addMember(l,"HttpServerAvatarUrl1",get_HttpServerAvatarUrl1,set_HttpServerAvatarUrl1,false);
		addMember(l,"HttpServerAvatarUrl",get_HttpServerAvatarUrl,set_HttpServerAvatarUrl,false);
		addMember(l,"HttpServerAvatarUrlUid",get_HttpServerAvatarUrlUid,set_HttpServerAvatarUrlUid,false);
		addMember(l,"CdnServer",get_CdnServer,set_CdnServer,false);
		addMember(l,"UserInfo",get_UserInfo,set_UserInfo,false);
		addMember(l,"version",get_version,set_version,false);
		addMember(l,"devicetype",get_devicetype,set_devicetype,false);
		addMember(l,"bundleid",get_bundleid,set_bundleid,false);
		addMember(l,"downloadURL",get_downloadURL,set_downloadURL,false);
		addMember(l,"GAME_ID",get_GAME_ID,set_GAME_ID,false);
		// FRIEND is registered like the string fields, but its value is a Hashtable reference, so
		// a Lua read gets the object itself as SLua passes it, not a copied table.
		addMember(l,"FRIEND",get_FRIEND,set_FRIEND,false);
		addMember(l,"cyradorAccess_token",get_cyradorAccess_token,set_cyradorAccess_token,false);
		// Finishes the type table and attaches it to typeof(Configs); no constructor function is
		// supplied, so only the static members registered above are reachable from Lua.
		createTypeMetatable(l,null, typeof(Configs));
	}
}
