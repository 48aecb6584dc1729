using SLua;

/// <summary>
/// The Lua game start, on the GameManager view: starts the Lua state, registers every binding
/// (BindCustom) and runs the main script SC_LuaDefine.mainLua from the data folder. C# reaches the
/// script's functions through CallMethod.
/// </summary>
public class SC_LuaGameStarter : SC_LuaBehaviour
{
	LuaState state;

	void Awake()
	{
		StartLua();
	}

	/// <summary>
	/// (Re)starts the Lua game: a fresh state, the bindings, then the main script.
	/// </summary>
	public void StartLua()
	{
		if (state != null)
			state.Dispose();
		state = new LuaState();
		BindCustom.Bind(state.L);
		state.doFile(SC_LuaDefine.getLuaPath(SC_LuaDefine.mainLua));
	}

	void OnDestroy()
	{
		if (state != null)
			state.Dispose();
		state = null;
	}
}
