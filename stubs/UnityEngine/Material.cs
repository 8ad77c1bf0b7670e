// Stand-in for UnityEngine.Material (Unity engine): a shader and the property values set on it.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<string, object> _values = new Dictionary<string, object>();

		public Material(Shader shader) { this.shader = shader; }

		public Material(Material source)
		{
			shader = source.shader;
			_values = new Dictionary<string, object>(source._values);
		}

		public Shader shader { get; set; }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

		/// <summary>
		/// This tells only whether a value was set here, while Unity's HasProperty asks whether the
		/// shader declares the property, set or not.
		/// </summary>
		public bool HasProperty(string name) { return _values.ContainsKey(name); }
		public void SetFloat(string name, float value) { _values[name] = value; }
		public float GetFloat(string name) { return _values.TryGetValue(name, out object v) ? (float)v : 0f; }
		public void SetColor(string name, Color value) { _values[name] = value; }
		public Color GetColor(string name) { return _values.TryGetValue(name, out object v) ? (Color)v : Color.white; }
		public void SetTexture(string name, Texture value) { _values[name] = value; }
		public Texture GetTexture(string name) { return _values.TryGetValue(name, out object v) ? (Texture)v : null; }
	}
}
