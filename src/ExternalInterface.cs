/*
 * Bridges Unity to native Android code through numbered commands. callExtern gives each call a
 * fresh id from a shared counter, stores the optional callback under that id in cmdTable, and on
 * Android passes the command, id and data to the current activity's unityCall method.
 * androidCallBack lives on the component that checkAgent places on a persistent _EXTERN_AGENT
 * object. It decodes a JSON string carrying cmdid and data and hands them to iosCallBack, which
 * runs the stored callback once and removes its entry. Other static helpers call Java classes
 * directly for the package name, clipboard and SHA hashing, and set push tags and alias.
 */
using UnityEngine;
using AOT;
using System.Collections;
using System.Collections.Generic;
using SLua;

/// <summary>
/// Receives the raw data string returned for one command call.
/// </summary>
public delegate void ExternalInterfaceCallback(string data);

[CustomLuaClass]
public class ExternalInterface : MonoBehaviour
{
    /// <summary>
    /// 单独使用的命令列表
    /// </summary>
    public delegate void iosCallBackDelegate(int cmdid, string data);

    public const string CMD_UNITY_AND_IOS_FACEBOOK_LOGIN            = "facebooklogin";
    public const string CMD_UNITY_AND_IOS_FACEBOOK_INVITE_ALL       = "inviteall";
    public const string CMD_UNITY_AND_IOS_FACEBOOK_INVITE           = "invite";
    public const string CMD_UNITY_AND_IOS_FACEBOOK_SEND_FEED        = "publish_feed";

    public const string AF_REGISTRATION                             = "registration";
    public const string AF_PURCHASE                                 = "purchase";
    public const string AF_GAME_ROUNDS                              = "rounds";

    /// <summary>
    /// 通过ios和原生异步接口的命令列表
    /// </summary>
    public const int CMDID_UNITY_AND_IOS                            = 0;

    public const int CMDID_UNITY_AND_IOS_FACEBOOK_LOGIN             = 1;
    public const int CMDID_UNITY_AND_IOS_FACEBOOK_INVITE_ALL        = 2;
    public const int CMDID_UNITY_AND_IOS_FACEBOOK_INVITE            = 3;
    public const int CMDID_UNITY_AND_IOS_FACEBOOK_SEND_FEED         = 4;


    public const int CMDID_UNITY_AND_IOS_UPLOAD_PICTURE             = 5;

    public const int CMDID_UNITY_AND_IOS_GET_IAP_LIST               = 6;
    public const int CMDID_UNITY_AND_IOS_PAY_ITEM                   = 7;
    public const int CMDID_UNITY_AND_IOS_PAY_ITEM_CHECK             = 8;
    public const int CMDID_UNITY_AND_IOS_STAT                       = 9;
    public const int CMDID_UNITY_AND_IOS_ALIPAY                     = 150;

    public const int CMDID_UNITY_AND_IOS_QQ_LOGIN                   = 10;
    public const int CMDID_UNITY_AND_IOS_QQ_INVITE                  = 11;
    public const int CMDID_UNITY_AND_IOS_QQ_QZONE_SHARE             = 12;
    public const int CMDID_UNITY_AND_IOS_QQ_WEIBO_SHARE             = 13;
    public const int CMDID_UNITY_AND_IOS_GET_CURRENT_LOCAL_COUNTRY  = 14;
    public const int Extern_IPAD_GET_LOCALE                         = CMDID_UNITY_AND_IOS_GET_CURRENT_LOCAL_COUNTRY;

    public const int CMDID_UNITY_AND_IOS_SV_HUD_SHOW                = 15;
    public const int CMDID_UNITY_AND_IOS_SV_HUD_DISMISS             = 16;

    public const int CMDID_UNITY_AND_IOS_APPURL_CHECK               = 17;
    public const int CMDID_UNITY_AND_IOS_RUN_APP                    = 18;
    public const int CMDID_UNITY_AND_IOS_RATE_APP                   = 30;

    public const int CMDID_UNITY_AND_IOS_CALL_ADDTHIS               = 37;

    public const int CMDID_UNITY_AND_IOS_PUSH_TAG                   = 40;

    public const int CMDID_UNITY_AND_IOS_FACEBOOK_LOGOUT            = 45;

    public const int CMDID_UNITY_AND_IOS_QQ_LOGOUT                  = 46;

	public const int CMD_UNITY_AF_REGISTRATION						= 47;
	public const int CMD_UNITY_AF_PURCHASE							= 48;
	public const int CMD_UNITY_AF_GAME_ROUNDS						= 49;

    public const int CMDID_SHOW_APP_PAGE                            = 200;

    protected static string m_bundleVersion;
    protected static string m_openid;

    /// <summary>
    /// Holds the last call id handed out. It is pre-incremented, so ids start at 1 and only grow.
    /// </summary>
    static int idcount = 0;
    /// <summary>
    /// Pending callbacks keyed by call id, not by command number, including null handlers. An entry
    /// stays until a reply carrying that id arrives.
    /// </summary>
    static Dictionary<int, System.Delegate> cmdTable = new Dictionary<int, System.Delegate>();
	public static bool isInited = false; 

	
	/// <summary>
	/// Marks the method for AOT platforms as callable from native code.
	/// </summary>
	[MonoPInvokeCallback(typeof(iosCallBackDelegate))]
	public static void iosCallBack(int cmdid, string data){
		Debug.Log(string.Format("ioscallback:cmdid:{0}",cmdid));
        // Replies with unknown ids are ignored. A stored null handler casts to null and is
        // skipped, but its entry is still removed, so each id is answered at most once.
        if (cmdTable.ContainsKey(cmdid))
        {
            Debug.Log("foundCmd");
            System.Delegate temp = cmdTable[cmdid];
            ExternalInterfaceCallback exter_delegate = temp as ExternalInterfaceCallback;
            if (exter_delegate != null) exter_delegate(data);
			cmdTable.Remove(cmdid);
        }
	}



