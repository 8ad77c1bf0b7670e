/*
 * Decides whether a booster type is shown in the inventory: enum values 5 and 6 are hidden and all
 * others are shown.
 */
namespace BlackSurvival.Model
{
    public static class BoosterTypeExtension
    {
        public static bool IsShowInven(this BoosterType type)
        {
            if ((uint)(type - 5) <= 1u)
            {
                return false;
            }
            return true;
        }
    }
}
