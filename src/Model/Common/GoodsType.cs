/*
 * Classifies GoodsType values by how their amount is counted, gives their localized names, and
 * orders them for three different lists. Each order is a static list, and the compare methods
 * compare list positions. A type missing from a list gets index -1 and sorts ahead of every listed
 * type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BlackSurvival.Model
{
    public static class GoodsTypeExtension
    {
        /// <summary>
        /// Groups types into PERSIST, PERIOD_DAYS and COUNT. Any type not listed here gets NONE.
        /// </summary>
        public static AmountType GetAmountType(this GoodsType goodsType)
        {
            switch (goodsType)
            {
                case GoodsType.CHARACTER:
                case GoodsType.CHARACTER_MAXGRADE:
                case GoodsType.CHARACTER_SKIN:
                case GoodsType.LIVE2D_SKIN:
                case GoodsType.LIVE2D_SKIN_TICKET:
                case GoodsType.FURNITURE:
                case GoodsType.BACKGROUND:
                case GoodsType.ANNOUNCE:
                case GoodsType.LANTERN:
                case GoodsType.CHARACTER_VOICE:
                case GoodsType.EMOTICON:
                case GoodsType.AVATAR:
                case GoodsType.AGLAIA_PASS_STORY:
                case GoodsType.BGM:
                case GoodsType.MONOLOGUE:
                case GoodsType.RESEARCHER_TITLE:
                    return AmountType.PERSIST;
                case GoodsType.POTENTIAL_SKILL:
                case GoodsType.BOOSTER_DURATION:
                case GoodsType.MEMBERSHIP:
                case GoodsType.EXPERIENCE_SKIN:
                case GoodsType.POWCAMP_DECO:
                    return AmountType.PERIOD_DAYS;
                case GoodsType.ASSET:
                case GoodsType.BOOSTER:
                case GoodsType.SUPPLY_BOX:
                case GoodsType.TICKET:
                case GoodsType.INSTANT:
                case GoodsType.PACK:
                case GoodsType.ROULETTE:
                case GoodsType.SEASON_VOTE:
                case GoodsType.EXPERIENCE_TICKET:
                    return AmountType.COUNT;
                default:
                    return AmountType.NONE;
            }
        }

        public static string GetName(this GoodsType goodsType)
        {
            // The key uses the enum member name, e.g. GoodsType.BGM looks up GoodsType/Name/BGM.
            return LocalizationDB.Dynamic($"GoodsType/Name/{goodsType.ToString()}");
        }

        static readonly List<GoodsType> sortOrder = new List<GoodsType>()
        {
            GoodsType.LIVE2D_SKIN,
            GoodsType.CHARACTER_SKIN,
            GoodsType.AVATAR,
            GoodsType.LIVE2D_SKIN_TICKET,
            GoodsType.EMOTICON,
            GoodsType.BACKGROUND,
            GoodsType.ANNOUNCE,
            GoodsType.MONOLOGUE,
            GoodsType.BGM,
            GoodsType.LANTERN,
            GoodsType.FURNITURE
        };

        public static int Compare(this GoodsType x, GoodsType y)
        {
            // FindIndex scans the list linearly. Compare(CHARACTER_SKIN, LIVE2D_SKIN) compares 1
            // with 0 and gives 1. Compare(ASSET, FURNITURE) compares -1 with 10 and gives -1. Two
            // unlisted types compare equal.
            return sortOrder.FindIndex(t => t == x).CompareTo(sortOrder.FindIndex(t => t == y));
        }

        static readonly List<GoodsType> invenSortOrder = new List<GoodsType>()
        {
            GoodsType.MEMBERSHIP,
            GoodsType.INSTANT,
            GoodsType.BOOSTER,
            GoodsType.BOOSTER_DURATION,
            GoodsType.TICKET,
            GoodsType.POTENTIAL_SKILL,
            GoodsType.SUPPLY_BOX,
            GoodsType.ANNOUNCE,
            GoodsType.MONOLOGUE,
            GoodsType.RESEARCHER_TITLE,
            GoodsType.BGM,
            GoodsType.CHARACTER_VOICE,
            GoodsType.LANTERN,
            GoodsType.EMOTICON,
            GoodsType.SEASON_VOTE,
            GoodsType.EXPERIENCE_TICKET,
            GoodsType.EXPERIENCE_SKIN,
        };
        /// <summary>
        /// Inventory ordering puts MEMBERSHIP first. CHARACTER, the skins and ASSET are absent, so
        /// they get index -1 and sort before it.
        /// </summary>
        public static int InvenCompareTo(this GoodsType x, GoodsType y)
        {
            return invenSortOrder.FindIndex(t => t == x).CompareTo(invenSortOrder.FindIndex(t => t == y));
        }

        static readonly List<GoodsType> aglaiaPassSortOrder = new List<GoodsType>()
        {
            GoodsType.LIVE2D_SKIN,
            GoodsType.CHARACTER_SKIN,
            GoodsType.BGM,
            GoodsType.ASSET,
            GoodsType.TICKET,
            GoodsType.POTENTIAL_SKILL,
            GoodsType.SUPPLY_BOX,
            GoodsType.BOOSTER
        };
        /// <summary>
        /// Aglaia pass ordering follows the same -1 rule, e.g. EMOTICON is absent and sorts before
        /// LIVE2D_SKIN.
        /// </summary>
        public static int AglaiaPassCompareTo(this GoodsType x, GoodsType y)
        {
            return aglaiaPassSortOrder.FindIndex(t => t == x).CompareTo(aglaiaPassSortOrder.FindIndex(t => t == y));
        }

        public static bool IsContainsGoodsTypeInSortOrder(this GoodsType type)
        {
            // Tells callers whether Compare ranks a type by position or falls back to -1. Only
            // sortOrder is checked, not the inventory or pass lists.
            return sortOrder.Contains(type);
        }
    }
}
