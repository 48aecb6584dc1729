/*
 * Keeps the game's language in sync across LangPack, the Localization singleton and I2's
 * LanguageManager. Awake reads LangPack.GameSettingLang and sets the static language_index and
 * firstLanguage to match. Start then picks English or Traditional Chinese from Localization's
 * current language, and hooks the language button so that each click switches between those two.
 * OnSelectNew is the one place that turns a display name into a locale. It is also called from
 * ClickLanguage with a label's text.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using I2.Loc;
using System;

public class ChangeLanguage : MonoBehaviour
{

	public GameObject languageButt;

	/// <summary>
	/// Click counter whose parity picks the language: odd gives English and even gives Traditional
	/// Chinese.
	/// </summary>
	private int flaglanguage;




	/// <summary>
	/// Shared index of the active language: 0 for zh_TW, 1 for zh_CN, 2 for en_US, and -1 until a
	/// known language has been set.
	/// </summary>
	public static int language_index = -1;






	private enum Language
	{
		TW = 1,
		EN,
		CN
	}
	private static Language firstLanguage;


	void Awake ()
	{


		// If GameSettingLang matches none of the three locales, language_index and firstLanguage
		// keep their previous values, but SetLanguage below still runs.
		if (LangPack.GameSettingLang.Equals (Locale.zh_TW)) {
			language_index = 0;
			LangPack.GameSettingLang = Locale.zh_TW;
			firstLanguage = Language.TW;
		}
		else if (LangPack.GameSettingLang.Equals (Locale.en_US)) {
			language_index = 2;
			LangPack.GameSettingLang = Locale.en_US;
			firstLanguage = Language.EN;
		}
		else if (LangPack.GameSettingLang.Equals (Locale.zh_CN)) {
			language_index = 1;
			LangPack.GameSettingLang = Locale.zh_CN;
			firstLanguage = Language.CN;
		}

		I2.Loc.LanguageManager.SetLanguage (LangPack.GameSettingLang);

		Debug.Log ("GameSettingLang_________" + LangPack.GameSettingLang);
	}

	void Start ()
	{
		// initLanguage overwrites whatever Awake chose with English or Traditional Chinese,
		// depending on Localization's current language.
		initLanguage ();

		languageButt.GetComponent<Button> ().onClick.AddListener (() => {
			listener (languageButt);
		});
	}

	void OnDestroy ()
	{
	}
	void listener (GameObject obj)
	{
		flaglanguage++;
		Controlanguage (obj.transform);
	}


	/// <summary>
	/// Only the three display names in the switch change the language; any other name just
	/// reapplies the current GameSettingLang to LanguageManager.
	/// </summary>
	public void OnSelectNew (string name)
	{
		print ("{}{}{}{}{}{}{}{}{}{}{}{}{}{}" + name);
		switch (name) {
		case "English":
			OnLanguageSelection ("en_US");
			firstLanguage = Language.EN;
			LangPack.GameSettingLang = Locale.en_US;
			language_index = 2;
			break;
		case "繁体中文":
			OnLanguageSelection ("zh_TW");
			firstLanguage = Language.TW;
			LangPack.GameSettingLang = Locale.zh_TW;
			language_index = 0;
			break;
		case "简体中文":
			OnLanguageSelection ("zh_CN");
			firstLanguage = Language.CN;
			LangPack.GameSettingLang = Locale.zh_CN;
			language_index = 1;
			break;
		}

		I2.Loc.LanguageManager.SetLanguage (LangPack.GameSettingLang);
	}
	/// <summary>
	/// Cycles between the two Chinese locales; a trace from EN first sets TW and then falls into
	/// the TW branch, so EN ends at CN; language_index is left unchanged and LanguageManager is not
	/// called here.
	/// </summary>
	void TwoSelect ()
	{
		if (firstLanguage == Language.EN) {
			firstLanguage = Language.TW;

		}

		if (firstLanguage == Language.CN) {
			OnLanguageSelection ("zh_TW");
			firstLanguage = Language.TW;

			LangPack.GameSettingLang = Locale.zh_TW;

		} else if (firstLanguage == Language.TW) {
			OnLanguageSelection ("zh_CN");
			firstLanguage = Language.CN;

			LangPack.GameSettingLang = Locale.zh_CN;
		} 


	}


	void OnSelect (GameObject obj)
	{
	}

	private void initLanguage ()
	{
		// Example: "en_US" gives flaglanguage 1 and English; any other value gives 2 and
		// Traditional Chinese, so the first click after that switches to English.
		if (Localization.instance.currentLanguage == "en_US") {
			flaglanguage = 1;
			Controlanguage (languageButt.transform);
		} else {
			flaglanguage = 2;
			Controlanguage (languageButt.transform);
		}
	}
	private void Controlanguage (Transform trans)
	{
		if (flaglanguage % 2 == 1) {
			OnSelectNew ("English");
		} else if (flaglanguage % 2 == 0) {
			OnSelectNew ("繁体中文");
		}
	}
	/// <summary>
	/// Does nothing when Localization.instance is null; otherwise it sets the language and asks
	/// both UI roots to relocalize, and only the hall camera broadcast uses RequireReceiver.
	/// </summary>
	private void OnLanguageSelection (string language)
	{
		if (Localization.instance != null) {
			Localization.instance.currentLanguage = language;
			LangPack.defaultLang = language;
			if (GameObject.Find ("Hall_Cameras(Clone)") != null) {
				GameObject.Find ("Hall_Cameras(Clone)").BroadcastMessage ("UGUI_OnLocalize", Localization.instance, UnityEngine.SendMessageOptions.RequireReceiver);
			}
			if (GameObject.Find ("SCGUI") != null) {
				GameObject.Find ("SCGUI").BroadcastMessage ("UGUI_OnLocalize", Localization.instance, UnityEngine.SendMessageOptions.DontRequireReceiver);
			}
		}
	}


	/// <summary>
	/// Swaps the same two colors between the onText and offText children; isOpen chooses which
	/// child gets the brighter one.
	/// </summary>
	void changeTxtColor (Transform trans, bool isOpen = false)
	{
		if (isOpen) {
			trans.FindChild ("onText").GetComponent<Text> ().color = new Color (245.0f / 255.0f, 1.0f, 243.0f / 255.0f, 1.0f);
			trans.FindChild ("offText").GetComponent<Text> ().color = new Color (106.0f / 255.0f, 121.0f / 255.0f, 128.0f / 255.0f);
		} else {
			trans.FindChild ("onText").GetComponent<Text> ().color = new Color (106.0f / 255.0f, 121.0f / 255.0f, 128.0f / 255.0f);
			trans.FindChild ("offText").GetComponent<Text> ().color = new Color (245.0f / 255.0f, 1.0f, 243.0f / 255.0f, 1.0f);
		}
	}




	private void RefashLanguageUrl (string _language)
	{
		// Asks the server for a new session key for the given locale.
		string url = Configs.HttpServerUrl + "/main/reload_sk.php?locale=" + _language;

		BGHttpRequest.simpleRequest (new HttpRequestCallBack ( (data) => {
			// A null response or a body that is not a JSON object ends the callback with nothing
			// changed.
			if (data == null)
				return;
			string responseStr = data.ToString ();
			Hashtable resultArray = MiniJSON.jsonDecode (responseStr) as Hashtable;
			if (resultArray == null) {
				return;
			}

			UserData.sessionKey = Convert.ToString ( resultArray ["sk"] );
			// shortpkey is stored as re-encoded JSON, not as a plain string.
			UserData.shortpkey = MiniJSON.jsonEncode (resultArray ["shortpkey"]);

			GameObject Socket = GameObject.Find ("Socket");
			if (Socket!=null) {
				// After the session key changes, the socket reconnects, if one exists, so that it
				// uses the new key.
				Socket.GetComponent<ByteSocketHanler> ().connectServer ();
			}

			if (HallShopManger.intance!=null) {
				// The cached shop list strings are cleared before each refetch so that the shop
				// reloads them.
				FPanelData.shopChipAndStoneListStr = null;
				HallShopManger.intance.getChipAddStoneData ();
				FPanelData.shopExchangeChipListStr = null;
				HallShopManger.intance.getExchangeChipData ();
			}



		}), BGHttpRequest.RequestType.TEXT, url, false);

	}
}
