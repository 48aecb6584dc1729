/*
 * Wraps the localization manager for script callers. It sets and reports the current language,
 * translates and formats terms, and lists the languages as Lua tables or as codes. It also reloads
 * translation data, either from the online spreadsheet or from a local CSV file. Codes come in and
 * go out with underscores, while the manager holds them with hyphens. Every language change is
 * announced through one shared handler object that callers subscribe to and unsubscribe from. Both
 * reload paths replace each source's terms and then relocalize everything.
 */
using I2.Loc;
using SLua;
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
    [CustomLuaClass]
    public static class LanguageManager
    {
        /// <summary>
        /// Single shared dispatcher: AddHandler and RemoveHandler edit its delegate, and
        /// SetLanguage fires it.
        /// </summary>
        static LangHandler langHandler = new LangHandler();

        public static void SetLanguage(string LangCode)
        {
            // Converts the caller's form to the manager's, so "pt_BR" is stored as "pt-BR", and
            // CurrentLanguage turns it back. Handle runs after the code is assigned, so
            // subscribers already read the new language.
            LangCode = LangCode.Replace("_", "-");
            LocalizationManager.CurrentLanguageCode = LangCode;
            langHandler.Handle();
        }

        public static string CurrentLanguage
        {
            get
            {
                string lang = LocalizationManager.CurrentLanguageCode;
                lang = lang.Replace("-", "_");
                return lang;
            }
        }

        public static string CurrentLanguageName
        {
            get
            {
                // Returns the language name, not the code.
                string lang = LocalizationManager.CurrentLanguage;
                return lang;
            }
        }

        public static void AddHandler(LangHandler.LangChangeHandler handler)
        {
            langHandler.handler += handler;
        }

        public static void RemoveHandler(LangHandler.LangChangeHandler handler)
        {
            langHandler.handler -= handler;
        }

        public static string GetLang(string key, params object[] args)
        {
            string str = LocalizationManager.GetTermTranslation(key, false);
            // Formatting happens only when arguments are passed, so a term with literal braces
            // comes back unchanged without them. With arguments, a placeholder index beyond
            // args.Length makes string.Format throw.
            if (args.Length > 0)
            {
                str = string.Format(str, args);
            }
            return str;
        }

        public static string GetCodeFromLang(string lang)
        {
            string str = LocalizationManager.GetLanguageCode(lang);
            // The result uses hyphens, the form SetLanguage stores, not the underscore form that
            // CurrentLanguage returns.
            str = str.Replace("_", "-");
            return str;
        }

        public static LuaTable GetAllLangExceptCurr()
        {
            List<string> supportedLanguages = LocalizationManager.GetAllLanguages();
            LuaTable t = new LuaTable(LuaState.main);

            // Kept separate from i because Lua tables are 1-based and the skipped current language
            // must leave no gap. With English, French and German and French current, the table
            // becomes {1=English, 2=German}; names are compared, not codes.
            int index = 1;
            for (int i = 0; i < supportedLanguages.Count; i++)
            {
                string str = supportedLanguages[i];
                if (str != LocalizationManager.CurrentLanguage)
                {
                    t[index] = str;
                    index++;
                }
            }
            return t;
        }

        public static LuaTable GetAllLang()
        {
            List<string> supportedLanguages = LocalizationManager.GetAllLanguages();
            LuaTable t = new LuaTable(LuaState.main);

            int index = 1;
            for (int i = 0; i < supportedLanguages.Count; i++)
            {
                string str = supportedLanguages[i];
                t[index] = str;
                index++;
            }
            return t;
        }

        public static List<string> GetAllLanguages()
        {
            List<string> list = LocalizationManager.GetAllLanguages();
            List<string> langlist = new List<string>();
            int count = list.Count;
            for (int i = 0; i < count; i++)
            {
                // Each name is mapped to its code exactly as the manager gives it, without the
                // underscore swap that the other methods apply.
                langlist.Add(LocalizationManager.GetLanguageCode(list[i]));
            }
            return langlist;
        }

        public static void RefreshGoogleLan()
        {
            string currlang = LocalizationManager.CurrentLanguage;
            List<LanguageSource> cources = LocalizationManager.Sources;
            if (cources != null)
            {
                for (int i = 0, count = cources.Count; i < count; i++)
                {
                    var source = cources[i];
                    // Unity's object truth test skips null or destroyed sources; each remaining
                    // source gets its own request and its own coroutine.
                    if (source)
                    {
                        WWW www = source.Import_Google_CreateWWWcall(true);
                        CoroutineManager.pInstance.StartCoroutine(Import_Google_Coroutine(source, www));
                    }
                }
            }
        }

        private static System.Collections.IEnumerator Import_Google_Coroutine(LanguageSource source, WWW www)
        {
            if (www == null)
                yield break;

            // Checks once per frame until the request finishes.
            while (!www.isDone)
                yield return null;

            Debug.LogError("Google Result: " + www.text);

            // Imports only when there is no error and the body is not an empty JSON string. The
            // text is first stored in PlayerPrefs under a key built from the spreadsheet key. It
            // then replaces the source's terms, and every localized object is refreshed.
            if (string.IsNullOrEmpty(www.error) && www.text != "\"\"")
            {
                PlayerPrefs.SetString("I2Source_" + source.Google_SpreadsheetKey, www.text);
                PlayerPrefs.Save();

                source.Import_Google_Result(www.text, eSpreadsheetUpdateMode.Replace);
                LocalizationManager.LocalizeAll(false);

                Debug.Log("Done Google Sync '" + www.text + ("'"));
            }
            else
                Debug.Log("Language Source was up-to-date with Google Spreadsheet");
        }

        public static void RefreshLocalLan(string FileName = "")
        {
            string currlang = LocalizationManager.CurrentLanguage;

            // Path rules: with no name, Localization.txt in the data path is used. In the macOS
            // editor, the name always goes under Application.dataPath/Data/, even if it is rooted.
            // Elsewhere, only a relative name is prefixed with the data path.
            if (string.IsNullOrEmpty(FileName))
            {
                FileName = Util.GetDataPath() + "Localization.txt";
            }
            else if (Application.platform == RuntimePlatform.OSXEditor)
            {
                FileName = Application.dataPath + "/Data/" + FileName;
            }
            else
            {
                if (!System.IO.Path.IsPathRooted(FileName))
                {
                    FileName = Util.GetDataPath() + "" + FileName;
                }
            }

            byte[] bytes;
            // ReadAllBytes throws if the file is absent. The bytes are transformed in place by
            // API.EncryptAll before being decoded as UTF-8 CSV text.
            bytes = System.IO.File.ReadAllBytes(FileName);
            API.EncryptAll(ref bytes);
            string CSVstring = System.Text.Encoding.UTF8.GetString(bytes);
            Debug.Log("CSVstring==>" + CSVstring);

            List<LanguageSource> sources = LocalizationManager.Sources;
            Debug.Log("LocalizationManager.Sources-->" + sources.Count);
            if (sources != null)
            {
                for (int i = 0, count = sources.Count; i < count; i++)
                {
                    var source = sources[i];
                    // Every source imports the same text in Replace mode with comma separators; an
                    // error from one source is logged and the loop goes on to the next.
                    string errorMsg = source.Import_CSV(string.Empty, CSVstring, eSpreadsheetUpdateMode.Replace, ',');
                    if (!string.IsNullOrEmpty(errorMsg))
                    {
                        Debug.LogError(errorMsg);
                    }
                }
            }
            // Runs once after all imports, so each localized object refreshes a single time.
            LocalizationManager.LocalizeAll(false);
        }
    }
}
