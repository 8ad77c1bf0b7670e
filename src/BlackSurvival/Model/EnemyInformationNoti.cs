/*
 * Carries one sensed enemy and a list of sensed enemies.
 */
using System.Collections.Generic;

namespace BlackSurvival.Model
{
    // 적 감지 결과
    public class EnemyInformationNoti
    {
        public EnemyInfomation enemyInformation;
        public List<EnemyInfomation> enemyInformations;
    }
}
