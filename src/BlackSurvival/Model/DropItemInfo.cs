/*
 * Pairs a wild animal's drop item list with its random drop count. The constructor stores the
 * given list reference as it is, so later changes to that list show up here.
 */
using System.Collections.Generic;

namespace BlackSurvival.Model
{
    // 야생동물이 떨어뜨리는 아이템과 무작위 개수
    public class DropItemInfo
    {
        public List<FieldItem> monsterDropItems;
        public int monsterRandomDropCount;

        public DropItemInfo(List<FieldItem> monsterDropItems, int monsterRandomDropCount)
        {
            this.monsterDropItems = monsterDropItems;
            this.monsterRandomDropCount = monsterRandomDropCount;
        }
    }
}
