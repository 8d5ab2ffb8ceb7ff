// The maker's localization: texts by key for the current language, read from the project's table
// Assets/Localization/Localization.txt (tab-separated: KEY, then one column per language named as
// in SystemLanguage; "\n" in a text is a line break). A key with no text gives the key itself.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Localization
{
    public const string DataPath = "Localization/Localization.txt";
    private const string LanguageKey = "Language";
    private const SystemLanguage DefaultLanguage = SystemLanguage.English;

    public class LocalizedString
    {
        public readonly string String;

        public LocalizedString(string text)
        {
            String = text;
        }

        public static implicit operator string(LocalizedString value)
        {
            return value == null ? null : value.String;
        }

        public override string ToString()
        {
            return String;
        }
    }

    private static Dictionary<SystemLanguage, Dictionary<string, string>> _tables;
    private static SystemLanguage? _language;

    public static event Action LanguageSwitched;

    /// <summary>
    /// The chosen language, else the device's when the table has it, else English.
    /// </summary>
    public static SystemLanguage Language
    {
        get
        {
            if (_language == null)
            {
                SystemLanguage language = Application.systemLanguage;
                string saved = PlayerPrefs.GetString(LanguageKey, string.Empty);
                if (saved != string.Empty)
                {
                    Enum.TryParse(saved, out language);
                }
                _language = Tables.ContainsKey(language) ? language : DefaultLanguage;
            }
            return _language.Value;
        }
    }

    public static void SetTargetLanguage(SystemLanguage language)
    {
        _language = language;
        PlayerPrefs.SetString(LanguageKey, language.ToString());
        if (LanguageSwitched != null)
        {
            LanguageSwitched();
        }
    }

    /// <summary>
    /// Drops the loaded table, so the next lookup reads the data again.
    /// </summary>
    public static void Reset()
    {
        _tables = null;
        _language = null;
    }

    public static LocalizedString Get(string key)
    {
        string text;
        if (!TryGet(Language, key, out text) && !TryGet(DefaultLanguage, key, out text))
        {
            text = key;
        }
        return new LocalizedString(text);
    }

    public static string Format(string key, params object[] args)
    {
        return string.Format(Get(key).String, args);
    }

    /// <summary>
    /// Whether key has a text in the current language, or also in the default one when
    /// inDefaultLanguage.
    /// </summary>
    public static bool Contains(string key, bool inDefaultLanguage = true)
    {
        string text;
        return TryGet(Language, key, out text) || (inDefaultLanguage && TryGet(DefaultLanguage, key, out text));
    }

    private static bool TryGet(SystemLanguage language, string key, out string text)
    {
        Dictionary<string, string> table;
        text = null;
        return key != null && Tables.TryGetValue(language, out table) && table.TryGetValue(key, out text);
    }

    private static Dictionary<SystemLanguage, Dictionary<string, string>> Tables
    {
        get
        {
            if (_tables == null)
            {
                _tables = Load(GlobalLoad.Get<TextAsset>(DataPath));
            }
            return _tables;
        }
    }

    private static Dictionary<SystemLanguage, Dictionary<string, string>> Load(TextAsset asset)
    {
        var tables = new Dictionary<SystemLanguage, Dictionary<string, string>>();
        if (asset == null)
        {
            return tables;
        }
        string[] lines = asset.text.Replace("\r", string.Empty).Split('\n');
        string[] header = lines[0].Split('\t');
        var columns = new SystemLanguage?[header.Length];
        for (int c = 1; c < header.Length; c++)
        {
            SystemLanguage language;
            if (Enum.TryParse(header[c].Trim(), out language))
            {
                columns[c] = language;
                tables[language] = new Dictionary<string, string>();
            }
        }
        for (int i = 1; i < lines.Length; i++)
        {
            string[] cells = lines[i].Split('\t');
            for (int c = 1; c < cells.Length && c < columns.Length; c++)
            {
                if (columns[c] != null && cells[c] != string.Empty)
                {
                    tables[columns[c].Value][cells[0]] = cells[c].Replace("\\n", "\n");
                }
            }
        }
        return tables;
    }
}
