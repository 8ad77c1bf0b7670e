/*
 * Turns the Escape key, which Unity also reports for the Android back button, into
 * context-dependent actions once per release. Nothing happens while the tutorial runs. With
 * ignoreBackKey set, only solo play reacts. In an observer scene the key closes result screens and
 * asks to quit. Otherwise it dispatches on the game mode to a per-mode handler. The handlers read
 * and write a back-key status shared on the player info, so one press can open a prompt and set
 * QUIT, and the next press resets the status to NONE. IsRemainClosePanel closes the first open
 * in-game panel, checked in a fixed priority order.
 */
using System;
using BlackSurvival.Model;

public class BackKeyControl : MonoBehaviourInstance<BackKeyControl>
{
    public string returnActionPanel;
    
    /// <summary>
    /// When true, Update skips the normal observer and mode dispatch and only handles the solo-play
    /// case below.
    /// </summary>
    public bool ignoreBackKey = false;
    
    void Update()
    {
        // While the tutorial is running, back presses are ignored completely, including in the
        // ignoreBackKey and observer branches.
        if (AcSingleton<AcTutorialManager>.Instance.p_isRunning == true)
        {
            return;
        }
        
        if (IsOnClickedBackKey() == true)
        {
            if (ignoreBackKey)
            {
                var mode = AcSingleton<AcGameManager>.Instance.p_modeStatus;
                if (mode == AcE_GAME_MODE.PLAYING)
                {
                    // Team modes do not react to the key in this branch.
                    if (!PlayModeExtension.IsTeamMode(Ingame.inst.game.PlayMode))
                    {
                        if (Ingame_Panel<Ingame_Basic>.inst.IsOpened())
                        {
                            // An open popup takes priority and is closed instead of opening the
                            // give-up prompt.
                            if (PopUpControl.inst.IsOpen())
                            {
                                PopUpControl.inst.ClosePopUp();   
                            }
                            else if (Ingame_Panel<Ingame_Basic>.inst != null)
                            {
                                Ingame_Panel<Ingame_Basic>.inst.OnPopupGiveup();
                            }
                        }
                    }
                }
            }
            else if (AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.Observer))
            {
                // Closes the end effect first, or else the result panel, and then always opens the
                // quit prompt as well.
                if (Ingame_Panel<Observer_EndEffect>.inst != null && Ingame_Panel<Observer_EndEffect>.inst.IsOpened())
                {
                    Ingame_Panel<Observer_EndEffect>.inst.OnClickEnd();
                }
                else if (Ingame_Panel<Observer_Result>.inst != null && Ingame_Panel<Observer_Result>.inst.IsOpened())
                {
                    Ingame_Panel<Observer_Result>.inst.OnClickLeft();
                }
                
                // The status is QUIT while the prompt is open. No resets it to NONE; Yes exits the
                // observer room and passes ExitObserverRoom as the callback.
                AcSingleton<AcPlayerInfo>.Instance.BackKeyStatusInScence = BackKeyStatus.QUIT;
                PopUpControl.inst.CustomSimplePopup(
                    ButtonCountType.TWO, 
                    PopupTitleType.DEFAULT,
                    LocalizationDB.Dynamic("이 실험은 실패야..."),
                    LocalizationDB.Dynamic("게임을 종료하시겠습니까?"),
                    "예",
                    "아니오",
                    new EventDelegate.Callback(() =>
                        {
                            Ingame_Socket.Instance.ExitObserver(new DeadReasonResult(DeadReasonResult.Type.Observer), ExitObserverRoom);
                        }
                    ),
                    new EventDelegate.Callback(() =>
                        {
                            AcSingleton<AcPlayerInfo>.Instance.BackKeyStatusInScence = BackKeyStatus.NONE;
                        })
                );

            }
            else
            {
                // Any mode value not listed here leaves the key unhandled.
                switch (AcSingleton<AcGameManager>.Instance.p_modeStatus)
                {
                    case AcE_GAME_MODE.NONE:
                        // With no game mode set, only an open result panel reacts.
                        if(Ingame_Panel<Ingame_Result>.inst != null && Ingame_Panel<Ingame_Result>.inst.IsOpened())
                        {
                            Ingame_Panel<Ingame_Result>.inst.OnClickBackKey();
                        }
                        return;

                    case AcE_GAME_MODE.PLAYING:
                        CheckBackKeyEventInGame();
                        return;

                    case AcE_GAME_MODE.SCENARIO:
                        CheckBackKeyEventInScenario();
                        return;

                    case AcE_GAME_MODE.PLAYEND:
                        CheckBackKeyEventInPlayEnd();
                        return;
                }
            }
        }
    }

    /// <summary>
    /// Destroys the spectator when one exists, then leaves the socket room.
    /// </summary>
    private void ExitObserverRoom()
    {
        if (Spectator.inst != null)
        {
            Spectator.inst.Destroy();
        }
        
        Ingame_Socket.Instance.LeftRoom(false);
    }
    
    /// <summary>
    /// GetKeyUp is true only in the frame the key is released, so holding Escape yields a single
    /// event.
    /// </summary>
    public bool IsOnClickedBackKey()
    {
        // 안드로이드 뒤로 가기 버튼 뿐만 아닌, PC 에서도 사용할 일이 있으므로 ESC 버튼도 BackKey 이벤트로 커버한다.
        // 이벤트 강제 발생은 하지 않도록 한다.
        if (UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.Escape))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    bool ExceptionReturnActionException()
    {
        return false;
    }

    /// <summary>
    /// Ignores the key while the intro effect is still playing, a search sequence is active or the
    /// socket is reconnecting. After that it acts on the shared back-key status.
    /// </summary>
    void CheckBackKeyEventInGame()
    {
        if (IntroEffect.Instance != null && 
            IntroEffect.Instance.IsEnd == false)
        {
            return;
        }

        if (SearchManager.inst != null && SearchManager.inst.GetSequence() != SearchManager.SequenceSearch.None)
        {
            return;
        }
        
        if (Ingame_Socket.Instance != null && Ingame_Socket.Instance.isReconnecting())
        {
            return;
        }
        
        AcLogger.Log("[CheckBackKeyEventInGame]" + AcSingleton<AcPlayerInfo>.Instance.BackKeyStatusInScence);
        switch (AcSingleton<AcPlayerInfo>.Instance.BackKeyStatusInScence)
        {
            case BackKeyStatus.NONE:
                // Only solo modes react in NONE; in team modes the status stays NONE.
                if (PlayModeExtension.IsTeamMode(Ingame.inst.game.PlayMode) == false)
                {
                    // 멀티 플레이 모드가 아닐때, 
                    // PC 테스트 중 닫기가 안 돌아가는 오류체크가 되어 추가
                    if (!IsRemainClosePanel())
                    {
                        if (PopUpControl.inst.IsOpen())
                        {
                            PopUpControl.inst.ClosePopUp();
                            return;
                        }
                        else
                        {
                            if (Ingame_Panel<Ingame_Basic>.inst != null )
                            {
                                Ingame_Panel<Ingame_Basic>.inst.OnPopupGiveup();
                            }
                        }

                        // Records that the give-up prompt was opened, so the next press goes to
                        // the QUIT case.
                        AcSingleton<AcPlayerInfo>.Instance.BackKeyStatusInScence = BackKeyStatus.QUIT;
                    }
                }
                return;

            case BackKeyStatus.QUIT:
                // A press while QUIT only resets the status, so the press after it is handled as a
                // fresh one.
                AcSingleton<AcPlayerInfo>.Instance.BackKeyStatusInScence = BackKeyStatus.NONE;
                return;

            case BackKeyStatus.CLOSE:
                // The inventory view of the main collider closes only when no higher-priority
                // panel was closed first.
                if (IsRemainClosePanel() == false)
                {
                    // MainCollider 인벤 창닫기기능 수행.
                    Ingame_MainCollider.Instance.Close();
                }
                break;

            // These statuses swallow the key without any action.
            case BackKeyStatus.CANCEL:
            case BackKeyStatus.CONFIRM:
            case BackKeyStatus.SUICIDE:
                return;
        }
    }

    /// <summary>
    /// Returns true once it has handled the press, checked from the highest priority down. It
    /// returns true after closing the first open panel it finds, so one press closes at most one
    /// panel.
    /// </summary>
    bool IsRemainClosePanel()
    {
        // Popup 열려있을 경우, 팝업 닫기 우선.
        if (PopUpControl.inst.IsOpen() == true)
        {
            // Returns true without closing the popup, so callers stop here and leave the popup as
            // it is.
            return true;
        }
        

        // Tree Navigator
        if (Ingame_TreeNavigator.inst != null && Ingame_TreeNavigator.inst.IsOpendTargetSelectPanel() == true)
        {
            Ingame_TreeNavigator.inst.CloseTargetSelectPanel();
            return true;
        }

        // 미니맵 창이 이미 열려 있는 상태일 경우, 미니맵 창 닫기
        if (Ingame_Panel<Ingame_MiniMap>.inst.IsOpened() == true)
        {
            Ingame_Panel<Ingame_MiniMap>.inst.close();
            return true;
        }

        // 인게임 CastingUI 가 열린 상태일 경우, CastingUI 창 닫기
        if (MonoBehaviourInstance<CastingUI>.inst != null && MonoBehaviourInstance<CastingUI>.inst.IsOpened() == true)
        {
            MonoBehaviourInstance<CastingUI>.inst.Close();
            return true;
        }
        
        // 이모지 창이 열린 상태일 경우, 이모지 창 닫기
        if (MonoBehaviourInstance<Ingame_Emoji>.inst != null && MonoBehaviourInstance<Ingame_Emoji>.inst.IsOpen == true)
        {
            MonoBehaviourInstance<Ingame_Emoji>.inst.CloseSelectEmoji();
            return true;
        }


        // Only the item or ability description inside the make-item panel is closed. If neither is
        // shown, the check falls through and the panel stays open.
        if (Ingame_Panel<Ingame_MakeItem>.inst != null && Ingame_Panel<Ingame_MakeItem>.inst.IsOpened())
        {
            if (Ingame_Panel<Ingame_MakeItem>.inst.ItemDescOpened())
            {
                Ingame_Panel<Ingame_MakeItem>.inst.SetActiveItemDesc(false);
                return true;
            }

            if (Ingame_Panel<Ingame_MakeItem>.inst.AbilityDescOpened())
            {
                Ingame_Panel<Ingame_MakeItem>.inst.SetActiveAbilityDesc(false);
                return true;
            }
        }


        if (Ingame_Panel<Ingame_ItemPopup>.inst != null && Ingame_Panel<Ingame_ItemPopup>.inst.IsOpened())
        {
            Ingame_Panel<Ingame_ItemPopup>.inst.OnClickClosePopup();
            return true;
        }
        

        if (Ingame_Panel<Ingame_CharInfo>.inst != null && Ingame_Panel<Ingame_CharInfo>.inst.IsOpened())
        {
            Ingame_Panel<Ingame_CharInfo>.inst.OnClickBackKey();
            return true;
        }

        return false;
    }

    /// <summary>
    /// At play end, NONE and QUIT share one path. An open share view is closed and the press stops
    /// there. Otherwise a win or lose effect whose button is enabled is skipped.
    /// </summary>
    void CheckBackKeyEventInPlayEnd()
    {
        switch (AcSingleton<AcPlayerInfo>.Instance.BackKeyStatusInScence)
        {
            case BackKeyStatus.NONE:
            case BackKeyStatus.QUIT:
                // 공유 창 오픈시 해당 팝업창 닫기.
                if (Ingame_Panel<Ingame_Result>.inst != null && Ingame_Panel<Ingame_Result>.inst.p_share.gameObject.activeSelf)
                {
                    Ingame_Panel<Ingame_Result>.inst.p_share.Close();
                    return;
                }
                // 승리,패배 연출이 켜져있을 때 버튼 누른 상태면 넘기기
                else if (Ingame_Panel<GameOverEffect>.inst != null && Ingame_Panel<GameOverEffect>.inst.IsOpened() &&
                         Ingame_Panel<GameOverEffect>.inst.EnabledButton)
                {
                    Ingame_Panel<GameOverEffect>.inst.OnBackKey();
                }
                else if (Ingame_Panel<GameWinEffect>.inst != null && Ingame_Panel<GameWinEffect>.inst.IsOpened() &&
                         Ingame_Panel<GameWinEffect>.inst.EnabledButton)
                {
                    Ingame_Panel<GameWinEffect>.inst.OnBackKey();
                }


                // This also runs after an effect was skipped, so one press can both skip the
                // effect and reach the result panel.
                if (Ingame_Panel<Ingame_Result>.inst != null && Ingame_Panel<Ingame_Result>.inst.IsOpened())
                {
                    Ingame_Panel<Ingame_Result>.inst.OnClickBackKey();
                }

                return;

            // Unlike the in-game handler, CLOSE closes the main collider here without checking
            // other panels first.
            case BackKeyStatus.CLOSE:    
                Ingame_MainCollider.Instance.Close();
                break;

            case BackKeyStatus.CANCEL:
            case BackKeyStatus.CONFIRM:
            case BackKeyStatus.SUICIDE:
                return;
        }
    }

    void CheckBackKeyEventInScenario()
    {
        switch (AcSingleton<AcPlayerInfo>.Instance.BackKeyStatusInScence)
        {
            case BackKeyStatus.NONE:

            // The default prompt asks to stop the story, and Yes loads the lobby scene. When
            // SkipUI reports that skipping is allowed, its own text and skip action replace both.
            var desc = LocalizationDB.Dynamic("스토리 감상을 중단하시겠습니까?");
            Action func = () => AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.LobbyScene);
            
            if (SkipUI.inst != null && SkipUI.inst.IsSkipable())
            {
                desc = SkipUI.inst.desc;
                func = () =>
                {
                    SkipUI.inst.DoSkip();
                };
            }
            
            // The No button has no callback, so the status stays QUIT until the next press resets
            // it to NONE.
            PopUpControl.inst.CustomSimplePopup(
                ButtonCountType.TWO,
                PopupTitleType.DEFAULT,
                LocalizationDB.Dynamic("알림"),
                desc,
                "예",
                "아니오",
                new EventDelegate.Callback(() => func()),
                null
            );
            AcSingleton<AcPlayerInfo>.Instance.BackKeyStatusInScence = BackKeyStatus.QUIT;
            return;

        case BackKeyStatus.QUIT:
            AcSingleton<AcPlayerInfo>.Instance.BackKeyStatusInScence = BackKeyStatus.NONE;
            return;

        case BackKeyStatus.CLOSE:
            Ingame_MainCollider.Instance.Close();
            break;

        case BackKeyStatus.CANCEL:
        case BackKeyStatus.CONFIRM:
        case BackKeyStatus.SUICIDE:
            return;
        }
    }
    
}
