/*
 * Binds the Clock component to Lua through SLua. Each wrapper reads self from stack index 1 and
 * takes further arguments from index 2 onward. It then calls or touches the matching Clock member
 * and reports success by pushing true before any result. Instance methods and fields go through
 * checkSelf, while mInst, isCountingDown and GetInstance_s work on static members and need no
 * object. reg must run before Lua can reach the wrappers: it fills the Clock type table and
 * creates a metatable whose parent is MonoBehaviour. Any exception is caught and handed to error
 * instead of propagating out of the callback.
 */
using System;
using SLua;
using LuaInterface;
using UnityEngine;
using UnityEngine.UI;

public class Lua_Clock : LuaObject {
	public Lua_Clock() {}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int startInfo(IntPtr l) {
		try {
			Clock self=(Clock)checkSelf(l);
			System.Int32 a1;
			// Lua arguments sit at indices 2 to 6 in call order, so clock:startInfo(a, b, text,
			// image, fn) maps a to a1 and fn to a5.
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			UnityEngine.UI.Text a3;
			checkType<UnityEngine.UI.Text>(l,4,out a3);
			UnityEngine.UI.Image a4;
			checkType<UnityEngine.UI.Image>(l,5,out a4);
			System.Action a5;
			LuaDelegation.checkDelegate(l,6,out a5);
			self.startInfo(a1,a2,a3,a4,a5);
			pushValue(l,true);
			// Methods that return nothing give back one value, the success flag alone.
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int stopCountDown(IntPtr l) {
		try {
			Clock self=(Clock)checkSelf(l);
			self.stopCountDown();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int reset(IntPtr l) {
		try {
			Clock self=(Clock)checkSelf(l);
			self.reset();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int countDownDone(IntPtr l) {
		try {
			Clock self=(Clock)checkSelf(l);
			self.countDownDone();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetInstance_s(IntPtr l) {
		try {
			// There is no checkSelf here: GetInstance is static, so Lua calls it without an object
			// and gets true followed by the instance.
			Clock ret=Clock.GetInstance();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_mInst(IntPtr l) {
		try {
			pushValue(l,true);
			// mInst is a static field, read straight from Clock with no object argument.
			pushValue(l, Clock.mInst);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_mInst(IntPtr l) {
		try {
			Clock v;
			checkType<Clock>(l,2,out v);
			Clock.mInst=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_totalCountDownTime(IntPtr l) {
		try {
			Clock self=(Clock)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.totalCountDownTime);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_totalCountDownTime(IntPtr l) {
		try {
			Clock self=(Clock)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.totalCountDownTime=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_label(IntPtr l) {
		try {
			Clock self=(Clock)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.label);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_label(IntPtr l) {
		try {
			Clock self=(Clock)checkSelf(l);
			UnityEngine.UI.Text v;
			checkType<UnityEngine.UI.Text>(l,2,out v);
			self.label=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_bg(IntPtr l) {
		try {
			Clock self=(Clock)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.bg);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_bg(IntPtr l) {
		try {
			Clock self=(Clock)checkSelf(l);
			UnityEngine.UI.Image v;
			checkType<UnityEngine.UI.Image>(l,2,out v);
			self.bg=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_complete(IntPtr l) {
		try {
			Clock self=(Clock)checkSelf(l);
			System.Action v;
			// checkDelegate reports how the Lua side assigned the delegate. 0 replaces complete, 1
			// adds v and 2 removes v. Any other code leaves complete unchanged but still returns
			// success.
			int op=LuaDelegation.checkDelegate(l,2,out v);
			if(op==0) self.complete=v;
			else if(op==1) self.complete+=v;
			else if(op==2) self.complete-=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_isCountingDown(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l, Clock.isCountingDown);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_isCountingDown(IntPtr l) {
		try {
			System.Boolean v;
			checkType(l,2,out v);
			// Writing isCountingDown from Lua sets the static flag shared by every Clock.
			Clock.isCountingDown=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"Clock");
		addMember(l,startInfo);
		addMember(l,stopCountDown);
		addMember(l,reset);
		addMember(l,countDownDone);
		addMember(l,GetInstance_s);
		// The last flag is true for instance members and false for the static mInst and
		// isCountingDown.
		addMember(l,"mInst",get_mInst,set_mInst,false);
		addMember(l,"totalCountDownTime",get_totalCountDownTime,set_totalCountDownTime,true);
		addMember(l,"label",get_label,set_label,true);
		addMember(l,"bg",get_bg,set_bg,true);
		// complete has a null getter, so Lua can set, add or remove handlers but cannot read the
		// delegate back.
		addMember(l,"complete",null,set_complete,true);
		addMember(l,"isCountingDown",get_isCountingDown,set_isCountingDown,false);
		createTypeMetatable(l,null, typeof(Clock),typeof(UnityEngine.MonoBehaviour));
	}
}
