/// <summary>
/// Placement directions: None first, as the default, then Center and eight edge and corner
/// positions.
/// </summary>
public enum E_DIRECTION
{
	None,
	Bottom,
	BottomLeft,
	BottomRight,
	Center,
	Left,
	Right,
	Top,
	TopLeft,
	TopRight
}
