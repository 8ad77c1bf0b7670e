// Stand-in for UnityEngine.UI.Image (Unity engine UI): holds its sprite and draw type.
namespace UnityEngine.UI
{
	public class Image : Graphic
	{
		public enum Type
		{
			Simple,
			Sliced
		}

		public Sprite sprite;
		public Type type;
	}
}
