/*
 * Tab button that restyles its label and sprites when it is selected and deselected. Awake sorts
 * every UISprite found under it. Sprites without a ButtonProperty are tinted as the button body.
 * Sprites whose ButtonProperty.optionText is "First" or "Second" go into decoration lists, and any
 * other optionText is skipped. SelectEvent and DeselectEvent apply the active or inactive font
 * size, outline colour, outline distance and tints. The public setters change only these stored
 * values, so their effect appears at the next select or deselect.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArchBroadcastTabButton : ArchTabButton
{
    /// <summary>
    /// Both defaults are 27, so the font size stays the same across states unless SetFontSize gives
    /// different values.
    /// </summary>
    int ACTIVE_FONT_SIZE = 27;
    int DEACTIVE_FONT_SIZE = 27;

    Color32 ACTIVE_BUTTON_COLOR = new(57, 151, 224, 255);
    Color32 ACTIVE_FIRST_DECO_COLOR = new(129, 197, 245, 255);
    Color32 ACTIVE_SECOND_DECO_COLOR = new(3, 8, 12, 255);
    Color32 ACTIVE_EFFECT_COLOR = new(9, 83, 140, 255);

    Color32 DEACTIVE_BUTTON_COLOR = new(100, 100, 100, 255);
    Color32 DEACTIVE_FIRST_DECO_COLOR = new(210, 222, 233, 255);
    Color32 DEACTIVE_EFFECT_COLOR = new(0, 0, 0, 255);

    /// <summary>
    /// Used as both x and y of the label's effectDistance: 1.5 when active and 1 when inactive.
    /// </summary>
    float ACTIVE_OUTLINE8 = 1.5f;
    float DEACTIVE_OUTLINE8 = 1f;
    
    private List<UISprite> buttonSprites;
    private List<UISprite> firstSprites;
    private List<UISprite> seconfSprites;
    private UILabel label;

    private const string FIRST_DECO = "First";
    private const string SECOND_DECO = "Second";

    protected override void Awake()
    {
        label = AcGameObject.FindComponent<UILabel>(this.transform, "Label");
        buttonSprites = new List<UISprite>();
        firstSprites = new List<UISprite>();
        seconfSprites = new List<UISprite>();

        // GetComponentsInChildren also returns a UISprite on this object itself, so that sprite is
        // sorted like any child.
        UISprite[] buttons = this.GetComponentsInChildren<UISprite>();

        // Returning here also skips base.Awake.
        if (buttons == null)
        {
            return;
        }

        for (int i = 0; i < buttons.Length; i++)
        {
            var btnProperty = buttons[i].GetComponent<ButtonProperty>();

            if (btnProperty != null)
            {
                switch (btnProperty.optionText)
                {
                    case FIRST_DECO:
                        firstSprites.Add(buttons[i]);
                        break;

                    case SECOND_DECO:
                        seconfSprites.Add(buttons[i]);
                        break;

                    default:
                        break;
                }
            }
            else
            {
                buttonSprites.Add(buttons[i]);
            }
        }

        // base.Awake runs last, once the label and the sprite lists are filled.
        base.Awake();
    }

    public void SetFontSize(
        int active, 
        int deactive)
    {
        ACTIVE_FONT_SIZE = active;
        DEACTIVE_FONT_SIZE = deactive;
    }

    public void SetButtonColor(
        Color32 active, 
        Color32 deactive)
    {
        ACTIVE_BUTTON_COLOR = active;
        DEACTIVE_BUTTON_COLOR = deactive;
    }

    public void SetFirstColor(
        Color32 active, 
        Color32 deactive)
    {
        ACTIVE_FIRST_DECO_COLOR = active;
        DEACTIVE_FIRST_DECO_COLOR = deactive;
    }

    /// <summary>
    /// Sets the label's outline (effect) colour, not its text colour.
    /// </summary>
    public void SetLabelColor(
        Color32 active,
        Color32 deactive)
    {
        ACTIVE_EFFECT_COLOR = active;
        DEACTIVE_EFFECT_COLOR = deactive;
    }

    protected override void OnEnable()
    {
        // The flag is set before base.OnEnable runs, so the value is already in place for it.
        disableColorTween = true;
        base.OnEnable();
    }

    protected override void SelectEvent()
    {
        label.fontSize = ACTIVE_FONT_SIZE;
        label.effectColor = ACTIVE_EFFECT_COLOR;
        label.effectDistance = new Vector2(ACTIVE_OUTLINE8, ACTIVE_OUTLINE8);
        ChangeColor(ACTIVE_BUTTON_COLOR, ACTIVE_FIRST_DECO_COLOR);
    }

    protected override void DeselectEvent()
    {
        label.fontSize = DEACTIVE_FONT_SIZE;
        label.effectColor = DEACTIVE_EFFECT_COLOR;
        label.effectDistance = new Vector2(DEACTIVE_OUTLINE8, DEACTIVE_OUTLINE8);
        ChangeColor(DEACTIVE_BUTTON_COLOR, DEACTIVE_FIRST_DECO_COLOR);
    }

    private void ChangeColor(Color32 buttonColor, Color32 blueDecoColor)
    {
        // The inherited color is set as well as each body sprite.
        color = buttonColor;

        for (int i = 0; i < buttonSprites.Count; i++)
        {
            buttonSprites[i].color = buttonColor;
        }

        // Only the first-decoration sprites receive the decoration colour.
        for (int i = 0; i < firstSprites.Count; i++)
        {
            firstSprites[i].color = blueDecoColor;
        }
    }
}
