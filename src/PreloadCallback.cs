/// <summary>
/// A callback that gets a loaded object together with its name and preload type.
/// </summary>
public delegate void PreloadCallback(string name, AcE_PRELOAD_TYPE type, UnityEngine.Object obj);
