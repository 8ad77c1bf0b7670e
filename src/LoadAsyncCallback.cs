/// <summary>
/// Callback type for async loading; it receives a name, the loaded object and an extra parameter.
/// </summary>
public delegate void LoadAsyncCallback(string name, UnityEngine.Object obj, object param);
