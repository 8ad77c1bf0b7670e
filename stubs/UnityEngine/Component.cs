// Stand-in for UnityEngine.Component (Unity engine): a part of a GameObject, forwarding the lookups to it.
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject _gameObject;

		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject.transform; } }
		public override string name { get { return _gameObject.name; } set { _gameObject.name = value; } }
		public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }

		public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return _gameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return _gameObject.GetComponentInParent<T>(); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { _gameObject.SendMessage(methodName, value, options); }

		internal virtual void DestroyNow()
		{
			if (_destroyed) return;
			if (this is MonoBehaviour mb)
			{
				mb.Sleep(true);
				if (mb._awoken) MonoBehaviour.Call(mb, "OnDestroy");
				EngineLoop._behaviours.Remove(mb);
			}
			_gameObject._components.Remove(this);
			_destroyed = true;
		}
	}
}
