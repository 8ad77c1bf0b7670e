/// <summary>
/// Four lab keys, LAB_0 to LAB_3, with values 0 to 3.
/// </summary>
public enum AcE_LAB_KEY
{
	LAB_0,
	LAB_1,
	LAB_2,
	LAB_3
}
