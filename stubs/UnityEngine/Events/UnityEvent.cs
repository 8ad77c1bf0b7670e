// Stand-in for UnityEngine.Events.UnityEvent (Unity engine): a list of listeners invoked in order.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		readonly List<UnityAction> _listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { _listeners.Add(call); }
		public void RemoveListener(UnityAction call) { _listeners.Remove(call); }
		public void RemoveAllListeners() { _listeners.Clear(); }
		/// <summary>
		/// Only listeners added in code are called here; unlike Unity, there are no persistent
		/// listeners set in the inspector.
		/// </summary>
		public void Invoke() { foreach (UnityAction call in _listeners.ToArray()) call(); }
	}

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> _listeners = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) { _listeners.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { _listeners.Remove(call); }
		public void RemoveAllListeners() { _listeners.Clear(); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in _listeners.ToArray()) call(arg0); }
	}
}
