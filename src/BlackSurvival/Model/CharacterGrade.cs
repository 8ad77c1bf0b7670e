/*
 * Star grades with NONE at zero; Basic is an alias equal to ONE_STAR.
 */
namespace BlackSurvival.Model
{
	public enum CharacterGrade
	{
		NONE,
		ONE_STAR,
		TWO_STAR,
		THREE_STAR,
		FOUR_STAR,
		FIVE_STAR,
		Basic = ONE_STAR
	}
}
