/*
 * Popup that either shows a given code or takes one as input. Its data object carries the texts,
 * an optional code and a callback. OK passes the input text to the callback after closing.
 */
using System;
using UnityEngine;

/// <summary>
/// 코드를 보여주거나 입력 받는 팝업. 확인을 누르면 입력한 코드를 콜백으로 넘겨준다.
/// </summary>
public class AcUIL_CodeInputPopup : AcUIPopup
{
    public class AcCodeInputInfo
    {
        public string title;
        public string desc;
        public string warning;
        public string code;
        public Action<string> callback;

        public AcCodeInputInfo(string title, string desc, string warning, string code, Action<string> callback)
        {
            this.title = title;
            this.desc = desc;
            this.warning = warning;
            this.code = code;
            this.callback = callback;
        }
    }

    private UIInput _input;
    private UILabel _lblCode;
    private Action<string> _callback;

    protected override void _Awake()
    {
        AcGameObject.FindComponent(gameObject, "Input", ref _input);
        AcGameObject.FindComponent(gameObject, "Label_Code", ref _lblCode);
        AcUIButton.EventClick(gameObject, "Button_OK", OnClick_OK, AcE_SOUND_FX_TYPE.UI_BTN);
    }

    protected override void _SetData(object data)
    {
        AcCodeInputInfo info = (AcCodeInputInfo)data;
        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_Title", info.title, false);
        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_Desc", info.desc, false);
        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_Warning", info.warning, false);

        // A non-empty code turns it into a display popup. The input is then hidden, still empty,
        // and OK passes an empty string.
        bool isShowCode = !string.IsNullOrEmpty(info.code);
        _lblCode.gameObject.SetActive(isShowCode);
        _lblCode.text = info.code;
        _input.gameObject.SetActive(!isShowCode);
        // Clears the text left from an earlier opening.
        _input.value = string.Empty;
        _callback = info.callback;
    }

    protected override void _Close()
    {
        // Dropping the callback keeps a later OK from calling the previous caller.
        _callback = null;
    }

    private void OnClick_OK()
    {
        // The callback and the input are read before Close, because _Close nulls _callback.
        Action<string> callback = _callback;
        string value = _input.value;
        Close();
        if (callback != null)
            callback(value);
    }
}
