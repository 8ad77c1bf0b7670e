namespace BlackSurvival.Resource
{
    // 안내 음성 재화
    public class AcAnnounceGoodsResource : AcThumbnailGoodsResource
    {
    }
}
