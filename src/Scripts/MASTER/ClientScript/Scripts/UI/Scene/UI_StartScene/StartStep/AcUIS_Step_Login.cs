/*
 * Runs the user login step of the start sequence. It decides whether a stored user number belongs
 * to a guest, fetches an auth token from the matching provider, sends it to the server and then
 * applies the result. Control passes through chained callbacks, from _Excute to CheckIfOldGuest,
 * then BeginAuthenticate's token fetch, RequestLogin and ProcessLoginResult. The step calls End
 * only after a successful, unblocked login with no server maintenance; failures either retry after
 * a one-second delay or stop at a message box. The acquirer from the latest attempt is kept in a
 * static field that other code can read.
 */
using BlackSurvival;
using BlackSurvival.Model;
using System;
using UnityEngine;

public class AcUIS_Step_Login : AcUIS_StepBase
{

    /// <summary>
    /// Shared across instances, it is set to null and then replaced on every authentication
    /// attempt, and it stays null until the first attempt creates one.
    /// </summary>
    public static AuthTokenAcquirer tokenAcquirer;

    /// <summary>
    /// Entry point of the step; CheckIfOldGuest calls it again after a failed server check, which
    /// also resets the status text.
    /// </summary>
    protected override void _Excute()
    {
        SetStateUI("Doing user login");
        if (SteamManager.Initialized)
        {
            AcLogger.Log("[GameInitializeEntry_Login] Steam Inited");
        }

        BeginAuthenticate();
    }

    private void BeginAuthenticate()
    {
        // Guests are forced onto AuthProvider.NONE instead of the provider configured in the
        // network manager.
        CheckIfOldGuest((isGuest) =>
        {
            AcLogger.Debug("Login.isGuest: {0}", isGuest);
            AcLogger.Log("[GameInitializeEntry_Login] BeginAuthenticate - {0}", AcSingleton<AcNetworkManager>.Instance.GetAuthProvider());
            tokenAcquirer = null;
            if (isGuest)
            {
                tokenAcquirer = AuthTokenAcquirer.Create(AuthProvider.NONE);
            }
            else
            {
                tokenAcquirer = AuthTokenAcquirer.Create(AcSingleton<AcNetworkManager>.Instance.GetAuthProvider());
            }



            tokenAcquirer.FetchToken((error, authProvider, token) =>
            {
                // On a token error no login request is sent; the retry in the message box callback
                // restarts from the guest check.
                if (!string.IsNullOrEmpty(error))
                {
                    AcSingleton<EventLogger>.Instance.LogSignUp(authProvider.ToString(), false, error);
                    AcSingleton<AcUIManager>.Instance.p_messageBox.ShowCustomMessage(
                        LocalizationDB.Dynamic("소셜 로그인에 실패했습니다."),
                        LocalizationDB.Dynamic("계정 정보 요청 실패"), LocalizationDB.Dynamic("재시도"),
                        AcE_MESSAGE_BOX_TYPE.OK,
                        confirm =>
                        {
                            if (confirm == AcE_MESSAGE_BOX_CONFIRM_TYPE.CANCEL)
                            {
                                BeginAuthenticate();
                            }
                        }
                    );
                    return;
                }
                AcLogger.Log("[GameInitializeEntry_Login] AuthTokenCallback {0}: {1}", authProvider, token.GetPlayerId());
                // The user number argument is always 0 on this path.
                RequestLogin(authProvider, token, 0);
            });
        });
    }

    private void CheckIfOldGuest(System.Action<bool> cb)
    {
        // A value of 0 skips the server call and reports non-guest straight away.
        int tempUserNum = AcSingleton<AcUserConfig>.Instance.GetUserNum();

        if (tempUserNum == 0)
        {
            cb(false);
            return;
        }
        RequestDelegate.request<UserApi.UserIdentityResult>(UserApi.checkUserNum(tempUserNum), false,
            (error, res) =>
            {
                // The stored number is dropped after a success or any non-HTTP error; after an
                // HTTP error it is kept, so the delayed retry checks it again.
                if (error == null || error.type != RequestDelegateError.ErrorType.Http)
                    AcSingleton<AcUserConfig>.Instance.RemoveUserNum();
                if (error != null)
                {
                    // Any error restarts the whole step after one second without calling cb, so
                    // this attempt never reaches token fetching.
                    this.DelayCall(_Excute, 1f);
                }
                else
                {
                    // Guest only when the server returns an identity whose provider is NONE; a
                    // missing identity counts as non-guest.
                    if (res.userIdentity != null && res.userIdentity.authProvider == AuthProvider.NONE)
                        cb(true);
                    else
                        cb(false);
                }
            }
        );
    }
    /// <summary>
    /// Request login to the server using Access Token
    /// </summary>
    protected void RequestLogin(AuthProvider authProvider, AcAuthToken token, long userNum)
    {
        RequestDelegate.request<UserApi.LoginResult>(UserApi.authenticate(authProvider, token, userNum), false,
            (error, res) =>
            {
                if (error != null)
                {
                    AcLogger.Log("[GameInitializeEntry_Login] Error: {0}", error.message);
                    // Retries from BeginAuthenticate, so the guest check runs again before a new
                    // token is fetched.
                    this.DelayCall(BeginAuthenticate, 1f);
                }
                else
                {
                    AcSingleton<AcPluginLogManager>.Instance.TrackEvent(AcPluginLogManager.AcE_EVENT_LOG_TYPE.CompleteAuthentication);

                    // The encrypted user number is saved before the result is examined, so it is
                    // stored even for blocked or maintenance responses.
                    AcSingleton<AcUserConfig>.Instance.SaveEncryptedUserNum(res.encryptedUserNum);
                    ProcessLoginResult(res);
                }
            }
        );
    }

