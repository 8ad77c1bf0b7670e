namespace BlackSurvival.Model
{
    // 구매 뒤 바뀐 유저 재화 (받기만 한다)
    public class UserAsset
    {
    }
}
