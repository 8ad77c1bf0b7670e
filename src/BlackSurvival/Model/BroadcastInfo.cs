namespace BlackSurvival.Model
{
    // 등록된 스트리머 정보 (있으면 스트리머)
    public class BroadcastInfo
    {
    }
}
