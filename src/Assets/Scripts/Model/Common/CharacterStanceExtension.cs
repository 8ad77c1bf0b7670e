/*
 * Maps a CharacterStance to its localized name, action log line and stance icon sprite. Only
 * BATTLE and AVOID are handled; any other value gets an empty string from each method.
 */
namespace BlackSurvival.Model
{
    public static class CharacterStanceExtension
    {
        public static string GetName(this CharacterStance stance)
        {
            switch (stance)
            {
                case CharacterStance.BATTLE:
                    return LocalizationDB.Dynamic("회피");
                case CharacterStance.AVOID:
                    return LocalizationDB.Dynamic("전투");
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Localized like GetName, but the key is a full sentence meant for the action log.
        /// </summary>
        public static string GetLog(this CharacterStance stance)
        {
            switch (stance)
            {
                case CharacterStance.BATTLE:
                    return LocalizationDB.Dynamic("회피태세로 변경!");
                case CharacterStance.AVOID:
                    return LocalizationDB.Dynamic("공격태세로 변경!");
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Sprite names are asset names, not localization keys, so they are returned without
        /// LocalizationDB.
        /// </summary>
        public static string GetSpriteName(this CharacterStance stance)
        {
            switch (stance)
            {
                case CharacterStance.BATTLE:
                    return "Ingame_Main_Icon_Stance_Attack";
                case CharacterStance.AVOID:
                    return "Ingame_Main_Icon_Stance_Evasion";
                default:
                    return string.Empty;
            }
        }
    }
}
