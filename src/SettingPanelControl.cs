/*
 * Drives the settings screen: on start it loads the current sound and music volumes and the
 * auto-login and effect flags into the controls. The handlers write each change straight back to
 * PlayerPrefs or SoundsManager. The language handlers store a per-language flag and switch the
 * active language.
 */
using UnityEngine;
public class SettingPanelControl : MonoBehaviour
{//设置界面 控制
    public UICheckbox EnglishLang,TWLang, autologin, hasEffect;
    public UISlider musicSlider, soundSlider;

    // Use this for initialization
    void Start()
    {
   
        soundSlider.sliderValue = SoundsManager._soundvol;
        musicSlider.sliderValue = SoundsManager._musicvol;
        // A missing key defaults to 1, so both boxes start checked until a 0 is saved.
        autologin.isChecked = PlayerPrefs.GetInt("autoLogin", 1) == 1 ? true : false;
        hasEffect.isChecked = PlayerPrefs.GetInt("hasEffect", 1) == 1 ? true : false;
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}
    void initSelect()
    {
        // Binds each language checkbox to its handler by method name.
        TWLang.functionName = "OnTWSelect";
        EnglishLang.functionName = "OnEnglishSelect";
    }
    void OnAutoLogin(bool act)
    {
        PlayerPrefs.SetInt("autoLogin", act? 1: 0);
    }

    void OnHasEffect(bool act)
    {
        PlayerPrefs.SetInt("hasEffect", act? 1: 0);
    }

    void OnSliderChange(float vol)
    {
        SoundsManager.setSoundVolume(vol);
    }
    void OnSliderChangeMusic(float vol)
    {
        SoundsManager.setMusicVolume(vol);
    }

    /// <summary>
    /// The language switch happens whether act is true or false; only the stored flag follows act.
    /// </summary>
    void OnEnglishSelect(bool act)
    {
        PlayerPrefs.SetInt("en_US", act?1 : 0);
        OnLanguageSelection("en_US");
    }
    void OnTWSelect(bool act)
    {
        PlayerPrefs.SetInt("zh_TW", act ? 1 : 0);
        OnLanguageSelection("zh_TW");
        print("shhhhhhhhhhhhhhhhhhhhhhhhhhh+");
    }

    void OnLanguageSelection(string language)
    {
        // Nothing changes, not even LangPack.defaultLang, when no Localization instance exists.
        if (Localization.instance != null)
        {
            Localization.instance.currentLanguage = language;
            LangPack.defaultLang = language;
        }
    }

}
