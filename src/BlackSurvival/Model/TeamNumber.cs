namespace BlackSurvival.Model
{
	public enum TeamNumber
	{
		NONE,
		BLUE,
		RED
	}
}
