/*
 * A plain stand-in of the I2 Localization plug-in's LocalizationManager for this project. On first
 * use it reads Resources/I2Languages.csv beside the running program (AppContext.BaseDirectory): a
 * header row "Key,English [en],Japanese [ja]" naming each language and its code, then one term a
 * line, the term's key first and then its text in each language (standard CSV: fields with commas,
 * quotes or line breaks are quoted, a quote inside doubled). Blank lines and lines whose key starts
 * with '#' are skipped. The language set is kept in PlayerPrefs ("I2 Language"); at each engine
 * start the stored one is in use, or the first language when none is stored. GetTranslation
 * returns the text in the current language, the first language's text where that cell is empty,
 * and null for an unknown term. It does no right-to-left fixing, applies no parameters and loads
 * no other sources.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        private class Language
        {
            public string name;
            public string code;
        }

        private static List<Language> languages;
        private static Dictionary<string, string[]> terms;
        private static int currentIndex;
        private static bool started;
        private const string LanguageKey = "I2 Language";

        /// <summary>
        /// Raised after the current language has changed; Localize listens to it.
        /// </summary>
        public static event Action OnLanguageChanged;

        /// <summary>
        /// The name of the language in use, as in the file's header ("English"). Setting it takes a
        /// name or a code; an unknown language is logged as an error and the language is kept.
        /// </summary>
        public static string CurrentLanguage
        {
            get
            {
                Load();
                return languages.Count > 0 ? languages[currentIndex].name : string.Empty;
            }
            set
            {
                Load();
                int index = FindLanguage(value, false);
                if (index < 0)
                {
                    Debug.LogError("LocalizationManager: no language '" + value + "' in I2Languages.csv");
                    return;
                }
                PlayerPrefs.SetString(LanguageKey, languages[index].name);
                if (index == currentIndex)
                {
                    return;
                }
                currentIndex = index;
                if (OnLanguageChanged != null)
                {
                    OnLanguageChanged();
                }
            }
        }

        /// <summary>
        /// The code of the language in use, as in the file's header ("en", "ja").
        /// </summary>
        public static string CurrentLanguageCode
        {
            get
            {
                Load();
                return languages.Count > 0 ? languages[currentIndex].code : string.Empty;
            }
        }

        /// <summary>
        /// The term's text in the current language. The parameters after the term are accepted for
        /// the callers' sake and change nothing.
        /// </summary>
        public static string GetTranslation(string term, bool fixForRightToLeft = true, int maxLineLengthForRightToLeft = 0,
            bool ignoreRightToLeftNumbers = true, bool applyParameters = false, GameObject parametersRoot = null,
            string overrideLanguage = null, bool localizeParameters = true)
        {
            Load();
            string[] texts;
            if (term == null || !terms.TryGetValue(term, out texts))
            {
                return null;
            }
            string text = currentIndex < texts.Length ? texts[currentIndex] : string.Empty;
            if (string.IsNullOrEmpty(text) && texts.Length > 0)
            {
                text = texts[0];
            }
            return text;
        }

        /// <summary>
        /// Whether the file holds the language, given by name or code. With ignoreRegion, "en-GB"
        /// also matches a language whose code is "en". The last two parameters change nothing.
        /// </summary>
        public static bool HasLanguage(string language, bool ignoreRegion = true, bool initialise = true, bool skipDisabled = true)
        {
            Load();
            return FindLanguage(language, ignoreRegion) >= 0;
        }

        private static int FindLanguage(string language, bool ignoreRegion)
        {
            if (string.IsNullOrEmpty(language))
            {
                return -1;
            }
            for (int i = 0; i < languages.Count; i++)
            {
                if (string.Equals(languages[i].name, language, StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(languages[i].code, language, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            if (ignoreRegion)
            {
                string baseCode = language.Split('-')[0];
                for (int i = 0; i < languages.Count; i++)
                {
                    if (string.Equals(languages[i].code.Split('-')[0], baseCode, StringComparison.OrdinalIgnoreCase))
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        /// <summary>A new engine start: the stored language is read again on next use.</summary>
        internal static void Restart()
        {
            started = false;
        }

        private static void Load()
        {
            if (terms == null)
            {
                ReadTerms();
            }
            if (!started)
            {
                started = true;
                currentIndex = Math.Max(0, FindLanguage(PlayerPrefs.GetString(LanguageKey, ""), false));
            }
        }

        private static void ReadTerms()
        {
            languages = new List<Language>();
            terms = new Dictionary<string, string[]>();

            string path = Path.Combine(AppContext.BaseDirectory, "Resources", "I2Languages.csv");
            if (!File.Exists(path))
            {
                Debug.LogError("LocalizationManager: " + path + " not found; no terms are loaded");
                return;
            }

            List<List<string>> rows = ParseCsv(File.ReadAllText(path, Encoding.UTF8));
            bool header = true;
            foreach (List<string> row in rows)
            {
                if (row.Count == 0 || string.IsNullOrWhiteSpace(row[0]) || row[0].StartsWith("#"))
                {
                    continue;
                }
                if (header)
                {
                    for (int i = 1; i < row.Count; i++)
                    {
                        languages.Add(ParseLanguage(row[i]));
                    }
                    header = false;
                    continue;
                }
                string[] texts = new string[languages.Count];
                for (int i = 0; i < texts.Length; i++)
                {
                    texts[i] = i + 1 < row.Count ? row[i + 1] : string.Empty;
                }
                terms[row[0].Trim()] = texts;
            }
        }

        // "Japanese [ja]" gives the name Japanese and the code ja; a header without a code in
        // brackets serves as both.
        private static Language ParseLanguage(string header)
        {
            Language language = new Language();
            string trimmed = header.Trim();
            int open = trimmed.LastIndexOf('[');
            int close = trimmed.LastIndexOf(']');
            if (open > 0 && close > open)
            {
                language.name = trimmed.Substring(0, open).Trim();
                language.code = trimmed.Substring(open + 1, close - open - 1).Trim();
            }
            else
            {
                language.name = trimmed;
                language.code = trimmed;
            }
            return language;
        }

        private static List<List<string>> ParseCsv(string content)
        {
            List<List<string>> rows = new List<List<string>>();
            List<string> row = new List<string>();
            StringBuilder field = new StringBuilder();
            bool quoted = false;
            bool rowHasData = false;

            if (content.Length > 0 && content[0] == '\uFEFF')
            {
                content = content.Substring(1);
            }

            for (int i = 0; i < content.Length; i++)
            {
                char c = content[i];
                if (quoted)
                {
                    if (c == '"')
                    {
                        if (i + 1 < content.Length && content[i + 1] == '"')
                        {
                            field.Append('"');
                            i++;
                        }
                        else
                        {
                            quoted = false;
                        }
                    }
                    else
                    {
                        field.Append(c);
                    }
                }
                else if (c == '"')
                {
                    quoted = true;
                    rowHasData = true;
                }
                else if (c == ',')
                {
                    row.Add(field.ToString());
                    field.Clear();
                    rowHasData = true;
                }
                else if (c == '\r' || c == '\n')
                {
                    if (c == '\r' && i + 1 < content.Length && content[i + 1] == '\n')
                    {
                        i++;
                    }
                    if (rowHasData || field.Length > 0)
                    {
                        row.Add(field.ToString());
                        rows.Add(row);
                    }
                    row = new List<string>();
                    field.Clear();
                    rowHasData = false;
                }
                else
                {
                    field.Append(c);
                    rowHasData = true;
                }
            }
            if (rowHasData || field.Length > 0)
            {
                row.Add(field.ToString());
                rows.Add(row);
            }
            return rows;
        }
    }
}
