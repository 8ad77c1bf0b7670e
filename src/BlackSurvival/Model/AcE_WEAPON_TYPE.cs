namespace BlackSurvival.Model
{
	public enum AcE_WEAPON_TYPE
	{
		NONE,
		PUNCH,
		BLADE,
		STAB,
		BLUNT,
		THROW,
		BOW,
		GUN,
		BLADE_STAB
	}
}
