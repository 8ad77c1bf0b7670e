// Stand-in for Unity engine's object copy behind Object.Instantiate: the hierarchy, its components and their
// serialized fields (public or [SerializeField]; every field of an engine stand-in), references into the copy remapped.
// A field of a kind Unity does not serialize (a Dictionary, a HashSet, a Queue) keeps what the copy's own constructor gave it;
// a reference to an engine object (a Transform too, though it enumerates its children) is serialized.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		static readonly Assembly _engine = typeof(Object).Assembly;
		static readonly HashSet<Type> _bases = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(GameObject) };

		internal static GameObject CopyHierarchy(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject dst = new GameObject(src.name, false);
			dst._activeSelf = src._activeSelf;
			dst.tag = src.tag;
			dst.layer = src.layer;
			map[src] = dst;
			map[src.transform] = dst.transform;
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.localRotation = src.transform.localRotation;
			dst.transform.localScale = src.transform.localScale;
			foreach (Component c in src._components)
			{
				if (c is Transform) continue;
				Component copy = dst.AddComponentRaw(c.GetType());
				if (c is Behaviour b) ((Behaviour)copy)._enabled = b._enabled;
				map[c] = copy;
			}
			foreach (Transform child in src.transform._children)
				CopyHierarchy(child.gameObject, map).transform.SetParentRaw(dst.transform);
			return dst;
		}

		internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth = 0)
		{
			for (Type t = src.GetType(); t != null && t != typeof(object) && !_bases.Contains(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType)
						&& (f.IsPublic || f.IsDefined(typeof(SerializeFieldAttribute)) || t.Assembly == _engine) && (t.Assembly == _engine || Serialized(f.FieldType)))
						f.SetValue(dst, Clone(f.GetValue(src), map, depth));
		}

		static bool Serialized(Type type)
		{
			return !typeof(IEnumerable).IsAssignableFrom(type) || typeof(Object).IsAssignableFrom(type) || type == typeof(string) || type.IsArray
				|| type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
		}

		static object Clone(object value, Dictionary<Object, Object> map, int depth)
		{
			if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			if (value == null || value is string || value.GetType().IsValueType || depth > 10) return value;
			if (value is Array a)
			{
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(Clone(a.GetValue(i), map, depth + 1), i);
				return copy;
			}
			Type type = value.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value) copy.Add(Clone(item, map, depth + 1));
				return copy;
			}
			if (type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly)
			{
				object copy = RuntimeHelpers.GetUninitializedObject(type);
				CopyFields(value, copy, map, depth + 1);
				return copy;
			}
			return value;
		}
	}
}
