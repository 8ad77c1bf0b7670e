/*
 * Two notice kinds: AGLAIA_PASS is 0 and PROMOTION is 1.
 */
namespace BlackSurvival.Model
{
	public enum NoticeType
	{
		AGLAIA_PASS,
		PROMOTION
	}
}
