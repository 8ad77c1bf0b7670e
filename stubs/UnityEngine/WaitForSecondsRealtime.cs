// Stand-in for UnityEngine.WaitForSecondsRealtime (Unity engine): resumes a coroutine after unscaled time.
namespace UnityEngine
{
	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		readonly float _until;

		public WaitForSecondsRealtime(float time) { _until = Time.realtimeSinceStartup + time; }

		public override bool keepWaiting { get { return Time.realtimeSinceStartup < _until; } }
	}
}
