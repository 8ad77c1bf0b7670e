// Stand-in for UnityEngine.TextureFormat (Unity engine).
namespace UnityEngine
{
	public enum TextureFormat
	{
		RGB24 = 3
	}
}
