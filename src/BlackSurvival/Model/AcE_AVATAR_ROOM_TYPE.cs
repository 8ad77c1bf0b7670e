namespace BlackSurvival.Model
{
	public enum AcE_AVATAR_ROOM_TYPE
	{
		ROOM_1,
		ROOM_EMPTY
	}
}
