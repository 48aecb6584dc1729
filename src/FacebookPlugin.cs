// The Facebook sign-in (from LoginSceneManager), as QQPlugin: through the native side (ExternalInterface); a signed-in
// reply's token goes on to the game's Facebook login.
using System.Collections;
using UnityEngine;

public static class FacebookPlugin
{
    public static string token;

    /// <summary>Makes the agent that takes the native side's answers.</summary>
    public static void init()
    {
        ExternalInterface.checkAgent();
    }

    public static void login()
    {
        Debug.Log("FacebookPlugin Login click");
        ExternalInterface.callExtern(ExternalInterface.CMDID_UNITY_AND_IOS_FACEBOOK_LOGIN, handleLogin);
    }

    /// <summary>Acts only on a reply with a token and status "1"; any other (a cancelled sign-in) is ignored.</summary>
    public static void handleLogin(string loginJsonStr)
    {
        Hashtable ht = MiniJSON.jsonDecode(loginJsonStr) as Hashtable;
        if (ht != null && ht.Contains("token") && "1".Equals(ht["status"]))
        {
            token = ht["token"].ToString();
            LoginSceneManager.onlyone.FBLoginCallBack(token);
        }
    }
}
