namespace BlackSurvival.Model
{
	public enum MembershipType
	{
		EXPERT_RESEARCH_SUPPORT,
		REVIVE
	}
}
