// Stand-in for UnityEngine.Sprite (Unity engine): a texture's area, no pixels.
namespace UnityEngine
{
	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { texture = texture, rect = rect, name = texture?.name };
		}
	}
}
