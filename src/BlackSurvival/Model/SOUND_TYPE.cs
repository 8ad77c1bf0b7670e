/*
 * Single-member enum whose only value, CHARACTER, is 0.
 */
namespace BlackSurvival.Model
{
	public enum SOUND_TYPE
	{
		CHARACTER
	}
}
