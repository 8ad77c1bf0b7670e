/*
 * Drives the lobby button for the pass feature. Init looks up the child widgets once and wires the
 * click, and SetData repaints them from the pass manager and the matching UI. The click handler
 * sends the player to a detail scene or an archive scene. SetData uses the fields Init fills, so
 * Init has to run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AcUIL_LobbyApassButton : MonoBehaviour
{
    public void Init()
    {
        gameObject.FindComponent("Label_Title", out _titleLabel);
        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label", "LOBBY_SCENE_APASS_BTN_01");
        _activeObject = gameObject.FindChild("APass_Activated");
        _activeObject.FindComponentsInchild(out _grayUiSpriteList);
        _activeObject.FindComponent("Label_Time", out _expiredTimeLabel);
        _activeObject.FindComponent("Sprite_GaugeBg", out _progressSlider);
        _activeObject.FindComponent("Label_Count", out _progressCountLabel);
        
        gameObject.FindComponent("Btn_APass", out _btn);
        _btn.EventClick(OnClickButton);
    }

    public void SetData()
    {
        // While matching reports waiting, the button and every sprite found under the activated
        // group are grayed; otherwise all of them are restored, so repeated calls never leave a
        // stale gray state.
        if (AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.IsWaiting(false))
        {
            _btn.GrayScale(true);
            _grayUiSpriteList.ForEach(x => x.GrayScale(true));
        }
        else
        {
            _btn.GrayScale(false);
            _grayUiSpriteList.ForEach(x => x.GrayScale(false));
        }

        var hasApassProgress = AcSingleton<AcAglaiaPassManager>.Instance.p_activeAglaiaPass != null;
        // The progress group shows only when a pass exists and its expiry is still in the future
        // by the local clock; a null pass short-circuits before expireDtm is read.
        _activeObject.SetActive(hasApassProgress && AcSingleton<AcAglaiaPassManager>.Instance.p_activeAglaiaPass.expireDtm > System.DateTime.Now);
        if (_activeObject.activeSelf)
        {
            var data = AcSingleton<AcAglaiaPassManager>.Instance.p_activeAglaiaPass;
            _titleLabel.text = $"EP{data.episode}. {LocalizationDB.Dynamic($"Apass/Episode{data.episode}/Title")}";
            // SetData itself is handed to the timer as its callback, so the timer can trigger a
            // fresh repaint.
            _expiredTimeLabel.SetTimer(data.expireDtm, false, false, SetData);
            // Only the remainder of point over 100 is shown: 250 points gives 50, a 0.5 slider and
            // the text "50/100", while exactly 300 gives 0 and "0/100".
            var point = (float) (data.point % 100);
            _progressSlider.Set(point / 100, true);
            _progressCountLabel.text = $"{(int) point}/100";
        }
    }

    private void OnClickButton()
    {
        var matchingUI = AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI;
        // Nothing happens while matching is waiting, which matches the gray state set in SetData.
        if (matchingUI.IsWaiting(true))
        {
            return;
        }

        if (AcSingleton<AcAglaiaPassManager>.Instance.p_activeAglaiaPass != null)
        {
            AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_AglaiaPass_Detail);
            AcSingleton<AcUIManager>.Instance.p_aglaiaPassDetail.SetData(AcSingleton<AcAglaiaPassManager>.Instance.p_activeAglaiaPass.episode, AcE_AGLAIA_PASS_STATUS.ACTIVE, false, false);
        }
        else
        {
            AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_AglaiaPass_Archive);
        }
    }

    private List<UISprite> _grayUiSpriteList = new List<UISprite>();

    private UILabel _titleLabel;
    private GameObject _activeObject;
    private AcUIL_ExpiredTimeLabel _expiredTimeLabel;
    private UISlider _progressSlider;
    private UILabel _progressCountLabel;
    private AcUIButton _btn;
}
