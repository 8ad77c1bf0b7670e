/*
 * Chooses the right Korean particle for a marker such as 을(를) or (을)를 by checking whether the
 * preceding syllable has a final consonant. The marker stays unchanged when that character isn't a
 * Hangul syllable.
 */
using System.Text.RegularExpressions;

/// <summary>
/// 번역문의 "을(를)" 같은 조사 자리를 앞 글자의 받침에 맞춰 하나로 고른다.
/// </summary>
public static class Korean
{
	private static readonly Regex JOSA = new Regex(@"(을|를|이|가|은|는|과|와|아|야|으로|로)\((을|를|이|가|은|는|과|와|아|야|으로|로)\)(?![가-힣])|\((을|이|은|으)\)(를|가|는|로)");

	private static readonly string[][] PAIRS =
	{
		new[] { "을", "를" }, new[] { "이", "가" }, new[] { "은", "는" }, new[] { "과", "와" }, new[] { "아", "야" }, new[] { "으로", "로" },
	};

	public static string ReplaceJosa(this string text)
	{
		if (string.IsNullOrEmpty(text))
			return text;

		return JOSA.Replace(text, m =>
		{
			char prev = m.Index > 0 ? text[m.Index - 1] : ' ';
			foreach (string[] pair in PAIRS)
			{
				string josa = m.Groups[1].Success ? m.Groups[1].Value : m.Groups[4].Value;
				if (pair[0] != josa && pair[1] != josa)
					continue;
				if (prev < '가' || prev > '힣')
					return m.Value;
				// This is the final consonant index of a Hangul syllable: 0 means none, and 8 is
				// ㄹ, which takes 로. For 물, 3900 % 28 = 8.
				int batchim = (prev - '가') % 28;
				bool useFirst = batchim != 0 && !(pair[0] == "으로" && batchim == 8);
				return useFirst ? pair[0] : pair[1];
			}
			return m.Value;
		});
	}
}
