/// <summary>
/// A callback that receives a value of any enum type.
/// </summary>
public delegate void Callback_Type(System.Enum type);
