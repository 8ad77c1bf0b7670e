/*
 * Drives the game tab of the settings popup: five on/off toggles bound to stored user config
 * values and two text fields for the player's watchword and lastword. Awake looks up child
 * components by name and wires the two save buttons, and Start then seeds each toggle with its
 * stored value and a click handler. Each toggle handler flips the stored option, redraws the
 * toggle and shows a confirmation box. The save buttons validate the typed text and send both
 * words to the server through ReqeustWord, whose reply updates the shared player data and resets
 * the fields through SetWord.
 */
using System;

public class AcUIL_Setting_Game : AcUIL_SettingBase
{
	private AcUIToggleOnOff _toggleLive2D;
    private AcUIToggleOnOff _toggleSkillEffect;
    private AcUIToggleOnOff _toggleMatchingVibration;
    private AcUIToggleOnOff _toggleVeteranAlert;
    private AcUIToggleOnOff _toggleInvenTypeAutoChange;
    private UIInput _inputWatchWord;
    private UIInput _inputLastWord;

    /// <summary>
    /// Ties this panel to the Game entry of AcUIL_SettingPopup.AcE_SettingType.
    /// </summary>
    public override AcUIL_SettingPopup.AcE_SettingType GetSettingType()
	{
		return AcUIL_SettingPopup.AcE_SettingType.Game;
	}

    /// <summary>
    /// Component lookups happen here so the fields are filled before Start and Show use them, since
    /// Unity calls Awake before Start.
    /// </summary>
    private void Awake()
    {
        AcGameObject.FindComponent<UIInput>(gameObject, "Input_WatchWord", ref _inputWatchWord);
        AcGameObject.FindComponent<UIInput>(gameObject, "Input_LastWord", ref _inputLastWord);
        AcGameObject.FindComponent<AcUIToggleOnOff>(gameObject, "Toggle_Live2d", ref _toggleLive2D);
        AcGameObject.FindComponent<AcUIToggleOnOff>(gameObject, "Toggle_SkillEffect", ref _toggleSkillEffect);
        AcGameObject.FindComponent<AcUIToggleOnOff>(gameObject, "Toggle_MatchingVibration", ref _toggleMatchingVibration);
        AcGameObject.FindComponent<AcUIToggleOnOff>(gameObject, "Toggle_VeteranAlert", ref _toggleVeteranAlert);
        AcGameObject.FindComponent<AcUIToggleOnOff>(gameObject, "Toggle_InvenTypeAutoChange", ref _toggleInvenTypeAutoChange);

        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_Speech", "대사 편집", true);
        AcUIButton.EventClick(gameObject, "Btn_WatchWord", OnClick_Btn_WatchWord);
        AcUIButton.EventClick(gameObject, "Btn_LastWord", OnClick_Btn_LastWord);
    }

    void Start()
    {
        // Each toggle gets its current stored value, the handler that flips it, and a localized
        // caption.
        _toggleLive2D.SetData(AcSingleton<AcUserConfig>.Instance.GetLive2DOption(), OnClick_Btn_Live2D, LocalizationDB.Dynamic("Live2D효과"));
        _toggleSkillEffect.SetData(AcSingleton<AcUserConfig>.Instance.GetIngameEffectOption(), OnClick_Btn_SkillEffect, LocalizationDB.Dynamic("필드스킬효과"));
        _toggleMatchingVibration.SetData(AcSingleton<AcUserConfig>.Instance.GetMatchingVibration(), OnClick_Btn_MatchingVibration, LocalizationDB.Dynamic("매칭진동알림"));
        _toggleVeteranAlert.SetData(AcSingleton<AcUserConfig>.Instance.GetIngameVeteranPopupOption(), OnClick_Btn_VeteranAlert, LocalizationDB.Dynamic("옵션명칭_\"숙련도안내문구\""));
        _toggleInvenTypeAutoChange.SetData(AcSingleton<AcUserConfig>.Instance.GetIngameInvenTypeAutoChange(), OnClick_Btn_TypeAutoChange, LocalizationDB.Dynamic("option/auto_change"));

        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Input_WatchWord", "Lobby_LUI/Chat/Greeting", true);
        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Input_LastWord", "유언", true);
    }
	
	public override void Show()
    {
		// Refreshing on every Show keeps the placeholders in step with the player's current words,
		// which may have changed since the panel was last open.
		SetWord();
    }

	public override void Close()
    {
    }

    private void OnClick_Btn_WatchWord()
    {
        string text = _inputWatchWord.value;
        // Text identical to the saved watchword sends nothing, so the server is only asked when
        // the word changes and also passes CheckWord.
        if (AcSingleton<AcPlayerInfo>.Instance.p_user.watchword.Equals(text))
        {
            return;
        }

        if (!CheckWord(text))
        {
            return;
        }

        // The unchanged lastword is passed along because ReqeustWord always submits both words
        // together.
        ReqeustWord(text, AcSingleton<AcPlayerInfo>.Instance.p_user.lastword, delegate
        {
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("전투대사가 변경 되었습니다.", AcE_MESSAGE_BOX_TYPE.OK, null);
        });
    }

    private void OnClick_Btn_LastWord()
    {
        string text = _inputLastWord.value;

        if (AcSingleton<AcPlayerInfo>.Instance.p_user.lastword.Equals(text))
        {
            return;
        }

        if (!CheckWord(text))
        {
            return;
        }

        // Mirrors the watchword path: the current watchword goes along unchanged with the new
        // lastword.
        ReqeustWord(AcSingleton<AcPlayerInfo>.Instance.p_user.watchword, text, delegate
        {
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("유언이 변경되었습니다.", AcE_MESSAGE_BOX_TYPE.OK, null);
        });
    }

