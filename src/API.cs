/// <summary>
/// The game's shared switches, set at start by GlobalGenerator. Partial: the event bus shared with Lua joins it.
/// </summary>
public static partial class API
{
    /// <summary>
    /// Mirrors GlobalGenerator.DebugMode.
    /// </summary>
    public static bool usingDebug;
}
