/// <summary>
/// Five ban keys, BAN_1 to BAN_5, with indices 0 to 4.
/// </summary>
public enum AcE_BAN_KEY
{
	BAN_1,
	BAN_2,
	BAN_3,
	BAN_4,
	BAN_5
}
