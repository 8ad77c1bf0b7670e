namespace BlackSurvival.Model
{
	public enum WeaponType
	{
		NONE
	}
}
