// Stand-in for UnityEngine.Cursor (Unity engine): keeps the lock mode it is given.
namespace UnityEngine
{
	public static class Cursor
	{
		public static CursorLockMode lockState { get; set; }
	}
}