    private void ProcessLoginResult(UserApi.LoginResult res)
    {
        // The session header is set before the maintenance and block checks, so it is in place
        // whichever branch follows.
        ApiRequestHandler.InitSessionHeader(res.session.shardNum, res.session.sessionKey);

        if (res.serverCheck)
        {
            // The step does not End here; every button of the maintenance popup leads to quitting
            // the application.
            ShowServerMaintainancePopup(res.GetTimeMsg());
            return;
        }

        if (res.userStatus != null && res.userStatus.Equals("BLOCK"))
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            builder.Append(LocalizationDB.Dynamic("사용 정지된 아이디입니다."));
            // The end date is appended only when it is now or later; an expired restriction shows
            // just the blocked message.
            if (res.userRestrictionEndDtm.CompareTo(System.DateTime.Now) >= 0)
            {
                builder.AppendFormat("\n ~ {0}", res.userRestrictionEndDtm);
            }

            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowCustomMessage(
                builder.ToString(),
                LocalizationDB.Dynamic("정지 계정"), LocalizationDB.Dynamic("문의"), LocalizationDB.Dynamic("종료"),
                AcE_MESSAGE_BOX_TYPE.ERROR_OK_CANCEL,
                 confirm =>
                 {
                     // ERROR_OK opens web help with the user's nickname and number; any other
                     // choice quits.
                     if (confirm == AcE_MESSAGE_BOX_CONFIRM_TYPE.ERROR_OK)
                     {
                         AcSingleton<AcGameManager>.Instance.GoToWebHelpShift(res.user.nickname, res.user.userNum.ToString());
                     }
                     else
                     {
                         AcSingleton<AcGameManager>.Instance.QuitApplication();
                     }
                 });
        }
        else
        {
            AcLogger.Log("[SceneTitle.RequestLogin] Success: SeveUserNum {0}", res.user.userNum);
            AcLogger.DebugHighlight(res.userIdentity.authProvider.ToString());

            AcSingleton<AcPlayerInfo>.Instance.Initialize(res.userIdentity, res.user);
            AcLogger.Log("[GameInitializeEntry_LobbyApi] user.activeCharacterNum: {0}", AcSingleton<AcPlayerInfo>.Instance.p_user.activeCharacterNum);
            AcSingleton<AcNetworkManager>.Instance.isSigninSession = true;

            // Only this branch completes the step.
            End();
        }
    }

    private void ShowServerMaintainancePopup(string timeMsg)
    {
        // Korean clients get a single-button box that quits. Other languages also get a community
        // button that opens the community and quits, so every outcome ends the application.
        if (LocalizationDB.language == SupportLanguage.Korean)
        {
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(string.Format("{0}\n{1}", LocalizationDB.Dynamic("서버 점검이 진행중입니다."), timeMsg), LocalizationDB.Dynamic("점검안내"), AcE_MESSAGE_BOX_TYPE.ERROR_OK,
                confirm =>
                {
                    AcSingleton<AcGameManager>.Instance.QuitApplication();
                });
        }
        else
        {
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowCustomMessage(string.Format("{0}\n{1}", LocalizationDB.Dynamic("서버 점검이 진행중입니다."), timeMsg), LocalizationDB.Dynamic("점검안내"), LocalizationDB.Dynamic("네이버카페"), LocalizationDB.Dynamic("확인"),
                AcE_MESSAGE_BOX_TYPE.ERROR_OK_CANCEL,
                confirm =>
                {
                    if (confirm == AcE_MESSAGE_BOX_CONFIRM_TYPE.ERROR_OK)
                        AcSingleton<AcGameManager>.Instance.GotoCummunityAndQuit();
                    else
                        AcSingleton<AcGameManager>.Instance.QuitApplication();
                });
        }
    }

    /// <summary>
    /// Returns the acquirer from the latest attempt, or null before any attempt has run.
    /// </summary>
    public static AuthTokenAcquirer getAuthTokenAcquirer()
    {
        return tokenAcquirer;
    }
}
