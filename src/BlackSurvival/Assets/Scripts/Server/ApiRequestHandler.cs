/*
 * Turns finished HttpRequests into typed results and drives the error UI. Process goes through the
 * singleton to _Process, which reads the ApiResultContainer envelope: on code 200 it returns the
 * payload, and a login result first reinstalls the session header. Any other code stores an
 * ApiException in req.Tag and either calls the caller's callback or dispatches on the error
 * action. Transport failures go through HandleHttpError. Every failure path returns null, and most
 * of them show a message box whose OK button leads back to the start scene. Headers are kept as
 * static state on HttpRequestFactory.
 */
using BlackSurvival.Model;
using Neptune.Http;
using Newtonsoft.Json;
using System;

public class ApiRequestHandler : SingletonMonoBehaviour<ApiRequestHandler>
{
    /// <summary>
    /// Runs once before the first use of the class, so the Accept header is in place before any
    /// request is built here.
    /// </summary>
    static ApiRequestHandler()
    {
        // 기본 설정
        HttpRequestFactory.SetHeader("Accept", "*/*");
    }

    /// <summary>
    /// Builds a Session for the shard and key, attaches the network manager's auth provider,
    /// serializes it to JSON, Base64-encodes its UTF-8 bytes and registers it as X-Bs-Session for
    /// the API host only. The defaults give shard 0 and a null key before login; HandleLoginResult
    /// calls this again with the server-issued values.
    /// </summary>
    public static void InitSessionHeader(int shardNum = 0, string sessionKey = null)
    {
        Uri apiUri = new Uri(ApiConstants.RootHttpsUrl);
        Session sess = Session.Create(shardNum, sessionKey);
        sess.setAuthProvider(AcSingleton<AcNetworkManager>.Instance.GetAuthProvider());
        string sessionObj = JsonConvert.SerializeObject(sess);
        AcLogger.Log("Session => shard {0}", shardNum);
        sessionObj = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(sessionObj));

