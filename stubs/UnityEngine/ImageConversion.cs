// Stand-in for UnityEngine.ImageConversion (Unity engine): LoadImage takes a PNG's size into the texture (no pixels).
namespace UnityEngine
{
	public static class ImageConversion
	{
		public static bool LoadImage(this Texture2D tex, byte[] data)
		{
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			tex.width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			tex.height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			return true;
		}
	}
}
