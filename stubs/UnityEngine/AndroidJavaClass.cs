// Stand-in for UnityEngine.AndroidJavaClass (Unity engine): no Android here (see AndroidJavaObject).
namespace UnityEngine
{
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
