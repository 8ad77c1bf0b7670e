// Stand-in for UnityEngine.AsyncOperation (Unity engine): a background operation a coroutine can yield on.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; private set; }
		public bool allowSceneActivation { get; set; } = true;

		internal void Finish() { isDone = true; }
	}
}
