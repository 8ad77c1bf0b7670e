/*
 * Turns failed API calls into player-facing dialogs and the follow-up step each one needs, such as
 * going back to the start scene, quitting, opening the store or shop, or resuming a battle.
 * OnHttpError covers transport-level outcomes. OnServerError covers application errors: it tries
 * the per-ErrorType table in HandleErrorType first and falls back to the ErrorAction switch only
 * when that table returns false. Every handler returns true when it took charge of the error, so
 * the caller knows whether to handle it itself. RejoinBattle chooses its rejoin path from
 * whichever game scene is loaded. All state is read and written through AcSingleton instances.
 */
using System;
using BlackSurvival.Model;
using Neptune.Http;
using UnityEngine;

/// <summary>
/// Holds no state of its own; every dialog goes through AcUIManager's p_messageBox, and most
/// dismiss callbacks route back through AcGameManager.
/// </summary>
public static class ApiErrorHandler
{
    /// <summary>
    /// Returns true for Redirected, ClientError, Aborted, Exception, TimedOut and ServerError after
    /// queuing a dialog whose confirm returns to the start scene; any other state shows nothing and
    /// returns false.
    /// </summary>
    public static bool OnHttpError(HttpResultStates state, string msg)
    {
        switch (state)
        {
            // These three states share one branch, and the dialog title is built from the enum
            // name, so ClientError yields the title "[ClientError]OnUnhandledException".
            case HttpResultStates.Redirected:
            case HttpResultStates.ClientError:
            case HttpResultStates.Aborted:
                // Only this branch runs its text through LocalizationDB.Dynamic before
                // ShowMessage; the branches below pass keys straight to ShowMessageFromGameText.
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("통신 에러가 발생했습니다"), string.Format("[{0}]OnUnhandledException", state.ToString()), AcE_MESSAGE_BOX_TYPE.ERROR_OK, delegate
                {
                    AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.StartScene);
                });
                return true;
            // Exception, TimedOut and ServerError show the same body key and differ only in the
            // title key, so a change to the body text must be made in all three places.
            case HttpResultStates.Exception:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("서버 요청이 실패했습니다.\\n네트워크 상태를 점검해주세요.", "네트워크 오류", AcE_MESSAGE_BOX_TYPE.ERROR_OK, delegate
                {
                    AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.StartScene);
                });
                return true;
            case HttpResultStates.TimedOut:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("서버 요청이 실패했습니다.\\n네트워크 상태를 점검해주세요.", "요청 시간 초과", AcE_MESSAGE_BOX_TYPE.ERROR_OK, delegate
                {
                    AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.StartScene);
                });
                return true;
            case HttpResultStates.ServerError:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("서버 요청이 실패했습니다.\\n네트워크 상태를 점검해주세요.", "서버 에러", AcE_MESSAGE_BOX_TYPE.ERROR_OK, delegate
                {
                    AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.StartScene);
                });
                return true;
        }
        // A false result means no dialog was shown, and the caller is expected to deal with the
        // state itself.
        return false;
    }

    /// <summary>
    /// The ErrorType table wins over the action. For SESSION_EXPIRED arriving with
    /// ErrorAction.LOGIN, HandleErrorType shows its dialog and returns true, so the LOGIN branch
    /// never runs and the player does not get two stacked dialogs.
    /// </summary>
    public static bool OnServerError(ErrorType errorType, ErrorAction errorAction, string message)
    {
        if (HandleErrorType(errorType, message) == true)
            return true;

        // This switch is reached only when HandleErrorType returned false: the type is not in its
        // table, or it is IS_BAN_MODE or BAN_CHARACTER_SELECTED for an admin player.
        switch (errorAction)
        {
            case ErrorAction.LOGIN:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("서버와 세션이 만료", "알림", AcE_MESSAGE_BOX_TYPE.ERROR_OK, delegate
                {
                    AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.StartScene);
                });
                break;
            // Unlike the session case above, confirming here quits the application instead of
            // returning to the start scene.
            case ErrorAction.FORCEUPDATE:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("스팀 클라이언트를 재실행 해서 새로운 버전으로 업데이트를 받아주세요", "알림", AcE_MESSAGE_BOX_TYPE.ERROR_OK, delegate
                {
                    AcSingleton<AcGameManager>.Instance.QuitApplication();
                });
                break;
            // No dialog is shown at this point; RejoinBattle decides what to display, and the
            // method still reports the error as handled.
            case ErrorAction.BATTLE_RESUME:
                RejoinBattle();
                break;
            case ErrorAction.SERVER_ERROR:
                // The enum name of errorType becomes the title, and with no callback the player
                // stays on the current screen after dismissing.
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage("ServerError", errorType.ToString(), AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                break;
            // Shows the server-supplied message as is. Korean-language clients quit on confirm,
            // while all other languages go through GotoCummunityAndQuit.
            case ErrorAction.CHECK:
                if (LocalizationDB.language == SupportLanguage.Korean)
                {
                    AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(message, LocalizationDB.Dynamic("알림"), AcE_MESSAGE_BOX_TYPE.ERROR_OK, delegate
                    {
                        AcSingleton<AcGameManager>.Instance.QuitApplication();
                    });
                }
                else
                {
                    AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(message, LocalizationDB.Dynamic("알림"), AcE_MESSAGE_BOX_TYPE.ERROR_OK, delegate
                    {
                        AcSingleton<AcGameManager>.Instance.GotoCummunityAndQuit();
                    });
                }
                break;
            // Also shows the server's own message, and opens the store on confirm.
            case ErrorAction.UPDATE_REQUIRED:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(message, LocalizationDB.Dynamic("알림"), AcE_MESSAGE_BOX_TYPE.ERROR_OK, delegate
                {
                    AcSingleton<AcGameManager>.Instance.OpenStore();
                });
                break;
            // An unrecognised action shows nothing and returns false; every listed action breaks
            // out to the return true below.
            default:
                return false;
        }

        return true;
    }

    /// <summary>
    /// ret starts true, so every listed case counts as handled, including the ones with empty
    /// bodies near the end. Only the default case and the two admin branches set it to false, which
    /// lets OnServerError go on to the ErrorAction switch.
    /// </summary>
    private static bool HandleErrorType(ErrorType errorType, string message)
    {
        bool ret = true;

        switch (errorType)
        {
            // Korean clients see the server message with a single confirm that quits; other
            // languages get a two-button dialog built by ShowCustomMessage.
            case ErrorType.APACHE_ERROR:
                if (LocalizationDB.language == SupportLanguage.Korean)
                {
                    AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(message, AcE_MESSAGE_BOX_TYPE.ERROR_OK, delegate
                    {
                        AcSingleton<AcGameManager>.Instance.QuitApplication();
                    });
                }
                else
                {
                    // The title is an empty string. A confirm type of ERROR_OK leads to
                    // GotoCummunityAndQuit, and any other result, including the second button,
                    // quits the application.
                    AcSingleton<AcUIManager>.Instance.p_messageBox.ShowCustomMessage(message, "", LocalizationDB.Dynamic("네이버카페"), LocalizationDB.Dynamic("확인"), AcE_MESSAGE_BOX_TYPE.ERROR_OK_CANCEL, delegate (AcE_MESSAGE_BOX_CONFIRM_TYPE type)
                    {
                        if (type == AcE_MESSAGE_BOX_CONFIRM_TYPE.ERROR_OK)
                        {
                            AcSingleton<AcGameManager>.Instance.GotoCummunityAndQuit();
                        }
                        else
                        {
                            AcSingleton<AcGameManager>.Instance.QuitApplication();
                        }
                    });
                }
                break;
            case ErrorType.SESSION_EXPIRED:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("서버와 세션이 만료", "알림", AcE_MESSAGE_BOX_TYPE.ERROR_OK, delegate
                {
                    AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.StartScene);
                });
                break;
            case ErrorType.NO_USER_EXISTS:
                // The stored encrypted user number is removed before the dialog appears, so it is
                // already gone even if the player never confirms.
                AcSingleton<AcUserConfig>.Instance.RemoveEncryptedUserNum();
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("유저 정보가 일치하지 않습니다.\\n다시 계정을 선택해주세요.", "알림", AcE_MESSAGE_BOX_TYPE.ERROR_OK, delegate
                {
                    AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.StartScene);
                });
                break;
            // Both coupling errors share one message and leave the player on the current screen.
            case ErrorType.COUPLING_OS_CODE_NOT_MATCH:
            case ErrorType.COUPLING_OS_TIMEOUT:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("코드가 맞지 않습니다. 잘못 입력했거나 유효기간이 지났는지 확인해주세요.", "실패", AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                break;
            case ErrorType.COUPLING_OS_AUTH_PROVIDER_NONE:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("TRASFER_PROHIBITION", "실패", AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                break;
            case ErrorType.PAYMENT_AUTH_PROVIDER_NONE:   // 결제 : 비회원은 구매하실 수 없습니다.
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("PAYMENT_PROHIBITION_GUEST", "실패", AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                break;     
            // All three duplicate-payment errors log a failed purchase, tagged with the enum name
            // and the current product id, before telling the player the item was already granted.
            case ErrorType.PAYMENT_RECEIPT_HASH_DUPLICATED:
            case ErrorType.PAYMENT_ALREADY_CHARGED:
            case ErrorType.PAYMENT_TOKEN_DUPLICATED:                            // 결제 : 이미 수령한 아이템입니다.
                {
                    string productId = "unknown";
                    // The id stays "unknown" when no purchase manager instance exists, so the log
                    // call never reads through a null manager.
                    if (AcSingleton<AcPurchaseManager>.Instance != null)
                    {
                        productId = AcSingleton<AcPurchaseManager>.Instance.InAppProductId;
                    }
                    AcSingleton<EventLogger>.Instance.LogPurchaseResult(false, productId, errorType.ToString());

                    // The callback is empty, so either button simply closes the dialog.
                    AcSingleton<AcUIManager>.Instance.p_messageBox.ShowCustomMessage(LocalizationDB.Dynamic("이미 지급이 완료되었습니다.\\n이상이 있을 경우 문의 바랍니다."), LocalizationDB.Dynamic("알림"), LocalizationDB.Dynamic("문의"), LocalizationDB.Dynamic("확인"), AcE_MESSAGE_BOX_TYPE.ERROR_OK_CANCEL, delegate (AcE_MESSAGE_BOX_CONFIRM_TYPE type)
                    {
                    });
                }
                break;
            case ErrorType.PAYMENT_INVALID_TOKEN:
                {
                    // The "order number" placed in the text is the local clock time from
                    // DateTime.Now, not a value sent by the server.
                    DateTime now = DateTime.Now;
                    AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.StringFormat("스크린샷을 찍어 문의제보 부탁드립니다\\n주문번호 :: {0}", now), LocalizationDB.Dynamic("TRASFER_PROHIBITION"), AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                }
                break;
            // Differs from the invalid-token case in that it logs a failed purchase first, using
            // the same "unknown" fallback for the product id.
            case ErrorType.PAYMENT_INVALID_RECEIPT:
				{
                    string productId = "unknown";
                    if (AcSingleton<AcPurchaseManager>.Instance != null)
                    {
                        productId = AcSingleton<AcPurchaseManager>.Instance.InAppProductId;
                    }
                    AcSingleton<EventLogger>.Instance.LogPurchaseResult(false, productId, errorType.ToString());
                    DateTime now = DateTime.Now;
                    // The timestamp is appended outside localization, so it always appears on its
                    // own line after the translated text, for example "\n[<local time>]".
                    AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("결제에 실패하였습니다.\\n이장면을 스크린샷으로 찍어\\n문의 바랍니다.") + $"\n[{now}]", LocalizationDB.Dynamic("실패"), AcE_MESSAGE_BOX_TYPE.ERROR_OK, delegate { });
                }
                break;
            case ErrorType.UNABLE_PURCHASE_BY_CONDITION_JUSTONCE:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("한번만 구매가능한 상품입니다.", "실패", AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                break;
            case ErrorType.UNABLE_PURCHASE_BY_CONDITION_ONCE_A_DAY:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("하루에 한번만 구매가능한 상품입니다.", "실패", AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                break;
            case ErrorType.UNABLE_PURCHASE_ALREADY_OWN_MEMBERSHIP:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("최대 70일을 초과하여 구매할 수 없습니다.", "실패", AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                break;
            case ErrorType.INVALID_PROMOTION:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("저런, 할인 판매 기간이 종료되었습니다.", "실패", AcE_MESSAGE_BOX_TYPE.ERROR_OK, delegate
                {
                    AcSingleton<AcProductManager>.Instance.UpdatePromotions(null);
                });
                break;
            case ErrorType.NO_ORDER_ID:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("NO_ORDER_ID", "예외 오류", AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                break;
            case ErrorType.PAYMENT_AUTH_PROVIDER_MISMATCH:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("PAYMENT_AUTH_PROVIDER_MISMATCH_ANDROID", "실패", AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                break;
            // Both branches hide the loading overlay before prompting. Inside the L_SDRoom UI
            // scene, the prompt uses that room's own popup instead of the shared message box.
            case ErrorType.RACK_OF_GEM:
                if(AcSingleton<AcUIManager>.Instance.p_curUIScene == AcE_UI_SCENE.L_SDRoom)
                {
                    AcSingleton<AcUIManager>.Instance.p_loading.Show(false);
                    // The tuple order is message, title, confirm action, cancel action, confirm
                    // label; the cancel action is empty.
                    AcSingleton<AcUIPopupManager>.Instance.p_sdRoom.SetData(new System.Tuple<string, string, System.Action, System.Action, string>(
                        LocalizationDB.Dynamic("보석부족"),
                        LocalizationDB.Dynamic("알림"),
                        () =>
                        {
                            // The shop is reached through the lobby. The lobby background object
                            // is re-enabled between the two scene changes if it was inactive, and
                            // the IAP part of the shop is then opened.
                            AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Lobby);
                            if (!AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyBackground.gameObject.activeSelf)
                                AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyBackground.gameObject.SetActive(true);
                            AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Shop, AcE_UI_PART.L_Shop_IAP);
                        },
                        () =>
                        {
                        },
                        LocalizationDB.Dynamic("구매하기")));
                }
                else
                {
                    AcSingleton<AcUIManager>.Instance.p_loading.Show(false);
                    // The box type here is OK_CANCEL, so the callback checks OK. Cases that use
                    // ERROR_OK_CANCEL check ERROR_OK instead, and the box type and the checked
                    // confirm type must stay paired.
                    AcSingleton<AcUIManager>.Instance.p_messageBox.ShowCustomMessage(LocalizationDB.Dynamic("보석부족"), LocalizationDB.Dynamic("알림"), LocalizationDB.Dynamic("구매하기"), LocalizationDB.Dynamic("취소"), AcE_MESSAGE_BOX_TYPE.OK_CANCEL, delegate (AcE_MESSAGE_BOX_CONFIRM_TYPE type)
                    {
                        if (type == AcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
                        {
                            AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Lobby);
                            if (!AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyBackground.gameObject.activeSelf)
                                AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyBackground.gameObject.SetActive(true);
                            AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Shop, AcE_UI_PART.L_Shop_IAP);
                        }
                    });
                }
                break;
            // Follows the same flow as the gem-shortage branch outside the SD room, ending on the
            // IAP part of the shop.
            case ErrorType.RACK_OF_GOLD:
                AcSingleton<AcUIManager>.Instance.p_loading.Show(false);
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowCustomMessage(LocalizationDB.Dynamic("금화부족"), LocalizationDB.Dynamic("알림"), LocalizationDB.Dynamic("구매하기"), LocalizationDB.Dynamic("취소"), AcE_MESSAGE_BOX_TYPE.OK_CANCEL, delegate (AcE_MESSAGE_BOX_CONFIRM_TYPE type)
                {
                    if (type == AcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
                    {
                        AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Lobby);
                        if (!AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyBackground.gameObject.activeSelf)
                            AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyBackground.gameObject.SetActive(true);
                        AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Shop, AcE_UI_PART.L_Shop_IAP);
                    }
                });
                break;
            // Does not hide the loading overlay. On confirm it first closes the pass popup when
            // the current UI scene is the pass detail and the popup is active, then goes through
            // the lobby to the Item part of the shop, not the IAP part.
            case ErrorType.RACK_OF_EXPERIMENT_MEMORY:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowCustomMessage(LocalizationDB.Dynamic("SB_AP_21"), LocalizationDB.Dynamic("알림"), LocalizationDB.Dynamic("구매하기"), LocalizationDB.Dynamic("취소"), AcE_MESSAGE_BOX_TYPE.OK_CANCEL, delegate (AcE_MESSAGE_BOX_CONFIRM_TYPE type)
                {
                    if (type == AcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
                    {
                        if (AcSingleton<AcUIManager>.Instance.p_curUIScene == AcE_UI_SCENE.L_AglaiaPass_Detail)
                        {
                            var _aglaiaPass = AcSingleton<AcUIPopupManager>.Instance.p_aglaiaPassBSPass;
                            if (_aglaiaPass != null && _aglaiaPass.isActiveAndEnabled)
                            {
                                _aglaiaPass.Close();
                            }
                        }
                        AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Lobby);
                        if(!AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyBackground.gameObject.activeSelf)
                            AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyBackground.gameObject.SetActive(true);
                        AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Shop, AcE_UI_PART.L_Shop_Item);
                    }
                });
                break;
            // Jumps straight to the IAP part of the shop, with no lobby step and no background
            // check.
            case ErrorType.RACK_OF_BEARPOINT:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowCustomMessage(LocalizationDB.Dynamic("포인트부족_상점이동"), LocalizationDB.Dynamic("알림"), LocalizationDB.Dynamic("구매하기"), LocalizationDB.Dynamic("취소"), AcE_MESSAGE_BOX_TYPE.OK_CANCEL, delegate (AcE_MESSAGE_BOX_CONFIRM_TYPE type)
                {
                    if (type == AcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
                    {
                        AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Shop, AcE_UI_PART.L_Shop_IAP);
                    }
                });
                break;
            // This overload takes no title, and the box type is OK rather than ERROR_OK.
            case ErrorType.ALREADY_OWN_CHARACTER:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("이미 보유중인 캐릭터입니다.", AcE_MESSAGE_BOX_TYPE.OK, null);
                break;
            case ErrorType.ALREADY_OWN_SKIN:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("이미 보유중인 스킨입니다.", AcE_MESSAGE_BOX_TYPE.OK, null);
                break;
            case ErrorType.PAYMENT_PURCHASE_CANCELED:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("거래를 취소했습니다.", AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                break;
            // This case and the next show the same retry message and leave the player where they
            // are.
            case ErrorType.PAYMENT_STEAM_API_SERVER_BUSY:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("결제에 실패했습니다. 잠시 후 다시 시도해 주십시오.", AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                break;
            case ErrorType.PAYMENT_STEAM_TXN_FAIL:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("결제에 실패했습니다. 잠시 후 다시 시도해 주십시오.", AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                break;
            case ErrorType.AUTH_ALREADY_EXIST:
                // StringFormat fills both {0} placeholders with the same platform name.
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.StringFormat("이미 다른 {0} ID와 연동되어 있으므로 가져올 수 없어요.\\n\\n계정은 단 하나의 {0} ID와 연결할 수 있어요.", "Windows"), AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                break;
            // Each matching-related case from here through BATTLE_RESTRICTED also logs a matching
            // API error under its enum name, right after queuing its dialog.
            case ErrorType.NOT_AVAILABLE_CHARACTER_FOR_RANK:    // 랭크에 양성 캐릭터 출전 불가 = 442
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("랭크대전에 사용할 수 없는 캐릭터입니디다.", AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                AcSingleton<EventLogger>.Instance.LogMatchingApiError(errorType.ToString());
                break;
            case ErrorType.CHARACTER_STATUS_IS_DEAD:    // 사망중인 캐릭터 = 752
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("회복 단계부터\\n출전이 가능합니다.", AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                AcSingleton<EventLogger>.Instance.LogMatchingApiError(errorType.ToString());
                break;
            case ErrorType.BATTLE_SERVER_NOT_AVAILABLE: // 배틀 서버 유지보수 = 1020
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("서버에 접속할 수 없습니다", AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                AcSingleton<EventLogger>.Instance.LogMatchingApiError(errorType.ToString());
                break;
            case ErrorType.INVALID_BATTLE_ROOM_KEY: // 1230
                // The stored secret room key is cleared, so later code that reads it sees an empty
                // string instead of the rejected key.
                AcSingleton<AcNetworkManager>.Instance.secretRoomKey = string.Empty;
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("방을 찾을 수 없습니다.", AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                AcSingleton<EventLogger>.Instance.LogMatchingApiError(errorType.ToString());
                break;
            case ErrorType.NO_BATTLE_WAITING_ROOM_EXISTS:   // 1400
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("방이 차서 들어갈 수 없습니다.", AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                AcSingleton<EventLogger>.Instance.LogMatchingApiError(errorType.ToString());
                break;
            case ErrorType.BATTLE_RESTRICTED:   // 1430
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("입장이 제한된 유저입니다.", AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                AcSingleton<EventLogger>.Instance.LogMatchingApiError(errorType.ToString());
                break;
            case ErrorType.NOT_USABLE_GOODS:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("사용할 수 없는 아이템입니다.", AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                break;
            case ErrorType.LACK_OF_GOODS_AMOUNT:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("아이템 수량이 부족합니다.", AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                break;
            case ErrorType.NO_GOODS_EXIST:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("해당 아이템이 존재하지 않습니다.", AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                break;
            case ErrorType.NOT_LIVE2D_SKIN:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("라이브2D 활성화 가능 스킨이 아닙니다.", AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                break;
            case ErrorType.NOT_OWN_INVEN_GOODS:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("소유하지 않은 아이템입니다.", AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                break;
            case ErrorType.ALREADY_OWN_PERSIST_GOODS:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("이미 소유하고 있는 아이템입니다.", AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                break;
            case ErrorType.NOT_PURCHASABLE_GOODS:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("구입할 수 없는 아이템입니다.", AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                break;
            case ErrorType.ALREADY_LIVE2D_ACTIVATED:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("이미 라이브2D가 활성화된 스킨입니다.", AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                break;
            case ErrorType.WELNONIA_ALREADY_REGISTERED_USER_NUM:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("이미 계정 이전이 예약된 유저입니다.", AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                break;
            // An expired roulette sale sends the player back to the start scene on confirm.
            case ErrorType.UNABLE_TO_PURCHASE_ROULETTE: // 2090 판매기간만료
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("판매 기간 종료", "알림", AcE_MESSAGE_BOX_TYPE.ERROR_OK, delegate
                {
                    AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.StartScene);
                });
                break;
            case ErrorType.COUPON_CODE_MISSMATCHED:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("유효하지 않은 쿠폰 번호입니다.", AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                break;
            case ErrorType.COUPON_PROVIDE_FAILED:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("사용할 수 없는 쿠폰입니다.", AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                break;
            case ErrorType.ALREADY_USED_COUPON:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("이미 사용한 쿠폰입니다.", AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                break;
            case ErrorType.EXPIRE_COUPON:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("쿠폰 유효 기간이 만료되었습니다.", AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                break;
            case ErrorType.INVALID_COUPON_CHANEL:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("사용할 수 없는 채널입니다.", AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                break;
            case ErrorType.ALREADY_USED_COUPON_TYPE:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("사용할 수 없는 쿠폰입니다.", AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                break;
            // With ERROR_OK, the player's browser is opened on an external point-purchase page
            // through Application.OpenURL; any other choice just closes the dialog.
            case ErrorType.DMM_NOT_ENOUGH_POINT:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowCustomMessage(LocalizationDB.Dynamic("DMM 포인트가 부족합니다."), LocalizationDB.Dynamic("알림"), LocalizationDB.Dynamic("충전"), LocalizationDB.Dynamic("취소"), AcE_MESSAGE_BOX_TYPE.ERROR_OK_CANCEL, delegate (AcE_MESSAGE_BOX_CONFIRM_TYPE type)
                {
                    if (type == AcE_MESSAGE_BOX_CONFIRM_TYPE.ERROR_OK)
                    {
                        Application.OpenURL("https://point.dmm.com/choice/pay");
                    }
                });
                break;
            // Quits by calling Application.Quit directly, not AcGameManager.QuitApplication as the
            // other quit paths do.
            case ErrorType.DMM_SESSION_EXPIRE:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("DMM 세션 만료", "알림", AcE_MESSAGE_BOX_TYPE.ERROR_OK, delegate
                {
                    Application.Quit();
                });
                break;
            // Shows the raw server message and returns to the start scene on confirm.
            case ErrorType.UNKNOWN_ERROR:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(message, LocalizationDB.Dynamic("알림"), AcE_MESSAGE_BOX_TYPE.ERROR_OK, delegate
                {
                    AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.StartScene);
                });
                break;
            case ErrorType.NOT_USABLE_POTENTIAL_SKILL:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("팀전 잠재력으로 참가할 수 없습니다.", "알림", AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                break;
            // Shows the server-supplied message unchanged instead of a fixed key.
            case ErrorType.NOT_PURCHASABLE_POTENTIAL_SKILL:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(message, AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                break;
            case ErrorType.MINI_LEAGUE_NOT_FINISHED_YET:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("아직 미니리그 기간이 진행중입니다.", AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                break;
            case ErrorType.NOT_TAKE_REWARD_PREVIOUS_MINI_LEAGUE_YET:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("지난 리그의 보상을 아직 수령하지 않았습니다.", AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                break;
            case ErrorType.USER_NOT_IN_MINI_LEAGUE:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("미니리그에 참여중이 아닙니다.", AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                break;
            // For admins, ret becomes false and the inner break leaves the switch without any
            // dialog, so OnServerError goes on to handle the errorAction.
            case ErrorType.IS_BAN_MODE:
                if (AcSingleton<AcPlayerInfo>.Instance.p_isAdmin)
                {
                    ret = false;
                    break;
                }
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("사용할 수 없는 모드입니다.", AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                break;
            case ErrorType.USER_NOT_REGISTERED:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("등록되지 않은 유저입니다.", AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                break;
            // For non-admins, the dialog is followed by clearing p_Invited on the player info.
            // Admins skip both, in the same way as IS_BAN_MODE.
            case ErrorType.BAN_CHARACTER_SELECTED:
                if (AcSingleton<AcPlayerInfo>.Instance.p_isAdmin)
                {
                    ret = false;
                    break;
                }
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("사용할수 없는 캐릭터입니다.", AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                AcSingleton<AcPlayerInfo>.Instance.p_Invited = false;
                break;
            case ErrorType.PRIPARE_MAINTENANCE:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("점검 준비중입니다.", AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                break;
            case ErrorType.IN_MAINTENANCE:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("점검 중입니다.", AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                break;
            case ErrorType.INVALID_BATTLE_ROOM_PASSWORD:
                // Some cases pass identifier-style keys rather than sentences; both forms go
                // through the same ShowMessageFromGameText call.
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("BSBC_CustomGameLobby_CGCreate_Private_Password_Guide", AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                break;
            case ErrorType.NO_CHARACTER_EXISTS:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("SB_EXPERIENCE_SKIN_11", AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                break;
            case ErrorType.RACK_OF_CREDIT:                                                                                              // 크레딧부족
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("크레딧부족", AcE_MESSAGE_BOX_TYPE.OK, null);
                break;
            case ErrorType.RACK_OF_MILEAGE:                                                                                             // 마일리지부족
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("마일리지부족", AcE_MESSAGE_BOX_TYPE.OK, null);
                break;
            case ErrorType.RACK_OF_ACCESS_CODE:                                                                                         // 액세스코드부족
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("액세스코드부족", AcE_MESSAGE_BOX_TYPE.OK, null);
                break;
            case ErrorType.RACK_OF_TOURNAMENT_POINT:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("토너먼트 포인트가 부족합니다", AcE_MESSAGE_BOX_TYPE.OK, null);
                break;
            case ErrorType.RACK_OF_TOURNAMENT_TICKET:
                // This overload takes three localized strings. On ERROR_OK it re-enables the lobby
                // background if needed and opens the Item part of the shop, without the
                // ChangeScene to the lobby used by the other shortage cases.
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowCustomMessage(LocalizationDB.Dynamic("TOURNAMENT_SP_08"), LocalizationDB.Dynamic("TOURNAMENT_SP_08_1"), LocalizationDB.Dynamic("TOURNAMENT_SP_08_2"), AcE_MESSAGE_BOX_TYPE.ERROR_OK_CANCEL, delegate (AcE_MESSAGE_BOX_CONFIRM_TYPE type)
                {
                    if (type == AcE_MESSAGE_BOX_CONFIRM_TYPE.ERROR_OK)
                    {
                        if (!AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyBackground.gameObject.activeSelf)
                            AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyBackground.gameObject.SetActive(true);
                        AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Shop, AcE_UI_PART.L_Shop_Item);
                    }
                });
                break;
            // Each case from here through TOURNAMENT_IN_LAST_BATTLE_TIME hides the loading overlay
            // before showing its message.
            case ErrorType.PURCHASE_CONDITION_NOT_SATISFIED:
                AcSingleton<AcUIManager>.Instance.p_loading.Show(false);
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("TITLE_ITEM_01", AcE_MESSAGE_BOX_TYPE.OK, null);
                break;
            case ErrorType.OFFLINE_PRODUCT_NEED_TO_CONTACT:
                AcSingleton<AcUIManager>.Instance.p_loading.Show(false);
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("ARTBOOK_RESERVATION_POPUP_DESC_01", "ARTBOOK_RESERVATION_POPUP_TITLE_01", AcE_MESSAGE_BOX_TYPE.OK, null);
                break;
            case ErrorType.TOURNAMENT_NOT_IN_PROGRESS:  // 진행 중이 아님
                AcSingleton<AcUIManager>.Instance.p_loading.Show(false);
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("TOURNAMENT_SP_07", AcE_MESSAGE_BOX_TYPE.OK, null);
                break;
            case ErrorType.TOURNAMENT_PAST_STAGE:   // 지난 Phase Id
                AcSingleton<AcUIManager>.Instance.p_loading.Show(false);
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("TOURNAMENT_SP_03", AcE_MESSAGE_BOX_TYPE.OK, null);
                break;
            case ErrorType.TOURNAMENT_INELIGIBLE_NEXT_STAGE:
                AcSingleton<AcUIManager>.Instance.p_loading.Show(false);
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("TOURNAMENT_SP_06", AcE_MESSAGE_BOX_TYPE.OK, null);
                break;
            case ErrorType.TOURNAMENT_INELIGIBLE_LEAGUE:
                AcSingleton<AcUIManager>.Instance.p_loading.Show(false);
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("TOURNAMENT_SP_04", AcE_MESSAGE_BOX_TYPE.OK, null);
                break;
            case ErrorType.TOURNAMENT_DO_NOT_PARTICIPATE:
                AcSingleton<AcUIManager>.Instance.p_loading.Show(false);
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("TOURNAMENT_SP_05", AcE_MESSAGE_BOX_TYPE.OK, null);
                break;
            case ErrorType.TOURNAMENT_ALREADY_JOIN:
                AcSingleton<AcUIManager>.Instance.p_loading.Show(false);
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("TOURNAMENT_SP_15", AcE_MESSAGE_BOX_TYPE.OK, null);
                break;
            case ErrorType.TOURNAMENT_IN_LAST_BATTLE_TIME:
                AcSingleton<AcUIManager>.Instance.p_loading.Show(false);
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("TOURNAMENT_SP_14", AcE_MESSAGE_BOX_TYPE.OK, null);
                break;
            // These empty cases show nothing, yet they still return true, which keeps
            // OnServerError from acting on the errorAction.
            case ErrorType.TOURNAMENT_RANK_INVALID_RANGE:
                break;
            case ErrorType.EVENT_INVALID_STATUS:
            case ErrorType.EVENT_INVALID_REWARD:
                break;
            // Types not listed fall through to the ErrorAction switch in OnServerError.
            default:
                ret = false;
                break;
        }

        return ret;
    }

    /// <summary>
    /// Chooses the path from the loaded game scene. In StartScene the start UI resumes the game
    /// itself; in LobbyScene the server is asked for the running battle; if neither scene is
    /// loaded, nothing happens.
    /// </summary>
    public static void RejoinBattle()
    {
        AcLogger.DebugHighlight("-------------[ApiErrorHandler.RejoinBattle]-----------------");

        if (AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.StartScene))
        {
            AcSingleton<AcUIManager>.Instance.p_startUI.StartRunningGame();
        }
        else if (AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.LobbyScene))
        {
            // The callback receives either an error or a result, and the error is checked first.
            RequestDelegate.request<BattleApi.BattleRunningResult>(BattleApi.BattleRunning(), false, delegate (RequestDelegateError err, BattleApi.BattleRunningResult res)
            {
                if (err != null)
                {
                    // A missing battle is logged by its enum name, while any other failure logs
                    // the server message text; both paths return to the start scene on confirm.
                    if (err.errorType == ErrorType.NO_RUNNING_BATTLE_EXISTS)
                    {
                        AcSingleton<EventLogger>.Instance.LogBattleResume(false, err.errorType.ToString());
                        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("게임이 이미 종료되었습니다.", "실패", AcE_MESSAGE_BOX_TYPE.ERROR_OK, delegate
                        {
                            AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.StartScene);
                        });
                    }
                    else
                    {
                        AcSingleton<EventLogger>.Instance.LogBattleResume(false, err.message);
                        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(err.message, LocalizationDB.Dynamic("실패"), AcE_MESSAGE_BOX_TYPE.ERROR_OK, delegate
                        {
                            AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.StartScene);
                        });
                    }
                    // Returning here keeps res from being read when the request failed.
                    return;
                }

                // A socket is created only after the player confirms. A started battle rejoins
                // through battleHost and passes the chat restriction; a battle that has not
                // started joins the matched room using the user number, room key, host and seat
                // key. Each path uses its own socket name.
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("진행중인 게임으로 재접속합니다.", "알림", AcE_MESSAGE_BOX_TYPE.ERROR_OK, delegate
                {
                    if (res.isStarted == true)
                    {
                        AcSingleton<AcNetworkManager>.Instance.CreateSocket("Ingame_Socket_Rejoin").StartRejoinRoom(res.battleHost, true, res.isChatRestricted);
                    }
                    else
                    {
                        AcSingleton<AcNetworkManager>.Instance.CreateSocket("Ingame_Socket_RejoinMatched").JoinMatchedRoom(false, AcSingleton<AcPlayerInfo>.Instance.p_user.userNum, res.roomKey, res.battleHost, res.battleSeatKey);
                    }
                });
            });
        }
    }    
}