        HttpRequestFactory.SetHeader("User-Agent", "BlackSurvival/" + sess.appVersion);
        HttpRequestFactory.SetHeader(apiUri.Host, "X-Bs-Session", sessionObj);
    }

    /// <summary>
    /// Without a callback, every non-200 server code is routed to HandleErrorAction.
    /// </summary>
    public static T Process<T>(HttpRequest req) where T : class
    {
        return Instance._Process<T>(req, null);
    }

    /// <summary>
    /// With a callback, non-200 server codes call it instead of showing UI; transport failures
    /// still go through HandleHttpError.
    /// </summary>
    public static T Process<T>(HttpRequest req, Action errorCallback) where T : class
    {
        return Instance._Process<T>(req, errorCallback);
    }

    protected override void OnAwakeSingleton()
    {
    }
    protected override void OnDestroySingleton()
    {
    }

    private static string LogColorful(string _Log)
    {
        return _Log;
    }

    private T _Process<T>(HttpRequest req, Action errorCallback) where T : class
    {
        // Logs the raw response before the state check, so failed requests are logged too.
        AcLogger.Log("<color=#00FF7F>[API: RESULT]</color> " + req.ResponseText);

        if (req.ResultState.IsOK())
        {
            ApiResultContainer<T> result;
            try
            {
                // A body that is not a valid envelope shows the generic communication error with
                // no status code, then returns null.
                result = req.ResponseJson<ApiResultContainer<T>>();
            }
            catch (Exception ex)
            {
                AcLogger.LogWarning("HttpRequest json exception : method={0}, url={1}, resultType={2}, responseText={3}",
                    req.Method, req.Url, typeof(T).Name, req.ResponseText);
                AcLogger.LogException(ex);
                OnUnhandledException();
                return default(T);
            }

            if (result.code == 200)
            {
                // A success with no payload yields a new T, so callers get non-null on code 200; T
                // needs a public parameterless constructor or Activator throws.
                if (result.results == null)
                    result.results = Activator.CreateInstance<T>();

                // Matches the exact type only, so the header is replaced with the new session
                // before the login result reaches the caller.
                if (typeof(T) == typeof(UserApi.LoginResult))
                    HandleLoginResult(result.results as UserApi.LoginResult);

                return result.results;
            }
            else
            {
                AcLogger.LogWarning("code={0}, msg={1}, errorAction={2}", result.code, result.msg, result.errorAction);
                // The exception is kept on the request so code holding the request, such as the
                // callback, can read its Code and ErrorAction.
                req.Tag = new ApiException(result);
                if (errorCallback != null)
                {
                    errorCallback();
                    return default(T);
                }
                else
                    HandleErrorAction((ErrorType)result.code, result.errorAction, result.msg);
            }
        }
        else
        {
            Exception ex = req.Exception;
            HandleHttpError(req);
        }

        return default(T);
    }

    private void HandleLoginResult(UserApi.LoginResult loginResult)
    {
        InitSessionHeader(loginResult.session.shardNum, loginResult.session.sessionKey);
    }
    /// <summary>
    /// Dispatches on the server's error action. NONE shows the server message, and what OK does
    /// depends on scene and code. LOGIN, FORCEUPDATE and BATTLE_RESUME go to their handlers. Any
    /// other action is only logged.
    /// </summary>
    private void HandleErrorAction(ErrorType errorType, ErrorAction errorAction, string msg)
    {
        AcLogger.Log("[HandleErrorAction] :: " + errorAction + " || " + msg);
        switch (errorAction)
        {
            case ErrorAction.NONE:
                // In the in-game scene, OK always returns to the start scene, whether in the
                // tutorial or not.
                if (AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.Ingame))
                {
                    if (AcSingleton<AcTutorialManager>.Instance.isTutorial)
                    {
                        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(msg, LocalizationDB.Dynamic("알림"), AcE_MESSAGE_BOX_TYPE.ERROR_OK, type =>
                        {
                            GoToStartScene();
                        });
                    }
                    else
                    {
                        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(msg, LocalizationDB.Dynamic("알림"), AcE_MESSAGE_BOX_TYPE.ERROR_OK, type =>
                        {
                            GoToStartScene();
                        });
                    }
                }
                else
                {
                    switch (errorType)
                    {
                        // This code quits the application once OK is pressed.
                        case ErrorType.APACHE_ERROR: AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(msg, LocalizationDB.Dynamic("알림"), AcE_MESSAGE_BOX_TYPE.ERROR_OK, type => AcSingleton<AcGameManager>.Instance.QuitApplication()); break;
                        case ErrorType.UNKNOWN_ERROR: AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(msg, LocalizationDB.Dynamic("알림"), AcE_MESSAGE_BOX_TYPE.ERROR_OK, type => GoToStartScene()); break;
                        // Tears the in-game socket down with zero delay before the message; OK
                        // does nothing further.
                        case ErrorType.INVALID_BATTLE_ROOM_KEY:
                            if (Ingame_Socket.Instance != null)
                            {
                                Ingame_Socket.Instance.DestroySocket(0f);
                            }
                            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(msg, LocalizationDB.Dynamic("알림"), AcE_MESSAGE_BOX_TYPE.ERROR_OK, null); break;
                        default:
                            // In the game-waiting UI, OK changes scene directly, skipping
                            // GoToStartScene's BGM stop; elsewhere the message is only shown.
                            if (AcSingleton<AcUIManager>.Instance.p_curUIScene == AcE_UI_SCENE.L_GameWaiting)
                            {
                                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(msg, LocalizationDB.Dynamic("알림"), AcE_MESSAGE_BOX_TYPE.ERROR_OK, type => AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.StartScene));
                            }
                            else
                            {
                                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(msg, LocalizationDB.Dynamic("알림"), AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                            }
                            break;
                    }
                }
                break;
            case ErrorAction.LOGIN:
                Login(errorType, msg);
                break;
            case ErrorAction.FORCEUPDATE:
                ForceUpdate(msg);
                break;
            case ErrorAction.BATTLE_RESUME:
                // Rejoins the battle with no message box.
                ApiErrorHandler.RejoinBattle();
                break;
        }
    }

    /// <summary>
    /// Maps the transport result to a message box. Redirected, ClientError and Aborted show the
    /// generic error titled with the status code. ServerError, TimedOut and Exception get their own
    /// titles. Unlisted states are only logged.
    /// </summary>
    private void HandleHttpError(HttpRequest req)
    {
        switch (req.ResultState)
        {
            case HttpResultStates.Redirected:
                AcLogger.LogWarning("HttpRequest redirected : method={0}, url={1}",
                    req.Method, req.Url);
                OnUnhandledException(req.StatusCode.ToString());
                break;
            case HttpResultStates.ClientError:
                AcLogger.LogWarning("HttpRequest client error : method={0}, url={1}, statusCode={2}, responseText={3}",
                    req.Method, req.Url, req.StatusCode, req.ResponseText);
                OnUnhandledException(req.StatusCode.ToString());
                break;
            case HttpResultStates.ServerError:
                AcLogger.LogWarning("HttpRequest server error : method={0}, url={1}, statusCode={2}, responseText={3}",
                    req.Method, req.Url, req.StatusCode, req.ResponseText);
                OnServerError();
                break;
            case HttpResultStates.Aborted:
                AcLogger.LogWarning("HttpRequest aborted : method={0}, url={1}",
                    req.Method, req.Url);
                OnUnhandledException(req.StatusCode.ToString());
                break;
            case HttpResultStates.TimedOut:
                AcLogger.Log("HttpRequest timed out : method={0}, url={1}",
                    req.Method, req.Url);
                OnTimedOut();
                break;
            case HttpResultStates.Exception:
                AcLogger.LogWarning("HttpRequest exception : method={0}, url={1}",
                    req.Method, req.Url);

                // With no exception object, nothing is shown to the user.
                if (req.Exception == null)
                    AcLogger.Log("[Exception] = Null");
                else
                {
                    AcLogger.LogException(req.Exception);
                    // Both message boxes are requested, the generic one first.
                    OnUnhandledException(req.StatusCode.ToString());
                    OnExceptionError();
                }
                break;
            default: AcLogger.Log("[CHECK DEBUG HANDLE HTTP ERROR]"); break;
        }
    }

    /// <summary>
    /// On the start scene, OK retries login. Elsewhere, SESSION_EXPIRED gets its own text, and both
    /// that case and the rest return to the start scene.
    /// </summary>
    private void Login(ErrorType errorType, string msg)
    {
        if (AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.StartScene))
        {
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("로그인 실패"), LocalizationDB.Dynamic("알림"), AcE_MESSAGE_BOX_TYPE.ERROR_OK, type => ReTryLogin());
        }
        else if (errorType == ErrorType.SESSION_EXPIRED)
        {
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("서버와 세션이 만료"), LocalizationDB.Dynamic("알림"), AcE_MESSAGE_BOX_TYPE.ERROR_OK, type => GoToStartScene());
        }
        else
        {
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("로그인 실패"), LocalizationDB.Dynamic("알림"), AcE_MESSAGE_BOX_TYPE.ERROR_OK, type => GoToStartScene());
        }
    }

    private void ForceUpdate(string msg)
    {
        // A null or empty server message is replaced by a localized default before the quit
        // prompt.
        if (string.IsNullOrEmpty(msg))
            msg = LocalizationDB.Dynamic("스팀 클라이언트를 재실행 해서 새로운 버전으로 업데이트를 받아주세요");

        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(msg, LocalizationDB.Dynamic("알림"), AcE_MESSAGE_BOX_TYPE.ERROR_OK, type => AcSingleton<AcGameManager>.Instance.QuitApplication());
    }
    private void OnTimedOut()
    {
        // OnTimedOut, OnServerError and OnExceptionError share the body text and the return to the
        // start scene, differing only in title.
        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("서버 요청이 실패했습니다.\\n네트워크 상태를 점검해주세요."), LocalizationDB.Dynamic("요청 시간 초과"), AcE_MESSAGE_BOX_TYPE.ERROR_OK, type => GoToStartScene());
    }
    private void OnServerError()
    {
        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("서버 요청이 실패했습니다.\\n네트워크 상태를 점검해주세요."), LocalizationDB.Dynamic("서버 에러"), AcE_MESSAGE_BOX_TYPE.ERROR_OK, type => GoToStartScene());
    }
    private void OnExceptionError()
    {
        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("서버 요청이 실패했습니다.\\n네트워크 상태를 점검해주세요."), LocalizationDB.Dynamic("네트워크 오류"), AcE_MESSAGE_BOX_TYPE.ERROR_OK, type => GoToStartScene());
    }
    private void OnUnhandledException(string statusCode = "")
    {
        // The title uses the status code when given; for example, "500" gives "500 :
        // OnUnhandledException", and an empty value gives a fixed prefix.
        if (string.IsNullOrEmpty(statusCode))
        {
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("통신 에러가 발생했습니다"), "[404]" + "OnUnhandledException", AcE_MESSAGE_BOX_TYPE.ERROR_OK, type => GoToStartScene());
        }
        else
        {
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("통신 에러가 발생했습니다"), statusCode + " : " + "OnUnhandledException", AcE_MESSAGE_BOX_TYPE.ERROR_OK, type => GoToStartScene());
        }
    }

    private void ReTryLogin()
    {
        // Checked again when OK is pressed, since the scene may have changed after the box opened.
        if (AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.StartScene))
        {
            AcSingleton<AcUIManager>.Instance.p_startUI.GameStart();
        }
    }

    /// <summary>
    /// Stops BGM if a sound manager exists. On the start scene it restarts the start flow in place;
    /// otherwise it loads the start scene.
    /// </summary>
    private void GoToStartScene()
    {
        if (AcSingleton<AcSoundManager>.Instance != null)
        {
            AcSingleton<AcSoundManager>.Instance.StopBgm();
        }

        if (AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.StartScene))
        {
            AcSingleton<AcUIManager>.Instance.p_startUI.GameStart();
        }
        else
        {
           AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.StartScene);
        }
    }
}
