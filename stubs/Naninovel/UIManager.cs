// Stand-in for Naninovel.UIManager (Naninovel service): finds the engine's UIs, the components under its root object.
using UnityEngine;

namespace Naninovel
{
	public class UIManager
	{
		private readonly GameObject _root;

		internal UIManager(GameObject root)
		{
			_root = root;
		}

		public T GetUI<T>() where T : class
		{
			return _root.GetComponentInChildren<T>(true);
		}
	}
}
