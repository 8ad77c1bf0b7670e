// Stand-in for UnityEngine.WaitUntil (Unity engine): a wait that lasts until its condition holds, checked each frame.
using System;

namespace UnityEngine
{
	public sealed class WaitUntil : CustomYieldInstruction
	{
		private readonly Func<bool> _predicate;

		public WaitUntil(Func<bool> predicate) { _predicate = predicate; }

		public override bool keepWaiting { get { return !_predicate(); } }
	}
}
