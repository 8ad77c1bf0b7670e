// Stand-in for UnityEngine.Texture2D (Unity engine): a blank texture of a size (no pixels).
namespace UnityEngine
{
	public class Texture2D : Texture
	{
		public Texture2D() { }

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }

		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
	}
}
