/*
 * Settings panel. Start loads the sound and music volumes from SoundsManager and the two
 * checkboxes from PlayerPrefs. The handlers write changes straight back: volumes go to
 * SoundsManager, and the checkbox states are saved as 1 or 0 under the same keys.
 */
using UnityEngine;

public class NewSettingPanelControl : MonoBehaviour
{

    public UICheckbox EnglishLang;
    public UICheckbox TWLang;
    public UICheckbox autologin;
    public UICheckbox hasEffect;
    public UISlider musicSlider;
    public UISlider soundSlider;

    private void Start()
    {
        this.soundSlider.sliderValue = SoundsManager._soundvol;
        this.musicSlider.sliderValue = SoundsManager._musicvol;
        // A missing key reads as 1, so auto-login and effects start checked on a fresh install.
        this.autologin.isChecked = PlayerPrefs.GetInt("autoLogin", 1) == 1;
        this.hasEffect.isChecked = PlayerPrefs.GetInt("hasEffect", 1) == 1;
    }

    private void Update()
    {

    }

    private void OnTWSelect()
    {
        // Only Localization's language is changed here; LangPack and I2's LanguageManager are left
        // as they were, unlike ChangeLanguage.OnSelectNew.
        Localization.instance.currentLanguage = "zh_TW";
    }

    private void OnEnglishSelect()
    {
        Localization.instance.currentLanguage = "en_US";
    }

    private void OnAutoLogin(bool act)
    {
        PlayerPrefs.SetInt("autoLogin", act ? 1 : 0);
    }

    private void OnHasEffect(bool act)
    {
        PlayerPrefs.SetInt("hasEffect", act ? 1 : 0);
    }

    private void OnSliderChange(float vol)
    {
        SoundsManager.setSoundVolume(vol);
    }

    private void OnSliderChangeMusic(float vol)
    {
        SoundsManager.setMusicVolume(vol);
    }
}
