// Stand-in for UnityEngine.CursorLockMode (Unity engine).
namespace UnityEngine
{
	public enum CursorLockMode
	{
		None,
		Locked,
		Confined
	}
}
