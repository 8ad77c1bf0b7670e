namespace BlackSurvival.Model
{
    // 팀원 부활 진행
    public class ReviveProgressNoti
    {
    }
}
