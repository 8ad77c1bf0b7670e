/// <summary>
/// 로비 입장 때 띄우는 이벤트 배너 팝업.
/// </summary>
public class AcUIL_Lobby_EventBannerPopup : AcUIL_EventBannerPopup_Base
{
}
