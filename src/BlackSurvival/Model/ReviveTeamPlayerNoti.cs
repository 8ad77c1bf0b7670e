namespace BlackSurvival.Model
{
    // 팀원 부활
    public class ReviveTeamPlayerNoti
    {
    }
}
