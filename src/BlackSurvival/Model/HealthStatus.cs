/*
 * Values follow alphabetical order after NONE (0): CRITICAL is 1, through SLIGHT at 5.
 */
namespace BlackSurvival.Model
{
	public enum HealthStatus
	{
		NONE,
		CRITICAL,
		NORMAL,
		SCRATCHED,
		SERIOUS,
		SLIGHT
	}
}
