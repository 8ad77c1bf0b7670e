// Stand-in for UnityEngine.CustomYieldInstruction (Unity engine): a wait that lasts while keepWaiting, checked each frame.
using System.Collections;

namespace UnityEngine
{
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}
}
