// Stand-in for UnityEngine.AnimatorControllerParameter (Unity engine): a parameter of an Animator, by name.
namespace UnityEngine
{
	public class AnimatorControllerParameter
	{
		public string name { get; set; }
	}
}
