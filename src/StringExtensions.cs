using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;

public static class StringExtensions
{
    // Longest name a leaderboard field shows, "..." included.
    private const int MaxFieldLength = 12;

    // Language name (a SystemLanguage member) -> key -> text, from Resources/Localization.xml.
    private static Dictionary<string, Dictionary<string, string>> _texts;

    /// <summary>
    /// The text for this key in the device's language, else in English, else the key itself.
    /// </summary>
    public static string GetTextWithProperLanguage(this string key)
    {
        if (_texts == null)
            _texts = LoadTexts();

        Dictionary<string, string> language;
        string text;
        if (_texts.TryGetValue(Application.systemLanguage.ToString(), out language) && language.TryGetValue(key, out text))
            return text;
        if (_texts.TryGetValue(SystemLanguage.English.ToString(), out language) && language.TryGetValue(key, out text))
            return text;
        return key;
    }

    /// <summary>
    /// Lower-cases the text, then capitalises the first letter of every word (All) or only the
    /// first letter (First).
    /// </summary>
    public static string ToTitleCase(this string text, Utilities.TitleCase mode)
    {
        char[] chars = text.ToLowerInvariant().ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            if (i == 0 || (mode == Utilities.TitleCase.All && char.IsWhiteSpace(chars[i - 1])))
                chars[i] = char.ToUpperInvariant(chars[i]);
        }
        return new string(chars);
    }

    /// <summary>
    /// Trims the field and cuts one longer than MaxFieldLength to that length, ending in "...".
    /// </summary>
    public static string FormatField(this string field)
    {
        string text = field.Trim();
        return text.Length > MaxFieldLength ? text.Substring(0, MaxFieldLength - 3) + "..." : text;
    }

    private static Dictionary<string, Dictionary<string, string>> LoadTexts()
    {
        TextAsset table = Resources.Load("Localization") as TextAsset;
        return XDocument.Parse(table.text).Root.Elements("language").ToDictionary(
            language => language.Attribute("name").Value,
            language => language.Elements("text").ToDictionary(text => text.Attribute("key").Value, text => text.Value));
    }
}
