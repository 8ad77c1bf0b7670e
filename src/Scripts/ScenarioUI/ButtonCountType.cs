/// <summary>
/// Three button-count choices, with underlying values 0, 1 and 2.
/// </summary>
public enum ButtonCountType
{
	ONE,
	ONE_BUTTON,
	TWO
}
