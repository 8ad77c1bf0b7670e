namespace BlackSurvival.Model
{
	public enum ChatType
	{
		NONE,
		DEADWORD,
		Emoji,
		Hacking,
		NOTICE,
		Public,
		SHOUT,
		TALK,
		TEAM
	}
}
