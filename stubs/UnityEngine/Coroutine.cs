// Stand-in for UnityEngine.Coroutine (Unity engine): a running coroutine, stepped by EngineLoop; nested IEnumerators
// run in place, other yields wait (null: a frame, WaitForSeconds, WaitForEndOfFrame, Coroutine, AsyncOperation).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour _owner;
		internal readonly IEnumerator _root;
		internal string _methodName;
		readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
		object _wait;
		float _until;
		int _frame;
		internal bool _done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			_owner = owner;
			_root = routine;
			_stack.Push(routine);
		}

		internal void Stop()
		{
			_done = true;
			EngineLoop._coroutines.Remove(this);
		}

		internal bool Ready(bool endOfFrame)
		{
			if (_done) return false;
			if (_wait is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame || _frame == Time.frameCount) return false;
			if (_wait is WaitForSeconds) return Time.time >= _until;
			if (_wait is Coroutine c) return c._done;
			if (_wait is AsyncOperation op) return op.isDone;
			return true;
		}

		internal void Resume()
		{
			while (!_done)
			{
				IEnumerator top = _stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogException(e);
					Stop();
					return;
				}
				if (!more)
				{
					_stack.Pop();
					if (_stack.Count == 0) Stop();
					continue;
				}
				if (top.Current is IEnumerator nested)
				{
					_stack.Push(nested);
					continue;
				}
				_wait = top.Current;
				_frame = Time.frameCount;
				if (_wait is WaitForSeconds w) _until = Time.time + w._seconds;
				return;
			}
		}
	}
}
