/// <summary>
/// Signature for a callback that receives a single float value.
/// </summary>
public delegate void Callback_Float(float value);
