/*
 * NONE is 0; the other five options follow alphabetically, 1 to 5.
 */
namespace BlackSurvival.Model
{
	public enum ItemOption
	{
		NONE,
		BROKEN,
		HAVE,
		LOW_VETERAN_GRADE,
		NAVI_MATERIAL,
		RECOMMAND
	}
}
