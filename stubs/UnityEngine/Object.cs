// Stand-in for UnityEngine.Object (Unity engine): names, the null of a destroyed object, Instantiate, Destroy, Find.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		static int _nextId;
		readonly int _id = ++_nextId;
		internal bool _destroyed;
		string _name;

		public virtual string name { get { return _name; } set { _name = value; } }

		/// <summary>
		/// The short type name is used here, so a cube gives "Cube (GameObject)", where Unity
		/// writes the full name, "Cube (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		public override bool Equals(object other) { return this == other as Object; }
		public override int GetHashCode() { return _id; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o._destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent); }
		public static Object Instantiate(Object original) { return Clone(original, null); }
		public static Object Instantiate(Object original, Transform parent) { return Clone(original, parent); }

		static Object Clone(Object original, Transform parent)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject ?? (original as Component)?.gameObject;
			if (go == null)
			{
				Object copy = (Object)Activator.CreateInstance(original.GetType());
				Cloner.CopyFields(original, copy, new Dictionary<Object, Object>());
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = Cloner.CopyHierarchy(go, map);
			clone.name = go.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map.ToList())
				Cloner.CopyFields(pair.Key, pair.Value, map);
			clone.transform.SetParentRaw(parent);
			GameObject.Activate(clone, false);
			return map[original];
		}

		public static void Destroy(Object obj, float t = 0f)
		{
			if (!IsNull(obj)) EngineLoop.DestroyLater(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj)) return;
			if (obj is GameObject go) go.DestroyNow();
			else if (obj is Component c) c.DestroyNow();
			else obj._destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject._dontDestroy = true;
		}

		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

		public static Object[] FindObjectsOfType(Type type)
		{
			return GameObject._all.Where(g => g.activeInHierarchy)
				.SelectMany(g => g.AllObjects())
				.Where(type.IsInstanceOfType).ToArray();
		}
	}
}
