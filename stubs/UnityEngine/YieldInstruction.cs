// Stand-in for UnityEngine.YieldInstruction (Unity engine): what a coroutine may yield to wait.
namespace UnityEngine
{
	public class YieldInstruction
	{
	}
}
