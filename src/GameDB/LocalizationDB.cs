/*
 * Keeps game text rows in one static dictionary keyed by the "key" column, each row mapping
 * language columns to text. Text arrives from a TextAsset or JSON string through Merge, and from
 * the server through GameTextLoad. Both feed Add, where a later row with the same key replaces the
 * earlier one. Lookups go through FindKey, which falls back to the English column. Dynamic returns
 * the key itself when there is no text, while FindKey and IgnoreDynamic return empty. The List
 * helper gathers numbered keys until the first gap.
 */
using System;
using System.Collections.Generic;
using BlackSurvival.Model;
using Neptune.Http;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// 게임 텍스트. 한국어 원문이 키이고, 언어 코드별 번역을 가진다. 없는 키는 키를 그대로 돌려준다.
/// </summary>
public static class LocalizationDB
{
    /// <summary>text.json 한 줄의 키 열 이름.</summary>
    public static class StringKey
    {
        public const string Key = "key";
    }

    /// <summary>text.json 한 줄: 키와 언어 코드별 텍스트.</summary>
    public class StringValue : Dictionary<string, string>
    {
    }

    /// <summary>
    /// Shared by every loader, with no locking. Entries are replaced, never removed.
    /// </summary>
    private static readonly Dictionary<string, StringValue> _texts = new Dictionary<string, StringValue>();
    private static Font _googleFont;

    /// <summary>
    /// Starts from the device's system language. SetLanguage changes which column FindKey reads on
    /// the next lookup.
    /// </summary>
    public static SupportLanguage language { get; private set; } = SupportLanguageExtension.FromSystemLanguage();
    public static SupportLanguage voiceLanguage { get; private set; } = SupportLanguage.Japanese;
    public static bool isMerging;

    public static Font googleFont
    {
        // A null load result is not cached, so the load is tried again on the next access.
        get { return _googleFont ?? (_googleFont = Resources.Load<Font>("Font/GoogleFont")); }
    }

    public static void SetLanguage(SupportLanguage lang)
    {
        language = lang;
    }

    public static void SetVoiceLanguage(SupportLanguage lang)
    {
        voiceLanguage = lang;
    }

    /// <summary>시작 씬에 들어 있는 텍스트 (서버에서 받기 전에 쓰는 것).</summary>
    public static void StartTextLoad(TextAsset textAsset)
    {
        if (textAsset != null && !string.IsNullOrEmpty(textAsset.text))
            Merge(textAsset.text);
    }

    /// <summary>서버로부터 GameText를 내려 받는다.</summary>
    public static void GameTextLoad()
    {
        // The rows arrive in the callback, so texts from this call are only available after the
        // response.
        RequestDelegate.request(HttpRequestFactory.Get(ApiConstants.Url("/gametext")), false, delegate(RequestDelegateError err, List<StringValue> rows)
        {
            if (err != null)
            {
                // On error the existing texts are left as they are.
                AcLogger.LogError("[LocalizationDB.GameTextLoad] " + err.message);
                return;
            }
            Add(rows);
        });
    }

    /// <summary>텍스트 파일(text.json 형식)을 더한다.</summary>
    public static void Merge(string json)
    {
        Add(JsonConvert.DeserializeObject<List<StringValue>>(json));
        // isMerging is cleared after the rows are added. Nothing in this class sets it to true.
        isMerging = false;
    }

    private static void Add(List<StringValue> rows)
    {
        if (rows == null)
            return;
        foreach (StringValue row in rows)
        {
            string key;
            // Rows without a "key" column are skipped silently.
            if (row.TryGetValue(StringKey.Key, out key))
                _texts[key] = row;
        }
    }

    /// <summary>키의 현재 언어 텍스트 (그 언어의 열이 없으면 영어), 없으면 빈 문자열.</summary>
    public static string FindKey(string key)
    {
        StringValue row;
        string text;
        // Tries the current language column first and then the English column. A null key, an
        // unknown key, or a row with neither column gives an empty string.
        if (key != null && _texts.TryGetValue(key, out row) && (row.TryGetValue(language.FromAppLanguage(), out text) || row.TryGetValue(SupportLanguage.English.FromAppLanguage(), out text)))
            return text;
        return string.Empty;
    }

