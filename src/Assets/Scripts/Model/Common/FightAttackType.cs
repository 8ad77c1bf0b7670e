/*
 * Marks attack types with enum values 1 and 2 as battle attacks, using an unsigned range check
 * that rejects every other value.
 */
namespace BlackSurvival.Model
{
    public static class FightAttackTypeExtension
    {
        public static bool IsBattle(this FightAttackType type)
        {
            if ((uint)(type - 1) <= 1u)
            {
                return true;
            }
            return false;
        }
    }
}
