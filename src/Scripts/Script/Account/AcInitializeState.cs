/// <summary>
/// Outcome of an initialization; FAILED makes GetPurchasableIAPItem return null.
/// </summary>
public enum AcInitializeState
{
	FAILED,
	SUCCESS
}
