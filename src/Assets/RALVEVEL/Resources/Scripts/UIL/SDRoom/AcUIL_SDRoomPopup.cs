/*
 * Shows a two-button confirmation dialog built from a tuple of message, title, OK action, cancel
 * action and OK label text. OK runs the OK action and closes. Cancel, the close button and the
 * black background run the cancel action, clear both actions and close. When no cancel action is
 * given, the cancel button is hidden and those dismissals run the OK action instead.
 */
using System;
using UnityEngine;

public class AcUIL_SDRoomPopup : AcUIPopup
{
    private const int MIN_PANEL_DEPTH = 61;

    private UITable _tb;

    private UIGrid _grid;

    private UILabel _lblTitleMessage;

    private UILabel _lblMessage;

    private GameObject _goOK;

    private UILabel _goOkLabel;

    private GameObject _goCancel;

    private UIPanel _mainPanel;

    private Action _okCallback;

    private Action _cancelCallback;

    private void Awake()
    {
        AcGameObject.FindComponent<UILabel>(base.gameObject, "Label_Message", ref _lblMessage, false);
        AcGameObject.FindComponent<UILabel>(base.gameObject, "Label_TitleMessage", ref _lblTitleMessage, false);
        AcGameObject.FindComponent<UITable>(base.gameObject, "MessagePivot", ref _tb, false);
        AcGameObject.FindComponent<UIGrid>(base.gameObject, "Button", ref _grid, false);
        _goOK = AcUIButton.EventClick(base.gameObject, "BTN_OK", OnClickOkButton, AcE_SOUND_FX_TYPE.UI_BTN);
        _goOkLabel = AcSingleton<AcUIManager>.Instance.SetUILabel(_goOK, "Label", "확인", true);
        _goCancel = AcUIButton.EventClick(base.gameObject, "BTN_Cancel", OnClickCancelButton, AcE_SOUND_FX_TYPE.UI_BTN);
        AcSingleton<AcUIManager>.Instance.SetUILabel(_goCancel, "Label", "취소", true);
        _mainPanel = GetComponent<UIPanel>();
        AcUIButton.EventClick(base.gameObject, "BTN_Close", OnClickCancelButton, AcE_SOUND_FX_TYPE.UI_BTN);
        AcUIButton.EventClick(base.gameObject, "BlackBG", OnClickCancelButton, AcE_SOUND_FX_TYPE.UI_BTN);
    }

    protected override void _SetData(object data)
    {
        // Any other data type is ignored, and the previous contents stay on screen.
        if (!(data is Tuple<string, string, Action, Action, string> tuple))
        {
            return;
        }
        (string message, string title, Action okCallback, Action cancelCallback, string okText) = tuple;
        _lblMessage.text = message;
        _lblTitleMessage.text = title;
        // An empty okText keeps whatever the label already shows: the default set in Awake, or the
        // text from an earlier call.
        if (!string.IsNullOrEmpty(okText))
        {
            _goOkLabel.text = okText;
        }
        _okCallback = okCallback;
        if (cancelCallback != null)
        {
            _cancelCallback = cancelCallback;
            _goCancel.SetActive(value: true);
        }
        else
        {
            _cancelCallback = okCallback;
            _goCancel.SetActive(value: false);
        }
        // Fixed at MIN_PANEL_DEPTH's value.
        _mainPanel.depth = 61;
        // Layouts are rebuilt after the texts and the cancel button's visibility change.
        _tb.Reposition();
        _grid.Reposition();
    }

    protected override void _Close()
    {
    }

    private void OnClickOkButton()
    {
        // OK keeps the stored actions, and the next _SetData replaces them.
        _okCallback?.Invoke();
        Close();
    }

    private void OnClickCancelButton()
    {
        _cancelCallback?.Invoke();
        _okCallback = null;
        _cancelCallback = null;
        Close();
    }
}
