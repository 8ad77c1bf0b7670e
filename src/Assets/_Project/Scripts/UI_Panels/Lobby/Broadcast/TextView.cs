/*
 * Shows a title and a scrollable description in a big popup. Awake finds the labels and the scroll
 * view by child path, SetData fills them, and opening or closing plays the popup sounds.
 */
using System;
using UnityEngine;

public class TextView : BigPopUpView
{
    private UILabel _titleLabel;
    private UILabel _descLabel;
    private UIScrollView _scrollView;

    private void Awake()
    {
        _titleLabel = transform.Find("Title").GetComponent<UILabel>();
        _scrollView = transform.Find("Scroll View").GetComponent<UIScrollView>();
        _descLabel = transform.Find("Scroll View/Table/Desc").GetComponent<UILabel>();
    }

    public override void RequestData(System.Action<bool> responsedCallback)
    {
        // Reports success at once, since this view loads no data.
        responsedCallback(true);
    }

    protected override void OnOpen()
    {
        AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_POPUP_OPEN);
    }

    protected override void OnClose()
    {
        AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_POPUP_CLOSE);
    }
    
    public void SetData(string title , string desc)
    {
        _titleLabel.text = title;
        _descLabel.text = desc;
        // Moves the scroll view back to its start so that new text shows from the top.
        _scrollView.ResetPosition();
    }
}
