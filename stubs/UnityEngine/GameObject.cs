// Stand-in for UnityEngine.GameObject (Unity engine): the object model's nodes, with components, activity and Find.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> _all = new List<GameObject>();
		internal readonly List<Component> _components = new List<Component>();
		internal bool _activeSelf = true;
		internal bool _dontDestroy, _asset;
		readonly Transform _transform;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (Type t in components) AddComponent(t);
		}

		internal GameObject(string name, bool raw)
		{
			this.name = name;
			_transform = (Transform)AddComponentRaw(typeof(Transform));
			_all.Add(this);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is accepted here, unlike Unity, which throws when the tag set is not defined
		/// in the project.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool activeSelf { get { return _activeSelf; } }
		public bool activeInHierarchy { get { return _activeSelf && !_asset && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (_activeSelf == value) return;
			bool was = activeInHierarchy;
			_activeSelf = value;
			Activate(this, was);
		}

		internal Component AddComponentRaw(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c._gameObject = this;
			_components.Add(c);
			return c;
		}

		public Component AddComponent(Type type)
		{
			Component c = AddComponentRaw(type);
			if (c is MonoBehaviour mb && activeInHierarchy) mb.Wake();
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public T GetComponent<T>() { return _components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return _components.OfType<T>().ToArray(); }

		IEnumerable<GameObject> Descendants(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (Transform child in _transform._children.ToList())
				foreach (GameObject g in child.gameObject.Descendants(includeInactive))
					yield return g;
		}

		public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return Descendants(includeInactive).SelectMany(g => g._components.OfType<T>()).ToArray(); }

		/// <summary>
		/// Every object up to the root is searched, active or not, unlike Unity, whose
		/// GetComponentInParent returns only components on active objects by default.
		/// </summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = _transform; t != null; t = t.parent)
				foreach (T c in t.gameObject._components.OfType<T>()) return c;
			return default(T);
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool found = false;
			foreach (Component c in _components.ToList())
			{
				if (!(c is MonoBehaviour)) continue;
				for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				{
					MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length <= 1);
					if (m == null) continue;
					found = true;
					MonoBehaviour.Call(c, m, m.GetParameters().Length == 0 ? null : new[] { value });
					break;
				}
			}
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] path = name.TrimStart('/').Split(new[] { '/' }, 2);
				return _all.Where(g => g.name == path[0] && g.activeInHierarchy && (!name.StartsWith("/") || g.transform.parent == null))
					.Select(g => g.transform.Find(path[1])).FirstOrDefault(t => t != null && t.gameObject.activeInHierarchy)?.gameObject;
			}
			return _all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		internal IEnumerable<Object> AllObjects() { yield return this; foreach (Component c in _components) yield return c; }

		// Awake/OnEnable or OnDisable across the subtree whose activity in the hierarchy changed from `was`.
		internal static void Activate(GameObject go, bool was)
		{
			if (go.activeInHierarchy != was) Propagate(go, !was);
		}

		static void Propagate(GameObject g, bool now)
		{
			foreach (MonoBehaviour mb in g._components.OfType<MonoBehaviour>().ToList())
			{
				if (now) mb.Wake();
				else mb.Sleep(true);
			}
			foreach (Animator animator in g._components.OfType<Animator>().Where(a => now && a.enabled))
				animator.PlayClipEvents();
			foreach (Transform child in g._transform._children.ToList())
				if (child.gameObject._activeSelf) Propagate(child.gameObject, now);
		}

		// The objects under a destroyed one stay under it while each is destroyed, as its OnDestroy may read them.
		internal void DestroyNow(bool under = false)
		{
			if (_destroyed) return;
			if (activeInHierarchy)
			{
				_activeSelf = false;
				Activate(this, true);
			}
			foreach (Transform child in _transform._children.ToList()) child.gameObject.DestroyNow(true);
			foreach (Component c in _components.ToList()) c.DestroyNow();
			if (!under)
				_transform.SetParentRaw(null);
			_all.Remove(this);
			_destroyed = true;
		}
	}
}
