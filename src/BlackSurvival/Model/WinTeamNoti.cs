namespace BlackSurvival.Model
{
    // 팀전 종료: 이긴 팀과 점수
    public class WinTeamNoti
    {
        public int winTeamNumber;
        public int scoreRed;
        public int scoreBlue;
    }
}
