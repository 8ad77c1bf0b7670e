/*
 * Collection sort kinds: NONE 0, ALL 1, through SPECIAL_EFFECT 8.
 */
namespace BlackSurvival.Model
{
	public enum AcE_COLLECTION_SORT_TYPE
	{
		NONE,
		ALL,
		PERIOD,
		ITEM,
		LANTERN,
		VOICE_PACK,
		BGM,
		EMOTICON,
		SPECIAL_EFFECT
	}
}
