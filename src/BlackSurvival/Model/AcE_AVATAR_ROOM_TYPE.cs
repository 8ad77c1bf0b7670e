namespace BlackSurvival.Model
{
	// 아바타 연구실 번호 (1 ~ 9), 콤보 박스의 "+" (연구실 추가)는 ROOM_EMPTY
	public enum AcE_AVATAR_ROOM_TYPE
	{
		ROOM_EMPTY,
		ROOM_1
	}
}
