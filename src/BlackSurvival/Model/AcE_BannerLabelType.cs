/*
 * Four banner label kinds, valued 0 through 3 in order.
 */
namespace BlackSurvival.Model
{
	public enum AcE_BannerLabelType
	{
		DESCRIPTION,
		PROMOTION,
		TITLE,
		WORTH
	}
}
