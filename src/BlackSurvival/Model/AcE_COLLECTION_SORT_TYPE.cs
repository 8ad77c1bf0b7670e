namespace BlackSurvival.Model
{
	public enum AcE_COLLECTION_SORT_TYPE
	{
		NONE,
		ALL,
		BGM,
		EMOTICON,
		ITEM,
		LANTERN,
		PERIOD,
		SPECIAL_EFFECT,
		VOICE_PACK
	}
}
