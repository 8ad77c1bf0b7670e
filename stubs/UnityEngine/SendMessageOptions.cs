// Stand-in for UnityEngine.SendMessageOptions (Unity engine).
namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}
}
