// The settings panel's comment entry (from HallSettingPanel): CommentUrl opens the help and feedback page for the
// player in the native web view, as the login screen's CommentUrl does for a locked account.
using UnityEngine;
using Cyrador.Game;

public class FP_BgSizeControl : MonoBehaviour
{
	public void CommentUrl ()
	{
		Player p = HallInfo.instance.player;
		string url = "http://www.help-portal.example/index.php/mobile/help?lang=" + LangPack.defaultLang + "&gid=6&uid=" + p.uid
			+ "&uname=" + WWW.EscapeURL (p.nickname) + "&pf=facebook&id=54&" + new System.Random ().Next (100, 9999);
		new AndroidJavaClass ("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject> ("currentActivity").Call ("startFeedbackWebView", url);
	}
}
