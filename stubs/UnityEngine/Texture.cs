// Stand-in for UnityEngine.Texture (Unity engine): a blank texture placeholder (no pixels).
namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}
}
