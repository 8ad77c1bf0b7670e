/*
 * Base builder for popup descriptions. The full constructor creates a PopupInfos and a callback
 * list. Subclasses fill the popup through the virtual Get factories, callers chain AddCallback,
 * and Show hands everything to popup.Create. The parameterless constructor leaves popup and
 * callbacks null, so Show or AddCallback then throw unless a subclass assigns them.
 */
using UnityEngine;
using BlackSurvival.Model;
using System.Collections.Generic;

public class PopupBuilder
{
    protected PopupInfos popup;
    protected string title;
    protected string confirm;
    protected string cancel;
    protected ButtonCountType buttonCount;
    protected ArchButtonClickEvent submitCallback;
    protected List<EventDelegate> callbacks;

    /// <summary>
    /// SimplePopup uses this size for its message text.
    /// </summary>
    protected const int default_font_size = 25;

    public PopupBuilder()
    {

    }

    public PopupBuilder(ButtonCountType buttonCount, string title, string confirm, string cancel)
    {
        popup = new PopupInfos();
        callbacks = new List<EventDelegate>();
        submitCallback = null;

        this.title = title;
        this.buttonCount = buttonCount;
        this.confirm = confirm;
        this.cancel = cancel;
    }

    /// <summary>
    /// Returns the stored title. The two-argument GetTitle overload instead wraps a given title
    /// into a PopupTitleInfo.
    /// </summary>
    public virtual string GetTitle()
    {
        return title;
    }


    public virtual void Show(Transform content_parent, Transform button_parent, Transform tooltipParent, bool isException)
    {
        popup.Create(content_parent, button_parent, tooltipParent, callbacks, isException);
    }

    /// <summary>
    /// Appends callbacks in order, keeps duplicates, and returns this so calls can be chained.
    /// </summary>
    public virtual PopupBuilder AddCallback(params EventDelegate[] callback)
    {
        for (int i = 0; i < callback.Length; i++)
        {
            callbacks.Add(callback[i]);
        }

        return this;
    }

    /// <summary>
    /// The confirm button always comes first. A cancel button is added for any count above
    /// ONE_BUTTON, so this depends on the enum order. option_text and option_icon are not used
    /// here.
    /// </summary>
    public virtual List<PopupButtonInfo> GetButtons(string option_text, string option_icon)
    {
        List<PopupButtonInfo> buttons = new List<PopupButtonInfo>();

        buttons.Add(new PopupButtonInfo(PopupButtonStyle.POSITIVE_SMALL, confirm, string.Empty, string.Empty));

        if (buttonCount > ButtonCountType.ONE_BUTTON)
        {
            buttons.Add(new PopupButtonInfo(PopupButtonStyle.NEGATIVE_SMALL, cancel, string.Empty, string.Empty));
        }

        return buttons;
    }

    public virtual PopupTooltipInfo GetTooltip(string contents)
    {
        return new PopupTooltipInfo(contents);
    }

    public virtual PopupTitleInfo GetTitle(string title, PopupTitleType titleType)
    {
        return new PopupTitleInfo(title, titleType);
    }

    /// <summary>
    /// The base returns null for substances, input and finders; subclasses that need them override
    /// these.
    /// </summary>
    public virtual List<PopupSubstanceInfo> GetSubstances(string message1, string message2, string icon, UILabel.Overflow overflow)
    {
        return null;
    }

    public virtual List<PopupSubstanceInfo> GetSubstances(string message1, string message2, string icon)
    {
        return null;
    }

    public virtual List<PopupSubstanceInfo> GetSubstances(List<string> messages)
    {
        return null;
    }

    public virtual PopupImageInfo GetImage(INGUIAtlas uiAtlas, string spriteName)
    {
        return new PopupImageInfo(uiAtlas, spriteName);
    }

    public virtual PopupInputInfo GetInput(UIInput.KeyboardType keyboadType)
    {
        return null;
    }

    public virtual UIInput FindInput()
    {
        return null;
    }

    public virtual UILabel FindTimerLabel()
    {
        return null;
    }
}
