namespace BlackSurvival.Model
{
	public enum QuestTarget
	{
		AGLAIA_PAID
	}
}
