/// <summary>
/// Four cursor move directions: up, down, left and right.
/// </summary>
public enum CursorMover
{
	UP,
	DOWN,
	LEFT,
	RIGHT
}
