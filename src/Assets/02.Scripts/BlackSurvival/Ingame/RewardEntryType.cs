/// <summary>
/// Three reward entry kinds: Count, Gage and Text, in that order.
/// </summary>
public enum RewardEntryType
{
	Count,
	Gage,
	Text
}
