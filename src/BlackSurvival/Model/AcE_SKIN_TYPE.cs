namespace BlackSurvival.Model
{
	public enum AcE_SKIN_TYPE
	{
		BASIC
	}
}
