/*
 * Builds a LeagueTypeDetail's icon name and localization key from its enum name; for example, FOX
 * gives LeagueType_Icon_FOX. Neither method is an extension method.
 */
namespace BlackSurvival.Model
{
    // 리그 계열(쥐, 여우 ...) 아이콘과 이름
    public static class LeagueTypeDetailExtension
    {
        public static string GetIconName(LeagueTypeDetail league)
        {
            return "LeagueType_Icon_" + league;
        }

        public static string GetLocalizationName(LeagueTypeDetail league)
        {
            return LocalizationDB.Dynamic("LeagueType/Name/" + league);
        }
    }
}
