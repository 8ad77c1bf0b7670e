/*
 * Single-member enum whose only value, GO, is 0.
 */
namespace BlackSurvival.Model
{
	public enum LocationType
	{
		GO
	}
}
