/*
 * Links the player's account to a social login through a fixed chain of steps: fetch a token, ask
 * the server which user owns it, then authenticate or first make a guest confirm losing their
 * progress. ConnectSocial starts the chain. StartAssignSocialAccount fetches the token and hands
 * it to CheckEmail. CheckEmail picks between RequestLogin and RemoveGuestData, and RemoveGuestData
 * ends in RequestLogin once the typed code matches. BlockingTouch sets _isBlockEventState and the
 * loading overlay together, and each failure path clears both. IsConnectable refuses a new attempt
 * while that flag is set or while ranked matchmaking is waiting. Failure paths refresh subscribers
 * of OnUpdateSocial with the provider stored in the player identity.
 */
using System;
using NCalc;
using UnityEngine;
using System.Collections;

/// <summary>
/// 커스텀 소셜 연동시스템(구글, 페북) 매니저
/// </summary>
public class AcSocialManager : AcSingleton<AcSocialManager>
{
    /// <summary>
    /// Listeners receive the provider from the player's stored identity, so they can redraw the
    /// social button.
    /// </summary>
    public delegate void UpdateSocialHandler(AuthProvider provider);

    // 계정연동 상태 중 입력처리 처리할 상태값
    private bool _isBlockEventState = false;

    // UI 업데이트 이벤트
    public event UpdateSocialHandler OnUpdateSocial;
    private void UpdateSocial(AuthProvider provider)
    {
        // The null check is needed because invoking an event that has no subscribers throws
        // NullReferenceException.
        if (OnUpdateSocial != null)
            OnUpdateSocial(provider);
    }

    // UI 입력 차단 (로딩창)
    private void BlockingTouch(bool isBlockingOn)
    {
        // The flag and the loading overlay are switched together, so the check in IsConnectable
        // matches what the player sees on screen.
        _isBlockEventState = isBlockingOn;
        AcSingleton<AcUIManager>.Instance.p_loading.Show(isBlockingOn, 10f);
    }

    // Signout 프로세스 여기서 컨트롤 - CallBack 코드 실행을 위해서 추가
    private void WaitForSignOut(Action callback)
    {
        // Unity runs a coroutine up to its first yield inside StartCoroutine, so the callback runs
        // before this method returns.
        AcGlobalObject.Instance.StartCoroutine(_WaitForSignOut(callback));
    }

    /// <summary>
    /// After a failed attempt this reports the provider still stored in the identity, not the one
    /// that was tried, so the UI falls back to the current link state.
    /// </summary>
    public void UpdateUI() => UpdateSocial(AcSingleton<AcPlayerInfo>.Instance.p_userIdentity.authProvider);


    private IEnumerator _WaitForSignOut(Action callback)
    {
        if (callback != null)
            callback();

        // Ends the coroutine right after the callback, without waiting a frame.
        yield break;
    }

    // 코루틴을 실행시켜주는 대리자
    public Coroutine CoroutineDelegate(IEnumerator enumerator) => AcGlobalObject.Instance.StartCoroutine(enumerator);


    /// <summary>
    /// 계정연동 제한 조건
    /// 1. 랭킹전 매칭 대기 중이면 불가
    /// 2. 계정연동 진행 중(입력처리 방지)이면 불가
    /// </summary>
    private bool IsConnectable()
    {
        // 1. 랭킹전 - 취소방지 설정
        if (AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.IsWaiting())
        {
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText(
                "랭킹 대전을 찾는 중엔\\n이용할 수 없습니다.", AcE_MESSAGE_BOX_TYPE.OK);

            // Rejecting here keeps linking from cancelling or disturbing a ranked match search.
            return false;
        }

        // 2. 입력처리 방지
        if (_isBlockEventState)
        {
            AcLogger.Debug("[계정연동 중] 취소방지 social");
            // A second press while a link is in progress is only logged, with no message to the
            // player.
            return false;
        }

        return true;
    }


    /// <summary>
    /// 우측 상단 Social 버튼 -> 계정 연동
    /// </summary>
    public void ConnectSocial()
    {
        if (!IsConnectable())
            return;

        // The token source is chosen from the network manager's current provider, not from any
        // argument.
        StartAssignSocialAccount(AuthTokenAcquirer.Create(AcSingleton<AcNetworkManager>.Instance.GetAuthProvider()));
    }

