/*
 * Awake reads the saved language from PlayerPrefs (empty if unset), stores it in LangPack, passes
 * it to LanguageManager, then sets it on the Localization instance and broadcasts UGUI_OnLocalize
 * under the SCGUI and hall camera objects.
 */
using UnityEngine;
using I2.Loc;
using GardeVio.Lang;

public class LocaleManager : MonoBehaviour 
{
	public LocaleManager ()
	{
	}

	void Awake()
	{
		Setlanguage ();
	}

	void Setlanguage()
	{
		string defaultlanguage = PlayerPrefs.GetString ("Language", string.Empty);
		Debug.LogError("IsChineseSimple______"+Application.systemLanguage.ToString()+"/defaultlanguage___" +defaultlanguage);
		LangPack.GameSettingLang = defaultlanguage;

		LanguageManager.SetLanguage(LangPack.GameSettingLang);
		OnLanguageSelection(LangPack.GameSettingLang);
	}

    void OnLanguageSelection(string language)
    {
        // Without a Localization instance nothing is broadcast, though LanguageManager already has
        // the language.
        if( Localization.instance != null )
        {
            Localization.instance.currentLanguage = language;
			LangPack.defaultLang= language;
            if( GameObject.Find( "SCGUI" ) != null )
            {
                // RequireReceiver makes Unity log an error if nothing under SCGUI handles the
                // message.
                GameObject.Find( "SCGUI" ).BroadcastMessage("UGUI_OnLocalize", Localization.instance, SendMessageOptions.RequireReceiver );
            }
			if(GameObject.Find("Hall_Cameras(Clone)")!=null){
				GameObject.Find("Hall_Cameras(Clone)").BroadcastMessage("UGUI_OnLocalize", Localization.instance, SendMessageOptions.DontRequireReceiver );
			}
        }
    }
}
