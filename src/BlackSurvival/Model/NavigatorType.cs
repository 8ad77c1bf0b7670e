/*
 * Two navigator modes: EquipImmediately is 0 and ProduceImmediately is 1.
 */
namespace BlackSurvival.Model
{
	public enum NavigatorType
	{
		EquipImmediately,
		ProduceImmediately
	}
}
