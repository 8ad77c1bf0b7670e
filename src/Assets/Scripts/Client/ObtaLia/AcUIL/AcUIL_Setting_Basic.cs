/*
 * Runs the Basic tab of the settings popup. Awake finds the child widgets by name, sets their
 * labels and wires the buttons. Start fills the language and voice combo boxes. Show copies the
 * saved slider values and the help badge into the UI each time the tab opens. The button handlers
 * open popups or send HTTP requests through RequestDelegate. Changing the language, the voice or
 * the device account ends with a restart into StartScene, because the new state only takes effect
 * from a fresh scene load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Neptune.Http;
using UnityEngine;

/// <summary>
/// Tab content of type Basic, overriding GetSettingType, Show and Close from AcUIL_SettingBase; the
/// widget fields must be filled by Awake before Start or Show touch them.
/// </summary>
public class AcUIL_Setting_Basic : AcUIL_SettingBase
{
    #region Field
    AcUIComboBox _comboLanguage;
    AcUIComboBox _comboVoice;
    AcUIToggleOnOff _togglePush;
    AcUIToggleOnOff _toggleIngameNotch;
    /// <summary>
    /// Badge on the help button. UpdateNewFAQ shows it only for a positive count, and each help
    /// entry clears it.
    /// </summary>
    GameObject _goHelpNewIcon = null;

    /// <summary>
    /// Kept as fields, unlike the other buttons, because Start changes their visibility after Awake
    /// has created them.
    /// </summary>
    GameObject _goBtnRestore;
    GameObject _goBtnCoupon;

    UISlider _sliderBGM;
    UISlider _silderFX;

    UISlider _silderNotch;
    
    UISlider _silderLobbyBlur;

    /// <summary>
    /// OnClick_Btn_Push logs an error and returns without doing anything while this is null.
    /// </summary>
    IPushHandler pushHandler;
    #endregion Field

    #region Unity
    #region MonoBehaviour
    void Awake()
    {
        // Lookups go by child name, so these strings must match the names in the object hierarchy
        // under this gameObject.
        AcGameObject.FindComponent(gameObject, "ComboBox_Language", out _comboLanguage);
        AcGameObject.FindComponent(gameObject, "ComboBox_Voice", out _comboVoice);

        AcGameObject.FindComponent(gameObject, "Toggle_Push", out _togglePush);
        AcGameObject.FindComponent(gameObject, "Toggle_InGameNotch", out _toggleIngameNotch);

        AcGameObject.FindComponent(gameObject, "Slider_BGM", out _sliderBGM);
        AcGameObject.FindComponent(gameObject, "Slider_FX", out _silderFX);

        AcGameObject.FindComponent(gameObject, "Slider_Notch", out _silderNotch);
        AcGameObject.FindComponent(gameObject, "Slider_LobbyBlur", out _silderLobbyBlur);

        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_Language", "언어");
        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_Voice", "음성");
        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_BGM", "배경음악");
        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_Fx", "효과음");
        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_Notch", "OPTION_DEFAULT_NOTCH_01");
        
        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_Social", "계정연동");
        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_TitleDevice", "기기이전");
        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_LobbyBlur", "OPTION_LOBBY_BLUR_01");

        GameObject go = null;

        // EventClick returns the button's GameObject, which is then used to label its "Label"
        // child; the logout button is wired but hidden at once.
        go = AcUIButton.EventClick(gameObject, "Btn_LogOut", OnClick_Btn_Logout, AcE_SOUND_FX_TYPE.UI_BTN);
        AcSingleton<AcUIManager>.Instance.SetUILabel(go, "Label", "로그아웃");
        go.SetActive(false);

        go = AcUIButton.EventClick(gameObject, "Btn_terms", OnClick_Btn_Terms, AcE_SOUND_FX_TYPE.UI_BTN);
        AcSingleton<AcUIManager>.Instance.SetUILabel(go, "Label", "이용약관");

		// The coupon and restore buttons are stored so that Start can set their final visibility.
		_goBtnCoupon = AcUIButton.EventClick(gameObject, "Btn_Coupon", OnClick_Btn_Coupon, AcE_SOUND_FX_TYPE.UI_BTN);
        AcSingleton<AcUIManager>.Instance.SetUILabel(_goBtnCoupon, "Label", "쿠폰입력");
        _goBtnRestore = AcUIButton.EventClick(gameObject, "Btn_Restore", OnClick_Btn_Restore, AcE_SOUND_FX_TYPE.UI_BTN);
        AcSingleton<AcUIManager>.Instance.SetUILabel(_goBtnRestore, "Label", "구매 복원");
        go = AcUIButton.EventClick(gameObject, "Btn_Community", OnClick_Btn_Community, AcE_SOUND_FX_TYPE.UI_BTN);
        AcSingleton<AcUIManager>.Instance.SetUILabel(go, "Label", "커뮤니티");
        go = AcUIButton.EventClick(gameObject, "Btn_SendOtherDevice", OnClick_Btn_SendOtherDevice, AcE_SOUND_FX_TYPE.UI_BTN);
        AcSingleton<AcUIManager>.Instance.SetUILabel(go, "Label", "내보내기");
        // The device-transfer buttons are shown only when AcPlayerInfo.IsHideContents is false.
        go.SetActive(!AcSingleton<AcPlayerInfo>.Instance.IsHideContents);
        go = AcUIButton.EventClick(gameObject, "Btn_GetOtherDevice", OnClick_Btn_GetOtherDevice, AcE_SOUND_FX_TYPE.UI_BTN);
        AcSingleton<AcUIManager>.Instance.SetUILabel(go, "Label", "가져오기");
        go.SetActive(!AcSingleton<AcPlayerInfo>.Instance.IsHideContents);
        go = AcUIButton.EventClick(gameObject, "Btn_Help", OnClick_Btn_Help, AcE_SOUND_FX_TYPE.UI_BTN);
        AcSingleton<AcUIManager>.Instance.SetUILabel(go, "Label", "문의/신고");
		// The badge starts hidden; Show turns it on later through UpdateNewFAQ when the
		// notification count is positive.
		_goHelpNewIcon = AcGameObject.FindChild(go, "Sprite_newIcon");
        _goHelpNewIcon.SetActive(false);

        // The push toggle, the in-game notch toggle and the NotchBar group are all hidden in this
        // tab.
        _togglePush.gameObject.SetActive(false);
        _toggleIngameNotch.gameObject.SetActive(false);
        AcSingleton<AcUIManager>.Instance.SetGameObjectActive(gameObject, "NotchBar", false);
    }

    void Start()
    {
        // The restore button ends hidden. For the coupon button the line below overrides the
        // SetActive(true), so its final visibility depends only on IsHideContents.
        _goBtnRestore.SetActive(false);
        _goBtnCoupon.SetActive(true);

        _goBtnCoupon.SetActive(!AcSingleton<AcPlayerInfo>.Instance.IsHideContents);
        // The device-transfer title hides together with the transfer buttons that Awake hides.
        AcSingleton<AcUIManager>.Instance.SetGameObjectActive(gameObject, "Label_TitleDevice", !AcSingleton<AcPlayerInfo>.Instance.IsHideContents);

        // Array order is the dropdown order, 15 entries in all; Japanese is absent here but is
        // offered in the voice list below.
        int[] langs = {
            (int)SupportLanguage.ChineseTraditional,
            (int)SupportLanguage.ChineseSimplified,
            (int)SupportLanguage.English,
        
            (int)SupportLanguage.Hindi,
            (int)SupportLanguage.Arabic,
            (int)SupportLanguage.Spanish,
        
            (int)SupportLanguage.German,
            (int)SupportLanguage.French,
            (int)SupportLanguage.Portuguese,
        
            (int)SupportLanguage.Indonesian,
            (int)SupportLanguage.Russian,
            (int)SupportLanguage.Vietnamese,
        
            (int)SupportLanguage.Turkish,
            (int)SupportLanguage.Italian,
            (int)SupportLanguage.Korean,
        };

        List<AcUIComboBox.AcDropDownData> langData = new List<AcUIComboBox.AcDropDownData>();

		foreach (var lang in langs)
        {
            var l = (SupportLanguage)lang;
            // Each entry pairs the enum value with its FromDesc text. ChangeLangeage can cast the
            // value back to SupportLanguage because every entry is built from that enum.
            langData.Add(new AcUIComboBox.AcDropDownData(l, l.FromDesc()));
        }

        // The current LocalizationDB.language is passed in together with ChangeLangeage, which
        // receives the enum of the picked entry.
        _comboLanguage.SetData(LocalizationDB.language, langData, ChangeLangeage);

		var voiceData = new List<AcUIComboBox.AcDropDownData>();
        
        voiceData.Add(new AcUIComboBox.AcDropDownData(SupportLanguage.Japanese, SupportLanguage.Japanese.FromDesc()));
        voiceData.Add(new AcUIComboBox.AcDropDownData(SupportLanguage.English, SupportLanguage.English.FromDesc()));
        voiceData.Add(new AcUIComboBox.AcDropDownData(SupportLanguage.Korean, SupportLanguage.Korean.FromDesc()));

        // Same pattern as the language box: three voices, the current voiceLanguage, and
        // ChangeVoice as the handler.
        _comboVoice.SetData(LocalizationDB.voiceLanguage, voiceData, ChangeVoice);
    }
    #endregion MonoBehaviour


    public override AcUIL_SettingPopup.AcE_SettingType GetSettingType()
    {
        return AcUIL_SettingPopup.AcE_SettingType.Basic;
    }

    public override void Show()
    {
        // Runs on every show, so the badge and the four sliders reflect the latest stored values,
        // including those saved by OnClickNotch and OnClickLobbyBlur.
        this.UpdateNewFAQ(AcSingleton<AcPlayerInfo>.Instance.p_HelpshiftNotiCount);

        _sliderBGM.value = AcSingleton<AcUserConfig>.Instance.GetVolumeBGM();
        _silderFX.value = AcSingleton<AcUserConfig>.Instance.GetVolumeFX();
        _silderNotch.value = AcSingleton<AcUserConfig>.Instance.GetNotch();
        _silderLobbyBlur.value = AcSingleton<AcUserConfig>.Instance.GetLobbyBlur();
    }

    public override void Close()
    {
    }
    #endregion Unity

    void OnClick_Btn_Push()
    {
        // Outside mobile platforms only a message is shown and nothing changes.
        if (Application.isMobilePlatform == false)
        {
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("모바일 기기에서만 클릭하세요");
            return;
        }

        // The target state is the inverse of the user's current server flag: if receivePushMsg is
        // true, isOn becomes false.
        var isOn = !AcSingleton<AcPlayerInfo>.Instance.p_user.receivePushMsg;

        if (pushHandler == null)
        {
            AcLogger.LogError("[Lobby_Setting_Main.OnClickPushOn] handler is null / isOn = {0}", isOn);
            return;
        }

        // Shared completion step. It shows loading, asks the handler to update the push state, and
        // once that reports back it updates the toggle, hides loading, and shows a reminder about
        // device settings only when turning on.
        Action OnDoneHandler = () =>
        {
            AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10f);
            pushHandler.UpdatePushState(isOn, () =>
            {
                _togglePush.SetUI(isOn);
                AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10f);
                if (isOn)AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("푸시 알림을 켰습니다. 기기의 설정을 통해\\n블랙서바이벌의 알림을 허용으로 변경해주세요");
            });
        };

        // Turning on first needs registration through WaitRegisterPush; turning off goes straight
        // to the update.
        if (isOn == true)
        {
            this.StartCoroutine(this.WaitRegisterPush(pushHandler, OnDoneHandler));
        }
        else
            OnDoneHandler();
    }

    void OnClick_Btn_IngameNotch()
    {
        // Flips the stored display-cutout flag, saves it and mirrors it on the toggle before the
        // message appears.
        var isOn = !AcSingleton<AcUserConfig>.Instance.GetDisplayCutout();
        AcSingleton<AcUserConfig>.Instance.SetDisplayCutout(isOn);
        _toggleIngameNotch.SetUI(isOn);

        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("노치UI 변경 팝업");
    }
    /// <summary>
    /// 이용약관
    /// </summary>
    void OnClick_Btn_Terms()
    {
        // Opens the terms popup with no data argument.
        AcSingleton<AcUIPopupManager>.Instance.p_termAgree.SetData(null);
    }

    /// <summary>
    /// 로그아웃
    /// </summary>
    void OnClick_Btn_Logout()
    {
    }

    void OnClick_Btn_Coupon()
    {
        // The code popup takes a title, a prompt, a warning line, an empty initial value and a
        // submit callback that receives the typed text.
        AcSingleton<AcUIPopupManager>
            .Instance
            .p_codeInput
            .SetData(new AcUIL_CodeInputPopup.AcCodeInputInfo(
                LocalizationDB.Dynamic("쿠폰 입력하기"),
                LocalizationDB.Dynamic("쿠폰 번호를 입력해주세요."),
                LocalizationDB.Dynamic("[FF7070]유효한 쿠폰번호를 입력할 경우 우편함으로 아이템이 지급됩니다.[-]"),
                string.Empty,
                (string value) =>
                {
                    // Dashes are stripped, so "AB-CD-EF" is sent as "ABCDEF".
                    if (!string.IsNullOrEmpty(value))
                        value = value.Replace("-", "");

                    // Empty input, or input containing "/", is dropped silently with no request
                    // and no message.
                    if (string.IsNullOrEmpty(value) || value.Contains("/"))
                    {
                        return;
                    }
                    //쿠폰지급
                    RequestDelegate.request<object>(ProductApi.Coupon(value),
                        (RequestDelegateError err, object res) =>
                        {
                            // On any request error a generic failure box is shown; on success the
                            // mailbox is flagged through SetNewPostArrived(true) so the reward can
                            // be found there.
                            if (err != null)
                            {
                                AcSingleton<AcUIManager>
                                    .Instance
                                    .p_messageBox
                                    .ShowMessageFromGameText(
                                        "상품 지급에 실패하였습니다.",
                                        AcE_MESSAGE_BOX_TYPE.ERROR_OK);
                            }
                            else
                            {
                                AcSingleton<AcUIManager>
                                    .Instance
                                    .p_messageBox
                                    .ShowMessageFromGameText(
                                       "상품 지급이 완료되었습니다.",
                                        AcE_MESSAGE_BOX_TYPE.OK);
                                // 우편함 UI 처리
                                AcSingleton<AcPlayerInfo>.Instance.SetNewPostArrived(true);
                            }
                        });
                }));
    }

    void OnClick_Btn_Restore()
    {
        // With no stored pending payment, an informational box is shown whose callback ignores
        // both buttons, and nothing is requested.
        if (AcSingleton<AcUserConfig>.Instance.IsExsitRestorePayments() == false)
        {
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowCustomMessage(LocalizationDB.Dynamic("이미 지급이 완료되었습니다.\\n이상이 있을 경우 문의 바랍니다."), LocalizationDB.Dynamic("알림"), LocalizationDB.Dynamic("문의"), LocalizationDB.Dynamic("확인"), AcE_MESSAGE_BOX_TYPE.OK_CANCEL, (type) => { });
            return;
        }

        var restoreData = AcSingleton<AcUserConfig>.Instance.GetRestorePayments();

        // A reward request is sent only when both the restore data and its receipt are non-null.
        if (restoreData != null)
        {
            var receipt = restoreData.GetReceipt();

            if (receipt != null)
                AcSingleton<AcPurchaseManager>.Instance.RequestIAPReward(receipt, true);
        }
    }

    void OnClick_Btn_Community()
    {
        // Simplified Chinese bypasses the choice popup and calls GoToQQ(true) directly.
        if (LocalizationDB.language == SupportLanguage.ChineseSimplified)
        {
            AcSingleton<AcGameManager>.Instance.GoToQQ(true);
            return;
        }

        // Two-choice popup: the first entry opens an external community page in the browser (or
        // GoToQQ(false) under the same language check), and the second calls GoToCafe.
        AcSingleton<AcUIPopupManager>
            .Instance
            .p_button
            .SetData(new List<AcUIL_ButtonPopup.AcButtonPopupInfo>()
        {
            new AcUIL_ButtonPopup.AcButtonPopupInfo(LocalizationDB.Dynamic("그 외"), () =>
            {
                if (LocalizationDB.language == SupportLanguage.ChineseSimplified)
                    AcSingleton<AcGameManager>.Instance.GoToQQ(false);
                else
                    Application.OpenURL("https://www.reddit.com/r/BlackSurvival/wiki/index");
            }),
            new AcUIL_ButtonPopup.AcButtonPopupInfo(LocalizationDB.Dynamic("네이버카페"), AcSingleton<AcGameManager>.Instance.GoToCafe),
        });
        AcLogger.DebugHighlight("[SettingView..OnClickCummunity]");
    }

    void OnClick_Btn_Help()
    {
        // Simplified Chinese opens the customer-support web page, passing the nickname and the
        // user number as a string.
        if (LocalizationDB.language == SupportLanguage.ChineseSimplified)
            SingletonMonoBehaviour<WelnoniaCustomerSupport>.Instance.OpenWebPage(AcSingleton<AcPlayerInfo>.Instance.p_user.nickname, AcSingleton<AcPlayerInfo>.Instance.p_user.userNum.ToString());
        else
        {
            // Four choices, all of which clear the badge before opening the support web page; the
            // last two share ViewHelpShift.
            AcSingleton<AcUIPopupManager>
                .Instance
                .p_button
                .SetData(new List<AcUIL_ButtonPopup.AcButtonPopupInfo>()
            {
                new AcUIL_ButtonPopup.AcButtonPopupInfo(LocalizationDB.Dynamic("Improving Translation"), ViewLocalizationSuggest),
                new AcUIL_ButtonPopup.AcButtonPopupInfo(LocalizationDB.Dynamic("자주묻는질문"), ViewFAQ),
                new AcUIL_ButtonPopup.AcButtonPopupInfo(LocalizationDB.Dynamic("게임문제 제보"), ViewHelpShift),
                new AcUIL_ButtonPopup.AcButtonPopupInfo(LocalizationDB.Dynamic("불량이용자 신고"), ViewHelpShift),
            });
        }
    }

    /// <summary>
    /// Shows loading, starts push registration, then polls IsDone once per fixed update and invokes
    /// the callback when it turns true. The loading indicator stays up until the callback's own
    /// completion hides it.
    /// </summary>
    IEnumerator WaitRegisterPush(IPushHandler pushHandler, Action callback)
    {
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10f);

        pushHandler.RegisterForPush();

        while (!pushHandler.IsDone())
        {
            yield return new WaitForFixedUpdate();
        }

        if (callback != null)
        {
            callback();
        }

    }

    public void UpdateNewFAQ(int notiCount)
    {
        // Counts of zero or below hide the badge.
        _goHelpNewIcon.SetActive(notiCount > 0);
    }

    void ViewHelpShift()
    {
        // Clears the badge before leaving the app so it does not reappear when the user returns to
        // this tab.
        UpdateNewFAQ(0);

        OpenHelpshiftWeb();
    }

    void ViewLocalizationSuggest()
    {
        UpdateNewFAQ(0);

        OpenHelpshiftWeb();
    }

    void OpenHelpshiftWeb()
    {
        // Chooses the language query: Korean uses none, Japanese uses "ja", and every other
        // language falls back to English.
        switch (LocalizationDB.language)
        {
            case SupportLanguage.Korean:
                Application.OpenURL("https://support.example/a/blacksurvival/?p=all");
                break;
            case SupportLanguage.Japanese:
                Application.OpenURL("https://support.example/a/blacksurvival/?p=all&l=ja");
                break;
            default:
                Application.OpenURL("https://support.example/a/blacksurvival/?p=all&l=en");
                break;
        }
    }

    void ViewFAQ()
    {
        UpdateNewFAQ(0);
        AcLogger.Debug("Go FAQ");

        OpenHelpshiftWeb();
    }

    void OnClick_Btn_SendOtherDevice()
    {
        AcLogger.DebugHighlight("[SettingView..OnClickSendDevice]");
        // Asks the server to issue a transfer code for this user's userNum. On error the server
        // message is logged and shown; on success the code is displayed.
        RequestDelegate.request<ValidationCode>(HttpRequestFactory.Get(ApiConstants.Url(string.Format("/users/{0}/sendValidationCode", AcSingleton<AcPlayerInfo>.Instance.p_user.userNum)), null), (err, res) =>
        {
            if (err != null)
            {
                AcLogger.LogError(err.message);
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("실패"), err.message, AcE_MESSAGE_BOX_TYPE.ERROR_OK);
                return;
            }
            AcSingleton<AcUIPopupManager>
                .Instance
                .p_codeInput
                .SetData(
                    new AcUIL_CodeInputPopup.AcCodeInputInfo(
                        LocalizationDB.Dynamic("다른 기기로 보내기"),
                        string.Format("{0}\n{1}", LocalizationDB.StringFormat("이 화면을 유지한 상태에서,\\n새 {0} 기기에서 \"가져오기\"를 선택해주세요.", GetTargetDeviceText()), LocalizationDB.Dynamic("새 기기에 다음 코드를 입력하세요.")),
                        LocalizationDB.Dynamic("계정연동경고문"),
                         res.validationCode,
                        null));
        });
    }

    void OnClick_Btn_GetOtherDevice()
    {
        AcLogger.DebugHighlight("[SettingView..OnClickGetDevice]");
        // The typed code goes to a callback that first asks for confirmation; a warning naming the
        // current nickname and league precedes entry.
        AcSingleton<AcUIPopupManager>
            .Instance
            .p_codeInput
            .SetData(new AcUIL_CodeInputPopup.AcCodeInputInfo(
                LocalizationDB.Dynamic("다른 기기에서 가져오기"),
                 LocalizationDB.StringFormat("{0} 기기 화면에 표시 된 인증코드를 입력해주세요.", GetTargetDeviceText()),
                LocalizationDB.StringFormat("[eb3d3e]주의: 다른 기기에서 데이터를 가져올 경우, 현재 {0}({1})의 데이터는 사라집니다.\\n 한 기기마다 하나의 계정만 연동되며 취소될 수 없습니다.[-]", AcSingleton<AcPlayerInfo>.Instance.p_user.nickname, AcSingleton<AcPlayerInfo>.Instance.p_user.league),
                string.Empty
                , (code) =>
           {
               AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("주의: 연동 후에는 현재 기기에서 7일간 결제를 할 수 없습니다.", "다른 기기에서 가져오기", AcE_MESSAGE_BOX_TYPE.OK_CANCEL, (type) =>
              {
                  // Any answer other than OK abandons the transfer without a request.
                  if (type != AcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
                      return;

                  // An empty code gets the same rejection text as a server-side mismatch, without
                  // contacting the server.
                  if (string.IsNullOrEmpty(code))
                  {
                      AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("코드가 맞지 않습니다. 잘못 입력했거나 유효기간이 지났는지 확인해주세요.", "실패", AcE_MESSAGE_BOX_TYPE.ERROR_OK);
                      return;
                  }

                  // The code is placed into the URL path as typed.
                  RequestDelegate.request<ReceiveValidation>(HttpRequestFactory.Get(ApiConstants.Url(string.Format("/users/{0}/receiveValidationCode/{1}", AcSingleton<AcPlayerInfo>.Instance.p_user.userNum, code)), null), (err, res) =>
                  {
                      if (err != null)
                      {
                          AcLogger.LogError(err.message);
                          AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("실패"), err.message, AcE_MESSAGE_BOX_TYPE.ERROR_OK);
                          return;
                      }
                      else
                      {
                          if (res.success == false)
                          {
                              AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("코드가 맞지 않습니다. 잘못 입력했거나 유효기간이 지났는지 확인해주세요.", "실패", AcE_MESSAGE_BOX_TYPE.ERROR_OK);
                              return;
                          }
                          else
                          {
                              // After a successful transfer the locally stored encrypted user
                              // number is removed, and the restart into StartScene happens when
                              // the box is confirmed.
                              AcSingleton<AcUserConfig>.Instance.RemoveEncryptedUserNum();
                              AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("계정 이전에 성공했습니다. 게임을 재시작합니다.", "성공", AcE_MESSAGE_BOX_TYPE.ERROR_OK, (confirm) =>
                              {
                                  AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.StartScene);
                              });
                          }
                      }
                  });
              });
           }));
    }

    private string transferCode = string.Empty;

    /// <summary>
    /// Response body of sendValidationCode; only validationCode is read.
    /// </summary>
    private class ValidationCode
    {
        public string validationCode = "";
    }

    /// <summary>
    /// Response body of receiveValidationCode; success false means the code was rejected.
    /// </summary>
    private class ReceiveValidation
    {
        public bool success;
    }

    public void OnClickVolumeBgm(float volume)
    {
        AcLogger.DebugHighlight("[SettingView.OnClickVolumeBgm] volume = " + volume);
        // Applies the BGM volume to the sound manager and logs the value.
        AcSingleton<AcSoundManager>.Instance.SetVolumeBgm(volume);
    }

    public void OnClickVolumeFx(float volume)
    {
        AcLogger.DebugHighlight("[SettingView.OnClickVolumeFx] volume = " + volume);
        // Same as the BGM handler, for effects volume through SetVolume.
        AcSingleton<AcSoundManager>.Instance.SetVolume(volume);
    }

    public void OnClickNotch(float value)
    {
        // Applies the notch offset to the UI first, then saves it so Show can read it back through
        // GetNotch.
        AcSingleton<AcUIManager>.Instance.SetDisplayNotch(value);
        AcSingleton<AcUserConfig>.Instance.SaveNotch(value);
    }

    public void OnClickLobbyBlur(float value)
    {
        // Saves before refreshing: SetLobbyBlur takes no argument, so the stored value must
        // already be current when it runs.
        AcSingleton<AcUserConfig>.Instance.SaveLobbyBlur(value);
        AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyBackground.SetLobbyBlur();
    }

    string GetTargetDeviceText()
    {
        // Always returns the single dynamic "mobile" text used in both transfer popups.
        return LocalizationDB.Dynamic("모바일");

    }

    void ChangeLangeage(Enum language)
    {
        SupportLanguage toLangugae = (SupportLanguage)language;

        // Picking the current language only shows a message; nothing is changed or sent.
        if (LocalizationDB.language == toLangugae)
        {
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("같은 언어로 변경할 수 없습니다.");
            return;
        }

        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("정말로 언어 설정을 변경할까요?", "알림", AcE_MESSAGE_BOX_TYPE.OK_CANCEL, (AcE_MESSAGE_BOX_CONFIRM_TYPE type) =>
        {
            if (type == AcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
            {
                AcLogger.DebugHighlight("[SettingVIew.SetLanguage] toLanague = {0}", language.ToString());
                // The language is applied locally and the combo updated before the server call. If
                // RequestUserSetting fails, its callback does not run, so there is no restart
                // message, but the local change stays.
                LocalizationDB.SetLanguage(toLangugae);
                _comboLanguage.SetSelectItem(language);
                // The server stores the value converted with FromAppLanguage. On success,
                // confirming the box stops BGM and reloads StartScene so the whole UI picks up the
                // new language.
                this.RequestUserSetting(UserSettingType.AppLanguage, toLangugae.FromAppLanguage(), () => AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("언어가 변경되었습니다.", "알림", AcE_MESSAGE_BOX_TYPE.ERROR_OK, (AcE_MESSAGE_BOX_CONFIRM_TYPE confirm) => { AcSingleton<AcSoundManager>.Instance.StopBgm();
                    AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.StartScene); }));
            }
        });
    }

    void RequestUserSetting(UserSettingType settingType, object value, Action callback)
    {
        // Builds the modify payload from the current user, then overrides the one property named
        // by settingType.
        UserModifyModel userModifyModel = new UserModifyModel(AcSingleton<AcPlayerInfo>.Instance.p_user);
        userModifyModel.SetProperty(settingType, value);

        RequestDelegate.request<UserApi.ModifyResult>(UserApi.modify(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum, userModifyModel), (err, res) =>
        {
            // Loading is hidden on every response, success or error.
            AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10f);
            if (err != null)
            {
                // Errors are only logged; the callback is skipped and the player data stays
                // unchanged.
                AcLogger.LogError(err.message);
                return;
            }
            // The server's returned user replaces the cached player data before the callback runs.
            AcSingleton<AcPlayerInfo>.Instance.UpdateUserData(res.user);
            if (callback != null)
            {
                callback();
            }
        });
    }

    void ChangeVoice(Enum voiceType)
    {
        SupportLanguage voice = (SupportLanguage)voiceType;
        // Picking the current voice only shows a message.
        if (LocalizationDB.voiceLanguage == voice)
        {
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("같은 음성으로 변경할 수 없습니다.");
            return;
        }
        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("정말로 음성 설정을 변경할까요?", "알림", AcE_MESSAGE_BOX_TYPE.OK_CANCEL, (AcE_MESSAGE_BOX_CONFIRM_TYPE type) =>
        {
            if (type == AcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
            {
                AcLogger.DebugHighlight("[SettingVIew.SetLanguage] toVoice = {0}", voice.ToString());
                // Follows the same order as ChangeLangeage: apply locally, update the combo, then
                // persist with VoiceLanguage as the setting.
                LocalizationDB.SetVoiceLanguage(voice);
                _comboVoice.SetSelectItem(voiceType);
                this.RequestUserSetting(UserSettingType.VoiceLanguage, voice.FromAppLanguage(), () => AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("음성이 변경되었습니다.", "알림", AcE_MESSAGE_BOX_TYPE.OK, (AcE_MESSAGE_BOX_CONFIRM_TYPE confirm) =>
                {
                    // The sound manager is stopped, cleared and re-initialised before the restart
                    // so that clips load again for the new voice language.
                    AcSingleton<AcSoundManager>.Instance.StopBgm();
                    AcSingleton<AcSoundManager>.Instance.Clear();
                    AcSingleton<AcSoundManager>.Instance.Init();
                    AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.StartScene);
                }));
            }
        });
    }
}
