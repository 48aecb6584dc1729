/*
 * Exposes the _currentType field of CameraHelperUgui to Lua as a read-write instance property,
 * passing the AdaptationType value across as an enum integer.
 */
using System;
using SLua;
using LuaInterface;


public class Lua_CameraHelperUgui : LuaObject {
	public Lua_CameraHelperUgui() {}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get__currentType(IntPtr l) {
		try {
			CameraHelperUgui self=(CameraHelperUgui)checkSelf(l);
			// The getter returns two values, a leading true and then the field, while the error
			// path returns whatever error reports.
			pushValue(l,true);
            pushEnum(l, (int)self._currentType);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set__currentType(IntPtr l) {
		try {
			CameraHelperUgui self=(CameraHelperUgui)checkSelf(l);
            CameraHelperUgui.AdaptationType v;
			// The new value is read from index 2 because index 1 holds the object itself.
			checkEnum(l,2,out v);
			self._currentType=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"CameraHelperUgui");
		addMember(l,"_currentType",get__currentType,set__currentType,true);
		// The metatable names MonoBehaviour as the parent type.
		createTypeMetatable(l,null, typeof(CameraHelperUgui),typeof(UnityEngine.MonoBehaviour));
	}
}
