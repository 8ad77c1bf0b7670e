/*
 * Only NONE, which is 0 and therefore the default value.
 */
namespace BlackSurvival.Model
{
	public enum InteractType
	{
		NONE
	}
}
