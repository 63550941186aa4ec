// Stand-in for I2 Localization: the terms come from Resources/I2Languages.csv (a Key column, then
// one column per language code). Localize puts the translation into the Text on its object; every
// enabled one is localized again when the language changes. The chosen language is kept in
// PlayerPrefs, and the next start begins in it.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        const string cLanguageKey = "I2_CurrentLanguage";
        static string sLanguage;
        static Dictionary<string, Dictionary<string, string>> sTerms;
        static List<string> sLanguages;

        /// <summary>The language terms are answered in; at first the one last set, else the file's first.</summary>
        public static string CurrentLanguageCode
        {
            get { Load(); return sLanguage; }
            set
            {
                Load();
                if (!sLanguages.Contains(value) || sLanguage == value) return;
                sLanguage = value;
                PlayerPrefs.SetString(cLanguageKey, value);
                foreach (Localize l in Object.FindObjectsOfType<Localize>())
                    if (l.enabled) l.OnLocalize(true);
            }
        }

        public static string GetTermTranslation(string _term)
        {
            Load();
            if (_term != null && sTerms.TryGetValue(_term, out Dictionary<string, string> row) && row.TryGetValue(sLanguage, out string text))
                return text;
            return null;
        }

        static void Load()
        {
            if (sTerms != null) return;
            sTerms = new Dictionary<string, Dictionary<string, string>>();
            sLanguages = new List<string>();
            TextAsset csv = Resources.Load<TextAsset>("I2Languages");
            if (csv == null) { Debug.LogError("I2Languages.csv not found"); return; }
            List<List<string>> rows = ParseCsv(csv.text);
            sLanguages = rows[0].Skip(1).ToList();
            string saved = PlayerPrefs.GetString(cLanguageKey);
            sLanguage = sLanguages.Contains(saved) ? saved : sLanguages.FirstOrDefault();
            foreach (List<string> row in rows.Skip(1))
            {
                if (row.Count == 0 || row[0].Length == 0) continue;
                Dictionary<string, string> texts = new Dictionary<string, string>();
                for (int i = 1; i < row.Count && i <= sLanguages.Count; i++) texts[sLanguages[i - 1]] = row[i];
                sTerms[row[0]] = texts;
            }
        }

        /// <summary>Comma separated, with "quoted" fields that may hold commas, quotes ("") and line breaks.</summary>
        static List<List<string>> ParseCsv(string _text)
        {
            List<List<string>> rows = new List<List<string>>();
            List<string> row = new List<string>();
            StringBuilder field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < _text.Length; i++)
            {
                char c = _text[i];
                if (quoted)
                {
                    if (c == '"' && i + 1 < _text.Length && _text[i + 1] == '"') { field.Append('"'); i++; }
                    else if (c == '"') quoted = false;
                    else field.Append(c);
                }
                else if (c == '"') quoted = true;
                else if (c == ',') { row.Add(field.ToString()); field.Clear(); }
                else if (c == '\n') { row.Add(field.ToString()); field.Clear(); rows.Add(row); row = new List<string>(); }
                else if (c != '\r') field.Append(c);
            }
            if (field.Length > 0 || row.Count > 0) { row.Add(field.ToString()); rows.Add(row); }
            return rows;
        }
    }

    public class LanguageSource : Behaviour
    {
        public string GetTermTranslation(string _term) { return LocalizationManager.GetTermTranslation(_term); }
    }

    public class Localize : MonoBehaviour
    {
        public string mTerm;

        public string Term { get { return mTerm; } set { mTerm = value; } }

        public void SetTerm(string _primary)
        {
            mTerm = _primary;
            OnLocalize(true);
        }

        void OnEnable() { OnLocalize(false); }

        public void OnLocalize(bool _force = false)
        {
            string text = LocalizationManager.GetTermTranslation(mTerm);
            // This stub updates only a UI Text on the same object. I2's Localize also drives other
            // targets, such as TextMesh and TextMeshPro.
            Text target = GetComponent<Text>();
            if (text != null && target != null) target.text = text;
        }
    }
}
