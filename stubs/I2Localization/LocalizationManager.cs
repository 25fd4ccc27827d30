// Replacement of I2 Localization: the language manager, with the terms read from Resources/Localization.tsv.
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        const string LanguageKey = "I2 Language";
        static List<LanguageSource> sources;

        public static List<LanguageSource> Sources
        {
            get
            {
                if (sources == null)
                {
                    UpdateSources();
                }
                return sources;
            }
        }

        public static void UpdateSources()
        {
            sources = new List<LanguageSource>();
            // The terms come from a tab-separated text asset at Resources/Localization, unlike I2
            // Localization, which reads them from its language-source assets.
            TextAsset asset = Resources.Load<TextAsset>("Localization");
            if (asset != null)
            {
                sources.Add(new LanguageSource(asset.text));
            }
            else
            {
                Debug.LogError("I2 Localization: Resources/Localization not found");
            }
        }

        /// <summary>
        /// The language saved in PlayerPrefs, or the first language of the sources.
        /// Setting a known language saves it and localizes every Localize in the scene.
        /// </summary>
        public static string CurrentLanguage
        {
            get
            {
                List<string> languages = GetAllLanguages();
                string saved = PlayerPrefs.GetString(LanguageKey, "");
                if (languages.Contains(saved))
                {
                    return saved;
                }
                // With no saved language this falls back to the first column of the table, unlike
                // I2 Localization, which first tries the device's system language.
                return languages.Count > 0 ? languages[0] : "";
            }
            set
            {
                if (!GetAllLanguages().Contains(value))
                {
                    Debug.LogWarning("I2 Localization: unknown language " + value);
                    return;
                }
                if (value == CurrentLanguage)
                {
                    return;
                }
                PlayerPrefs.SetString(LanguageKey, value);
                LocalizeAll(true);
            }
        }

        public static List<string> GetAllLanguages()
        {
            List<string> languages = new List<string>();
            foreach (LanguageSource source in Sources)
            {
                foreach (LanguageData data in source.mLanguages)
                {
                    if (!languages.Contains(data.Name))
                    {
                        languages.Add(data.Name);
                    }
                }
            }
            return languages;
        }

        public static void LocalizeAll(bool Force = false)
        {
            foreach (Localize localize in Object.FindObjectsOfType<Localize>())
            {
                localize.OnLocalize(Force);
            }
        }

        /// <summary>The translation of Term in the current language, or null when there is none.</summary>
        public static string GetTranslation(string Term)
        {
            string translation;
            TryGetTranslation(Term, out translation);
            return translation;
        }

        public static string GetTermTranslation(string Term)
        {
            return GetTranslation(Term);
        }

        public static bool TryGetTranslation(string Term, out string Translation)
        {
            Translation = null;
            if (string.IsNullOrEmpty(Term))
            {
                return false;
            }
            string language = CurrentLanguage;
            foreach (LanguageSource source in Sources)
            {
                if (source.TryGetTranslation(Term, language, out Translation))
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>A table of terms: one column per language.</summary>
    public class LanguageSource
    {
        public List<LanguageData> mLanguages = new List<LanguageData>();
        Dictionary<string, string[]> mTerms = new Dictionary<string, string[]>();

        /// <summary>Reads a tab-separated table whose first line is "Term", then the language names.</summary>
        public LanguageSource(string tsv)
        {
            string[] lines = tsv.Replace("\r", "").Split('\n');
            string[] header = lines[0].TrimStart('\uFEFF').Split('\t');
            for (int i = 1; i < header.Length; i++)
            {
                mLanguages.Add(new LanguageData { Name = header[i], displayName = header[i] });
            }
            for (int i = 1; i < lines.Length; i++)
            {
                string[] cells = lines[i].Split('\t');
                if (cells[0].Length == 0)
                {
                    continue;
                }
                string[] values = new string[mLanguages.Count];
                for (int l = 0; l < values.Length && l + 1 < cells.Length; l++)
                {
                    values[l] = cells[l + 1].Replace("\\n", "\n");
                }
                mTerms[cells[0]] = values;
            }
        }

        public bool TryGetTranslation(string term, string language, out string translation)
        {
            translation = null;
            string[] values;
            int index = GetLanguageIndex(language, false, true);
            if (index < 0 || !mTerms.TryGetValue(term, out values) || string.IsNullOrEmpty(values[index]))
            {
                return false;
            }
            translation = values[index];
            return true;
        }

        /// <summary>
        /// Index of the language by exact name; with AllowDiscartingRegion also by the name without
        /// its region, e.g. "Chinese" for "Chinese (Simplified)". -1 when missing.
        /// </summary>
        public int GetLanguageIndex(string language, bool AllowDiscartingRegion = true, bool SkipDisabled = true)
        {
            // SkipDisabled is never read, so every language in the table counts as enabled, unlike
            // I2 Localization, which can skip languages that are disabled in a source.
            for (int i = 0; i < mLanguages.Count; i++)
            {
                if (mLanguages[i].Name == language)
                {
                    return i;
                }
            }
            if (AllowDiscartingRegion && language != null)
            {
                for (int i = 0; i < mLanguages.Count; i++)
                {
                    if (BaseName(mLanguages[i].Name) == BaseName(language))
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        static string BaseName(string language)
        {
            int cut = language.IndexOf(" (");
            return cut < 0 ? language : language.Substring(0, cut);
        }
    }

    /// <summary>A language of a source; displayName and displayIcon are the project's additions.</summary>
    public class LanguageData
    {
        public string Name;
        public string displayName;
        public Sprite displayIcon;
    }
}
