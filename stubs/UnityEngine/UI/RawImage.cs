// Stand-in for UnityEngine.UI.RawImage (Unity engine UI): holds its texture.
namespace UnityEngine.UI
{
	public class RawImage : Graphic
	{
		public Texture texture;
	}
}
