/*
 * Helpers for BattleSearchResultType values: an encounter check, parsing a type from a string, and
 * log text for the observer view and the team view. GetObserverLog returns unformatted templates
 * whose {0} the caller must fill. GetTeamDesc formats at once from optionString and optionInteger,
 * whose meaning changes from case to case.
 */
namespace BlackSurvival.Model
{
    public static class BattleSearchResultTypeExtension
    {
        public static bool Encounter(this BattleSearchResultType type)
        {
            // Subtracting 3 and comparing as unsigned keeps only enum values 3 and 4. Anything
            // below 3 wraps to a huge number and fails, e.g. value 2 becomes 4294967295.
            if ((uint)(type - 3) <= 1u)
            {
                return true;
            }
            return false;
        }
        
        public static BattleSearchResultType FindType(this BattleSearchResultType type)
        {
            // Returns its argument unchanged.
            return type;
        }

        public static BattleSearchResultType FindType(string param)
        {
            try
            {
                BattleSearchResultType result = BattleSearchResultType.NONE;
                // Case is ignored, so "trap" and "TRAP" both parse, and Enum.TryParse also accepts
                // numeric strings. Text that fails to parse, null included, falls through to NONE.
                if (System.Enum.TryParse<BattleSearchResultType>(param, ignoreCase: true, out result))
                {
                    return result;
                }
            }
            catch (System.Exception ex)
            {
                // Any exception is logged and the method still returns NONE instead of rethrowing.
                AcLogger.LogError(ex.Message);
            }
            return BattleSearchResultType.NONE;
        }

        public static string GetObserverLog(this BattleSearchResultType type)
        {
            switch (type)
            {
                case BattleSearchResultType.BURNOUT:
                    // BURNOUT returns a path-style localization key, not a Korean template like
                    // the other cases.
                    return "dead_reason/gameover/burnout";
                case BattleSearchResultType.ENCOUNTER_ENEMY:
                    // {0} is left for the caller to fill with the encountered name.
                    return "실험체 {0} 조우!";
                case BattleSearchResultType.ENCOUNTER_MONSTER:
                    return "몬스터 {0} 조우!";
                case BattleSearchResultType.EXP_ACQUISITION:
                    return "경험치 획득";
                case BattleSearchResultType.FIND_CLUE:
                    return "시스템 암호 코드 슬롯 발견";
                case BattleSearchResultType.FIND_DEAD_ENEMY:
                    return "실험체 {0} 시체 발견";
                case BattleSearchResultType.FIND_DEAD_MONSTER:
                    return "몬스터 {0} 시체 발견";
                case BattleSearchResultType.FIND_FIELD_ITEM:
                    return "아이템 발견 ({0})";
                case BattleSearchResultType.TRAP:
                    return "트랩({0}) 밟음";
                default:
                    return "발견한 것이 없음";
            }
        }

        public static string GetTeamDesc(this BattleSearchResultType type, string optionString, int optionInteger)
        {
            switch (type)
            {
                case BattleSearchResultType.BURNOUT:
                    return "탈진!";
                case BattleSearchResultType.ENCOUNTER_ENEMY:
                    // Here optionString is the enemy name and optionInteger the team number. {2}
                    // opens a color tag from TeamNumber.GetColorCode around the team number, and
                    // [-] closes it.
                    return string.Format("[{2}]{1}[-]팀 실험체 {0} 조우!", optionString, optionInteger, ((TeamNumber)optionInteger).GetColorCode());
                case BattleSearchResultType.ENCOUNTER_MONSTER:
                    // In the monster cases optionInteger is a monster class id resolved through
                    // GameDB.monster, and optionString is ignored.
                    return string.Format("몬스터 {0} 조우!", GameDB.monster.GetName(optionInteger));
                case BattleSearchResultType.EXP_ACQUISITION:
                    return "경험치 획득";
                case BattleSearchResultType.FIND_CLUE:
                    return "시스템 암호 코드 슬롯 발견";
                case BattleSearchResultType.FIND_DEAD_ENEMY:
                    return string.Format("[{2}]{1}[-]팀 실험체 {0} 시체 발견", optionString, optionInteger, ((TeamNumber)optionInteger).GetColorCode());
                case BattleSearchResultType.FIND_DEAD_MONSTER:
                    return string.Format("몬스터 {0} 시체 발견", GameDB.monster.GetName(optionInteger));
                case BattleSearchResultType.FIND_FIELD_ITEM:
                    // Item finds ignore both arguments and produce fixed text.
                    return string.Format("아이템 발견");
                case BattleSearchResultType.TRAP:
                    // For traps optionInteger is the trap's item id, looked up in GameDB.item.
                    return string.Format("트랩({0}) 밟음", GameDB.item.Find(optionInteger).GetItemColorName());
                default:
                    return "발견한 것이 없음";
            }
        }
    }
}
