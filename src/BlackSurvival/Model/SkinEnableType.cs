/*
 * Lists ways a skin can be enabled. Only EXPERIENCE is defined.
 */
namespace BlackSurvival.Model
{
	public enum SkinEnableType
	{
		EXPERIENCE
	}
}
