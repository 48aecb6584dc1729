// Stand-in for NGUI 2.x's Localization: one instance (made on first use, kept across scenes) holding the texts of the
// current language; Get(key) gives the text, or the key itself when the language lacks it.
// A language is the TextAsset Resources/Localization/<language> (e.g. src/Resources/Localization/en_US.txt): one
// "key = value" a line, blank lines and lines starting with "//" skipped, "\n" in a value a line break. The choice is
// kept in PlayerPrefs "Language" (en_US until one is made); with none chosen ("") the texts stay English; a language
// with no file has no texts.
using System.Collections.Generic;
using UnityEngine;

public class Localization : MonoBehaviour
{
    static Localization mInstance;
    string mLanguage;
    Dictionary<string, string> mDictionary = new Dictionary<string, string>();

    public static Localization instance
    {
        get
        {
            if (mInstance == null) mInstance = FindObjectOfType<Localization>();
            if (mInstance == null)
            {
                GameObject go = new GameObject("_Localization");
                DontDestroyOnLoad(go);
                mInstance = go.AddComponent<Localization>();
            }
            return mInstance;
        }
    }
    public string currentLanguage
    {
        get { if (mLanguage == null) Load(PlayerPrefs.GetString("Language", "en_US")); return mLanguage; }
        set { Load(value ?? ""); PlayerPrefs.SetString("Language", mLanguage); }
    }
    void Load(string language)
    {
        mLanguage = language;
        mDictionary = new Dictionary<string, string>();
        TextAsset asset = Resources.Load<TextAsset>("Localization/" + (language == "" ? "en_US" : language));
        if (asset == null) return;
        foreach (string raw in asset.text.Split('\n'))
        {
            string line = raw.Trim();
            int eq = line.IndexOf('=');
            if (eq > 0 && !line.StartsWith("//")) mDictionary[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
        }
    }
    public string Get(string key)
    {
        string value;
        if (mLanguage == null) Load(currentLanguage);
        return key != null && mDictionary.TryGetValue(key, out value) ? value : key;
    }
    public static string Localize(string key) { return instance.Get(key); }
}
