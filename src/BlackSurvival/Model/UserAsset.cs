namespace BlackSurvival.Model
{
    // 구매 뒤 바뀐 유저 재화 (받기만 한다)
    public class UserAsset
    {
        public int gem;
        public int gold;
        public int bearPoint;
        public int mileage;
        public int credit;
        public int experimentMemory;
        public int tournamentPoint;
        public int tournamentTicket;
    }
}
