// Stand-in for UnityEngine.Behaviour (Unity engine): a component that can be enabled and disabled.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (this is MonoBehaviour mb && gameObject.activeInHierarchy)
				{
					if (value) mb.Wake();
					else mb.Sleep(false);
				}
			}
		}

		public bool isActiveAndEnabled { get { return _enabled && !_destroyed && gameObject.activeInHierarchy; } }
	}
}
