// 팀 매칭 대기 중인 유저
public class MatchingUser
{
    public long userNum;
    public string nickname;
    public int rankPoint;
    public bool batchEnd;
    public bool isHost;
}
