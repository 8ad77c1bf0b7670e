// Stand-in for UnityEngine.WaitForFixedUpdate (Unity engine): resumes a coroutine on the next frame (one fixed step a frame here).
namespace UnityEngine
{
	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}
}
