/*
 * Stream concept kinds: chat, rank or fun, numbered from zero.
 */
namespace BlackSurvival.Model
{
	public enum ConceptType
	{
		CHAT,
		RANK,
		FUN
	}
}
