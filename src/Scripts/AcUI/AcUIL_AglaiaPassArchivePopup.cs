/*
 * Shows one archived episode's ticket (texture, "Ep" title, name and description) and turns its
 * single button into a request that reopens that episode. Awake must cache the child widgets
 * before _SetData runs, because _SetData writes to them without null checks. _SetData expects a
 * Tuple<AcArchiveItemInfo, bool> and stores the item and flag that OnClickButton later reads. On a
 * successful server reply the popup switches to the pass detail scene and closes itself.
 */
using System;
using UnityEngine;
using BlackSurvival.Resource;

public class AcUIL_AglaiaPassArchivePopup : AcUIPopup
{
    private UITexture _texture;
    private UILabel _titleLabel;
    private UILabel _descLabel;
    private UILabel _infoLabel;
    private UILabel _buttonLabel;
    /// <summary>
    /// Chooses the request in OnClickButton: true opens the episode, false sets its stored progress
    /// back to ACTIVE; it also selects the info text.
    /// </summary>
    private bool _isFirst;
    private AcArchiveItemInfo _bindItemInfo;
    /// <summary>
    /// Looks up widgets by child name and wires the button; the button label and name label are set
    /// once here, not per item.
    /// </summary>
    private void Awake()
    {
        AcGameObject.FindComponent<UITexture>(gameObject, "Texture_Skin", ref _texture);
        AcGameObject.FindComponent<UILabel>(gameObject, "Label_Title", ref _titleLabel);
        AcGameObject.FindComponent<UILabel>(gameObject, "Label_Desc", ref _descLabel);
        AcGameObject.FindComponent<UILabel>(gameObject, "Label_Info", ref _infoLabel);
        GameObject buttonAction = AcUIButton.EventClick(gameObject, "Button_Action", OnClickButton);
        AcGameObject.FindComponent<UILabel>(buttonAction, "Label", ref _buttonLabel);
        AcSingleton<AcUIManager>.Instance.SetUILabel(buttonAction, "Label", "SB_AP_09");

        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_Name", "SB_AP_01");
    }

    protected override void _SetData(object data)
    {
        // Any other data type is silently ignored: no fields change and the popup stays open. A
        // tuple whose item or ticket is null closes the popup instead.
        var dataClassInstance = data as Tuple<AcArchiveItemInfo, bool>;
        if (dataClassInstance != null)
        {
            var (archiveItemInfo, isFirst) = dataClassInstance;
            if (archiveItemInfo != null && archiveItemInfo.ticket != null)
            {
                // The texture key is built from the episode number, e.g. episode 3 gives
                // "AGLAIA_PASS_3", and the title becomes "Ep3. " plus the ticket's name.
                _texture.mainTexture = GoodsResource.Get(BlackSurvival.Model.GoodsType.TICKET, $"AGLAIA_PASS_{archiveItemInfo.episode}").GetTexture();
                _titleLabel.text = $"Ep{archiveItemInfo.episode}. {archiveItemInfo.ticket.goods.GetName()}";
                _descLabel.text = archiveItemInfo.ticket.goods.GetDesc();
                _infoLabel.text = LocalizationDB.Dynamic(isFirst ? "SB_AP_08" : "SB_AP_26");
                _isFirst = isFirst;
                _bindItemInfo = archiveItemInfo;
            }
            else
            {
                Close();
            }
        }
    }

    protected override void _Close()
    {
    }

    private void OnClickButton()
    {
        // Each guard below ends the click early; the first two log and close, the active-pass
        // check keeps the popup open.
        if (_bindItemInfo == null)
        {
            AcLogger.LogError("[AcAglaiaPassArchivePopup.OnClickButton] _bindItemInfo is Null");
            Close();
            return;
        }

        // Episode numbers must be positive; zero or negative is treated as bad data.
        if (_bindItemInfo.episode <= 0)
        {
            AcLogger.LogError("[AcAglaiaPassArchivePopup.OnClickButton] Wrong Episode");
            Close();
            return;
        }

        // While any pass is active, only a message box is shown and no request is sent.
        if (AcSingleton<AcAglaiaPassManager>.Instance.p_activeAglaiaPass != null)
        {
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("SB_AP_32", AcE_MESSAGE_BOX_TYPE.OK, null);
            return;
        }

        // In both branches an error makes the callback return early, so the popup stays open; on
        // success the scene changes first, then the detail view gets the episode from the returned
        // progress, then this popup closes.
        if (_isFirst)
        {
            AcSingleton<AcAglaiaPassManager>.Instance.RequestOpenEpisode(_bindItemInfo.episode, delegate (AglaiaPassProgress progress, RequestDelegateError err)
            {
                if (err != null)
                {
                    return;
                }

                AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_AglaiaPass_Detail);
                AcSingleton<AcUIManager>.Instance.p_aglaiaPassDetail.SetData(progress.episode, AcE_AGLAIA_PASS_STATUS.FIRST, false, false, true);
                Close();
            });
        }
        else
        {
            AcSingleton<AcAglaiaPassManager>.Instance.RequestUpdateEpisodeStatus(_bindItemInfo.progress, AcE_AGLAIA_PASS_STATUS.ACTIVE, delegate (AglaiaPassProgress progress, RequestDelegateError error)
            {
                if (error != null)
                {
                    return;
                }

                AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_AglaiaPass_Detail);
                AcSingleton<AcUIManager>.Instance.p_aglaiaPassDetail.SetData(progress.episode, AcE_AGLAIA_PASS_STATUS.ACTIVE, false, false, true);
                Close();
            });
        }
    }
}
