/// <summary>
/// Where the Lua side's files are: the main script's name, and the path of a script or data file (".byte") in the
/// unpacked data folder, e.g. getLuaPath("game") or the unpack marker getLuaPath("forceUnpack").
/// </summary>
public static class SC_LuaDefine
{
    public static string mainLua = "game";

    public static string getLuaPath(string name)
    {
        return Util.GetDataPath() + name + ".byte";
    }
}
