using UnityEngine;

/// <summary>
/// Lua helpers for the C# views: binding a Lua script to an object, the logout flag that the login
/// scene reads, and the Lua game's background.
/// </summary>
public static class LuaHelper
{
	/// <summary>
	/// Set when the player logs out, so the login scene checks the version again.
	/// </summary>
	public static bool isLogoutLogin;

	/// <summary>
	/// Runs the script at luaPath (under the data folder) for go, e.g. "hall/HallProplistInfo.lua".
	/// </summary>
	public static void bindingLua(GameObject go, string luaPath)
	{
		go.AddComponent<SC_LuaBehaviour>().luaPath = luaPath;
	}

	/// <summary>
	/// Shows or hides the Lua game's background: the main script's SetBackGround(show).
	/// </summary>
	public static void SetBackGround(bool show)
	{
		GameObject gameMgr = GameObject.Find("GameManager");
		if (gameMgr != null)
			gameMgr.GetComponent<SC_LuaGameStarter>().CallMethod("SetBackGround", show);
	}
}
