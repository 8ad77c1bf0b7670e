namespace BlackSurvival.Model
{
    // 게임 종료 (우승자)
    public class GameEndNotice
    {
        public string userNick;
    }
}
