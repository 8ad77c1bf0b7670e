namespace BlackSurvival.Model
{
	// 리그: 초식 (생쥐, 토끼, 말·물소·코끼리) 다음이 육식 (여우, 늑대, 사자, 곰, 용). NONE 은 배치 전.
	// League_N 은 구간의 경계: 생쥐는 League_4 까지, 토끼는 League_5~League_9, 말·물소·코끼리는 League_10~League_24 (운영 도구로만 고른다).
	// 점수로 오르내리는 리그는 동물 이름에 단계 숫자 하나 (리그 안에서 맨 위가 1), 이 값의 순서대로: ELEPHANT1 다음이 FOX2.
	public enum League
	{
		NONE,
		MOUSE1 = 3,
		League_4,
		League_5,
		LiteBronze_5 = League_5,
		RABBIT1 = 8,
		League_9,
		League_10,
		ELEPHANT1 = 23,
		League_24,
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