    private void OnClick_Btn_Live2D()
    {
        // The new value is derived from the stored option rather than from the toggle, so the
        // config stays the source of truth; for example, a stored true becomes false, is saved,
        // and is then drawn.
        bool next = !AcSingleton<AcUserConfig>.Instance.GetLive2DOption();
        AcSingleton<AcUserConfig>.Instance.SetLive2DOption(next);
        _toggleLive2D.SetUI(next);

        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("Live2D 설정이 변경되었습니다.", AcE_MESSAGE_BOX_TYPE.OK, delegate (AcE_MESSAGE_BOX_CONFIRM_TYPE type)
        {
            // The character reload runs only when the current scene is the lobby and is skipped in
            // any other scene.
            if (AcSingleton<AcUIManager>.Instance.p_curUIScene == AcE_UI_SCENE.L_Lobby)
            {
                AcSingleton<AcUIManager>.Instance.p_lobbyUI.p_lobbyCharacter.UpdateEnterCharacter();
            }
        });
    }

    private void OnClick_Btn_SkillEffect()
    {
        bool next = !AcSingleton<AcUserConfig>.Instance.GetIngameEffectOption();
        AcSingleton<AcUserConfig>.Instance.SetIngameEffectOption(next);
        _toggleSkillEffect.SetUI(next);

        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("필드스킬효과 설정이 변경되었습니다."
            , AcE_MESSAGE_BOX_TYPE.OK, null);
    }

    private void OnClick_Btn_MatchingVibration()
    {
        bool next = !AcSingleton<AcUserConfig>.Instance.GetMatchingVibration();
        AcSingleton<AcUserConfig>.Instance.SetMatchingVibration(next);
        _toggleMatchingVibration.SetUI(next);

        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("매칭진동알림 설정이 변경되었습니다.", AcE_MESSAGE_BOX_TYPE.OK, null);
    }

    private void OnClick_Btn_VeteranAlert()
    {
        bool next = !AcSingleton<AcUserConfig>.Instance.GetIngameVeteranPopupOption();
        AcSingleton<AcUserConfig>.Instance.SetIngameVeteranPopupOption(next);
        _toggleVeteranAlert.SetUI(next);

        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("옵션안내메세지_\"숙련도 안내 문구 설정이 변경되었습니다.\"", AcE_MESSAGE_BOX_TYPE.OK, null);
    }

    private void OnClick_Btn_TypeAutoChange()
    {
        // Follows the same flip, save, redraw and notify sequence as the other toggles, with a
        // key-style message id.
        bool next = !AcSingleton<AcUserConfig>.Instance.GetIngameInvenTypeAutoChange();
        AcSingleton<AcUserConfig>.Instance.SetIngameInvenTypeAutoChange(next);
        _toggleInvenTypeAutoChange.SetUI(next);

        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("option/auto_change_msg", AcE_MESSAGE_BOX_TYPE.OK, null);
    }

    private void SetWord()
    {
        // The saved word becomes placeholder text while the value is cleared, so an untouched
        // field reads as empty, and its save button then stops at the equality check or the length
        // check.
        _inputWatchWord.defaultText = AcSingleton<AcPlayerInfo>.Instance.p_user.watchword;
        _inputWatchWord.value = String.Empty;

        _inputLastWord.defaultText = AcSingleton<AcPlayerInfo>.Instance.p_user.lastword;
        _inputLastWord.value = String.Empty;
    }

    /// <summary>
    /// Returns false silently for empty text. It shows a message box and returns false when
    /// StringUtil.IsValidSpeech returns true or SwearWordManager flags the text. The checks run in
    /// that order, so only the first failure is reported.
    /// </summary>
    private bool CheckWord(string text)
    {
        // 글자수, 특문, 금지어

        if (text.Length <= 0)
        {
            return false;
        }

        if (StringUtil.IsValidSpeech(text))
        {
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("특수문자가 포함되어 있습니다.", AcE_MESSAGE_BOX_TYPE.OK, null);
            return false;
        }

        if (SingletonMonoBehaviour<SwearWordManager>.Instance.IsSwearWordChat(text))
        {
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("금지 단어가 포함되어 있습니다.", AcE_MESSAGE_BOX_TYPE.OK, null);
            return false;
        }


        return true;
    }


    private void ReqeustWord(string watchWord, string lastWord, Callback call)
    {
        // The modify model starts from the current user record, then overrides both word
        // properties.
        var params_ = new UserModifyModel(AcSingleton<AcPlayerInfo>.Instance.p_user);
        params_.SetProperty(UserSettingType.WatchWord, watchWord);
        params_.SetProperty(UserSettingType.LastWord, lastWord);

        RequestDelegate.request<UserApi.ModifyResult>(UserApi.modify(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum, params_), delegate (RequestDelegateError err, UserApi.ModifyResult res)
        {
            if (err != null)
            {
                // An error is only logged, and the null-result check below decides whether
                // anything changes.
                AcLogger.LogError(err.message);
            }

            // When the result or its user is missing, the local data, the fields and the callback
            // are all left untouched.
            if (res == null || res.user == null)
            {
                return;
            }

            // The local words are taken from the server reply, not from the sent values, before
            // UpdateUserData and SetWord refresh the data and fields that depend on them.
            AcSingleton<AcPlayerInfo>.Instance.p_user.watchword = res.user.watchword;
            AcSingleton<AcPlayerInfo>.Instance.p_user.lastword = res.user.lastword;
            AcSingleton<AcPlayerInfo>.Instance.UpdateUserData();   

            SetWord();

            // The callback runs last, so its confirmation box appears after the fields are reset.
            if (call != null)
            {
                call();
            }
        });
    }
}
