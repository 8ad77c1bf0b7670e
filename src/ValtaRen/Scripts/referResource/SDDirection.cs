/// <summary>
/// Eight compass directions plus NONE; RoomWallState reads a wall's side from it.
/// </summary>
public enum SDDirection
{
	NONE,
	DOWN,
	DOWN_LEFT,
	DOWN_RIGHT,
	LEFT,
	RIGHT,
	UP,
	UP_LEFT,
	UP_RIGHT
}
