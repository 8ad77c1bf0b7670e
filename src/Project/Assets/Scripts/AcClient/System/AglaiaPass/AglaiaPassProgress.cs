using System;

// 유저의 아글라이아 패스 에피소드 진행 (포인트, 유료 여부, 만료)
public class AglaiaPassProgress
{
    public int episode;
    public int point;
    public bool paid;
    public int status;
    public DateTime expireDtm;
}
