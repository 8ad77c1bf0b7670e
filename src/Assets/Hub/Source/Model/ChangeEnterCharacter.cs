/*
 * Carries a single isChanged flag and has no behaviour of its own.
 */
namespace BlackSurvival.Model
{
	public class ChangeEnterCharacter
	{
        public bool isChanged;
	}
}
