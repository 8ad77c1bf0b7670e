/*
 * Two normal matching modes: Normal5 is 0 and SOLO is 1.
 */
namespace BlackSurvival.Model
{
	public enum NormalMatchingMode
	{
		Normal5,
		SOLO
	}
}
