/*
 * Six borders: NONE is 0, then FOX through DRAGON take 1 to 5.
 */
namespace BlackSurvival.Model
{
	public enum LeagueBorder
	{
		NONE,
		FOX,
		WOLF,
		LION,
		BEAR,
		DRAGON
	}
}
