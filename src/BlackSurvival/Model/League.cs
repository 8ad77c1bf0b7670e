namespace BlackSurvival.Model
{
	public enum League
	{
		NONE,
		League_4 = 4,
		League_5 = 5,
		LiteBronze_5 = League_5,
		League_9 = 9,
		League_10 = 10,
		ELEPHANT1 = 24,
		League_24 = ELEPHANT1,
		FOX2,
		FOX1,
		WOLF1,
		LION1,
		BEAR1,
		DRAGON1,
		Fox = FOX2,
		Wolf = WOLF1,
		Lion = LION1
	}
}
