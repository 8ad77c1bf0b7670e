/*
 * Three loadable kinds: NONE is 0, ARROW is 1 and BULLET is 2.
 */
namespace BlackSurvival.Model
{
	public enum LoadableType
	{
		NONE,
		ARROW,
		BULLET
	}
}
