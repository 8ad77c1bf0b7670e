// Stand-in for UnityEngine.WaitForSeconds (Unity engine): resumes a coroutine once that much game time has passed.
namespace UnityEngine
{
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float _seconds;

		public WaitForSeconds(float seconds) { _seconds = seconds; }
	}
}
