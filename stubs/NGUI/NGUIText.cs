// Stand-in for NGUI's NGUIText: text helpers on plain strings (symbol stripping, printed size with a fixed-width
// measure, since no font is rasterised).
using System.Text;
using UnityEngine;

public static class NGUIText
{
	public enum Alignment { Automatic, Left, Center }

	public static string StripSymbols(string text)
	{
		if (string.IsNullOrEmpty(text)) return text;
		StringBuilder sb = new StringBuilder(text.Length);
		for (int i = 0; i < text.Length; ++i)
		{
			if (text[i] == '[')
			{
				int end = text.IndexOf(']', i);
				if (end > i && IsSymbol(text.Substring(i + 1, end - i - 1)))
				{
					i = end;
					continue;
				}
			}
			sb.Append(text[i]);
		}
		return sb.ToString();
	}

	internal static bool IsSymbol(string inner)
	{
		if (inner == "-" || inner == "/url") return true;
		string tag = inner.StartsWith("/") ? inner.Substring(1) : inner;
		if (tag == "b" || tag == "i" || tag == "u" || tag == "s" || tag == "sub" || tag == "sup" || tag == "c") return true;
		if (tag.StartsWith("url=")) return true;
		if (tag.Length != 2 && tag.Length != 6 && tag.Length != 8) return false;
		foreach (char ch in tag)
			if (!System.Uri.IsHexDigit(ch)) return false;
		return true;
	}

	// Each character counts half the font size, a full-width (CJK) one the whole size; lines wrap at maxWidth (0: none).
	public static Vector2 CalculatePrintedSize(string text, int fontSize, int spacingX, int spacingY, int maxWidth)
	{
		if (string.IsNullOrEmpty(text)) return Vector2.zero;
		float width = 0f, line = 0f;
		int lines = 1;
		foreach (char ch in text)
		{
			if (ch == '\n')
			{
				++lines;
				line = 0f;
				continue;
			}
			float w = (ch >= 0x1100 ? fontSize : fontSize * 0.5f) + spacingX;
			if (maxWidth > 0 && line > 0f && line + w > maxWidth)
			{
				++lines;
				line = 0f;
			}
			line += w;
			width = Mathf.Max(width, line);
		}
		return new Vector2(width, lines * fontSize + (lines - 1) * spacingY);
	}
}
