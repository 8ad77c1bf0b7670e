namespace BlackSurvival.Model
{
    // 진행 중인 보상 증가 이벤트 (개수만 센다)
    public class BonusRewardEvent
    {
    }
}
