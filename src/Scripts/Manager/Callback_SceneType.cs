/// <summary>
/// Signature for a callback that receives an AcE_UI_SCENE value.
/// </summary>
public delegate void Callback_SceneType(AcE_UI_SCENE type);
