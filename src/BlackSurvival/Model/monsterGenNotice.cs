/*
 * Holds the list of monsters that spawned, in one notice.
 */
using System.Collections.Generic;

namespace BlackSurvival.Model
{
    // 야생동물 출현
    public class monsterGenNotice
    {
        public List<FieldMonster> genMonsterList;
    }
}
