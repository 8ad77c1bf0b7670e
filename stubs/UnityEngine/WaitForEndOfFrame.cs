// Stand-in for UnityEngine.WaitForEndOfFrame (Unity engine): resumes a coroutine at the end of the frame.
namespace UnityEngine
{
	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}
}
