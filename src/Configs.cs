// The game's settings (from their callers and Lua_Configs): every value comes from the settings file that ships
// beside the code, Resources/Settings.json, whose server addresses point at 127.0.0.1.
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public partial class Configs
{
    public static bool DebugMode, DefaultUseLang;
    public static string mainLua, UserId, AppName, AppPrefix, ResDirectory, WebUrl, SocketAddress, HttpServerUrl, CheckverUrl, IAPListUrl,
        LoginGuestUrl, LoginFacebookUrl, LoginRegUrl, CyradorUrl, HttpServerQQUrl, HttpServerSinaWeiBoUrl, HttpServerAvatarUrl1,
        HttpServerAvatarUrl, HttpServerAvatarUrlUid, CdnServer, UserInfo, version, devicetype, bundleid, downloadURL, cyradorAccess_token;
    public static int TimerInterval, GameFrameRate, SocketPort, GAME_ID;
    public static TextAsset[] luaScripts;
    public static Hashtable FRIEND = new Hashtable();
    static int port;

    static Configs() { UsePort(0); }

    /// <summary>
    /// Reads every value from the settings file, each "{port}" in it standing for port (0: the file's own "port").
    /// The Player and the tests call it with the GameServer's port.
    /// </summary>
    public static void UsePort(int port)
    {
        Hashtable s = (Hashtable)MiniJSON.jsonDecode(Resources.Load<TextAsset>("Settings").text);
        Configs.port = port > 0 ? port : Convert.ToInt32(s["port"]);
        foreach (DictionaryEntry e in s)
        {
            FieldInfo f = typeof(Configs).GetField((string)e.Key, BindingFlags.Public | BindingFlags.Static);
            object v = e.Value is string ? ((string)e.Value).Replace("{port}", Configs.port.ToString()) : e.Value;
            if (f != null) f.SetValue(null, Convert.ChangeType(v, f.FieldType, CultureInfo.InvariantCulture));
        }
    }

    /// <summary>Lua's switch between the local and the online server: both are the settings file's, so it reads it again.</summary>
    public static void ChangeLocalOrLine(float line)
    {
        UsePort(port);
    }
}

namespace Cyrador
{
    /// <summary>The same settings, for the files that name them Cyrador.Configs.</summary>
    public class Configs : global::Configs { }
}
