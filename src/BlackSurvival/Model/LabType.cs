/*
 * Three lab kinds: NONE is 0, AVATAR is 1 and NORMAL is 2.
 */
namespace BlackSurvival.Model
{
	public enum LabType
	{
		NONE,
		AVATAR,
		NORMAL
	}
}
