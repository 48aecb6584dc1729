/*
 * Decodes a JSON account-lock message and shows an alert with the localized account error followed
 * by the action text. It keeps the uid, nickname and state in static fields. When the alert calls
 * CommentUrl back, those fields are used to build a help URL, which is opened in an Android
 * feedback web view.
 */
using System;
using System.Collections;
using UnityEngine;

public class LockAccountManager
{
	public LockAccountManager ()
	{
	}


	/// <summary>
	/// These statics are written by toShowLockTip and read later by CommentUrl, and they keep their
	/// values until the next message overwrites them.
	/// </summary>
	public static string uid = string.Empty;
	public static string nickName = string.Empty;
	public static string state = string.Empty;

	public static void toShowLockTip(string strin){

		Hashtable lockHash = MiniJSON.jsonDecode (strin) as Hashtable;

		// The JSON did not decode to an object, so no dialog is shown and the fields are left
		// unchanged.
		if (lockHash == null) {
			return;
		}

		// The keys action, error, state, nickname and uid must all be present, because a missing
		// key gives null and ToString would throw.
		string strAction = lockHash ["action"].ToString ();

		string strError = lockHash ["error"].ToString ();
		string strSucceess = LangPack.getLang ("Accounterror", string.Empty) + "\n" + strAction;

		FPAlertDialog.showDialog (LoginSceneManager.onlyone.gameObject, CommentUrl, FPAlertDialog.AlertStyle.Message, strSucceess, false);

		// These fields are assigned after showDialog, so they must hold this message's values by
		// the time the dialog invokes CommentUrl.
		state = lockHash ["state"].ToString ();
		nickName = lockHash ["nickname"].ToString ();
		uid = lockHash ["uid"].ToString ();

	}

	private static void CommentUrl (GameObject obj)
	{
		string strUid = uid;
		// Only the nickname is URL-escaped, so spaces or ampersands in it cannot split the query,
		// while the uid is inserted as is.
		string uname = WWW.EscapeURL (nickName);
		string lang = LangPack.defaultLang;

		Debug.Log (lang + strUid + uname);
		System.Random ran = new System.Random ();
		// The upper bound of Next is exclusive, so the value is 100 to 9998 and is appended as a
		// bare query item with no key.
		int rann = ran.Next (100, 9999);		
		string strURL = "http://www.poker-help.example/index.php/mobile/help?lang=" + lang + "&gid=6&uid=" + strUid + "&uname=" + uname + "&pf=facebook&id=54&" + rann;
		Debug.Log (strURL);
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		jo.Call ("startFeedbackWebView", strURL);
	}
}
