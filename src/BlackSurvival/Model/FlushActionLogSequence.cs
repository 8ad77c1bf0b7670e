/*
 * Enum of two sequence steps: UseField is 0 and UsePassive is 1.
 */
namespace BlackSurvival.Model
{
	public enum FlushActionLogSequence
	{
		UseField,
		UsePassive
	}
}
