/*
 * Shows a friend-request popup for another player. A static factory instantiates the prefab under
 * "Panel" and keeps one open box in a static field. The factory stores either a uid, or a username
 * and a result code. Start then sends two HTTP requests with this object as the callback: one for
 * user info text, one for the avatar image. The text reply fills the name and message labels, and
 * the image reply adds an avatar that fades in. Both buttons destroy the box, and OK first sends a
 * befriend message over the socket when the stored code is 0.
 */
using UnityEngine;
using System.Collections;
using HttpTool;
using LuaInterface;

/**
 * 交友提示界面
 */
public class GameBeFriendMessageBox : MonoBehaviour, BGIRequestResult 
{
	
	public GameObject nameLabel;
	public GameObject okLabel;
	public GameObject headBackground;
	public GameObject messageInfoLabel;
	public UIButtonHelper okButtonHelper;
	public UIButtonHelper cancelButtonHelper;
	private  int _uid;
	/// <summary>
	/// Only the username overload can change this from -1, so only that path can make OK send the
	/// request.
	/// </summary>
	private  int _ret = -1;
	private string _username;
	/// <summary>
	/// The one open box. OnPress destroys it and sets this to null, and
	/// createGameBeFriendMessageBox replaces it.
	/// </summary>
	public static GameBeFriendMessageBox insance = null;
	/// <summary>
	/// Prefab cache, loaded from Resources on the first create only.
	/// </summary>
	private static GameObject gameBeFriendMessageBox;

	/**
	 * 网络请求成功
	 */
	void BGIRequestResult.requestSuccessed(string responeStr, int requestTag)
	{
		Debug.Log(responeStr);
		// The reply is expected to be a JSON object; its "nickname" value is cast to string.
		Hashtable userInfoObject = (Hashtable)MiniJSON.jsonDecode(responeStr);
		nameLabel.GetComponent<UISysFontLabel>().Text = (string)userInfoObject["nickname"];
		messageInfoLabel.GetComponent<UISysFontLabel>().Text = LangPack.getLang("makefriend", "");
	}

	/**
	 * 网络请求失败
	 */
	void BGIRequestResult.requestFail(int requestTag)
	{
	}
	
	/// <summary>
	/// Both requests use tag 1, so the tag does not tell them apart; the image request arrives
	/// through this texture callback instead.
	/// </summary>
	void BGIRequestResult.requestSuccessedTexture(Texture  texure, int requestTag)
	{
		
		UITexture avatarObject = NGUITools.AddWidget<UITexture>(gameObject);
		Vector3 pos = headBackground.transform.localPosition;
		// Takes the head background's x and y, with z fixed at -100.
		avatarObject.gameObject.transform.localPosition = new Vector3(pos.x, pos.y, -100.0f);
		avatarObject.material = new Material(Shader.Find("Unlit/Transparent Colored"));
		avatarObject.material.mainTexture = texure;
		avatarObject.transform.localScale = new Vector3(66.0f , 66.0f , 0);
		avatarObject.gameObject.transform.parent = this.gameObject.transform;
		// One depth above the head background sprite, so the avatar draws over it.
		avatarObject.depth = headBackground.GetComponent<UISprite>().depth + 1;
		// Starts fully transparent and fades to alpha 1 over one second.
		avatarObject.alpha = 0;
		TweenAlpha.Begin(avatarObject.gameObject , 1.0f , 1.0f) ;
	}

	void OnEnable()
	{
		// Handlers are added on enable and removed on disable, so repeated enable cycles never
		// stack duplicate listeners.
		okButtonHelper.clickListener += OnOkButtonClick;
		cancelButtonHelper.clickListener += OndestroyClick;
	}
	
	void OnDisable()
	{
		okButtonHelper.clickListener -= OnOkButtonClick;
		cancelButtonHelper.clickListener -= OndestroyClick;
	}
	void Start()
	{

		// Only the username overload sets _username; the uid overload leaves it null, so this
		// choice decides whether the lookup uses name or uid.
		if (_username != null)
		{
			BGHttpRequest.newRequest(this , BGHttpRequest.RequestType.TEXT , Configs.UserInfo+"?type=username&username="+_username, 1, 20.0f , false , false);
			BGHttpRequest.newRequest(this , BGHttpRequest.RequestType.IMAGE , Configs.HttpServerAvatarUrl + _username, 1, 20.0f, false,false);
		}
		else
		{
			BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, Configs.UserInfo + "?type=uid&uid=" + _uid, 1, 20.0f, false, false);
			BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.IMAGE, Configs.HttpServerAvatarUrlUid + _uid, 1, 20.0f, false, false);
		}
	}
	private void OnOkButtonClick()
	{
        // A code of 0 sends the request for the stored username; any other code, including the
        // default -1, only closes the box.
        if (_ret == 0)
        {
            //这里发送好友
            GameObject.Find("Socket").GetComponent<BlackJackSocketHandler>().sendBeFriend(_username);
        }
		OnPress(true);
	}

	private void OndestroyClick()
	{
		OnPress(true);
	}

	public static void newGameBeFriendMessageBox(int uid)
	{
		createGameBeFriendMessageBox();
		// Fields are set right after Instantiate and before Start runs, so Start sees them when it
		// picks which requests to send.
		insance._uid = uid;
	}
	public static void newGameBeFriendMessageBox(string username, int ret)
	{
		createGameBeFriendMessageBox();
		insance._username = username;
        insance._ret = ret;
	}

	private void OnPress(bool pres)
	{
		// Acts on the static instance, not on this, and clears it so the next create does not
		// close a destroyed box.
		if (insance != null)
		{
			GameObject.Destroy(insance.gameObject);
			insance = null;
		}
	}
	/**
	 * 创建一个GameBeFriendMessageBox
	 */
	private static GameBeFriendMessageBox createGameBeFriendMessageBox()
	{
		// Only one box exists at a time. A second call closes the open box and builds a new one,
		// so the new lookup runs in Start.
		if (insance != null)
		{
			insance.OnPress(true);
		}
		if (gameBeFriendMessageBox == null)
		{
			gameBeFriendMessageBox = Resources.Load("GameBeFriendMessageBox") as GameObject;
		}
		// Created at z -200, then reparented; local scale and position are set again after
		// parenting.
		insance = (GameObject.Instantiate(gameBeFriendMessageBox, new Vector3(0.0f, 0.0f, -200.0f), Quaternion.identity) as GameObject).GetComponent<GameBeFriendMessageBox>();
		insance.name = "GameBeFriendMessageBox";
		
		// Needs an object named "Panel" in the scene.
		insance.transform.parent = GameObject.Find("Panel").transform;
		insance.transform.localScale = new Vector3(1.0f , 1.0f , 1.0f);
		insance.transform.localPosition = new Vector3(0.0f , 0.0f , -200.0f);
		return insance;
	}


}
