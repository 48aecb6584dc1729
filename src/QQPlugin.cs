/*
 * Wraps QQ login and sharing over ExternalInterface commands. login sends the QQ login command
 * with handleLogin as its callback. When the reply JSON has a token and status "1", handleLogin
 * stores token and openid, sets _isQQlogin, and passes both to LoginSceneManager.QQHttpLogin.
 * sendFeed and sendExitQQ route their replies to feedFinish, which ignores them.
 */
using UnityEngine;
using System.Collections;
using System;
using LitJson;

internal static class QQPlugin
{


    public static string token = null;
    public static string openid ;
    public static bool _isQQlogin=false;
	
    public static void login()
    {
        Debug.Log("QQPlugin Login  click");
        ExternalInterface.callExtern(ExternalInterface.CMDID_UNITY_AND_IOS_QQ_LOGIN, handleLogin);
    }
	

    public static void handleLogin(string loginJsonStr)
    {
        Hashtable ht = MiniJSON.jsonDecode(loginJsonStr) as Hashtable;
        // Replies without a token key are dropped, and status must read exactly "1" once converted
        // to text.
        if (ht.Contains("token"))
        {
            string status = ht["status"].ToString();
            if(status=="1")
            {
                token = ht["token"].ToString();
                openid = ht["openid"].ToString();
                _isQQlogin=true;
                GameObject.Find("LoginSceneManager").GetComponent<LoginSceneManager>().QQHttpLogin(token,openid);
                Debug.Log("QQPlugin Login  click="+_isQQlogin);

            }
        }
    }

    public static void sendFeed(string description)
    {
        JsonData json = new JsonData();
        json["description"] = description;
        // Wraps description as {"description": ...} and sends it under the QQ invite command id.
        string jsonstr = json.ToJson();
        ExternalInterface.callExtern(ExternalInterface.CMDID_UNITY_AND_IOS_QQ_INVITE, feedFinish, jsonstr);
    }

    public static void sendExitQQ(string description)
    {
        ExternalInterface.callExtern(ExternalInterface.CMDID_UNITY_AND_IOS_QQ_LOGOUT, feedFinish, description);
    }

    public static void feedFinish(string resultString){
    }

}
