/*
 * Holds what one search turned up: found items, a trap, a monster's class and health or a killer's
 * nickname, and the damage taken.
 */
using System.Collections.Generic;

namespace BlackSurvival.Model
{
    // 탐색 결과 (아이템, 적, 야생동물, 함정 ...)
    public class SearchResult : ActionResult
    {
        public BattleSearchResultType searchResultType;
        public List<FieldItem> itemList;
        public int? killerMonsterClass;
        public string killerNickname;
        public FieldItem trap;
        public float damage;
        public int enemySkinType;
        public HealthStatus monsterHealthStatus;

        // 조우한 적이 먼저 공격했는지
        public bool EnemyFirstAttck()
        {
            // The null and count checks run first, so a search with no fight entries returns false
            // without reading index 0.
            return fightInfoList != null && fightInfoList.Count > 0 && fightInfoList[0].IsMyDefence();
        }
    }
}
