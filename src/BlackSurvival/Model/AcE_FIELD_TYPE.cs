namespace BlackSurvival.Model
{
	public enum AcE_FIELD_TYPE
	{
		POW_CAMP
	}
}
