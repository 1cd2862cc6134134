/*
 * Holds one text in several languages and returns the version for the current language, with
 * optional case changes.
 */
using System.Collections.Generic;

public class LocalizedString
{
    public Dictionary<Language, string> Translations = new Dictionary<Language, string>();

    public LocalizedString() { }

    public static readonly LocalizedString Empty = new EmptyLocalizedString();

    /// <summary>
    /// Indexes the dictionary directly, so a language with no entry throws KeyNotFoundException.
    /// </summary>
    public virtual string GetCurrentText() => Translations[Localization.CurrentLanguage];

    public virtual string GetEnglishText() => Translations[Language.English];

    public override string ToString() => GetCurrentText();

    public string GetUpperText() => Utility.Uppercase(GetCurrentText());

    public string GetTitleText() => Utility.TitleCase(GetCurrentText());

    public string GetFormattedText() => StringCaseExtensions.ToUpperCulture(GetCurrentText());

    public string GetWrappedText() => StringCaseExtensions.ToLowerCulture(GetCurrentText());

    /// <summary>
    /// Lets a LocalizedString be passed wherever a string is expected; converting a null reference
    /// throws here.
    /// </summary>
    public static implicit operator string(LocalizedString text) => text.GetCurrentText();
}
