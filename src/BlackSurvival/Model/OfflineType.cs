/*
 * Single-member enum whose only value, NONE, is 0.
 */
namespace BlackSurvival.Model
{
	public enum OfflineType
	{
		NONE
	}
}
