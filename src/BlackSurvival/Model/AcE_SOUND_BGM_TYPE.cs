/*
 * BGM type kept as string constants; SPEC_NORMAL's value is its name.
 */
namespace BlackSurvival.Model
{
	public static class AcE_SOUND_BGM_TYPE
	{
		public const string SPEC_NORMAL = "SPEC_NORMAL";
	}
}
