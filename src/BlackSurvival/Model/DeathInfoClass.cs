using System.Collections.Generic;

namespace BlackSurvival.Model
{
    // 사망 알림: 나의 사망 이유, 또는 다른 실험체들의 사망
    public class DeathInfoClass
    {
        public DeadReasonResult deadReasonResult;
        public List<DeathInformation> deathInformations;
    }
}
