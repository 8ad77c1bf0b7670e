using System;
using BlackSurvival.Model;

// 커스텀 게임 방을 만들거나 들어가기 전의 출전 준비: 방송 창을 닫고 방의 모드로 게임 준비 화면을 연다.
// 게임 준비의 "입장하기"가 방을 만들거나(AcBroadcastManager.RequestCreateReadyRoom) 방에 들어간다(RequestJoinReadyRoom).
public class MatchingReadyView : BigPopUpView
{
    public override void RequestData(Action<bool> responsedCallback)
    {
        responsedCallback(true);
    }

    protected override void OnOpen()
    {
        Lobby_Panel<BigPopupControl>.inst.close();
        Lobby_Panel<BroadcastPanel>.inst.close();

        AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_GameReady, AcE_UI_PART.L_GameReady_MultiPlay);
        AcSingleton<AcUIManager>.Instance.p_gameReadyUI.ShowMultyPlayMode(AcSingleton<AcPlayerInfo>.Instance.p_PlayMode == PlayMode.TEAM_PRIVATE
            ? AcUIL_GameReadyPart_MultiPlay.AcE_PLAY_MODE.Team_Private : AcUIL_GameReadyPart_MultiPlay.AcE_PLAY_MODE.Private);
    }
}
