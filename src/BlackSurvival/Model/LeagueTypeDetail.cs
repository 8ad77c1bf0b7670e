namespace BlackSurvival.Model
{
	public enum LeagueTypeDetail
	{
		MOUSE,
		FOX
	}
}
