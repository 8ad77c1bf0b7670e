/*
 * Parses a hex colour string into a Color, using alpha 255 unless eight hex digits are given.
 */
using System.Globalization;
using UnityEngine;

public static class ColorHandler
{
	// "#RRGGBB" 또는 "#RRGGBBAA"
	public static Color HexadecimalToColor(string hex)
	{
		hex = hex.TrimStart('#');
		// Example: "#FF000080" gives alpha 0x80 = 128, and "#FF0000" gives 255.
		byte a = hex.Length >= 8 ? byte.Parse(hex.Substring(6, 2), NumberStyles.HexNumber) : (byte)255;
		return new Color32(byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber), byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber),
			byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber), a);
	}
}
