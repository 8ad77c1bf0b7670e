/*
 * Four product labels declared alphabetically, from EASY at 0.
 */
namespace BlackSurvival.Model
{
	public enum NewProductType
	{
		EASY,
		NEW,
		SPECIAL,
		UPDATED
	}
}
