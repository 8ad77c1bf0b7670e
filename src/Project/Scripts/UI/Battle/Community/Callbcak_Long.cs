/// <summary>
/// A callback delegate that receives one long value.
/// </summary>
public delegate void Callbcak_Long(long value);
