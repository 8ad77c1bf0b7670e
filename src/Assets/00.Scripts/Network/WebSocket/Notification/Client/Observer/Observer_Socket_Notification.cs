/*
 * Turns observer-side socket notifications into typed models and reacts to them in the lobby,
 * waiting room and spectator scenes. DeserializeParam picks a model type from the message's method
 * name, and the overridden handlers then act on that payload. StartObserve sets up the shared
 * Spectator instance before routing the player into matching, the room countdown or the Observer
 * scene. A server exception shows an error box whose confirm callback returns to the StartScene.
 */
using System;
using UnityEngine;

public class Observer_Socket_Notification : Ingame_Socket_Notification
{
    /// <summary>
    /// Each case pairs a method name with the model type passed to GetNotificationParam, so "dead"
    /// yields a DeathInfoClass. "readyGame" and "userBaned" carry no payload, and any unlisted name
    /// also returns null.
    /// </summary>
    protected override object DeserializeParam(WebSocketMessage webSocketMsg)
    {
        object param = null;

        switch (webSocketMsg.method)
        {
            case "userJoin": param = GetNotificationParam<BlackSurvival.Model.ChangeCharacter>(webSocketMsg); break;
            case "userLeft": param = GetNotificationParam<BlackSurvival.Model.ChangeCharacter>(webSocketMsg); break;
            case "readyGame": param = null; break;
            case "startObserve": param = GetNotificationParam<BlackSurvival.Model.MyInfoData>(webSocketMsg); break;
            case "userChat": param = GetNotificationParam<BlackSurvival.Model.ChatModel>(webSocketMsg); break;
            case "userBaned": param = null; break;
            case "dead": param = GetNotificationParam<BlackSurvival.Model.DeathInfoClass>(webSocketMsg); break;
            case "hacked": param = GetNotificationParam<BlackSurvival.Model.RestrictFieldInfo>(webSocketMsg); break;
            case "win": param = GetNotificationParam<BlackSurvival.Model.GameEndNotice>(webSocketMsg); break;
            case "systemShutdown": param = GetNotificationParam<BlackSurvival.Model.SystemShutDownInfo>(webSocketMsg); break;
            case "exception": param = GetNotificationParam<BlackSurvival.Model.ExceptionResult>(webSocketMsg); break;
            default: break;
        }

        return param;
    }

    void Dead(BlackSurvival.Model.DeathInfoClass result)
    {
    }

    void Hacked(BlackSurvival.Model.RestrictFieldInfo result)
    {
    }

    void SystemShutdown(BlackSurvival.Model.SystemShutDownInfo result)
    {
    }

    // 경기가 끝났다: 관전 종료 연출
    new void Win(BlackSurvival.Model.GameEndNotice result)
    {
        Ingame_Panel<Observer_EndEffect>.inst.open();
    }

    protected override void Exception(BlackSurvival.Model.ExceptionResult result)
    {
        // A null result is only logged and does not stop the method, so the message box still
        // opens with "Unknown" as its detail text.
        if (result == null)
        {
            string errLog = "[Ingame_Soceket.Notification.Exception] result is null";
            AcLogger.LogError(errLog);
        }

        string msg = "Unknown";
        if (result != null)    msg = result.msg;

        // The callback ignores which confirm type was chosen, so closing the box always leads back
        // to the StartScene.
        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("게임 서버와 접속이 끊겼습니다."),
                                                                    string.Format("[Noti] {0}", msg),
                                                                    AcE_MESSAGE_BOX_TYPE.ERROR_OK,
                                                                    delegate (AcE_MESSAGE_BOX_CONFIRM_TYPE type)
                                                                    {
                                                                        AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.StartScene);
                                                                    });
    }

    protected override void UserLeft(BlackSurvival.Model.ChangeCharacter result)
    {
        // Returning here is needed because result.character is read below.
        if (result == null)
        {
            string errLog = "[Ingame_Socket.Notification.UserLeft] result is null";
            AcLogger.LogError(errLog);
            return;
        }

        // The leave is only reflected in the waiting-room UI while the lobby scene is loaded. In
        // any other scene the notification has no effect.
        if (AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.LobbyScene))
        {
            AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_partTeam.CoveringJoinUserList();
            AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.DeleteLastLeftUser(result.character);
        }
    }

    protected override void ReadyGame()
    {
        SingletonMonoBehaviour<SpectatorLogProcess>.Instance.ReadyGame();
    }

    protected override void UserChat(BlackSurvival.Model.ChatModel _Chat)
    {
        if (_Chat == null) return;

        // The swear-word filter runs only when its manager exists. Without it the message is shown
        // unchanged.
        if (SingletonMonoBehaviour<SwearWordManager>.Instance != null ) 
        {
            _Chat.message = SingletonMonoBehaviour<SwearWordManager>.Instance.CheckAndReplaceChat(_Chat.message);
        }

        // The sound and the chat line appear only in the lobby while the game-waiting UI is the
        // current UI scene. Chat arriving anywhere else is dropped.
        if (AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.LobbyScene))
        {
            if (AcSingleton<AcUIManager>.Instance.p_curUIScene == AcE_UI_SCENE.L_GameWaiting)
            {
                AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_CHAT);
                AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_chat.UpdateChat(_Chat.userNick, _Chat.message);
            }
        }
    }
    
    public void StartObserve(BlackSurvival.Model.MyInfoData data)
    {
        if (data == null)
        {
            AcLogger.LogError("[StartObserve] ObserveInfoData is null");
            return;
        }

        // Outside Ingame the battle start is logged with the player's play mode. Inside Ingame it
        // uses the spectator's mode, and nothing is logged if no spectator exists yet.
        if (!AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.Ingame))
        {
            AcSingleton<EventLogger>.Instance.LogBattleStart(AcSingleton<AcPlayerInfo>.Instance.p_PlayMode, true);
        }
        else
        {
            if(Spectator.inst != null)
                AcSingleton<EventLogger>.Instance.LogBattleStart(Spectator.inst.PlayMode, true);
        }

        // The Spectator is created on demand, so the Update call below always has an instance to
        // receive the data.
        if (Spectator.inst == null)
        {
            Spectator.Init();
        }

        Spectator.inst.Update(data, false);

        // If a matching UI exists, the code either completes a pending match or moves the waiting
        // room into its countdown. Room-key modes also re-enable the start buttons. Without a
        // matching UI it goes to the Observer scene instead.
        if (AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI != null)
        {
            if (AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.IsWaiting(false))
            {
                AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.OnSuccessMatching();
            }
            else
            {
                AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_waitRoomStatus = AcUIL_GameWaiting.AcE_STATE.COUNT_DOWN;

                if (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode.IsNecessaryRoomKey())
                {
                    AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.EnableBtnsForMatchingStart(true);
                }
            }
        }
        else
        {
            // The tutorial flag is cleared and the scene is changed only when the Observer scene
            // is not already loaded, so repeated notifications do not reload it.
            if (!AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.Observer))
            {
                AcSingleton<AcTutorialManager>.Instance.isTutorial = false;
                AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.Observer);
            }

        }
    }
}
