/*
 * Exposes the game's Track class to Lua scripts through SLua: each static function reads its Lua
 * arguments, calls the matching Track member and pushes the results back. Every wrapper follows
 * one stack convention. It pushes a leading true before any result values and returns how many
 * values it pushed. Exceptions are caught and passed to error(l,e). The reg function ties the
 * wrappers together by adding them all to the "Track" type table and then building the metatable
 * with the constructor.
 */
using System;
using SLua;
using LuaInterface;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Holds no state of its own; all work happens in the static callbacks, which get the Track
/// instance from the Lua stack on each call.
/// </summary>
public class Lua_Track : LuaObject
{
	 public Lua_Track() {}
	/// <summary>
	/// Picks a Track constructor by argument count. The count covers the whole Lua stack, including
	/// the type table at index 1, so the real arguments start at index 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int constructor(IntPtr l)
	{
		try
		{
			// Example: a Lua call with no arguments gives argc 1, one BinaryReader gives argc 2,
			// and a reader plus an integer gives argc 3.
			int argc = LuaDLL.lua_gettop(l);
			Track o;
			// No user arguments, so the parameterless constructor is used.
			if (argc==1){
				o=new Track();
				pushValue(l,true);
				pushValue(l,o);
				return 2;
			}
			else if (argc==3){
				BinaryReader a1;
				checkType<System.IO.BinaryReader>(l,2,out a1);
				System.Int32 a2;
				checkType(l,3,out a2);
				o=new Track(a1,a2);
				pushValue(l,true);
				pushValue(l,o);
				return 2;
			}
			else if(argc==2){
				System.IO.BinaryReader a1;
				checkType<System.IO.BinaryReader>(l,2,out a1);
				o=new Track(a1);
				pushValue(l,true);
				pushValue(l,o);
				return 2;
			}
			// Reached for any other argument count, for example four or more values, so no object
			// is created.
			return error(l,"New object failed.");
		}
		catch(Exception e)
		{
			// Turns any exception from argument checks or the Track constructor into a Lua error
			// result, so it does not unwind through the native Lua caller.
			return error(l,e);
		}
	}
	/// <summary>
	/// Reads the Track from index 1 and a Single from index 2. It returns two values: the true
	/// flag, then the value computed by Track. The next four wrappers use the same pattern with
	/// other Track methods.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int ApproximateBallPosition(IntPtr l)
	{
		try
		{
			Track self=(Track)checkSelf(l);
			System.Single a1;
			checkType(l,2,out a1);
			var ret=self.ApproximateBallPosition(a1);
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
	static public int ApproximateBallRotation(IntPtr l)
	{
		try
		{
			Track self=(Track)checkSelf(l);
			System.Single a1;
			checkType(l,2,out a1);
			var ret=self.ApproximateBallRotation(a1);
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
	static public int ApproximateBallVelocity(IntPtr l)
	{
		try
		{
			Track self=(Track)checkSelf(l);
			System.Single a1;
			checkType(l,2,out a1);
			var ret=self.ApproximateBallVelocity(a1);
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
	static public int ApproximateBallVolume(IntPtr l)
	{
		try
		{
			Track self=(Track)checkSelf(l);
			System.Single a1;
			checkType(l,2,out a1);
			var ret=self.ApproximateBallVolume(a1);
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
	static public int ApproximateWhellAngle(IntPtr l)
	{
		try
		{
			Track self=(Track)checkSelf(l);
			System.Single a1;
			checkType(l,2,out a1);
			var ret=self.ApproximateWhellAngle(a1);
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
	/// Same pattern, but the result is an enum, which is pushed to Lua as its integer value through
	/// pushEnum.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetBallSound(IntPtr l)
	{
		try
		{
			Track self=(Track)checkSelf(l);
			System.Single a1;
			checkType(l,2,out a1);
			var ret=self.GetBallSound(a1);
			pushValue(l,true);
			pushEnum(l,(int)ret);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	/// <summary>
	/// Returns the true flag plus the result of IsCompleteBallAnim for the Single at index 2;
	/// IsCompleteWheelAnim below works the same way.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int IsCompleteBallAnim(IntPtr l)
	{
		try
		{
			Track self=(Track)checkSelf(l);
			System.Single a1;
			checkType(l,2,out a1);
			var ret=self.IsCompleteBallAnim(a1);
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
	static public int IsCompleteWheelAnim(IntPtr l)
	{
		try
		{
			Track self=(Track)checkSelf(l);
			System.Single a1;
			checkType(l,2,out a1);
			var ret=self.IsCompleteWheelAnim(a1);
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
	/// Loads into the existing Track from the BinaryReader at index 2. There is no return value, so
	/// only the true flag is pushed and the count is 1.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int LoadFromFile(IntPtr l)
	{
		try
		{
			Track self=(Track)checkSelf(l);
			System.IO.BinaryReader a1;
			checkType<System.IO.BinaryReader>(l,2,out a1);
			self.LoadFromFile(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	/// <summary>
	/// Takes no arguments besides self and returns only the true flag.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int Optimize(IntPtr l)
	{
		try
		{
			Track self=(Track)checkSelf(l);
			self.Optimize();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	/// <summary>
	/// Writes the Track through the BinaryWriter at index 2. Like LoadFromFile, it pushes only the
	/// success flag.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int SaveToFile(IntPtr l)
	{
		try
		{
			Track self=(Track)checkSelf(l);
			System.IO.BinaryWriter a1;
			checkType<System.IO.BinaryWriter>(l,2,out a1);
			self.SaveToFile(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	/// <summary>
	/// Calls LogBallKeys for its side effect and returns only the true flag to Lua.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int LogBallKeys(IntPtr l)
	{
		try
		{
			Track self=(Track)checkSelf(l);
			self.LogBallKeys();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	/// <summary>
	/// Lua sees _WheelSpeed as an integer because the enum is pushed through pushEnum.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get__WheelSpeed(IntPtr l)
	{
		try
		{
			Track self=(Track)checkSelf(l);
			pushValue(l,true);
			pushEnum(l,(int)self._WheelSpeed);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	/// <summary>
	/// The setter reads the new value with checkEnum at index 2, so Lua must pass the enum's
	/// integer value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set__WheelSpeed(IntPtr l)
	{
		try
		{
			Track self=(Track)checkSelf(l);
			WheelSpeed v;
			checkEnum(l,2,out v);
			self._WheelSpeed=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_AnimationDuration(IntPtr l)
	{
		try
		{
			Track self=(Track)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.AnimationDuration);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_BallKeys(IntPtr l)
	{
		try
		{
			Track self=(Track)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.BallKeys);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	/// <summary>
	/// Replaces the whole BallKeys list with the List&lt;Track.BallAnimKey&gt; passed from Lua,
	/// rather than changing items in place.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_BallKeys(IntPtr l)
	{
		try
		{
			Track self=(Track)checkSelf(l);
			System.Collections.Generic.List<Track.BallAnimKey> v;
			checkType<System.Collections.Generic.List<Track.BallAnimKey>>(l,2,out v);
			self.BallKeys=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_FPS(IntPtr l)
	{
		try
		{
			Track self=(Track)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.FPS);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_LastKeyIndex(IntPtr l)
	{
		try
		{
			Track self=(Track)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.LastKeyIndex);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_LastWheelSpeed(IntPtr l)
	{
		try
		{
			Track self=(Track)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.LastWheelSpeed);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_LastWheelSpeed(IntPtr l)
	{
		try
		{
			Track self=(Track)checkSelf(l);
			System.Single v;
			checkType(l,2,out v);
			self.LastWheelSpeed=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_Optimized(IntPtr l)
	{
		try
		{
			Track self=(Track)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.Optimized);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_OriginDuration(IntPtr l)
	{
		try
		{
			Track self=(Track)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.OriginDuration);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_TrackEdit(IntPtr l)
	{
		try
		{
			Track self=(Track)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.TrackEdit);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_WheelKeys(IntPtr l)
	{
		try
		{
			Track self=(Track)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.WheelKeys);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	/// <summary>
	/// Like set_BallKeys, this swaps the entire WheelKeys list for the
	/// List&lt;Track.WheelAnimKey&gt; at index 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_WheelKeys(IntPtr l)
	{
		try
		{
			Track self=(Track)checkSelf(l);
			System.Collections.Generic.List<Track.WheelAnimKey> v;
			checkType<System.Collections.Generic.List<Track.WheelAnimKey>>(l,2,out v);
			self.WheelKeys=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_WinZone(IntPtr l)
	{
		try
		{
			Track self=(Track)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.WinZone);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	/// <summary>
	/// The new WinZone value must convert to an Int32 at index 2, or checkType throws.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_WinZone(IntPtr l)
	{
		try
		{
			Track self=(Track)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.WinZone=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get__index(IntPtr l)
	{
		try
		{
			Track self=(Track)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self._index);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set__index(IntPtr l)
	{
		try
		{
			Track self=(Track)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self._index=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	/// <summary>
	/// Fills the "Track" type table. getTypeTable must run first because each addMember writes into
	/// the table it leaves open. createTypeMetatable must run last so the finished table and the
	/// constructor are bound to typeof(Track).
	/// </summary>
	static public void reg(IntPtr l)
	{
		getTypeTable(l,"Track");
		// Methods are registered by delegate, so Lua sees each one under the wrapper's method
		// name.
		addMember(l,ApproximateBallPosition);
		addMember(l,ApproximateBallRotation);
		addMember(l,ApproximateBallVelocity);
		addMember(l,ApproximateBallVolume);
		addMember(l,ApproximateWhellAngle);
		addMember(l,GetBallSound);
		addMember(l,IsCompleteBallAnim);
		addMember(l,IsCompleteWheelAnim);
		addMember(l,LoadFromFile);
		addMember(l,Optimize);
		addMember(l,SaveToFile);
		addMember(l,LogBallKeys);
		// Properties are registered with a getter and a setter. A null setter, as for
		// AnimationDuration, FPS and TrackEdit, leaves the property read-only from Lua.
		addMember(l,"_WheelSpeed",get__WheelSpeed,set__WheelSpeed,true);
		addMember(l,"AnimationDuration",get_AnimationDuration,null,true);
		addMember(l,"BallKeys",get_BallKeys,set_BallKeys,true);
		addMember(l,"FPS",get_FPS,null,true);
		addMember(l,"LastKeyIndex",get_LastKeyIndex,null,true);
		addMember(l,"LastWheelSpeed",get_LastWheelSpeed,set_LastWheelSpeed,true);
		addMember(l,"Optimized",get_Optimized,null,true);
		addMember(l,"OriginDuration",get_OriginDuration,null,true);
		addMember(l,"TrackEdit",get_TrackEdit,null,true);
		addMember(l,"WheelKeys",get_WheelKeys,set_WheelKeys,true);
		addMember(l,"WinZone",get_WinZone,set_WinZone,true);
		addMember(l,"_index",get__index,set__index,true);
		createTypeMetatable(l,constructor, typeof(Track));
	}
}
