/*
 * Runs nickname creation through popups: an input popup collects a name, the server is asked
 * whether it is free, a confirmation popup follows, and then the nickname is created and stored on
 * the player. CheckExistNickName and RequestMakeNickName share reTryInitCount with DelayCall,
 * which retries a failed request with a growing delay up to maxReTryCount times before showing an
 * error popup. isClickedRequestNickName blocks repeated submits while a request is under way, and
 * the error, cancel and decline paths lead back to OnClickShowNickNamePopUp, which reopens the
 * input. When isTutorial is set, results are also logged through EventLogger.
 */
using BlackSurvival.Model;
using System.Collections;
using UnityEngine;


namespace ScenarioUI
{
    public class CreateNicknameUI : MonoBehaviour {       

        private PopUpControl popupControl;
        private UISprite loaddingSpr;
        /// <summary>
        /// Counts the delayed retries already made for the current request. DelayCall increments
        /// it, and the confirmation and final-failure paths set it back to 0.
        /// </summary>
        private int reTryInitCount;
        private bool isTutorial = false;

        private int maxReTryCount = 5;
        private float plusDelayValue = 3f;
        [HideInInspector] public bool nicknameFinish;

        /// <summary>
        /// Set when a submit starts and cleared whenever the input popup is reopened or cancelled;
        /// while it is true, OnClickNickNameChange returns at once. After a successful creation it
        /// is left true, so no further submit is accepted.
        /// </summary>
        bool isClickedRequestNickName;

        public void SetTutorialFlag() {
            isTutorial = true;
        }

        public void Awake()
        {
            // The popup lives under the main camera and is also published as PopUpControl.inst,
            // which the rest of this class uses.
            popupControl = AcGameObject.FindComponent<PopUpControl>(Camera.main.transform, "PopUp");
            loaddingSpr = AcGameObject.FindComponent<UISprite>(transform, "Icon_Loading_Rotate");
            popupControl.InitConnectObject();
            PopUpControl.inst = popupControl;
        }


        #region 닉네임 관련 
        public void OnClickNickNameChange()
        {
            if (isClickedRequestNickName)
            {
                return;
            }

            AcLogger.Log ("[S Make NickName]닉네임 만들기 요청");
            isClickedRequestNickName = true;

            string nickNameInput = PopUpControl.inst.GetInputValue();
            // When IsException returns true, the method stops with the submit lock still set.
            // OnClickShowNickNamePopUp, passed here as the callback, is the method that clears
            // that lock.
            if (NicknameCheck.IsException(nickNameInput, OnClickShowNickNamePopUp))
            {
                return;
            }

            // Each new submit starts with a fresh retry budget.
            reTryInitCount = 0;
            StartCoroutine(CheckExistNickName(nickNameInput));
        }

        public void OnClickCancelMakeNickName()
        {
            isClickedRequestNickName = false;

            StartCoroutine(StartCancelMakeNickName());
        }

        IEnumerator StartCancelMakeNickName()
        {
            yield return new WaitForSeconds(0.1f);
            PopUpControl.inst.CustomSimplePopup(ButtonCountType.ONE, PopupTitleType.ERROR, LocalizationDB.Dynamic("진행 불가"),
                LocalizationDB.Dynamic("닉네임을 생성해주세요."), "확인", "취소", OnClickShowNickNamePopUp, OnClickShowNickNamePopUp);
        }

        /// <summary>
        /// Clears the input and reopens the nickname popup after 0.1 seconds. It is the shared
        /// return path for cancel, error and decline, and it releases the submit lock.
        /// </summary>
        public void OnClickShowNickNamePopUp()
        {
            PopUpControl.inst.ClearInput();
            StartCoroutine(StartShowNickNamePopUp());
            isClickedRequestNickName = false;
        }

        IEnumerator StartShowNickNamePopUp()
        {
            yield return new WaitForSeconds(0.1f);
            // Confirm calls OnClickNickNameChange. Cancel goes to OnClickCancelMakeNickName, whose
            // error popup leads back here, so the input cannot be dismissed without a name.
            PopUpControl.inst.InputPopup(UIInput.KeyboardType.Default, string.Empty, LocalizationDB.Dynamic("게임에서 사용할 이름을 정해주세요"), "확인", 
                true, OnClickNickNameChange, ()=> { OnClickCancelMakeNickName(); });
        }

