// Stand-in for UnityEngine.ColorUtility (Unity engine): HTML colour strings.
using System.Globalization;

namespace UnityEngine
{
	public static class ColorUtility
	{
		public static string ToHtmlStringRGB(Color color)
		{
			Color32 c = color;
			return string.Format("{0:X2}{1:X2}{2:X2}", c.r, c.g, c.b);
		}

		public static bool TryParseHtmlString(string htmlString, out Color color)
		{
			color = new Color(0f, 0f, 0f, 1f);
			string hex = htmlString == null || !htmlString.StartsWith("#") ? null : htmlString.Substring(1);
			// Only #RRGGBB and #RRGGBBAA parse here; Unity also accepts #RGB, #RGBA and colour
			// names such as red.
			if (hex == null || (hex.Length != 6 && hex.Length != 8) || !uint.TryParse(hex, NumberStyles.HexNumber, null, out uint v)) return false;
			if (hex.Length == 6) v = (v << 8) | 0xFF;
			color = new Color32((byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v);
			return true;
		}
	}
}
