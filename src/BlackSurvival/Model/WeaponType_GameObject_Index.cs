/*
 * Lists weapon kinds in index order, starting from PUNCH at zero.
 */
namespace BlackSurvival.Model
{
	public enum WeaponType_GameObject_Index
	{
		PUNCH,
		THROW,
		BLUNT,
		BOW,
		BLADE,
		GUN,
		STAB
	}
}
