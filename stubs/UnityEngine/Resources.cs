// Stand-in for UnityEngine.Resources (Unity engine): no assets ship here. A prefab load gives an empty, inactive
// asset GameObject of that name (the same one for the same path, so the host may fill it before the game loads it);
// a texture, sprite, font, sound or text is a blank placeholder, but for the text files and story scripts the game ships
// in its own Resources folder (the game assembly's resources named "Resources/<name>.<extension>").
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, GameObject> _prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<(string, Type), Object> _assets = new Dictionary<(string, Type), Object>();

		static Object Placeholder(string path, Type type)
		{
			string name = Path.GetFileNameWithoutExtension(path);
			if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				if (!_prefabs.TryGetValue(path, out GameObject prefab))
				{
					prefab = _prefabs[path] = new GameObject(name, true) { _asset = true };
					GameObject._all.Remove(prefab);
				}
				if (!typeof(Component).IsAssignableFrom(type)) return prefab;
				return prefab._components.FirstOrDefault(type.IsInstanceOfType) ?? prefab.AddComponent(type);
			}
			if (!_assets.TryGetValue((path, type), out Object asset))
			{
				asset = _assets[(path, type)] = type == typeof(TextAsset) && Shipped(path) is string text ? new TextAsset(text)
					: type == typeof(Naninovel.ScriptAsset) ? new Naninovel.ScriptAsset { ScriptText = Shipped(path) } : (Object)Activator.CreateInstance(type, true);
				asset.name = name;
			}
			return asset;
		}

		static string Shipped(string path)
		{
			foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
				foreach (string resource in assembly.IsDynamic ? new string[0] : assembly.GetManifestResourceNames())
					if (resource.StartsWith("Resources/") && (Path.ChangeExtension(resource, null) == "Resources/" + path || resource == "Resources/" + path))
						using (var reader = new StreamReader(assembly.GetManifestResourceStream(resource)))
							return reader.ReadToEnd();
			return null;
		}

		internal static void Clear()
		{
			_prefabs.Clear();
			_assets.Clear();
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
