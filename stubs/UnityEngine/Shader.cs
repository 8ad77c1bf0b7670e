// Stand-in for UnityEngine.Shader (Unity engine): a shader known by name only.
namespace UnityEngine
{
	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}
}
