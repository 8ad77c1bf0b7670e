using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;

/// <summary>
/// 로비의 매칭 대기 표시. 대기 중인 모드와 대기 시간을 보여주고, 대기 중에는 다른 기능을 막는다.
/// </summary>
public class AcUIL_MatchingUI : MonoBehaviour
{
    private UILabel _lblMode;
    private UILabel _lblTime;
    private bool _isWaiting;
    private float _startTime;

    private void Awake()
    {
        AcGameObject.FindComponent(gameObject, "Label_Mode", ref _lblMode);
        AcGameObject.FindComponent(gameObject, "Label_Time", ref _lblTime);
        AcUIButton.EventClick(gameObject, "Button_Cancel", OnClickStopWaitingMatching, AcE_SOUND_FX_TYPE.UI_BTN);
    }

    private void Update()
    {
        int seconds = (int)(Time.time - _startTime);
        _lblTime.text = string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
    }

    public void ChangeScene(AcE_UI_SCENE type, AcE_UI_PART part)
    {
    }

    public bool OnBack()
    {
        return false;
    }

    /// <summary>
    /// 매칭 대기 중인지. showPopup 이면 대기 중일 때 이용할 수 없다는 알림을 띄운다.
    /// </summary>
    public bool IsWaiting(bool showPopup = false)
    {
        if (_isWaiting && showPopup)
            ShowBlockingPopUp(null);
        return _isWaiting;
    }

    public void ShowBlockingPopUp(Callback_MESSAGE_BOX callback)
    {
        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("매칭 중에는 이용할 수 없습니다.", AcE_MESSAGE_BOX_TYPE.OK, callback);
    }

    public void SetWaiting(bool isWaiting)
    {
        _isWaiting = isWaiting;
    }

    public void SetPlayMode(PlayMode playMode)
    {
        _lblMode.text = playMode.GetName();
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void OnStartWaiting(PlayMode playMode)
    {
        _startTime = Time.time;
        SetWaiting(true);
        SetPlayMode(playMode);
    }

    /// <summary>
    /// 매칭 성공: 대기 표시를 닫고, 대기방에서 모인 유저를 보여 준 뒤 카운트다운 후 게임에 들어간다.
    /// </summary>
    public void OnSuccessMatching()
    {
        SetWaiting(false);
        Close();
        AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_GameWaiting, AcSingleton<AcPlayerInfo>.Instance.p_PlayMode.IsTeamMode() ? AcE_UI_PART.L_GameWaiting_Team : AcE_UI_PART.L_GameWaiting_Normal);
        AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_waitRoomStatus = AcUIL_GameWaiting.AcE_STATE.COUNT_DOWN;
    }

    public void OnClickStopWaitingMatching()
    {
        CancelMatch();
    }

    /// <summary>
    /// 대기를 그만둔다: 팀 대기방의 유저 목록을 비워(AcUIManager.CheckChangeScene) 대기방에서 나갈 수 있게 하고,
    /// 매칭에서 나가면 로비를 대기 전처럼 되돌린다.
    /// </summary>
    public void CancelMatch()
    {
        SetWaiting(false);
        Close();
        AcSingleton<AcNetworkManager>.Instance.p_teamRoomUserList = new List<MatchingUser>();
        if (MatchingSocket.inst != null)
            MatchingSocket.inst.ExitMatching(ShowLobby);
        else
            ShowLobby();
    }

    private void ShowLobby()
    {
        AcUIManager uiManager = AcSingleton<AcUIManager>.Instance;
        if (uiManager.p_curUIScene == AcE_UI_SCENE.L_Lobby)
            uiManager.p_lobbyUI.UpdateData();
        else if (uiManager.p_curUIScene == AcE_UI_SCENE.L_GameReady && uiManager.p_curUIPart == AcE_UI_PART.L_GameReady_TeamRoom)
            uiManager.ChangeScene(AcE_UI_SCENE.L_Lobby);
    }
}
