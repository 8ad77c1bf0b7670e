/*
 * Lists the two kinds of skill activation notice the code tells apart.
 */
namespace BlackSurvival.Model
{
	public enum SkillActiveNotiType
	{
		Activated,
		Activated_UseUI
	}
}
