/// <summary>
/// 기기 푸시 알림 등록과 켜고 끄기
/// </summary>
public interface IPushHandler
{
    void RegisterForPush();
    bool IsDone();
    void UpdatePushState(bool isOn, System.Action callback);
}
