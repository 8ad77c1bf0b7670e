/*
 * Tab button that recolors its sprites when selected. Sprites with a ButtonProperty whose
 * optionText is "deco" get the deco color, and every other child sprite gets the button color. The
 * label's effect color switches between a dark blue and black. Sprites are sorted into the two
 * lists once in Awake, and disableColorTween is set on every enable before the base handler runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArchParalleoTabButton : ArchTabButton
{
    readonly Color ACTIVE_BUTTON_COLOR = new Color32(69, 137, 189, 255);
    readonly Color ACTIVE_DECO_COLOR = new Color32(106, 172, 225, 255);
    readonly Color ACTIVE_LABEL_COLOR = new Color32(5, 62, 121, 255);

    readonly Color DEACTIVE_BUTTON_COLOR = new Color32(100, 100, 100, 255);
    readonly Color DEACTIVE_DECO_COLOR = new Color32(122, 128, 135, 255);

    List<UISprite> buttonSprites;
    List<UISprite> decoSprites;
    UILabel label;

    const string DECO = "deco";

    protected override void Awake()
    {
        label = AcGameObject.FindComponent<UILabel>(transform, "Label");

        buttonSprites = new List<UISprite>();
        decoSprites = new List<UISprite>();
        // GetComponentsInChildren also returns a sprite on this object itself, so that sprite
        // lands in buttonSprites unless it is tagged deco.
        UISprite[] list = GetComponentsInChildren<UISprite>();
        if (list == null)
        {
            return;
        }

        for (int i = 0; i < list.Length; i++)
        {
            var property = list[i].GetComponent<ButtonProperty>();
            if (property != null && property.optionText.Equals(DECO))
            {
                decoSprites.Add(list[i]);
            }
            else
            {
                buttonSprites.Add(list[i]);
            }
        }

        base.Awake();
    }

    protected override void OnEnable()
    {
        disableColorTween = true;
        base.OnEnable();
    }

    protected override void SelectEvent()
    {
        label.effectColor = ACTIVE_LABEL_COLOR;
        ChangeColor(ACTIVE_BUTTON_COLOR, ACTIVE_DECO_COLOR);
    }

    protected override void DeselectEvent()
    {
        label.effectColor = Color.black;
        ChangeColor(DEACTIVE_BUTTON_COLOR, DEACTIVE_DECO_COLOR);
    }

    void ChangeColor(Color buttonColor, Color decoColor)
    {
        // Assigns the inherited color field as well as each sprite, so the base button's own color
        // matches the chosen state.
        color = buttonColor;

        foreach (var item in buttonSprites)
        {
            item.color = buttonColor;
        }

        foreach (var item in decoSprites)
        {
            item.color = decoColor;
        }
    }

    public void SetLabel(string text)
    {
        // The guard covers calls made before Awake has found the label.
        if (label != null)
        {
            label.text = text;
        }
    }
}
