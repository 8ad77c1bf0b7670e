namespace BlackSurvival.Model
{
	// 리그: 초식 (생쥐, 토끼, 말·물소·코끼리) 다음이 육식 (여우, 늑대, 사자, 곰, 용). NONE 은 배치 전.
	// League_N 은 구간의 경계이자 그 리그의 한 단계: 생쥐는 League_4 까지, 토끼는 League_5~League_9, 말·물소·코끼리는 League_10~League_24.
	// 오르는 차례와 단계 (리그 안에서 맨 위가 1)는 리그 테이블 (league.json)의 점수 순: 코끼리는 League_24 위가 ELEPHANT1, 그 다음이 FOX2.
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
