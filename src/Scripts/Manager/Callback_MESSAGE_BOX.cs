/// <summary>
/// Signature for a callback that receives an AcE_MESSAGE_BOX_CONFIRM_TYPE value.
/// </summary>
public delegate void Callback_MESSAGE_BOX(AcE_MESSAGE_BOX_CONFIRM_TYPE type);
