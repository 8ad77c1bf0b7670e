// Stand-in for UnityEngine.Events.UnityAction (Unity engine): the callbacks of UnityEvent and SceneManager.
namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}
