// The Sina Weibo sign-in (from LoginSceneManager), as QQPlugin: through the native side (ExternalInterface); a
// signed-in reply's token goes on to the game's Sina login.
using System.Collections;
using UnityEngine;

public static class SinaWeiboPlugin
{
    /// <summary>The native command of the Weibo sign-in (ExternalInterface has none): answers {token, status, openid}.</summary>
    public const int CMDID_UNITY_AND_IOS_SINA_LOGIN = 20;

    public static string token;

    public static void login()
    {
        Debug.Log("SinaWeiboPlugin Login click");
        ExternalInterface.callExtern(CMDID_UNITY_AND_IOS_SINA_LOGIN, handleLogin);
    }

    /// <summary>Acts only on a reply with a token and status "1"; any other (a cancelled sign-in) is ignored.</summary>
    public static void handleLogin(string loginJsonStr)
    {
        Hashtable ht = MiniJSON.jsonDecode(loginJsonStr) as Hashtable;
        if (ht != null && ht.Contains("token") && "1".Equals(ht["status"]))
        {
            token = ht["token"].ToString();
            LoginSceneManager.onlyone.sinaWeiboHttpLogin(token);
        }
    }
}
