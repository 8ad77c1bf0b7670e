/*
 * Skin types as int constants, not an enum; BASIC is 0.
 */
namespace BlackSurvival.Model
{
	public static class AcE_SKIN_TYPE
	{
		public const int BASIC = 0;
	}
}