    private void StartAssignSocialAccount(AuthTokenAcquirer auth)
    {
        // 입력 차단
        BlockingTouch(true);

        // A non-null error means the fetch failed. In that case token may not be usable, so the
        // error branch returns before touching it.
        auth.FetchToken(delegate(string error, AuthProvider authProvider, AcAuthToken token) {
            if (error != null)
            {
                // 입력 처리 가능
                BlockingTouch(false);

                // 실패시 토스트 메시지 바운드
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("연동이 실패했습니다.") + "\n" + LocalizationDB.Dynamic("재시도하려면 게임을 다시시작해주세요."), 
                    LocalizationDB.Dynamic("계정 정보 요청 실패"), AcE_MESSAGE_BOX_TYPE.ERROR_OK_CANCEL, delegate (AcE_MESSAGE_BOX_CONFIRM_TYPE type) {
                        // Only ERROR_OK quits the game. Cancelling leaves the player in the lobby
                        // with input unblocked.
                        if(type == AcE_MESSAGE_BOX_CONFIRM_TYPE.ERROR_OK)
                            AcSingleton<AcGameManager>.Instance.QuitApplication();
                    });

                // UI 업데이트
                UpdateUI();

                AcLogger.LogError("[Social] {0}", error);
                return;
            }

            AcLogger.Debug($"[Lobby_Setting.GetIdToken] SUCCEUSS GetPlayerId =  {token.GetPlayerId()}");

            // The provider passed on is the one the acquirer reports, and the loading overlay
            // stays up into CheckEmail.
            CheckEmail(authProvider, token);
        });
    }


    public void CheckEmail(AuthProvider provider, AcAuthToken token)
    {
        AcLogger.Debug($"[Lobby_Setting.CheckEmail] SUCCEUSS userNum =  {AcSingleton<AcPlayerInfo>.Instance.p_user.userNum} ");

        // The current userNum is sent with the token, so the server can report the user, if any,
        // already tied to that social account.
        RequestDelegate.request<UserApi.UserIdentityResult>(
            UserApi.checkServerEmail(provider, token, AcSingleton<AcPlayerInfo>.Instance.p_user.userNum),
            (err, res) =>
            { 
                if (err != null)
                {
                    BlockingTouch(false);

                    AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(err.message, 
                        LocalizationDB.Dynamic("연결에 실패하였습니다\\n인터넷 상태를 확인하고\\n다시 시도해 주세요"), AcE_MESSAGE_BOX_TYPE.ERROR_OK);
                    return;
                }

                // Example: a guest whose social account is unknown to the server (null identity,
                // userNum 0 or provider NONE) links their own progress through RequestLogin with
                // their userNum. If the account already belongs to someone, the guest must first
                // agree to drop local progress.
                if (IsGuest())
                {
                    if (res.userIdentity == null || res.userIdentity.userNum == 0 || res.userIdentity.authProvider == AuthProvider.NONE)
                    {
                        RequestLogin(provider, AcSingleton<AcPlayerInfo>.Instance.p_user.userNum);
                    }
                    else
                    {
                        RemoveGuestData(provider);
                    }
                }
                else
                {
                    // A player who is already linked can only switch to an existing user. If there
                    // is none, the process stops here with input unblocked.
                    if (res.userIdentity == null || res.userIdentity.userNum == 0)
                    {
                        BlockingTouch(false);
                        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText(
                            "계정과 연동된 사용자 정보가 존재하지 않습니다.", AcE_MESSAGE_BOX_TYPE.OK);
                    }
                    else
                    {
                        // Passing 0 means no current user number is sent to authenticate, in
                        // contrast to the guest-linking case above.
                        RequestLogin(provider, 0);
                    }
                }
            });
    }


    // Guest 연동시 신규 계정 연동메시지 및 Redirect 처리 
    public void RemoveGuestData(AuthProvider provider)
    {
        // 입력처리 가능
        BlockingTouch(false);

        AcLogger.Debug($"[Lobby_Setting.RemoveGuestData] SUCCEUSS provider =  {provider}");

        // Input is unblocked just before this dialog so the player can answer it. Declining leaves
        // the account unchanged.
        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("새 진행상황을 불러오시겠습니까?\\n경고: 현재 게임의 진행 데이터를 잃게 됩니다.", "경고", AcE_MESSAGE_BOX_TYPE.ERROR_YES_NO,
            (type) =>
            {
                if (type == AcE_MESSAGE_BOX_CONFIRM_TYPE.ERROR_OK)
                {
                    // 랜덤 코드번호 입력 시점
                    int randomCode = UnityEngine.Random.Range(1001, 9999);

                    // The code is a four-digit number from 1001 to 9998, because Unity's int
                    // Random.Range excludes its upper bound. It is passed to the popup and must be
                    // typed back exactly, compared as a string.
                    AcSingleton<AcUIPopupManager>.Instance.p_codeInput.SetData(new AcUIL_CodeInputPopup.AcCodeInputInfo(randomCode.ToString(),
                        LocalizationDB.Dynamic("기존 데이터를 삭제합니다.\\n코드 번호를 입력하세요."), string.Empty, string.Empty,
                        inputValue =>
                        {
                            // 랜덤 코드번호 검증 로직
                            if (inputValue.Equals(randomCode.ToString()))
                            {
                                AcLogger.Debug($"[Lobby_Setting.ValidationInitRandomCode] SUCCEUSS requestLogin =  {provider}");

                                // 입력 차단
                                BlockingTouch(true);

                                // Input is blocked again before login, because RemoveGuestData
                                // cleared the block to show the dialogs.
                                RequestLogin(provider, 0);
                            }
                            else
                            {
                                // On a wrong code there is no retry. The player has to start again
                                // from ConnectSocial.
                                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText(
                            "코드 번호가 일치하지 않습니다.", "실패", AcE_MESSAGE_BOX_TYPE.OK,
                            (confirm) =>
                            {
                                WaitForSignOut(null);
                            });
                            }
                        }
                        ));
                }
            });
    }

    /// <summary>
    /// Guests linking their own progress pass their userNum here, and every other caller passes 0.
    /// </summary>
    public void RequestLogin(AuthProvider provider, long userNum)
    {
        // 입력 차단
        BlockingTouch(true);

        // A fresh token is fetched rather than reusing the one checked in CheckEmail, and only
        // this new token is sent to authenticate.
        AuthTokenAcquirer.Create(AcSingleton<AcNetworkManager>.Instance.GetAuthProvider()).FetchToken((error, authProvider, token) => {
            if (error != null)
            {
                // 입력 처리 가능
                BlockingTouch(false);

                // 실패시 토스트 메시지 바운드
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("연동이 실패했습니다.") + "\n"  
                    + LocalizationDB.Dynamic("재시도하려면 게임을 다시시작해주세요."), 
                    LocalizationDB.Dynamic("계정 정보 요청 실패"), AcE_MESSAGE_BOX_TYPE.ERROR_OK_CANCEL,
                    delegate (AcE_MESSAGE_BOX_CONFIRM_TYPE type) {
                        if (type == AcE_MESSAGE_BOX_CONFIRM_TYPE.ERROR_OK)
                            AcSingleton<AcGameManager>.Instance.QuitApplication();
                    });

                // UI 업데이트
                UpdateUI();

                AcLogger.LogError("[Social] {0}", error);
                return;
            }

            // 유저 인증
            RequestDelegate.request<UserApi.LoginResult>(UserApi.authenticate(provider, token, userNum), false,
            (err, res) =>
            {
                // On failure only the token's attribute keys are logged, not their values. The
                // attempt is recorded as a failed login under the provider the acquirer reported.
                if (err != null)
                {
                    AcLogger.LogError("Login Failed");
                    foreach (var pair in token.GetAttributesMap())
                    {
                        AcLogger.LogError("[Token] {0}", pair.Key);
                    }
                    AcLogger.Log("[RequestLogin] Error: {0}", err.message);
                    AcSingleton<EventLogger>.Instance.LogLogin(authProvider.ToString(), false, err.message);

                    BlockingTouch(false);
                    AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(err.message,
                        LocalizationDB.Dynamic("연결에 실패하였습니다\\n인터넷 상태를 확인하고\\n다시 시도해 주세요"), AcE_MESSAGE_BOX_TYPE.ERROR_OK);
                    UpdateUI();
                    return;
                }

                // 입력처리 가능
                BlockingTouch(false);
                // Success is logged before the status check, so a blocked account still counts
                // here as a successful login.
                AcSingleton<EventLogger>.Instance.LogLogin(authProvider.ToString(), true, "");

                // The status must equal "BLOCK" exactly, case included. A null status is treated
                // as not blocked.
                if (res.userStatus != null && res.userStatus.Equals("BLOCK"))
                {
                    // 사용자 정지
                    AcSingleton<AcUIManager>.Instance.p_messageBox.ShowCustomMessage(LocalizationDB.Dynamic("사용 정지된 아이디입니다."), LocalizationDB.Dynamic("정지 계정"), LocalizationDB.Dynamic("문의"), LocalizationDB.Dynamic("종료"),
                        AcE_MESSAGE_BOX_TYPE.ERROR_OK_CANCEL, (AcE_MESSAGE_BOX_CONFIRM_TYPE type) => {
                            // ERROR_OK opens the help page with the user's nickname and number.
                            // Any other answer quits the game.
                            if (type == AcE_MESSAGE_BOX_CONFIRM_TYPE.ERROR_OK)
                                AcSingleton<AcGameManager>.Instance.GoToWebHelpShift(res.user.nickname, res.user.userNum.ToString());
                            else
                                AcSingleton<AcGameManager>.Instance.QuitApplication();
                        });
                }
                else
                {
                    AcLogger.Log("[Lobby_Setting.RequestLogin] Success: SeveUserNum {0}", res.user.userNum);

                    // 로그인 성공시 userNum, 로컬 계정번호 갱신
                    AcSingleton<AcUserConfig>.Instance.SaveEncryptedUserNum(res.encryptedUserNum);

                    // The encrypted number is saved, and this flag is set, before the restart, so
                    // the start scene can pick up the new identity.
                    AcSingleton<AcNetworkManager>.Instance.isSigninSession = true;

                    AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("계정 연동이 성공적으로 완료되었습니다.\\n게임을 재시작 합니다.", AcE_MESSAGE_BOX_TYPE.ERROR_OK,
                        (AcE_MESSAGE_BOX_CONFIRM_TYPE typr) => {
                            // Any button press reloads the start scene, so the whole game restarts
                            // under the linked account.
                            AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.StartScene);
                        });
                }
            });
        });
    }

    /// <summary>
    /// 소셜 계정과 연동되지 않은 게스트 여부
    /// </summary>
    public bool IsGuest() => AcSingleton<AcPlayerInfo>.Instance.p_userIdentity.authProvider == AuthProvider.NONE;
}
