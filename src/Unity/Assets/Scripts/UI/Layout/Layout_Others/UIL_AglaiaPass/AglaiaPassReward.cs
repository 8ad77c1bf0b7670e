// 아글라이아 패스 단계 보상 (무료/유료)
public class AglaiaPassReward
{
    public int episode;
    public int step;
    public bool paid;
}
