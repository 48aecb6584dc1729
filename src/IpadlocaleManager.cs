/*
 * Chooses the UI language and which social buttons to show from locale JSON returned through
 * ExternalInterface. Awake requests it and handleLocale receives it. A saved game language is
 * kept, otherwise one is picked from appleLang; then the China or the other-country layout is
 * applied and recorded in currentCountry.
 */
using UnityEngine;
using System;
using System.Collections;

public class IpadlocaleManager : MonoBehaviour
{
	public enum Country
	{
		NONE = 0,
		CHINA = 1,
		OTHER = 2,
	}

	/// <summary>
	/// Stays NONE until handleLocale has run.
	/// </summary>
	public static Country currentCountry = Country.NONE;
    public GameObject facebookButton;
    public GameObject sinaWeiBoButton;
    public GameObject QQButton;
    // Use this for initialization
    void Awake()
    {
		ExternalInterface.callExtern(ExternalInterface.Extern_IPAD_GET_LOCALE, handleLocale);
   }

    public void handleLocale(string jsonStr)
    {
        Hashtable info = MiniJSON.jsonDecode(jsonStr) as Hashtable;
        string country = "China";
		string settingLang = LangPack.GameSettingLang;
        // Both keys must be present: a missing key yields null, and ToString then throws.
        string langareacode = info["langareacode"].ToString();
        string applelanguage = info["appleLang"].ToString();
		// Only when no language was saved: zh-Hans maps to zh_CN, zh-Hant to zh_TW, anything else
		// to en_US.
		if (string.IsNullOrEmpty (settingLang)) {
			if(applelanguage.Equals("zh-Hans")){
				Localization.instance.currentLanguage = "zh_CN";
				LangPack.GameSettingLang = Locale.zh_CN;
			}else if(applelanguage.Equals("zh-Hant")){
				Localization.instance.currentLanguage = "zh_TW";
				LangPack.GameSettingLang = Locale.zh_TW;
			}else{
				Localization.instance.currentLanguage = "en_US";
				LangPack.GameSettingLang = Locale.en_US;
			}
		}
        // China layout when the reported country is "China" or the language-area code equals
        // Locale.zh_CN; a missing country value never matches.
        if (country.Equals(info["country"]) || Locale.zh_CN.Equals(langareacode))
        {
            handleChinaLayout();
        }
        else
        {
            handleOtherCountryLayout();
        }
        print(")(*&^%$#@&^%$#@AAAAAA");
    }
  
    
    public void handleChinaLayout()
    {
        currentCountry = Country.CHINA;
        facebookButton.SetActive(false);
        sinaWeiBoButton.SetActive(true);
        QQButton.SetActive(true);
        QQButton.transform.localPosition = new Vector3(268, 215, 0);
        sinaWeiBoButton.transform.localPosition = new Vector3(268, 133, 0);
    }
    public void handleOtherCountryLayout()
    {
        currentCountry = Country.OTHER;
        QQButton.SetActive(false);
        sinaWeiBoButton.SetActive(false);
        facebookButton.SetActive(true);
        facebookButton.transform.localPosition = new Vector3(268, 133, 0);
    }
   
}
