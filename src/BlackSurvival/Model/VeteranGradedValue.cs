namespace BlackSurvival.Model
{
	// 무기 계열 숙련도의 등급 값: 캐릭터에 맞지 않는 계열은 F
	public enum VeteranGradedValue
	{
		F = 55
	}
}
