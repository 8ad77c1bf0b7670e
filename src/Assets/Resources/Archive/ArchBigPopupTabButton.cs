/*
 * Tab button that swaps its own UISprite between a normal and a selected sprite name when the base
 * class calls its select and deselect hooks, and lets callers set the text of an optional child
 * label.
 */
using UnityEngine;

public class ArchBigPopupTabButton : ArchTabButton
{
    private const string BUTTON_NORMAL = "PopupTabButton_Normal";
    private const string BUTTON_SELECT = "PopupTabButton_Select";

    private UISprite uiSprite;
    private UILabel label;

    protected override void Awake()
    {
        // Components are cached first, so uiSprite is already assigned by the time base.Awake
        // runs.
        Init();

        base.Awake();
    }

    private void Init()
    {
        uiSprite = transform.GetComponent<UISprite>();
        // label stays null when no child UILabel exists, and SetLabel then does nothing.
        label = uiSprite.transform.GetComponentInChildren<UILabel>() == null ? null : uiSprite.transform.GetComponentInChildren<UILabel>();
    }

    protected override void SelectEvent()
    {
        uiSprite.spriteName = BUTTON_SELECT;
    }

    protected override void DeselectEvent()
    {
        uiSprite.spriteName = BUTTON_NORMAL;
    }

    public void SetLabel(string text)
    {
        if (label != null)
        {
            label.text = text;
        }
    }
}
