/*
 * Binds the Wheel MonoBehaviour to Lua through SLua. Each wrapper reads the Wheel receiver from
 * stack slot 1 and its arguments from later slots, calls into Wheel, then pushes true followed by
 * any result, returning how many values it pushed. A thrown exception is turned into a Lua error
 * by error(l,e). reg builds the Wheel type table from these wrappers and must run before Lua code
 * can reach any of them.
 */
using UnityEngine;
using SLua;
using System;
using LuaInterface;
public class Lua_Wheel : LuaObject {
	public Lua_Wheel() {
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int Play(IntPtr l) {
		try {
			// checkSelf takes the Wheel instance from slot 1, so Lua must call these with colon
			// syntax or pass the object first.
			Wheel self=(Wheel)checkSelf(l);
			// Arguments are read by position: a float, a TrackDesc, then two more floats in slots
			// 2 to 5, matching Play's parameter order.
			System.Single a1;
			checkType(l,2,out a1);
			TrackListStore.TrackDesc a2;
			checkType<TrackListStore.TrackDesc>(l,3,out a2);
			System.Single a3;
			checkType(l,4,out a3);
			System.Single a4;
			checkType(l,5,out a4);
			self.Play(a1,a2,a3,a4);
			// Only the success flag is pushed, since Play returns nothing, and the return value 1
			// counts that flag.
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int OnReset(IntPtr l) {
		try {
			Wheel self=(Wheel)checkSelf(l);
			self.OnReset();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int PlaySound(IntPtr l) {
		try {
			Wheel self=(Wheel)checkSelf(l);
			self.PlaySound();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int Sample(IntPtr l) {
		try {
			Wheel self=(Wheel)checkSelf(l);
			System.Single a1;
			checkType(l,2,out a1);
			self.Sample(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int Stop(IntPtr l) {
		try {
			Wheel self=(Wheel)checkSelf(l);
			System.Single a1;
			checkType(l,2,out a1);
			self.Stop(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetCells_s(IntPtr l) {
		try {
			// Static wrappers, suffixed _s, have no receiver, so their first argument sits in slot
			// 1.
			RouletteType a1;
			checkEnum(l,1,out a1);
			var ret=Wheel.GetCells(a1);
			// Two values go back to Lua: the success flag, then the cells result.
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetNumberIndexByCellType_s(IntPtr l) {
		try {
			CellType[] a1;
			// The cell array and the cell type come from slots 1 and 2.
			checkArray(l,1,out a1);
			CellType a2;
			checkEnum(l,2,out a2);
			var ret=Wheel.GetNumberIndexByCellType(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_m_Free(IntPtr l) {
		try {
			Wheel self=(Wheel)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.m_Free);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_m_Free(IntPtr l) {
		try {
			Wheel self=(Wheel)checkSelf(l);
			System.Boolean v;
			// The new value is in slot 2, because slot 1 holds the Wheel.
			checkType(l,2,out v);
			self.m_Free=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get__addTime(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,Wheel._addTime);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set__addTime(IntPtr l) {
		try {
			System.Single v;
			// Even for this static field the value is read from slot 2, the same slot the instance
			// setter uses.
			checkType(l,2,out v);
			Wheel._addTime=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_WheelType37(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,Wheel.WheelType37);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_WheelType37(IntPtr l) {
		try {
			CellType[] v;
			// Assigning WheelType37 from Lua replaces the static array that every Wheel shares.
			checkArray(l,2,out v);
			Wheel.WheelType37=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_Ball(IntPtr l) {
		try {
			Wheel self=(Wheel)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.Ball);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_CurrentTrack(IntPtr l) {
		try {
			Wheel self=(Wheel)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.CurrentTrack);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_WorldAngularVelocity(IntPtr l) {
		try {
			Wheel self=(Wheel)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.WorldAngularVelocity);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}

	static public void reg(IntPtr l) {
		getTypeTable(l,"Wheel");
		addMember(l,Play);
		addMember(l,OnReset);
		addMember(l,PlaySound);
		addMember(l,Sample);
		addMember(l,Stop);
		addMember(l,GetCells_s);
		addMember(l,GetNumberIndexByCellType_s);
		// The final flag marks m_Free as an instance member, while _addTime and WheelType37 below
		// are registered as static.
		addMember(l,"m_Free",get_m_Free,set_m_Free,true);
		addMember(l,"_addTime",get__addTime,set__addTime,false);
		addMember(l,"WheelType37",get_WheelType37,set_WheelType37,false);
		// Ball, CurrentTrack and WorldAngularVelocity get a null setter, so Lua can read them but
		// has no setter to write them.
		addMember(l,"Ball",get_Ball,null,true);
		addMember(l,"CurrentTrack",get_CurrentTrack,null,true);
		addMember(l,"WorldAngularVelocity",get_WorldAngularVelocity,null,true);
		// The metatable is created only after all members are added, and it names MonoBehaviour as
		// the parent type.
		createTypeMetatable(l,null, typeof(Wheel),typeof(UnityEngine.MonoBehaviour));
	}
}
