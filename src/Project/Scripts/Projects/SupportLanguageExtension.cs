/*
 * Converts between SupportLanguage and the forms used elsewhere: app language codes, Unity's
 * system language, Steam's game language, display names and enum member names. Each mapping
 * returns English for input it does not list. The Steam lookup uses the Steam client language only
 * when SteamManager is initialized and otherwise falls back to the operating system language.
 * Voice and logo helpers map any language onto the smaller sets those helpers return.
 */
using UnityEngine;
using BlackSurvival.Model;
using Steamworks;

public static class SupportLanguageExtension
{
    /// <summary>
    /// Codes match exactly and are case sensitive; Chinese uses underscore forms and Indonesian is
    /// "in". Null, empty or unlisted codes such as "zh-CN" or "EN" return English, since a switch
    /// on a null string goes to default.
    /// </summary>
    public static SupportLanguage FromAppLanguageCode(string code)
    {
        switch (code)
        {
            case "ko":
                return SupportLanguage.Korean;
            case "ja":
                return SupportLanguage.Japanese;
            case "th":
                return SupportLanguage.Thai;
            case "es":
                return SupportLanguage.Spanish;
            case "vi":
                return SupportLanguage.Vietnamese;
            case "ru":
                return SupportLanguage.Russian;
            case "in":
                return SupportLanguage.Indonesian;
            // Underscore forms only; "zh-CN" falls through to English.
            case "zh_CN":
                return SupportLanguage.ChineseSimplified;
            case "zh_TW":
                return SupportLanguage.ChineseTraditional;
            case "fr":
                return SupportLanguage.French;
            case "it":
                return SupportLanguage.Italian;
            case "pt":
                return SupportLanguage.Portuguese;
            case "de":
                return SupportLanguage.German;
            case "pl":
                return SupportLanguage.Polish;
            case "en":
            default:
                return SupportLanguage.English;
        }
    }

    /// <summary>
    /// Inverse of FromAppLanguageCode: for every language listed, code and back gives the same
    /// value, e.g. Thai gives "th" and "th" gives Thai. Values not listed give "en".
    /// </summary>
    public static string FromAppLanguage(this SupportLanguage language)
    {
        switch (language)
        {
            case SupportLanguage.English:
                return "en";
            case SupportLanguage.Japanese:
                return "ja";
            case SupportLanguage.Korean:
                return "ko";
            case SupportLanguage.Thai:
                return "th";
            case SupportLanguage.Spanish:
                return "es";
            case SupportLanguage.Vietnamese:
                return "vi";
            case SupportLanguage.Russian:
                return "ru";
            case SupportLanguage.Indonesian:
                // Must stay "in" to match FromAppLanguageCode, or Indonesian would read back as
                // English.
                return "in";
            case SupportLanguage.ChineseSimplified:
                return "zh_CN";
            case SupportLanguage.ChineseTraditional:
                return "zh_TW";
            case SupportLanguage.French:
                return "fr";
            case SupportLanguage.Italian:
                return "it";
            case SupportLanguage.Portuguese:
                return "pt";
            case SupportLanguage.German:
                return "de";
            case SupportLanguage.Polish:
                return "pl";
            default:
                return "en";
        }
    }

