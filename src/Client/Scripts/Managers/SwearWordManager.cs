/*
 * Screens nicknames and chat against a word list read from an assembly resource. The list loads
 * lazily on first access through p_words and then stays cached on the instance. Entries are
 * trimmed and lowercased, and blank lines and lines starting with # are dropped. Checks lowercase
 * the input with the invariant culture and look for ordinal substrings, so a word also matches
 * inside longer words. CheckAndReplaceChat masks each occurrence with the same number of
 * asterisks.
 */
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 닉네임, 채팅, 방송 제목의 욕설을 게임에 포함된 목록으로 거른다.
/// </summary>
public class SwearWordManager : SingletonMonoBehaviour<SwearWordManager>
{
    private const string WORD_LIST_RESOURCE = "SwearWords.txt";

    private List<string> _words;

    private List<string> p_words
    {
        get
        {
            if (_words == null)
                _words = LoadWords();
            return _words;
        }
    }

    private static List<string> LoadWords()
    {
        List<string> words = new List<string>();
        using (Stream stream = typeof(SwearWordManager).Assembly.GetManifestResourceStream(WORD_LIST_RESOURCE))
        using (StreamReader reader = new StreamReader(stream))
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                line = line.Trim().ToLowerInvariant();
                if (line.Length > 0 && !line.StartsWith("#"))
                    words.Add(line);
            }
        }
        return words;
    }

    private bool ContainsSwearWord(string text)
    {
        if (string.IsNullOrEmpty(text))
            return false;
        string lower = text.ToLowerInvariant();
        // Exists stops at the first word found, and an empty list gives false.
        return p_words.Exists(word => lower.Contains(word, System.StringComparison.Ordinal));
    }

    // 닉네임은 띄어쓰기로 피해 가지 못하게 공백을 뺀다.
    public bool IsSwearWordNickName(string nickname)
    {
        return nickname != null && ContainsSwearWord(nickname.Replace(" ", string.Empty));
    }

    public bool IsSwearWordChat(string text)
    {
        return ContainsSwearWord(text);
    }

    public string CheckAndReplaceChat(string text)
    {
        if (string.IsNullOrEmpty(text))
            return text;
        foreach (string word in p_words)
        {
            int index;
            // The search runs on a fresh lowercased copy on each pass, while splicing keeps the
            // original casing outside the match. For example, word "ab" in "xABy" is found at
            // index 1 and gives "x**y".
            while ((index = text.ToLowerInvariant().IndexOf(word, System.StringComparison.Ordinal)) >= 0)
                text = text.Substring(0, index) + new string('*', word.Length) + text.Substring(index + word.Length);
        }
        return text;
    }
}
