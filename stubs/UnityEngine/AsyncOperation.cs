// Stand-in for UnityEngine.AsyncOperation (Unity engine): a background operation a coroutine can yield on.
using System;

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		bool _isDone;

		public bool isDone { get { return _isDone; } }
		public float progress { get { return isDone ? 1f : 0f; } }
		public bool allowSceneActivation { get; set; } = true;
		public event Action<AsyncOperation> completed;

		internal void Finish()
		{
			_isDone = true;
			completed?.Invoke(this);
		}
	}
}
