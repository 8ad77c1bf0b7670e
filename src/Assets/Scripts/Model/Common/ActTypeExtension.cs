/*
 * Extension methods that give each ActType its localized name, description, prompt title and
 * chapter subtitle, using Korean source text as the LocalizationDB key. Only TUTORIAL and PRACTICE
 * are handled; every other type gets an empty string from all four methods.
 */
namespace BlackSurvival.Model
{
    public static class ActTypeExtension
    {
        public static string GetName(this ActType type)
        {
            switch (type)
            {
                case ActType.TUTORIAL:
                    return LocalizationDB.Dynamic("튜토리얼");
                case ActType.PRACTICE:
                    return LocalizationDB.Dynamic("상급훈련");
                default:
                    return "";
            }
        }

        public static string GetDesc(this ActType type)
        {
            switch (type)
            {
                case ActType.TUTORIAL:
                    // The \\n here is a literal backslash and n inside the key, so the
                    // localization table entry must contain the same two characters.
                    return LocalizationDB.Dynamic("기초적인 게임\\n플레이 방법에 대해\\n설명 드려요.");
                case ActType.PRACTICE:
                    return LocalizationDB.Dynamic("먼저 PvP대전을\\n충분히 경험하고\\n더 어려운 특수\\n훈련을 진행해보세요.");
                default:
                    return "";
            }
        }

        public static string GetTitle(this ActType type)
        {
            switch (type)
            {
                case ActType.TUTORIAL:
                    return LocalizationDB.Dynamic("튜토리얼을 해볼까?");
                case ActType.PRACTICE:
                    return LocalizationDB.Dynamic("상급훈련을 해볼까?");
                default:
                    return "";
            }
        }

        public static string GetSubTitle(this ActType type, string text)
        {
            switch (type)
            {
                case ActType.TUTORIAL:
                    // The caller's text fills {0}, e.g. passing "3" puts 3 into the tutorial
                    // chapter label.
                    return LocalizationDB.StringFormat("튜토리얼\\n{0}장", text);
                case ActType.PRACTICE:
                    return LocalizationDB.StringFormat("상급훈련\\n{0}장", text);
                default:
                    return "";
            }
        }
    }
}
