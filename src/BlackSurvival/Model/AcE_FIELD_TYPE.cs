namespace BlackSurvival.Model
{
	public enum AcE_FIELD_TYPE
	{
		POW_CAMP = (int)FieldType.POWCAMP   // 포로수용소: FieldType 의 지역 번호 그대로
	}
}
