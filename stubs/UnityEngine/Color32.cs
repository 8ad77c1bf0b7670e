// Stand-in for UnityEngine.Color32 (Unity engine): an RGBA colour of bytes.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Color32
	{
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		static byte Byte(float f) { return (byte)Mathf.RoundToInt(Mathf.Clamp01(f) * 255f); }

		public static implicit operator Color32(Color c) { return new Color32(Byte(c.r), Byte(c.g), Byte(c.b), Byte(c.a)); }
	}
}
