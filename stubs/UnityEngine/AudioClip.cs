// Stand-in for UnityEngine.AudioClip (Unity engine): a sound placeholder (no samples).
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}
}
