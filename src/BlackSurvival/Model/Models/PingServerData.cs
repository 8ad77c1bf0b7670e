namespace BlackSurvival.Model.Models
{
    // 핑을 잴 게임 서버 (ping: 잰 값 ms)
    public class PingServerData
    {
        public string pingHost;
        public int ping;
    }
}
