// The profile's signature field (from FPBaseInfoDriver, which calls Is_SaveSign as the panel closes): a changed
// signature is sent to the server (rest.php?ac=sign, as the rename is) and kept on the player once accepted.
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Cyrador.Game;

public class SignatureName : MonoBehaviour
{
	public static SignatureName intance = null;
	public InputField signInput;

	void Awake () { intance = this; }
	void OnDestroy () { if (intance == this) intance = null; }

	public void Is_SaveSign ()
	{
		string sign = signInput.text;
		if (sign == (HallInfo.instance.player.sign ?? string.Empty)) return;
		string url = Configs.HttpServerUrl + "/mobile/rest.php?ac=sign&sessionKey=" + UserData.sessionKey + "&sign=" + WWW.EscapeURL (sign);
		BGHttpRequest.simpleRequest (delegate (object data) {
			Hashtable h = data == null ? null : MiniJSON.jsonDecode (data.ToString ()) as Hashtable;
			if (h != null && System.Convert.ToString (h ["status"]) == "1") HallInfo.instance.player.sign = System.Convert.ToString (h ["sign"]);
		}, BGHttpRequest.RequestType.TEXT, url);
	}
}
