namespace BlackSurvival.Model
{
	public enum WeaponType_GameObject_Index
	{
		PUNCH,
		BLADE,
		STAB,
		BLUNT,
		THROW,
		BOW,
		GUN
	}
}
