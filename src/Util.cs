using UnityEngine;

public static class Util
{
    /// <summary>
    /// The writable folder that data.zip is unpacked into (Lua scripts, Localization.txt), with a trailing '/'.
    /// </summary>
    public static string GetDataPath()
    {
        return Application.persistentDataPath + "/res/";
    }
}
