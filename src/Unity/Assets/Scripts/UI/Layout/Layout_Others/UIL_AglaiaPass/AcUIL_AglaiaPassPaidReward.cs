/// <summary>
/// 아글라이아 패스 유료(BS 패스) 단계 보상.
/// </summary>
public class AcUIL_AglaiaPassPaidReward : AcUIL_AglaiaPassReward
{
}