    private static string _GetCyradorUDID(string idstr)
    {

		return string.Empty;

	}


    public static string getIMEI()
    {
		AndroidJavaClass externalCallClass = new AndroidJavaClass("com.gardevio.tools.ExternalCall");
		return externalCallClass.CallStatic<string>("getPackageName");
    }

    private static string _GetOpenUDID()
    {

		return string.Empty;

    }

	
	private static string _GetCFBundleID()
	{

		AndroidJavaClass externalCallClass = new AndroidJavaClass("com.gardevio.tools.ExternalCall");
		return externalCallClass.CallStatic<string>("getPackageName");
	}

    public static string CyradorUDID
    {
        get
        {
            // Uses Unity's device identifier rather than the private UDID helpers.
            return SystemInfo.deviceUniqueIdentifier;
		}
       
    }

    public static void CopyToClipboard(string input)
    {
        AndroidJavaObject clipboardClass = new AndroidJavaObject("ClipboardTools");
        AndroidJavaObject currActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        // Without a current activity the copy is skipped.
        if (currActivity == null) return;
        clipboardClass.Call("copyTextToClipboard", currActivity, input);
    }

    /// <summary>
    /// Sets the JP ush alias and tags.
    /// 标签如果与上次不同则需要重新设置
    /// 别名随意，会覆盖上一次设置的别名
    /// </summary>
    /// <param name="user_id">User identifier.</param>
    /// <param name="lang">Lang.</param>
    /// <param name="platform">Platform.</param>
    /// <param name="version">Version.</param>
    public static void SetJPushAliasAndTags(string user_id, string lang, string platform, string version)
    {
   
		// Sends tags as one comma-joined string of language, version and UserData.loginType, and
		// sets user_id as the alias.
		JPush.JPushBinding.setTags(lang + "," + version + "," + UserData.loginType);
		JPush.JPushBinding.setAlias(user_id);
  
    }



    public static void callExtern(int cmd, ExternalInterfaceCallback handler )
    {
        // Sends an empty string as data when only a handler is given.
        callExtern(cmd, handler, string.Empty);
    }

    public static void callExtern(int cmd , string data = null)
    {
        // Registers no handler, so any reply for this id is consumed without effect.
        callExtern(cmd, null, data);
    }

    public static void callExtern(int cmd, ExternalInterfaceCallback handler, string data )
    {
        // Ensures the _EXTERN_AGENT component exists before the call goes out.
        checkAgent();
        int cmdid = ++idcount;
        // Registers the handler before sending, so a reply is matched by id; the first call gets
        // id 1, the next id 2.
        cmdTable.Add(cmdid, handler);

		Debuger.log("CallExterncmd="+cmd+"  cmdid="+cmdid+"  data="+data);
		
		// On other platforms the handler is still registered but nothing is sent.
		if (Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			if (unityClass != null)
			{
				AndroidJavaObject currActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
				// Arguments go to unityCall in the order command, call id, data.
				currActivity.Call("unityCall",new object[]{cmd,cmdid,data});
			}
		}
    }

	public static void checkAgent()
	{
		// Reuses an object already named _EXTERN_AGENT before creating one. DontDestroyOnLoad
		// keeps it across scene loads.
		if(mInstance == null)
		{
			mInstance =GameObject.Find("_EXTERN_AGENT");
		}
		if (mInstance == null) {
			mInstance = new GameObject("_EXTERN_AGENT");
			DontDestroyOnLoad(mInstance);
			mInstance.AddComponent<ExternalInterface>();
		}
	}

	static GameObject mInstance = null;

    public void androidCallBack(string data) {
        //在android中， 需要转换其中的参数

        Hashtable ht = MiniJSON.jsonDecode(data) as Hashtable;
        // The unbox requires cmdid to be a boxed double, which is then truncated to int (for
        // example 3.0 becomes 3); data is passed on as a string.
        iosCallBack((int)((double)ht["cmdid"]), ht["data"].ToString());
	}

    public void PayNotificationCallBack(string data) {
        Hashtable ht = MiniJSON.jsonDecode(data) as Hashtable;
        // Reloads user info only when status is the string "0". A non-string value, such as a
        // numeric 0, does not match.
        if ("0".Equals(ht["status"])) {
            Global.reloadUserInfo();
        }
    }
	
	public static string encryptSHA(string content){
		string str = "";
		AndroidJavaClass unityClass = new AndroidJavaClass("com.gardevio.tools.ExternalCall");
		    if(unityClass!=null)
		{
            // Passes content as the single argument to the Java encryptSHA static and returns its
            // string.
            object[] obj= new object[1];
            obj[0]=content;
            return unityClass.CallStatic<string>("encryptSHA", obj);
		}else
		{
		   return content;
		}
	}
	
	
	public static void sendPush(string msg){
    }

    public static void FinishPush(string msg)
    {
        Debug.LogError("________FinishPush___________");
	}
	
}
