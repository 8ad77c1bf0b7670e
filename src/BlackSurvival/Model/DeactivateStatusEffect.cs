/*
 * Names, by skill id, a status effect that is turned off.
 */
namespace BlackSurvival.Model
{
    public class DeactivateStatusEffect
    {
        public int skillId;
    }
}
