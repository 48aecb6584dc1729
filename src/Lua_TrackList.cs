/*
 * Exposes TrackList to Lua through SLua in the same way as the Track binding. Each function reads
 * typed arguments from the Lua stack, calls TrackList, then pushes a true flag plus any result.
 * Instance wrappers take self from index 1. The static wrappers, whose names end in _s, read their
 * arguments from index 1. reg adds every wrapper and property to the "TrackList" type table, then
 * creates the metatable with the constructor.
 */
using System;
using SLua;
using LuaInterface;
using UnityEngine;

public class Lua_TrackList : LuaObject
{
	 public Lua_TrackList() {}
	/// <summary>
	/// Unlike the Track constructor, this one does not check the argument count. It always reads a
	/// Boolean, RouletteType, BallType and WheelSpeed from indices 2 to 5, so a missing or wrongly
	/// typed argument throws into the catch.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int constructor(IntPtr l)
	{
		try
		{
			TrackList o;
			System.Boolean a1;
			checkType(l,2,out a1);
			RouletteType a2;
			checkEnum(l,3,out a2);
			BallType a3;
			checkEnum(l,4,out a3);
			WheelSpeed a4;
			checkEnum(l,5,out a4);
			o=new TrackList(a1,a2,a3,a4);
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	/// <summary>
	/// Passes the Track at index 2 to TrackList.Add and returns only the success flag.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int Add(IntPtr l)
	{
		try
		{
			TrackList self=(TrackList)checkSelf(l);
			Track a1;
			checkType<Track>(l,2,out a1);
			self.Add(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	/// <summary>
	/// Takes the same four values as the constructor, at the same stack positions. It returns the
	/// true flag plus the value GetReader produces.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetReader(IntPtr l)
	{
		try
		{
			TrackList self=(TrackList)checkSelf(l);
			System.Boolean a1;
			checkType(l,2,out a1);
			RouletteType a2;
			checkEnum(l,3,out a2);
			BallType a3;
			checkEnum(l,4,out a3);
			WheelSpeed a4;
			checkEnum(l,5,out a4);
			var ret=self.GetReader(a1,a2,a3,a4);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	/// <summary>
	/// The Int32 at index 2 is passed to GetTrack unchanged, and the returned track is pushed as
	/// the second result.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetTrack(IntPtr l)
	{
		try
		{
			TrackList self=(TrackList)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			var ret=self.GetTrack(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	/// <summary>
	/// A static wrapper: no self is taken, so the three enums are read from indices 1, 2 and 3.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetListFileName_s(IntPtr l)
	{
		try
		{
			RouletteType a1;
			checkEnum(l,1,out a1);
			BallType a2;
			checkEnum(l,2,out a2);
			WheelSpeed a3;
			checkEnum(l,3,out a3);
			var ret=TrackList.GetListFileName(a1,a2,a3);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	/// <summary>
	/// Maps one BallType from index 1 to the value that GetPartNameByBall returns.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetPartNameByBall_s(IntPtr l)
	{
		try
		{
			BallType a1;
			checkEnum(l,1,out a1);
			var ret=TrackList.GetPartNameByBall(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetPartNameByRoulette_s(IntPtr l)
	{
		try
		{
			RouletteType a1;
			checkEnum(l,1,out a1);
			var ret=TrackList.GetPartNameByRoulette(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetPartNameByWheelSpeed_s(IntPtr l)
	{
		try
		{
			WheelSpeed a1;
			checkEnum(l,1,out a1);
			var ret=TrackList.GetPartNameByWheelSpeed(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_StartBallPoint(IntPtr l)
	{
		try
		{
			TrackList self=(TrackList)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.StartBallPoint);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	/// <summary>
	/// Lua must pass a value that checkType can convert to a UnityEngine.Vector3 at index 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_StartBallPoint(IntPtr l)
	{
		try
		{
			TrackList self=(TrackList)checkSelf(l);
			UnityEngine.Vector3 v;
			checkType(l,2,out v);
			self.StartBallPoint=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_StartWheelSpeed(IntPtr l)
	{
		try
		{
			TrackList self=(TrackList)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.StartWheelSpeed);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_StartWheelSpeed(IntPtr l)
	{
		try
		{
			TrackList self=(TrackList)checkSelf(l);
			System.Single v;
			checkType(l,2,out v);
			self.StartWheelSpeed=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_Tracks(IntPtr l)
	{
		try
		{
			TrackList self=(TrackList)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.Tracks);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	/// <summary>
	/// Builds the "TrackList" table in the same order as the Track binding: open the table, add
	/// members, then create the metatable last.
	/// </summary>
	static public void reg(IntPtr l)
	{
		getTypeTable(l,"TrackList");
		addMember(l,Add);
		addMember(l,GetReader);
		addMember(l,GetTrack);
		addMember(l,GetListFileName_s);
		addMember(l,GetPartNameByBall_s);
		addMember(l,GetPartNameByRoulette_s);
		addMember(l,GetPartNameByWheelSpeed_s);
		addMember(l,"StartBallPoint",get_StartBallPoint,set_StartBallPoint,true);
		addMember(l,"StartWheelSpeed",get_StartWheelSpeed,set_StartWheelSpeed,true);
		// Tracks has no setter, so Lua can read the collection but cannot replace it.
		addMember(l,"Tracks",get_Tracks,null,true);
		createTypeMetatable(l,constructor, typeof(TrackList));
	}
}
