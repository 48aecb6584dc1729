// The login's addresses and native calls for the Lua side (Lua_UserData): the same addresses as LoginSceneManager builds.
using System.Collections;
using UnityEngine;

public static partial class UserData
{
    /// <summary>The guest login address; with isMainTen the player's own (GardeVio) account token goes with it.</summary>
    public static string GetguestHttpLoginUrl(bool isMainTen)
    {
        return loginUrl(access_token(isMainTen), "10");
    }

    /// <summary>The own-account (GardeVio) login address for a game (gss) with extra query parameters.</summary>
    public static string getGardevioUrl(string gametype, string sport_params)
    {
        return loginUrl(access_token(true), gametype) + sport_params;
    }

    static string loginUrl(string token, string gss)
    {
        return Configs.HttpServerUrl + "/facebook/mobile.php" + "?avatar=&device=" + BGTools.GetDeviceModel() + "&pid=" + BGTools.GetDeviceID() +
            "&openduid=" + ExternalInterface.CyradorUDID + "&newid=" + BGTools.GetNewId() + "&mac=" + BGTools.GetMacAddress() + "&duid=" + BGTools.GetDeviceID() +
            "&adid=" + BGTools.GetAdvertiseID() + "&bundleid=" + Configs.bundleid + "&access_token=" + token + "&devicetoken=" + BGTools.GetToken() +
            "&name=" + WWW.EscapeURL(BGTools.GetDeviceName()) + "&appid=YOUR_FACEBOOK_APP_ID&ver=" + Configs.version + "&gss=" + gss + "&f=" +
            BGTools.GetDeviceLoginModel() + "&platform=mobile" + "&lang=" + LangPack.GameSettingLang + "&ad=" + Base.GetAd();
    }

    /// <summary>The Facebook login address for the token the Facebook sign-in gave.</summary>
    public static string FBLoginUrl(string token)
    {
        return Configs.HttpServerUrl + "/facebook/mobile.php" + "?avatar=&device=" + BGTools.GetDeviceModel() + "&pid=" + "&mac=" + BGTools.GetMacAddress() +
            "&duid=" + BGTools.GetDeviceID() + "&access_token=" + token + "&bundleid=" + Configs.bundleid + "&devicetoken=" + BGTools.GetToken() + "&name=" +
            "&appid=YOUR_FACEBOOK_APP_ID&ver=" + Configs.version + "&gss=10&f=" + BGTools.GetDeviceLoginModel() + "&platform=facebook" +
            "&lang=" + LangPack.GameSettingLang + "&ad=" + Base.GetAd();
    }

    /// <summary>The player's own-account token when asked for, else none.</summary>
    public static string access_token(bool isCyrador)
    {
        return isCyrador ? Configs.cyradorAccess_token : string.Empty;
    }

    /// <summary>The version-check address, with the device's data.</summary>
    public static string goCheckVer()
    {
        Hashtable data = DataUtil.Hash("openduid", ExternalInterface.CyradorUDID, "duid", BGTools.GetDeviceID(), "dmodel", BGTools.GetDeviceModel(),
            "dname", BGTools.GetDeviceName(), "os", SystemInfo.operatingSystem, "lang", Localization.instance.currentLanguage);
        return Configs.CyradorUrl + "/api/version/info?devicetype=" + Configs.devicetype + "&nowver=" + Configs.version + "&bundleid=" + Configs.bundleid +
            "&data=" + WWW.EscapeURL(MiniJSON.jsonEncode(data));
    }

    /// <summary>Opens the help page for the locked account that LockAccountManager noted, in the native feedback view.</summary>
    public static void LockAccountCommentUrl(string act_pw, string extension)
    {
        string url = Configs.WebUrl + "/index.php/mobile/help?lang=" + LangPack.defaultLang + "&gid=6&uid=" + LockAccountManager.uid +
            "&uname=" + WWW.EscapeURL(LockAccountManager.nickName) + "&act_pw=" + act_pw + extension;
        new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("startFeedbackWebView", url);
    }

    /// <summary>Asks the store for its prices (a JSON list of {productId, price}) into payinfos.</summary>
    public static void getAppPayInfoList()
    {
        ExternalInterface.callExtern(ExternalInterface.CMDID_UNITY_AND_IOS_GET_IAP_LIST, answer => {
            ArrayList list = MiniJSON.jsonDecode(answer) as ArrayList;
            if (list == null) return;
            foreach (Hashtable p in list)
                payinfos[System.Convert.ToString(p["productId"])] = new LocalPayInfo { productId = System.Convert.ToString(p["productId"]), price = System.Convert.ToString(p["price"]) };
        });
    }

    /// <summary>Sends a native command for Lua (data as JSON); the answer goes to the main Lua script's function named method.</summary>
    public static void LuaCallExtern(int type, string method, object data)
    {
        ExternalInterface.callExtern(type, answer => GameObject.Find("GameManager").GetComponent<SC_LuaGameStarter>().CallMethod(method, answer), MiniJSON.jsonEncode(data));
    }
}
