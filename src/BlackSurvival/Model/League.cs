namespace BlackSurvival.Model
{
	// 리그: 초식 (생쥐, 토끼, 말·물소·코끼리) 다음이 육식 (여우, 늑대, 사자, 곰, 용). 이름 끝의 숫자는 리그 안의 단계.
	// League_N 은 리그가 아니라 구간의 경계: 생쥐는 League_4 까지, 토끼는 League_5~League_9, 말·물소·코끼리는 League_10~League_24.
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
