/*
 * Keeps a current default language code and the string table for it, picked from a fixed set of
 * packs, and looks up display text by key. Setting defaultLang swaps the active table, and getLang
 * reads keys from it. GameSettingLang is a separate pass-through to the Localization singleton.
 */
using System.Collections.Generic;
using GardeVio;
using GardeVio.Lang;
/// <summary>
/// 語言包
/// </summary>
public static class LangPack {
    static string _deflang = "en_US";
    public static string Lang_zh_CN = "zh_CN";
    public static string Lang_zh_TW = "zh_TW";
    /// <summary>
    /// Holds the same code as Lang_zh_TW, so Hong Kong selection shares the Traditional Chinese
    /// pack.
    /// </summary>
    public static string Lang_zh_HK = "zh_TW";
    public static string Lang_en_US = "en_US";
    public static string Lang_en_UK = "en_UK";
    public static string Lang_ja_JP = "ja_JP";
    public static string Lang_fr_FR = "fr_FR";
    //默認語言包
    static Dictionary<string, string> def_langPack = LangTwPackage.lang_TW;//中文繁體

    /// <summary>
    /// Only zh_TW, en_US and zh_CN have entries; en_UK, ja_JP and fr_FR have none here.
    /// </summary>
    static readonly Dictionary<string, baseLang> packs = new Dictionary<string, baseLang>() {
                                                            { Lang_zh_TW,new baseLang( LangTwPackage.lang_TW)},
                                                            { Lang_en_US,new baseLang( LangENPackage.lang_EN)},
                                                            { Lang_zh_CN, new baseLang( LangCNPackage.lang_CN)}
                                                            };


    /// <summary>
    /// 當前默認的語言
    ///  main gui setting,
    /// </summary>
    public static string GameSettingLang {
        get {
            // Reads the Localization singleton rather than _deflang, so isChinese and getLang do
            // not follow this value.
            return Localization.instance.currentLanguage;
        }
        set {
            Localization.instance.currentLanguage =value;

        }
    }

    /// <summary>
    /// 預設語系
    /// </summary>
    public static string defaultLang {
        get { return _deflang; }
        set {
            _deflang = value;
            // Only zh_TW, en_US and zh_CN have packs; any other value (the first run's empty one too)
            // takes the English pack.
            def_langPack = (packs.ContainsKey(_deflang) ? packs[_deflang] : packs[Lang_en_US]).pack;
        }
    }

    /// <summary>
    /// 是否是中文
    /// </summary>
    public static bool isChinese {
        get {
            return _deflang == Lang_zh_CN || _deflang == Lang_zh_TW || _deflang == Lang_zh_HK;
        }
    }

    /// <summary>
    /// 取得目前語系中指定鍵的文字
    /// </summary>
    /// <returns>對應的文字，找不到時回傳預設值</returns>
    public static string getLang(string key,string defaultValue = "") {
        // With defaultLang set to "fr_FR", the English table answers; a key missing there returns
        // defaultValue, which is "" when the caller gives none.
        if (def_langPack.ContainsKey(key)) {
            return def_langPack[key];
        }
        return defaultValue;
    }


}
