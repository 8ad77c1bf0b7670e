// Stand-in for UnityEngine.ScreenOrientation (Unity engine).
namespace UnityEngine
{
	public enum ScreenOrientation
	{
		AutoRotation = 5
	}
}
