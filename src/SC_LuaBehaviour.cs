using SLua;
using UnityEngine;

/// <summary>
/// A Lua script bound to a GameObject (SLua's LuaBehaviour; Activity and SC_LuaGameStarter build on
/// it). At Start it runs its script luaPath (a path under the data folder) in the game's Lua state;
/// CallMethod calls a global function the scripts define, with the given arguments.
/// </summary>
public class SC_LuaBehaviour : MonoBehaviour
{
	public string luaPath;

	void Start()
	{
		if (!string.IsNullOrEmpty(luaPath))
			LuaState.main.doFile(Util.GetDataPath() + luaPath);
	}

	public object CallMethod(string name, params object[] args)
	{
		LuaFunction f = LuaState.main == null ? null : LuaState.main.getFunction(name);
		if (f == null)
		{
			Debug.LogError("CallMethod: no Lua function " + name);
			return null;
		}
		return f.call(args);
	}
}
