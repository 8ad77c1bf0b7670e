using System.Collections.Generic;

namespace BlackSurvival.Model
{
    // 모든 적 정보 갱신
    public class InformationAllNoti
    {
        public List<EnemyInfomation> enemyInfomationList;
    }
}
