// Lua's log switches on the game's settings (Lua_Configs): the debug mode and Debuger's log output.
public partial class Configs
{
    public static void ContralLogShow(bool debug, bool showLog)
    {
        DebugMode = debug;
        Debuger.isOpenDebug = showLog;
    }
}
