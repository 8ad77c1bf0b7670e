/*
 * Popup with a title, one message and one or two buttons; the default confirm and cancel labels
 * are Korean text. Each constructor runs the base constructor, which creates popup, then sets
 * buttonStyle and fills buttons, message and title.
 */
using UnityEngine;
using BlackSurvival.Model;
using System.Collections.Generic;

public class SimplePopup : PopupBuilder
{
    private PopupButtonStyle buttonStyle;

    public SimplePopup(ButtonCountType buttonCount, BlackSurvival.Model.PopupTitleType titleType, string title, string message, string confirm = "확인", string cancel = "취소") : base(buttonCount, title, confirm, cancel)
    {
        // Must come before GetButtons, which reads buttonStyle for the second button. Otherwise
        // the enum's default value would be used.
        buttonStyle = PopupButtonStyle.NEGATIVE_SMALL;

        popup.SetButton(GetButtons(string.Empty, string.Empty));
        popup.SetSubstance(GetSubstances(message, string.Empty, string.Empty));
        popup.SetTitle(GetTitle(title, titleType));
    }

    public SimplePopup(ButtonCountType buttonCount, PopupTitleType titleType, string title, string message, bool notCancelButton, string confirm = "확인", string cancel = "취소") : base(buttonCount, title, confirm, cancel)
    {
        // A true flag styles the second button like confirm, as POSITIVE_SMALL. With ONE_BUTTON
        // the flag has no visible effect.
        if (notCancelButton) buttonStyle = PopupButtonStyle.POSITIVE_SMALL;
        else buttonStyle = PopupButtonStyle.NEGATIVE_SMALL;

        popup.SetButton(GetButtons(string.Empty, string.Empty));
        popup.SetSubstance(GetSubstances(message, string.Empty, string.Empty));
        popup.SetTitle(GetTitle(title, titleType));
    }

    /// <summary>
    /// Ignores message2 and icon and returns one entry at font size 25.
    /// </summary>
    public override List<PopupSubstanceInfo> GetSubstances(string message1, string message2, string icon = "")
    {
        return new List<PopupSubstanceInfo>() {
            new PopupSubstanceInfo(message1, default_font_size),
        };
    }

    /// <summary>
    /// Same as the base except the second button uses buttonStyle instead of NEGATIVE_SMALL.
    /// </summary>
    public override List<PopupButtonInfo> GetButtons(string option_text, string option_icon)
    {
        List<PopupButtonInfo> buttons = new List<PopupButtonInfo>();

        buttons.Add(new PopupButtonInfo(PopupButtonStyle.POSITIVE_SMALL, confirm, string.Empty, string.Empty));

        if (buttonCount > ButtonCountType.ONE_BUTTON)
        {
            buttons.Add(new PopupButtonInfo(buttonStyle, cancel, string.Empty, string.Empty));
        }

        return buttons;
    }
}
