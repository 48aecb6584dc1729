using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A mail row of the hall's mailbox (Hall_EmailInfoItem, built by FPEmailManager): the sender's name, the send date
/// and the unread mark of its mail; FPEmailManager lights hot (a reward to collect) and the selection.
/// </summary>
public class FPEmailItemDriver : MonoBehaviour
{
	public Image hot, unreadImage, bgImage;
	public Button buttClick;
	public GameObject showSelectItem;
	public Text nickname, daytime;
	FPEmail _fpEmail;

	public FPEmail fpEmail
	{
		get { return _fpEmail; }
		set
		{
			_fpEmail = value;
			nickname.text = WWW.UnEscapeURL(value.nickname);
			daytime.text = FPDateUtils.getMyDate("yyyy-MM-dd HH:mm", value.sendtime);
			unreadImage.enabled = value.state == "0";
		}
	}

	/// <summary>Asks the server to delete this mail; the reply is not awaited.</summary>
	public void RequireDeletEmailUrl()
	{
		string url = Configs.HttpServerUrl + "/main/mail.php?sessionKey=" + UserData.sessionKey + "&ac=delete&pids=[" + _fpEmail.pid + "]";
		BGHttpRequest.simpleRequest(delegate(object data) { }, BGHttpRequest.RequestType.TEXT, url);
	}
}
