namespace BlackSurvival.Model
{
    // 배정된 전투 서버
    public class IngameServerInfo
    {
        public string address;
        public string battleSeatKey;
        public string roomKey;
    }
}
