/// <summary>
/// Three background bar colours; BLUE, listed first, is the default value.
/// </summary>
public enum BgBarColor
{
	BLUE,
	RED,
	YELLOW
}