    public static string Dynamic(string key)
    {
        string text = FindKey(key);
        // A key that is present but holds empty text is treated the same as a missing key and
        // returns the key.
        return text.Length > 0 ? text : key;
    }

    /// <summary>키의 텍스트, 없는 키는 빈 문자열 (있을 때만 덧붙이는 글).</summary>
    public static string IgnoreDynamic(string key)
    {
        return FindKey(key);
    }

    public static string Label(string key)
    {
        return Dynamic(key);
    }

    public static string StringFormat(string key, params object[] args)
    {
        // When the key is missing, the key itself becomes the format string, so its placeholders
        // are still filled.
        return string.Format(Dynamic(key), args);
    }

    public static string FieldName(int fieldType)
    {
        return Dynamic("FieldType/Name/" + (FieldType)fieldType);
    }

    public static string ItemName(int itemCode)
    {
        return Dynamic("Item/Name/" + itemCode);
    }

    public static string CharacterSkinName(int skinType)
    {
        // The skin number is left-padded to five digits: 42 becomes "skinName_00042".
        return Dynamic(string.Format("skinName_{0}", skinType.ToString().PadLeft(5, '0')));
    }

    public static string GetCharacterContent(int characterNum, Enum recordType)
    {
        return Dynamic(string.Format("Character/{0}/{1}", characterNum, recordType));
    }

    /// <summary>사망 사유 메시지, 없으면 빈 문자열.</summary>
    public static string DeadReason(string msgType, string type)
    {
        return FindKey(string.Format("DeadReason/{0}/{1}", msgType, type));
    }

    /// <summary>스킬 액션 로그, 없으면 빈 문자열.</summary>
    public static string BattleActionLogger(FlushActionLogSequence sequence, int skillId, params object[] args)
    {
        string format = FindKey(string.Format("BattleActionLog/{0}/{1}", sequence, skillId));
        // Only found text is formatted, so a missing key returns empty without calling
        // string.Format.
        return format.Length > 0 ? string.Format(format, args) : format;
    }

    public static List<string> GetScenerioSelect(string category)
    {
        return List(category + "/Title");
    }

    public static string GetGuideText(int number)
    {
        return Dynamic(string.Format("beginner/Text/{0}", number));
    }

    public static List<string> GetBackGroundStoryText(int number)
    {
        return List(string.Format("background/Text/{0}", number));
    }

    public static List<string> GetRuleBookTitles(int number)
    {
        return List(string.Format("faq/{0}/Title", number));
    }

    public static List<string> GetRuleBookImages(int number)
    {
        return List(string.Format("faq/{0}/Image", number));
    }

    public static List<string> GetRuleBookPages(int number)
    {
        return List(string.Format("faq/{0}/Page", number));
    }

    /// <summary>prefix/0, prefix/1, ... 이어진 키의 텍스트들.</summary>
    private static List<string> List(string prefix)
    {
        List<string> list = new List<string>();
        // Reads prefix/0, prefix/1 and so on, stopping at the first missing or empty entry. With
        // faq/3/Title/0 and /1 present and /2 absent, the list has two entries even if /3 exists.
        for (string text; (text = FindKey(prefix + "/" + list.Count)).Length > 0;)
            list.Add(text);
        return list;
    }

    public static string GetNumberComma(long number)
    {
        // Grouping follows the current culture, and the trailing 0 placeholder makes zero print as
        // "0". For example, 1234567 gives "1,234,567".
        return number.ToString("#,##0");
    }

    /// <summary>source 에서 start 와 end 사이의 문자열.</summary>
    public static string ParsingString(string source, string start, string end)
    {
        int begin = source.IndexOf(start, StringComparison.Ordinal);
        // A missing start marker makes the search begin at index 0 instead of failing.
        begin = begin < 0 ? 0 : begin + start.Length;
        int finish = source.IndexOf(end, begin, StringComparison.Ordinal);
        // A missing end marker takes the rest of the string. For example, "a[b]c" with "[" and "]"
        // gives "b".
        return finish < 0 ? source.Substring(begin) : source.Substring(begin, finish - begin);
    }
}
