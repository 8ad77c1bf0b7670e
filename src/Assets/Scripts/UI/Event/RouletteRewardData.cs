/*
 * Holds two fixed lists of roulette rewards, old and new, filled once by the static constructor in
 * display order. Each Entry pairs a reward type with an amount and derives its localized title and
 * sprite name from them. The list references are readonly, but addOld and addNew are public, so
 * more entries can be appended.
 */
using System.Collections.Generic;

public static class RouletteRewardData
{
    public readonly static List<Entry> oldRouletteReward = new List<Entry>();
    public readonly static List<Entry> newRouletteReward = new List<Entry>();

    static RouletteRewardData()
    {
        // The order of these calls is the list order, e.g. oldRouletteReward[0] is 300 gems.
        addOld( new Entry( Type.Gem, 300 ) );
        addOld( new Entry( Type.SupplyBox, 20 ) );
        addOld( new Entry( Type.Gem, 20 ) );
        addOld( new Entry( Type.SupplyBox, 3 ) );
        addOld( new Entry( Type.Gold, 400 ) );
        addOld( new Entry( Type.Gold, 100 ) );

        addNew( new Entry( Type.Character, 1 ) );
        addNew( new Entry( Type.Gem, 500 ) );
        addNew( new Entry( Type.SupplyBox, 30 ) );
        addNew( new Entry( Type.Gem, 130 ) );
        addNew( new Entry( Type.Gold, 5000 ) );
        addNew( new Entry( Type.SupplyBox, 15 ) );
    }

    public static void addOld( Entry data )
    {
        oldRouletteReward.Add( data );
    }

    public static void addNew( Entry data )
    {
        newRouletteReward.Add( data );
    }

    public enum Type
    {
        Gem,
        Gold,
        SupplyBox,
        Character,
    }
    public class Entry
    {
        public readonly Type type;
        public readonly int amount;

        /// <summary>
        /// Built on every read, e.g. Gold 400 formats the gold text with 400.
        /// </summary>
        public string title
        {
            get
            {
                switch ( type )
                {
                case Type.Gem:
                    return LocalizationDB.StringFormat( "보석 {0}개", amount );
                case Type.Gold:
                    return LocalizationDB.StringFormat( "금화 {0}개", amount );
                case Type.SupplyBox:
                    // The amount counts each of three box kinds.
                    return LocalizationDB.StringFormat( "보급상자 3종 각 {0}개씩", amount );
                case Type.Character:
                    return LocalizationDB.StringFormat( "랜덤 캐릭터{0}종", amount );

                default:
                    // Reached only by a value outside the four named types.
                    return "?";
                }
            }
        }

        public string spriteName
        {
            get
            {
                switch ( type )
                {
                case Type.Gem:
                    return "Lobby_Shop_Item_GMIP002";
                case Type.Gold:
                    return "Lobby_Shop_Item_GDGM002";
                case Type.SupplyBox:
                    return "Fx_BearPoint_Icon_box";
                case Type.Character:
                // Character and any other type use the polar icon.
                default:
                    return "Fx_BearPoint_Icon_polar";
                }
            }
        }

        public Entry( Type type, int amount )
        {
            this.type = type;
            this.amount = amount;
        }
    }
}
