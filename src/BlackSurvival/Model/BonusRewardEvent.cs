using System;

namespace BlackSurvival.Model
{
    // 진행 중인 보상 증가 이벤트 (버프)
    public class BonusRewardEvent
    {
        public int eventId;
        public DateTime endDtm;
    }
}
