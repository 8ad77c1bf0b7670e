// Stand-in for UnityEngine.AnimationClip (Unity engine): a clip placeholder.
namespace UnityEngine
{
	public class AnimationClip : Object
	{
	}
}
