// Stand-in for UnityEngine.AndroidJavaObject (Unity engine): no Android here: calls do nothing, getters give defaults.
namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public AndroidJavaObject(string className, params object[] args) { }

		public T GetStatic<T>(string fieldName) { return default(T); }
	}
}
