/*
 * Drives the personal-info panel. On Start it shows the panel, requests the player's profile over
 * HTTP, selects the play-info tab and downloads the avatar. The profile reply is decoded into an
 * FPPlayerInfo and handed to the FPBaseValueDriver and FpBase_playInfo singletons when they exist;
 * a null reply is retried after a delay. The three tab buttons share one handler that tracks which
 * button is selected. The photo button starts a native upload whose result triggers a fresh avatar
 * download. Handlers subscribed in Awake are removed again in OnDestroy.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Cyrador.Game;

public class FPBaseInfoDriver : MonoBehaviour
{

	/// <summary>
	/// Profile built by callBack from the latest successful reply; each reply replaces it.
	/// </summary>
	private FPPlayerInfo player;
	/// <summary>
	/// Set in Awake to the most recent instance; closeclick destroys this instance's GameObject.
	/// </summary>
	public static FPBaseInfoDriver Instance;

	public EventTriggerListener photoButt;

	public EventTriggerListener editButt;

	public EventTriggerListener playInfoButt;

	public EventTriggerListener bankerButt;

	public EventTriggerListener recodeButt;

	public EventTriggerListener closeButt;

	public RuntimeImage headphoto;

	/// <summary>
	/// Currently highlighted tab button; null until the first lsitener call, which Start makes with
	/// playInfoButt.
	/// </summary>
	private GameObject selectButt = null;

	public GameObject Panel;
	/// <summary>
	/// Loading overlay created by changeHead; deletLoading destroys it and clears the field.
	/// </summary>
	private GameObject load;
	private int handlerid;

	/// <summary>
	/// Only a null assignment has an effect: it re-downloads the avatar. A non-null value is
	/// neither stored nor used.
	/// </summary>
	public Texture SetTexture {
		set { 
			if (value == null) {
				RequirePhotoUrl ();
			}
		}
	}

	void Awake ()
	{
		Instance = this;
		FPanelHelper.ButtEnlargeAnim (photoButt.gameObject, new Vector3 (0.95f, 0.95f, 0.95f), 0.07f);
		playInfoButt.onClick += lsitener;
		bankerButt.onClick += lsitener;
		recodeButt.onClick += lsitener;
		editButt.onClick += changeName;
		photoButt.onClick += changeHead;
		closeButt.onClick += closeclick;
	}

	void closeclick (GameObject obj)
	{
		deletLoading ();
		// Before the panel is destroyed, SignatureName is asked to save the signature if that
		// singleton exists.
		if (SignatureName.intance)
            SignatureName.intance.Is_SaveSign();
        if (Instance != null)
            Destroy(Instance.gameObject);
	}

	void buychipClick (GameObject obj)
	{
	}

	void buystoneClick (GameObject obj)
	{
		if (HallButtEvent.intance != null) {
			HallButtEvent.intance.listener (HallButtEvent.intance.buyStoneButt.gameObject);
		}
	}

	/// <summary>
	/// Order on open: show the panel, request the profile, select the default tab, then fetch the
	/// avatar.
	/// </summary>
	void Start ()
	{
		Panel.SetActive (true);
		getUserInfo ();
		lsitener (playInfoButt.gameObject);
		RequirePhotoUrl ();
	}

	void OnDestroy ()
	{
		playInfoButt.onClick -= lsitener;
		bankerButt.onClick -= lsitener;
		recodeButt.onClick -= lsitener;
		editButt.onClick -= changeName;
		photoButt.onClick -= changeHead;
		closeButt.onClick -= closeclick;
	}

	public void GetUserInfo ()
	{
		transform.GetComponent<PositionTween> ().SetPositon ();
	}

	void RequirePhotoUrl ()
	{
		// Random.Range with int arguments excludes the upper bound, so 100 to 9999 is appended.
		// Each download URL therefore differs, and a cache cannot hand back the previous image.
		int cacheBuster = Random.Range (100, 10000);
		string headImgUrl = Configs.HttpServerAvatarUrl + HallInfo.instance.player.username + "&type=large&" + cacheBuster;
		headphoto.Download (headImgUrl, "Hall");
	}

	/// <summary>
	/// Clears any loading state first; a null result stops there, otherwise the texture is stored
	/// on the shared HallInfo player.
	/// </summary>
	void photoCallBack (object data)
	{
		deletLoading ();
		if (data == null)
			return;
		Texture2D tex = data as Texture2D;
		if (headphoto == null)
			return;
		HallInfo.instance.player.MainTexture = tex;
	}

	public void getUserInfo ()
	{
		string url = string.Empty;
		// Looks the player up by username when it is non-null, including an empty string; it falls
		// back to uid only when username is null.
		if (HallInfo.instance.player.username != null) {
			url = Configs.HttpServerUrl + "/main/personal_new.php?type=username&username=" + HallInfo.instance.player.username;
		} else {
			url = Configs.HttpServerUrl + "/main/personal_new.php?type=uid&uid=" + HallInfo.instance.player.uid;
		}
		Debug.LogError ("getUserInfo:" + url);
		BGHttpRequest.simpleRequest (callBack, BGHttpRequest.RequestType.TEXT, url);
	}


	private void callBack (object data)
	{
		// A null reply re-runs getUserInfo after a delay of 200 through FrameDelayCall, and this
		// repeats until a reply arrives.
		if (data == null) {
			FrameDelayCall.Add (() => {
				getUserInfo ();
			}, 200);
		} else {
			Panel.SetActive (true);
			string result_string = data.ToString ();
			// The JSON is decoded twice: the Hashtable supplies the per-game achieve entries, and
			// a second decode feeds FPPlayerInfo.fromObject.
			Hashtable hash = (Hashtable)MiniJSON.jsonDecode (result_string);
			player = new FPPlayerInfo ();
			player.fromObject (MiniJSON.jsonDecode (result_string));
			if (FPBaseValueDriver.intance != null) {
				FPBaseValueDriver.intance.player = player;
			}
			//更新游戏游戏输赢数据
			if (FpBase_playInfo.intance != null) {
				FpBase_playInfo.intance.BjPlayer = (Hashtable)hash ["achieve_10"];//21点数据
				FpBase_playInfo.intance.BaccPlayer = (Hashtable)hash ["achieve_9"];//百家乐数据
				FpBase_playInfo.intance.RouPlayer = (Hashtable)hash ["achieve_21"];//轮盘数据
			}

		}
	}

	void changeHead (GameObject obj)
	{
		// The overlay is kept in load so that deletLoading can remove it.
		load = FPAlertDialog.showloading (transform, Vector3.zero);
		// Sends the session key and an upload URL as JSON to the native side, which reports back
		// through whenUploadPicFinish.
		ExternalInterface.callExtern (
			ExternalInterface.CMDID_UNITY_AND_IOS_UPLOAD_PICTURE,
			whenUploadPicFinish,
			MiniJSON.jsonEncode (DataUtil.Hash (
                "sessionKey", UserData.sessionKey,
                "uploadurl", Configs.HttpServerUrl + "/mobile/rest.php?ac=uploadavatar&sessionKey=" + UserData.sessionKey)));
	}

	private void whenUploadPicFinish (string data)
	{
		Hashtable info = MiniJSON.jsonDecode (data) as Hashtable;
		// Status "0" means success. "-1" and any other value show the same failure dialog, and a
		// reply with no status does nothing.
		if (info != null && info.ContainsKey ("status")) {
			string status = info ["status"].ToString ();
			if (status == "-1") {
				FPAlertDialog.showDialog (gameObject, null,
					FPAlertDialog.AlertStyle.Message, LangPack.getLang ("upload_photo_fail", string.Empty), true);
			} else if (status == "0") {
				FrameDelayCall.Add (() => {
					RequirePhotoUrl ();
				}, 20);//在更新库是获取头像为旧头像的问题
				// Tells other listeners that the head image changed so they refresh it.
				API.Broadcast ("ComEvent::RESET_PLAYERINFO", "headImage");
			} else {
				FPAlertDialog.showDialog (gameObject, null,
					FPAlertDialog.AlertStyle.Message, LangPack.getLang ("upload_photo_fail", string.Empty), true);
			}
		}
	}



	void changeName (GameObject obj)
	{
		SoundsManager.Tap ();
		// Loads the changeNamePanel prefab from Resources, parents it under the object named
		// "Canvas", and resets its scale and position.
		GameObject photoTip = (GameObject)Instantiate (Resources.Load ("changeNamePanel"));
		photoTip.transform.parent = GameObject.Find ("Canvas").transform;
		photoTip.transform.localScale = new Vector3 (1f, 1f, 1f);
		photoTip.transform.localPosition = new Vector3 (0f, 0f, 0f);
	}

	/// <summary>
	/// Clicking the already selected button returns early without switching panels. Otherwise the
	/// previous button is restored with the first colour, the new one is marked with the second,
	/// and the button's GameObject name is passed to FPBaseChangePanel.
	/// </summary>
	void lsitener (GameObject obj)
	{
		SoundsManager.Tap ();
		if (selectButt != null) {
			if (selectButt == obj)
				return;
			BGTools.changeButtUI (selectButt.transform.transform, true, new Color (255 / 255f, 253 / 255f, 239 / 255f));
		}
		selectButt = obj;
		BGTools.changeButtUI (obj.transform, false, new Color (235 / 255f, 246 / 255f, 253 / 255f));
		if (FPBaseChangePanel.intance == null) {
			return;
		}
		FPBaseChangePanel.intance.currentPanel (obj.name);
	}

	/// <summary>
	/// Destroys the overlay immediately and cancels a pending request when handlerid is positive.
	/// Both are reset afterwards, so a second call does nothing.
	/// </summary>
	private void deletLoading ()
	{
		if (load != null) {
			DestroyImmediate (load);
			load = null;
		}
		if (handlerid > 0) {
			BGHttpRequest.cancelRequest (handlerid);
			handlerid = 0;
		}
	}
}
