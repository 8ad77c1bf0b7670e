using System.Collections.Generic;

namespace BlackSurvival.Model
{
    public class EnemyInfoResult
    {
        public List<EnemyInfomation> enemyInfomationList;
    }
}
