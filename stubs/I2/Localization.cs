// Stand-in for the I2 Localization plug-in: language sources (languages and their terms), the current language, term
// lookups and CSV import. The game's source is the TextAsset Resources/I2Languages (src/Resources/I2Languages.csv):
// a header "Key,<language name> [<code>],..." then one row a term: key, then its text in each language; fields may be
// quoted ("" for a quote). Nothing shows I2 terms on screen here (no Localize components), so LocalizeAll has nothing
// to refresh.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

namespace I2.Loc
{
    public enum eSpreadsheetUpdateMode { Replace, Merge }

    public class LanguageSource : MonoBehaviour
    {
        public string Google_SpreadsheetKey;
        /// <summary>Language names and codes, by column; each term's texts in the same order.</summary>
        internal readonly List<string> languages = new List<string>(), codes = new List<string>();
        internal readonly Dictionary<string, string[]> terms = new Dictionary<string, string[]>();

        /// <summary>Takes a CSV table (see the file header) into the source; answers an error, or "" when it took it.</summary>
        public string Import_CSV(string Category, string CSVstring, eSpreadsheetUpdateMode UpdateMode, char Separator = ',')
        {
            List<string[]> rows = ReadCSV(CSVstring, Separator);
            if (rows.Count == 0 || rows[0].Length < 2 || rows[0][0] != "Key") return "Bad CSV: no \"Key,<languages>\" header";
            if (UpdateMode == eSpreadsheetUpdateMode.Replace) { languages.Clear(); codes.Clear(); terms.Clear(); }
            int[] column = rows[0].Skip(1).Select(h => {
                int b = h.LastIndexOf('[');
                string name = b > 0 ? h.Substring(0, b).Trim() : h.Trim(), code = b > 0 ? h.Substring(b + 1).TrimEnd(']', ' ') : "";
                if (!languages.Contains(name))
                {
                    languages.Add(name); codes.Add(code);
                    foreach (string k in terms.Keys.ToArray()) terms[k] = terms[k].Concat(new string[1]).ToArray();
                }
                return languages.IndexOf(name);
            }).ToArray();
            foreach (string[] row in rows.Skip(1))
            {
                string key = (string.IsNullOrEmpty(Category) ? "" : Category + "/") + row[0];
                if (row[0] == "") continue;
                string[] texts;
                if (!terms.TryGetValue(key, out texts)) terms[key] = texts = new string[languages.Count];
                for (int i = 0; i < column.Length && i + 1 < row.Length; i++) texts[column[i]] = row[i + 1];
            }
            return "";
        }

        /// <summary>The download of the linked Google spreadsheet: none here (no spreadsheet service is reachable).</summary>
        public WWW Import_Google_CreateWWWcall(bool ForceUpdate = false) { return null; }

        /// <summary>Takes a spreadsheet download (CSV as above).</summary>
        public string Import_Google_Result(string JsonString, eSpreadsheetUpdateMode UpdateMode)
        {
            return Import_CSV(string.Empty, JsonString, UpdateMode, ',');
        }

        static List<string[]> ReadCSV(string text, char sep)
        {
            List<string[]> rows = new List<string[]>();
            List<string> row = new List<string>();
            StringBuilder f = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i <= text.Length; i++)
            {
                char c = i < text.Length ? text[i] : '\n';
                if (quoted)
                {
                    if (c != '"') f.Append(c);
                    else if (i + 1 < text.Length && text[i + 1] == '"') { f.Append(c); i++; }
                    else quoted = false;
                }
                else if (c == '"') quoted = true;
                else if (c == sep) { row.Add(f.ToString()); f.Clear(); }
                else if (c == '\n')
                {
                    row.Add(f.ToString().TrimEnd('\r')); f.Clear();
                    if (row.Count > 1 || row[0] != "") rows.Add(row.ToArray());
                    row.Clear();
                }
                else f.Append(c);
            }
            return rows;
        }
    }

    public static class LocalizationManager
    {
        static readonly List<LanguageSource> sources = new List<LanguageSource>();
        static string code;

        /// <summary>The sources in the scene; the game's own (Resources/I2Languages) joins on first use and is kept.</summary>
        public static List<LanguageSource> Sources
        {
            get
            {
                sources.RemoveAll(s => s == null);
                if (sources.Count == 0)
                {
                    GameObject go = new GameObject("I2Languages");
                    UnityEngine.Object.DontDestroyOnLoad(go);
                    LanguageSource s = go.AddComponent<LanguageSource>();
                    TextAsset csv = Resources.Load<TextAsset>("I2Languages");
                    if (csv != null) s.Import_CSV(string.Empty, csv.text, eSpreadsheetUpdateMode.Replace);
                    sources.Add(s);
                }
                return sources;
            }
        }

        static LanguageSource SourceOf(string code) { return Sources.FirstOrDefault(s => s.codes.Contains(code)); }

        /// <summary>
        /// The current language's code. Setting a code that no source has takes a language of the same base ("zh" of
        /// "zh-HK"), else leaves the language as it was. Until one is set, the first language of the sources.
        /// </summary>
        public static string CurrentLanguageCode
        {
            get { if (SourceOf(code) == null) code = Sources.SelectMany(s => s.codes).FirstOrDefault() ?? ""; return code; }
            set
            {
                string b = (value ?? "").Split('-')[0];
                code = SourceOf(value) != null ? value : Sources.SelectMany(s => s.codes).FirstOrDefault(c => b != "" && c.Split('-')[0] == b) ?? CurrentLanguageCode;
            }
        }

        public static string CurrentLanguage
        {
            get { string c = CurrentLanguageCode; LanguageSource s = SourceOf(c); return s == null ? "" : s.languages[s.codes.IndexOf(c)]; }
        }

        /// <summary>The names of the languages of all sources.</summary>
        public static List<string> GetAllLanguages() { return Sources.SelectMany(s => s.languages).Distinct().ToList(); }

        /// <summary>The code of a language by its name, or "".</summary>
        public static string GetLanguageCode(string language)
        {
            LanguageSource s = Sources.FirstOrDefault(x => x.languages.Contains(language));
            return s == null ? "" : s.codes[s.languages.IndexOf(language)];
        }

        /// <summary>The term's text in the current language; a term no source has (or with no text there) gives the term itself.</summary>
        public static string GetTermTranslation(string Term, bool FixForRTL = true)
        {
            string c = CurrentLanguageCode;
            foreach (LanguageSource s in Sources)
            {
                string[] texts;
                int i = s.codes.IndexOf(c);
                if (i >= 0 && s.terms.TryGetValue(Term, out texts) && !string.IsNullOrEmpty(texts[i])) return texts[i];
            }
            return Term;
        }

        public static void LocalizeAll(bool Force = false) { }
    }

    /// <summary>A kept object that runs coroutines for static code.</summary>
    public class CoroutineManager : MonoBehaviour
    {
        static CoroutineManager mInstance;
        public static CoroutineManager pInstance
        {
            get
            {
                if (mInstance == null)
                {
                    GameObject go = new GameObject("_CoroutineManager");
                    DontDestroyOnLoad(go);
                    mInstance = go.AddComponent<CoroutineManager>();
                }
                return mInstance;
            }
        }
    }
}
