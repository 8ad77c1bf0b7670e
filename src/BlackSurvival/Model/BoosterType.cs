/*
 * Names booster kinds; numbering starts at 1, so zero matches no member.
 */
namespace BlackSurvival.Model
{
	public enum BoosterType
	{
		GOLD = 1,
		BEARPOINT,
		RANKPOINT,
		CHARACTER_EXP
	}
}
