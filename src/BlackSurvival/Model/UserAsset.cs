namespace BlackSurvival.Model
{
    // 구매 뒤 바뀐 유저 재화
    public class UserAsset
    {
        public int gem;
        public int gold;
        public int bearPoint;
        public int experimentMemory;
    }
}