    /// <summary>
    /// Reads Application.systemLanguage at call time; system languages without a case here, such as
    /// Dutch or Unknown, return English.
    /// </summary>
    public static SupportLanguage FromSystemLanguage()
    {
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Japanese:
                return SupportLanguage.Japanese;
            case SystemLanguage.Korean:
                return SupportLanguage.Korean;
            case SystemLanguage.Thai:
                return SupportLanguage.Thai;
            case SystemLanguage.Spanish:
                return SupportLanguage.Spanish;
            case SystemLanguage.Vietnamese:
                return SupportLanguage.Vietnamese;
            case SystemLanguage.Russian:
                return SupportLanguage.Russian;
            case SystemLanguage.Indonesian:
                return SupportLanguage.Indonesian;
            case SystemLanguage.ChineseSimplified:
                return SupportLanguage.ChineseSimplified;
            case SystemLanguage.ChineseTraditional:
                return SupportLanguage.ChineseTraditional;
            case SystemLanguage.French:
                return SupportLanguage.French;
            case SystemLanguage.Italian:
                return SupportLanguage.Italian;
            case SystemLanguage.Portuguese:
                return SupportLanguage.Portuguese;
            case SystemLanguage.German:
                return SupportLanguage.German;
            case SystemLanguage.Polish:
                return SupportLanguage.Polish;
            case SystemLanguage.English:
            default:
                return SupportLanguage.English;
        }
    }

    /// <summary>
    /// Steam reports names such as "koreana", "schinese" and "tchinese" rather than codes. No
    /// string here maps to Indonesian, so that language is never returned while Steam is
    /// initialized; any unmatched string, including "english", gives English.
    /// </summary>
    public static SupportLanguage FromSteamCurrentGameLanguage()
    {
        if (SteamManager.Initialized)
        {
            switch (SteamApps.GetCurrentGameLanguage())
            {
                case "japanese":
                    return SupportLanguage.Japanese;
                case "koreana":
                    return SupportLanguage.Korean;
                case "thai":
                    return SupportLanguage.Thai;
                case "spanish":
                    return SupportLanguage.Spanish;
                case "vietnamese":
                    return SupportLanguage.Vietnamese;
                case "russian":
                    return SupportLanguage.Russian;
                case "schinese":
                    return SupportLanguage.ChineseSimplified;
                case "tchinese":
                    return SupportLanguage.ChineseTraditional;
                case "french":
                    return SupportLanguage.French;
                case "italian":
                    return SupportLanguage.Italian;
                case "portuguese":
                    return SupportLanguage.Portuguese;
                case "german":
                    return SupportLanguage.German;
                case "polish":
                    return SupportLanguage.Polish;
                default:
                    return SupportLanguage.English;
            }
        }
        else
        {
            // Without an initialized Steam client the operating system language decides.
            return FromSystemLanguage();
        }
    }

    /// <summary>
    /// Gives each language's name mostly in its own script, with "(BETA)" on seven of them;
    /// Indonesian is written in English. Values not listed give "English".
    /// </summary>
    public static string FromDesc(this SupportLanguage language)
    {
        switch (language)
        {
            case SupportLanguage.English:
                return "English";
            case SupportLanguage.Japanese:
                return "日本語";
            case SupportLanguage.Korean:
                return "한국어";
            case SupportLanguage.Thai:
                return "ภาษาไทย";
            case SupportLanguage.Spanish:
                return "Español(BETA)";
            case SupportLanguage.Vietnamese:
                return "tiếng Việt";
            case SupportLanguage.Russian:
                return "Pусский(BETA)";
            case SupportLanguage.Indonesian:
                return "Indonesian";
            case SupportLanguage.ChineseSimplified:
                return "简体中文";
            case SupportLanguage.ChineseTraditional:
                return "繁體中文";
            case SupportLanguage.French:
                return "Français(BETA)";
            case SupportLanguage.Italian:
                return "Italiano(BETA)";
            case SupportLanguage.Portuguese:
                return "Português(BETA)";
            case SupportLanguage.German:
                return "Deutsch(BETA)";
            case SupportLanguage.Polish:
                return "Polski(BETA)";
            default:
                return "English";
        }
    }

    /// <summary>
    /// Matches the enum member names exactly and case sensitively, so it reverses ToString for each
    /// listed member; "korean" in lower case gives English.
    /// </summary>
    public static SupportLanguage FromStringCode(string code)
    {
        switch (code)
        {
            case "Korean":
                return SupportLanguage.Korean;
            case "Japanese":
                return SupportLanguage.Japanese;
            case "Thai":
                return SupportLanguage.Thai;
            case "Spanish":
                return SupportLanguage.Spanish;
            case "Vietnamese":
                return SupportLanguage.Vietnamese;
            case "Russian":
                return SupportLanguage.Russian;
            case "Indonesian":
                return SupportLanguage.Indonesian;
            case "ChineseSimplified":
                return SupportLanguage.ChineseSimplified;
            case "ChineseTraditional":
                return SupportLanguage.ChineseTraditional;
            case "French":
                return SupportLanguage.French;
            case "Italian":
                return SupportLanguage.Italian;
            case "Portuguese":
                return SupportLanguage.Portuguese;
            case "German":
                return SupportLanguage.German;
            case "Polish":
                return SupportLanguage.Polish;
            case "English":
            default:
                return SupportLanguage.English;
        }
    }

    /// <summary>
    /// Korean and Japanese keep their own voice, ChineseSimplified uses Japanese, and every other
    /// language uses English; e.g. Thai and ChineseTraditional both give English.
    /// </summary>
    public static SupportLanguage GetSupportedVoice(this SupportLanguage language)
    {
        switch (language)
        {
            case SupportLanguage.Korean:
            case SupportLanguage.Japanese:
                return language;
        }
        // ChineseSimplified is checked after the switch, so it is the only language mapped to a
        // different non-English voice.
        if(language == SupportLanguage.ChineseSimplified)
        {
            return SupportLanguage.Japanese;
        }
        return SupportLanguage.English;
    }

    /// <summary>
    /// Korean, Japanese and ChineseSimplified keep their own logo; every other language uses
    /// English.
    /// </summary>
    public static SupportLanguage GetSupportedLogo(this SupportLanguage language)
    {
        switch (language)
        {
            case SupportLanguage.Korean:
            case SupportLanguage.Japanese:
            case SupportLanguage.ChineseSimplified:
                return language;
        }
        return SupportLanguage.English;
    }

    /// <summary>
    /// Tests whether the integer equals a value declared in SupportLanguage, so an out-of-range
    /// number gives false instead of being cast to an undeclared enum value.
    /// </summary>
    public static bool IsSupportLanguage(int langaugeCode)
    {
        if (System.Enum.IsDefined(typeof(SupportLanguage), langaugeCode))
        {
            return true;
        }
        return false;
    }
}
