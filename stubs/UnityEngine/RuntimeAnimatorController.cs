// Stand-in for UnityEngine.RuntimeAnimatorController (Unity engine): a controller placeholder without clips.
namespace UnityEngine
{
	public class RuntimeAnimatorController : Object
	{
		public AnimationClip[] animationClips { get { return new AnimationClip[0]; } }
	}
}
