/*
 * Viewer kinds: NONE 0, then AVATAR, BACKGROUND, FURNITURE 1 to 3.
 */
namespace BlackSurvival.Model
{
	public enum AcE_VIEWER_TYPE
	{
		NONE,
		AVATAR,
		BACKGROUND,
		FURNITURE
	}
}
