/*
 * Builds a LeagueBorder's localization key and sprite name from its enum name; for example, WOLF
 * gives LeagueBorder/Name/WOLF and Tournament_Tier_WOLF.
 */
namespace BlackSurvival.Model
{
    // 토너먼트 리그 등급 이름과 스프라이트
    public static class LeagueBorderExtension
    {
        public static string GetName(this LeagueBorder leagueBorder)
        {
            return LocalizationDB.Dynamic("LeagueBorder/Name/" + leagueBorder);
        }

        /// <summary>
        /// This is not an extension method, so it must be called through the class name.
        /// </summary>
        public static string GetSpriteName(LeagueBorder leagueBorder)
        {
            return "Tournament_Tier_" + leagueBorder;
        }
    }
}
