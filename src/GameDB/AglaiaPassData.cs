using BlackSurvival.Model;

/// <summary>
/// 아글라이아 패스 보상 (GameDB aglaiaPass 테이블의 한 행): 에피소드의 단계와 그 단계에 필요한 점수.
/// </summary>
public class AglaiaPassData
{
    public int episode;
    public int step;
    public int point;
    public bool paid;
    public Goods goods;
}
