namespace BlackSurvival.Model
{
    // 서버가 알려주는 최신 에셋 번들
    public class AssetBundle
    {
    }
}
