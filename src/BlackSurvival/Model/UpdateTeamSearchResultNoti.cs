namespace BlackSurvival.Model
{
    // 팀원의 탐색 결과
    public class UpdateTeamSearchResultNoti
    {
    }
}
