// Stand-in for UnityEngine.Resources (Unity engine): no assets ship here. A prefab load gives an empty GameObject
// of that name (with the component asked for); a texture, sprite, font, sound or text is a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<(string, Type), Object> _loaded = new Dictionary<(string, Type), Object>();

		internal static Object Placeholder(string path, Type type)
		{
			if (_loaded.TryGetValue((path, type), out Object asset)) return asset;
			string name = Path.GetFileNameWithoutExtension(path);
			if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject prefab = new GameObject(name, true);
				GameObject._all.Remove(prefab);
				asset = !typeof(Component).IsAssignableFrom(type) ? prefab : type == typeof(Transform) ? prefab.transform : prefab.AddComponentRaw(type);
			}
			else
			{
				asset = (Object)Activator.CreateInstance(type, true);
				asset.name = name;
			}
			return _loaded[(path, type)] = asset;
		}

		public static Object Load(string path) { return Placeholder(path, typeof(Object)); }
		public static Object Load(string path, Type systemTypeInstance) { return Placeholder(path, systemTypeInstance); }
		public static T Load<T>(string path) where T : Object { return (T)Placeholder(path, typeof(T)); }
		public static Object[] LoadAll(string path) { return new Object[0]; }

		public static AsyncOperation UnloadUnusedAssets()
		{
			AsyncOperation op = new AsyncOperation();
			op.Finish();
			return op;
		}
	}
}
