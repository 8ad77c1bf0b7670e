/*
 * Three result phases: END_RESULT is 0, MIDDLE_RESULT is 1 and MIDDLE_RESULT_2 is 2.
 */
namespace BlackSurvival.Model
{
	public enum PhaseDetail
	{
		END_RESULT,
		MIDDLE_RESULT,
		MIDDLE_RESULT_2
	}
}
