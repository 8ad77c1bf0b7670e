// Stand-in for UnityEngine.AnimatorStateInfo (Unity engine): the state an Animator was told to play, already at its end.
namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		readonly string _name;

		internal AnimatorStateInfo(string name) { _name = name; }

		public bool IsName(string name) { return _name == name; }
		public float normalizedTime { get { return 1f; } }
		public float length { get { return 0f; } }
	}
}