        private IEnumerator CheckExistNickName(string nickName)
        {
            // Waits one frame before sending the request.
            yield return null;

            using (var req = UserApi.checkExistNickName(nickName))
            {
                loaddingSpr.alpha = 1;
                // Runs the request to completion before its result is handed to RequestDelegate.
                yield return StartCoroutine(req);
                RequestDelegate.request<UserApi.ExistNickNameResult>(req, false, (err, res) =>
                {
                    loaddingSpr.alpha = 0f;
                    if (err != null)
                    {
                        AcLogger.DebugHighlight("errorType = {0} / errorMsg = {1}", err.errorType, err.message);
                        if (isTutorial)
                        {
                            if (err.type == RequestDelegateError.ErrorType.None)
                            {
                                AcSingleton<EventLogger>.Instance.LogNickNameResult(false, err.message);
                            }
                            else
                            {
                                AcSingleton<EventLogger>.Instance.LogNickNameResult(false, err.type.ToString());
                            }
                        }

                        // A taken nickname goes straight back to the input without a retry. Any
                        // other error is retried.
                        switch (err.errorType)
                        {
                            case ErrorType.UNAVAILABLE_NICKNAME:
                                PopUpControl.inst.CustomSimplePopup(ButtonCountType.ONE, PopupTitleType.ERROR, LocalizationDB.Dynamic("존재하는 닉네임"),
                                LocalizationDB.Dynamic("닉네임이 이미 존재합니다."), "확인", "취소", OnClickShowNickNamePopUp, OnClickShowNickNamePopUp);                               
                                break;

                            default:
                                if (reTryInitCount < maxReTryCount)
                                {
                                    // The delay is 3 * retries + 1 seconds: 1, 4, 7, 10 and 13
                                    // seconds for the first five retries. On the sixth failure
                                    // reTryInitCount is 5, so the error popup is shown instead and
                                    // the counter resets.
                                    float callDelay = plusDelayValue * reTryInitCount + 1;
                                    StartCoroutine(DelayCall(() => { StartCoroutine(CheckExistNickName(nickName)); }, callDelay));
                                }
                                else
                                {
                                    if (isTutorial)
                                    {
                                        AcSingleton<EventLogger>.Instance.LogNickNameResult(false, "retry failed");
                                    }
                                    reTryInitCount = 0;

                                    PopUpControl.inst.CustomSimplePopup(ButtonCountType.ONE, PopupTitleType.ERROR, "[ERROR1]" + err.errorType.ToString(),
                                        LocalizationDB.Dynamic("서버 요청이 실패했습니다.\\n네트워크 상태를 점검해주세요."), "확인", "취소", OnClickShowNickNamePopUp, OnClickShowNickNamePopUp);
                                }
                                break;
                        }
                    }
                    else
                    {
                        // Confirming starts RequestMakeNickName with a fresh retry count, and
                        // declining reopens the input.
                        PopUpControl.inst.TwoButtonAlert(LocalizationDB.Dynamic("닉네임 확인"), Korean.ReplaceJosa(LocalizationDB.StringFormat("{0}(으)로 할까요?", nickName)), 
                            () => { reTryInitCount = 0; StartCoroutine(RequestMakeNickName(nickName)); }, () => { OnClickShowNickNamePopUp(); });
                    }
                });
            }
        }

        /// <summary>
        /// Creates the nickname on the server with the same error and retry handling as
        /// CheckExistNickName. A retry re-enters this coroutine with the same name.
        /// </summary>
        private IEnumerator RequestMakeNickName(string nickName)
        {
            var req = UserApi.createNickname(nickName);
            loaddingSpr.alpha = 1;
            RequestDelegate.request<UserApi.NicknameModifyResult>(req, false, (err, res) =>
            {
                loaddingSpr.alpha = 0f;
                if (err != null)
                {
                    AcLogger.Log("[S] 닉네임 변경실패");
                    AcLogger.LogError(err.message);

                    if (isTutorial)
                    {
                        if (err.type == RequestDelegateError.ErrorType.None)
                        {
                            AcSingleton<EventLogger>.Instance.LogNickNameResult(false, err.message);
                        }
                        else
                        {
                            AcSingleton<EventLogger>.Instance.LogNickNameResult(false, err.type.ToString());
                        }
                    }

                    switch (err.errorType)
                    {
                        case ErrorType.UNAVAILABLE_NICKNAME:
                            PopUpControl.inst.CustomSimplePopup(ButtonCountType.ONE, PopupTitleType.ERROR, LocalizationDB.Dynamic("존재하는 닉네임"),
                            LocalizationDB.Dynamic("닉네임이 이미 존재합니다."), "확인", "취소", OnClickShowNickNamePopUp, OnClickShowNickNamePopUp);
                            break;

                        default:
                            if (reTryInitCount < maxReTryCount)
                            {
                                float callDelay = plusDelayValue * reTryInitCount + 1;
                                StartCoroutine(DelayCall(() => { StartCoroutine(RequestMakeNickName(nickName)); }, callDelay));
                            }
                            else
                            {
                                if (isTutorial)
                                {
                                    AcSingleton<EventLogger>.Instance.LogNickNameResult(false, "retry failed");
                                }
                                reTryInitCount = 0;

                                PopUpControl.inst.CustomSimplePopup(ButtonCountType.ONE, PopupTitleType.ERROR, "[ERROR2]" + err.errorType.ToString(),
                                    LocalizationDB.Dynamic("서버 요청이 실패했습니다.\\n네트워크 상태를 점검해주세요."), "확인", "취소", OnClickShowNickNamePopUp, OnClickShowNickNamePopUp);
                            }
                            break;

                    }
                }
                else
                {
                    isClickedRequestNickName = true;
                    // Stores the nickname returned by the server, not the typed one, on the
                    // player, then fades the popup out and raises nicknameFinish.
                    AcSingleton<AcPlayerInfo>.Instance.p_user.nickname = res.nickname;

                    PopUpControl.inst.gameObject.GetComponent<FadeControl>().FadeOut();
                    nicknameFinish = true;

                    if (isTutorial)
                    {
                        AcSingleton<EventLogger>.Instance.LogNickNameResult(true, "");
                        AcSingleton<AcPluginLogManager>.Instance.TrackEvent(AcPluginLogManager.AcE_EVENT_LOG_TYPE.CompleteNickname);
                    }
                }
            });
            yield return null;
        }

        /// <summary>
        /// Shows the loading icon and counts one retry before waiting delay seconds, then hides the
        /// icon and invokes call. The increment happens before the wait, and it is what the next
        /// failure's delay and limit check read.
        /// </summary>
        IEnumerator DelayCall(System.Action call, float delay)
        {
            loaddingSpr.alpha = 1;
            this.reTryInitCount++;
            AcLogger.DebugHighlight("[CreateNicknameUI] DelayCall - delay : {0} / reTryInitCount : {1}", delay, this.reTryInitCount);
            yield return new WaitForSeconds(delay);
            loaddingSpr.alpha = 0f;
            call?.Invoke();
        }
        #endregion
    }
}
