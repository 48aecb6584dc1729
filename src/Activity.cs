using UnityEngine;

/// <summary>
/// The Lua game as a whole, for Lua (Lua_Activity). ReStart starts the game's Lua anew (fresh state,
/// bindings, main script) on the next frame, once the Lua call that asked for it has returned.
/// </summary>
public class Activity : SC_LuaBehaviour
{
	public void ReStart()
	{
		GameObject gameMgr = GameObject.Find("GameManager");
		if (gameMgr != null)
			gameMgr.GetComponent<SC_LuaGameStarter>().Invoke("StartLua", 0f);
	}
}
