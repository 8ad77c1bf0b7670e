/*
 * Turns one in-game announcement into a localized label. GetLabel picks a localization key by
 * gameInfoType and fills it with joined item names, joined monster names, a veteran grade name or
 * a level. The result then goes through Korean.ReplaceJosa.
 */
using System.Text;
using System.Collections.Generic;

namespace BlackSurvival.Model
{
    public class GameInfoResult
    {
        public GameInfoType gameInfoType;
        public List<int> itemIDList;
        public List<int> monsterList;
        public VeteranGrade veteranGrade;
        public int level;

        /// <summary>
        /// Joins colored names of items found in GameDB.item, skipping unknown ids; a separator
        /// goes before any found entry past index 0. itemIDList must be non-null when this runs.
        /// </summary>
        private string itemNameList()
        {
            StringBuilder stringBuilder = new StringBuilder();
            for(int i = 0; i<itemIDList.Count; ++i)
            {
                var itemData = GameDB.item.Find(itemIDList[i]);
                if(itemData != null)
                {
                    if(i > 0)
                    {
                        stringBuilder.Append(", ");
                    }

                    stringBuilder.Append($"{itemData.GetItemColorName()}");
                }
            }

            return stringBuilder.ToString();
        }

        private string monsterNameList()
        {
            StringBuilder stringBuilder = new StringBuilder();
            for(int i = 0; i<monsterList.Count; ++i)
            {
                // The lookup also uses the current play mode from Ingame.inst.game, so this needs
                // a running game and a non-null monsterList.
                var monsterData = GameDB.monster.Find(monsterList[i], Ingame.inst.game.PlayMode);
                if(monsterData != null)
                {
                    if(i > 0)
                    {
                        stringBuilder.Append(", ");
                    }

                    stringBuilder.Append($"{monsterData.GetName()}");
                }
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Unhandled types leave the result empty, and that empty string is still passed to
        /// ReplaceJosa.
        /// </summary>
        public string GetLabel()
        {
            string result = string.Empty;
            switch(gameInfoType)
            {
                case GameInfoType.RANDOM_ITEM_DROP: result = LocalizationDB.StringFormat("announce_item_drop", itemNameList());break;
                case GameInfoType.MONSTER_APPEAR: result = LocalizationDB.StringFormat("announce_monster_appear", monsterNameList());break;
                case GameInfoType.MONSTER_DEAD: result = LocalizationDB.StringFormat("announce_monster_dead", monsterNameList());break;
                case GameInfoType.MASTERY_ARRIVE: result = LocalizationDB.StringFormat("announce_mastery_arrive", veteranGrade.GetColorName());break;
                case GameInfoType.MONSTER_REGEN: result = LocalizationDB.StringFormat("announce_monster_regen", monsterNameList());break;
                // ARRIVE_LEVEL passes the level number itself rather than a name list.
                case GameInfoType.ARRIVE_LEVEL: result = LocalizationDB.StringFormat("announce_arrive_level", level); break;
                default: break;
            }

            return Korean.ReplaceJosa(result);
        }
    }
}
