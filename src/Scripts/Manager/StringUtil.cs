using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// 글자/숫자 표시와 입력 검사
/// </summary>
public static class StringUtil
{
	public static string Coloring(Color32 color, string text)
	{
		return string.Format("[{0:X2}{1:X2}{2:X2}]{3}[-]", color.r, color.g, color.b, text);
	}

	// 1234567 -> 1,234,567
	public static string GetNumberToDigit(long number)
	{
		return number.ToString("#,0", CultureInfo.InvariantCulture);
	}

	public static string GetNumberToDecimalPlace(float number, int decimalPlace)
	{
		return number.ToString("F" + decimalPlace, CultureInfo.InvariantCulture);
	}

	// 숫자 0-9만 (전각 숫자는 뺀다)
	public static string ExtractNumb(string text)
	{
		return new string((text ?? string.Empty).Where(c => c >= '0' && c <= '9').ToArray());
	}

	// 이름 끝의 "_번호"
	public static string GetLastIndexString(string text)
	{
		return text.Substring(text.LastIndexOf('_') + 1);
	}

	// 긴 이름은 maxLength 글자 뒤에서 한 번 줄을 바꾼다.
	public static string GetAddedFirstNewLine(this string text, int maxLength)
	{
		if (string.IsNullOrEmpty(text) || text.Length <= maxLength)
			return text;
		return text.Substring(0, maxLength) + "\n" + text.Substring(maxLength);
	}

	// 가운데 정렬 라벨의 글자 끝 바로 오른쪽(또는 왼쪽) 자리
	public static Vector3 GetAddPositionXByLastWorldPostionOfFrontUILabelInPivotCenter(Transform labelTransform, bool isRight, float space)
	{
		UILabel label = labelTransform.GetComponent<UILabel>();
		float half = label != null ? label.width * 0.5f : 0f;
		Vector3 pos = labelTransform.localPosition;
		pos.x += isRight ? half + space : -(half + space);
		return pos;
	}

	public static bool IsIncludedLineFeed(string text)
	{
		return text.IndexOf('\n') >= 0 || text.IndexOf('\r') >= 0;
	}

	public static bool IsIncludedSpaceChar(string text)
	{
		return text.Any(char.IsWhiteSpace);
	}

	// ANSI 기준 길이: 한글 같은 넓은 글자는 2
	public static bool IsOverSizeANSI(string text, int maxSize)
	{
		return text.Sum(c => c < 128 ? 1 : 2) > maxSize;
	}

	// 글자와 숫자만
	public static bool IsVaildStr(string text)
	{
		return !string.IsNullOrEmpty(text) && text.All(char.IsLetterOrDigit);
	}

	// 특수문자가 들어 있으면 true
	public static bool IsValidSpeech(string text)
	{
		return !string.IsNullOrEmpty(text) && text.Any(c => !char.IsLetterOrDigit(c) && !char.IsWhiteSpace(c));
	}
}
