/*
 * Lists three outcomes a skill use can report: ended, failed or success.
 */
namespace BlackSurvival.Model
{
	public enum SkillResultType
	{
		Ended,
		Failed,
		Success
	}
}
