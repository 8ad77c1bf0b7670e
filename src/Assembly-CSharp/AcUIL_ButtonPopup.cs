/*
 * Shows a list of text buttons built from a list of info objects. Clicking one closes the popup
 * and then runs that button's callback. Button objects are pooled across openings.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 버튼 목록 팝업. 누른 버튼의 동작을 실행하고 닫는다.
/// </summary>
public class AcUIL_ButtonPopup : AcUIPopup
{
    public class AcButtonPopupInfo
    {
        public string text;
        public Callback onClick;

        public AcButtonPopupInfo(string text, Callback onClick)
        {
            this.text = text;
            this.onClick = onClick;
        }
    }

    private const string BUTTON_PREFAB = "UIL_ButtonPopup_Item";

    private UIGrid _grid;
    private readonly List<GameObject> _buttons = new List<GameObject>();

    protected override void _Awake()
    {
        AcGameObject.FindComponent(gameObject, "Grid", ref _grid);
    }

    protected override void _SetData(object data)
    {
        List<AcButtonPopupInfo> infos = (List<AcButtonPopupInfo>)data;
        // The pool only grows: it makes buttons just for the infos beyond its current size and
        // never destroys any.
        for (int i = _buttons.Count; i < infos.Count; i++)
            _buttons.Add(AcSingleton<AcUIManager>.Instance.CreateUI(_grid.transform, BUTTON_PREFAB));

        for (int i = 0; i < _buttons.Count; i++)
        {
            // Pooled buttons beyond the info count are hidden rather than removed.
            _buttons[i].SetActive(i < infos.Count);
            if (i >= infos.Count)
                continue;
            // A fresh local in each loop pass, so each click handler holds its own info.
            AcButtonPopupInfo info = infos[i];
            AcSingleton<AcUIManager>.Instance.SetUILabel(_buttons[i], "Label", info.text, false);
            AcUIButton.EventClick(_buttons[i], () =>
            {
                // Close runs before the callback, so a callback that opens another popup is not
                // closed by this one.
                Close();
                info.onClick();
            }, AcE_SOUND_FX_TYPE.UI_BTN);
        }
        // Repositions after the active set changes, so the hidden buttons leave no gaps.
        _grid.Reposition();
    }

    protected override void _Close() { }
}
