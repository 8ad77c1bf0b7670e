/*
 * Maps a FightAddtionalEffect to its action log text and wound type, and says whether it shows as
 * a short tag or only in the player's own log. GetAddActionLog passes path-style or Korean keys to
 * IgnoreDynamic, while SimpleTagText uses Dynamic.
 */
namespace BlackSurvival.Model
{
    public static class FightAddtionalEffectExtension
    {
        public static string GetAddActionLog(this FightAddtionalEffect eff)
        {
            switch (eff)
            {
                case FightAddtionalEffect.UNSHAPENED: return LocalizationDB.IgnoreDynamic("actionlog/myattack/added_weapon_weak");
                case FightAddtionalEffect.HALF_BROKEN: return LocalizationDB.IgnoreDynamic("무기 파괴 위험");
                case FightAddtionalEffect.COMPLETE_BROKEN: return LocalizationDB.IgnoreDynamic("무기 완전 파괴");
                case FightAddtionalEffect.EXAUST_WEAPON: return LocalizationDB.IgnoreDynamic("actionlog/myattack/added_weapon_runout");
                case FightAddtionalEffect.WOUND_HEAD: return LocalizationDB.IgnoreDynamic("Concept/Status_Name/300030");
                case FightAddtionalEffect.WOUND_ARM: return LocalizationDB.IgnoreDynamic("Concept/Status_Name/300050");
                case FightAddtionalEffect.WOUND_CHEST: return LocalizationDB.IgnoreDynamic("Concept/Status_Name/300040");
                case FightAddtionalEffect.WOUND_LEG: return LocalizationDB.IgnoreDynamic("Concept/Status_Name/300060");
                default: return string.Empty;
            }
        }

        /// <summary>
        /// Only the four wound effects map to a WoundType. All other effects give NONE.
        /// </summary>
        public static WoundType GetWoundType(this FightAddtionalEffect eff)
        {
            switch (eff)
            {
                case FightAddtionalEffect.WOUND_HEAD: return WoundType.HEAD;
                case FightAddtionalEffect.WOUND_ARM: return WoundType.ARM;
                case FightAddtionalEffect.WOUND_CHEST: return WoundType.CHEST;
                case FightAddtionalEffect.WOUND_LEG: return WoundType.LEG;
                default: return WoundType.NONE;
            }
        }

        public static bool OnlyMyLogView(this FightAddtionalEffect eff)
        {
            // Enum values 6 through 9 return false. The unsigned compare after subtracting 6
            // rejects anything below 6 by wraparound, e.g. 5 becomes 4294967295.
            if ((uint)(eff - 6) <= 3u)
            {
                return false;
            }
            return true;
        }

        public static bool IsViewSimpleTag(this FightAddtionalEffect eff)
        {
            // True for enum values 2 and 3 and for 6 through 9, using the same unsigned range
            // check as OnlyMyLogView.
            if ((uint)(eff - 2) <= 1u || (uint)(eff - 6) <= 3u)
            {
                return true;
            }
            return false;
        }

        public static string SimpleTagText(this FightAddtionalEffect eff)
        {
            switch (eff)
            {
                case FightAddtionalEffect.WOUND_HEAD:
                case FightAddtionalEffect.WOUND_ARM:
                case FightAddtionalEffect.WOUND_CHEST:
                // All four wound effects share one tag.
                case FightAddtionalEffect.WOUND_LEG: return LocalizationDB.Dynamic("부상 당했다");
                case FightAddtionalEffect.COMPLETE_BROKEN: return LocalizationDB.Dynamic("무기가 파괴되었다.");
                case FightAddtionalEffect.HALF_BROKEN: return LocalizationDB.Dynamic("무기파괴 위험!");
                default: return string.Empty;
            }
        }
    }
}
