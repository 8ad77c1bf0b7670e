/*
 * Presentation data for a CastingType: message box bar color, icon sprite name and localized
 * title. Each method is an independent switch, so a new casting type has to be added to all three.
 */
namespace BlackSurvival.Model
{
    public static class CastingTypeExtension
    {
        public static MessageBoxBarColor GetBarColor(this CastingType type)
        {
            // Enum values 2 and 3 get green, because subtracting 2 and comparing as unsigned wraps
            // lower values to a large number. ST_CURE gets blue and everything else orange.
            if ((uint)(type - 2) <= 1u)
            {
                return MessageBoxBarColor.GREEN;
            }
            if (type == CastingType.ST_CURE)
            {
                return MessageBoxBarColor.BLUE;
            }
            return MessageBoxBarColor.ORANGE;
        }

        public static string GetIconSprite(this CastingType type)
        {
            // Only HP_CURE, ST_CURE, BANDAGE and the two load types have icons. The rest return an
            // empty sprite name.
            switch (type)
            {
                case CastingType.HP_CURE:
                    return "Ingame_Rest_Cure";
                case CastingType.ST_CURE:
                    return "Ingame_Rest_Sleep";
                case CastingType.BANDAGE:
                    return "Ingame_Rest_Emergency";
                case CastingType.BULLET_LOAD:
                    return "Ingame_Rest_Load_Gun";
                case CastingType.ARROW_LOAD:
                    return "Ingame_Rest_Load_Bow";
                default:
                    return "";
            }
        }

        public static string GetTitle(this CastingType type)
        {
            switch (type)
            {
                case CastingType.HP_CURE:
                    return LocalizationDB.Dynamic("치료중");
                case CastingType.ST_CURE:
                    return LocalizationDB.Dynamic("수면중");
                case CastingType.BANDAGE:
                    return LocalizationDB.Dynamic("응급처치중");
                case CastingType.BULLET_LOAD:
                // Both load types share one reloading title.
                case CastingType.ARROW_LOAD:
                    return LocalizationDB.Dynamic("장전중");
                case CastingType.USE_ITEM_SKILL:
                    return LocalizationDB.Dynamic("준비중");
                case CastingType.TRAP:
                    return LocalizationDB.Dynamic("설치중");
                case CastingType.DURATION_POTENTIAL:
                    return LocalizationDB.Dynamic("지속중");
                default:
                    // Any unlisted type falls back to this key.
                    return LocalizationDB.Dynamic("움식먹는중");
            }
        }
    }
}
