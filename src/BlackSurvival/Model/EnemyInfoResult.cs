namespace BlackSurvival.Model
{
    // 적 정보 목록 알림
    public class EnemyInfoResult
    {
    }
}
