/*
 * Fills a popup text label from either substance info or title info. Enable runs once and caches
 * this label, the "Bg" child, and the icon and label inside Bg. Mail content goes to the Bg label
 * with Bg shown, and other text is formatted into the main label. Both paths fix the width at 580.
 */
using UnityEngine;
using BlackSurvival.Model;

public class Popup_Substance : MonoBehaviour
{
    private UILabel substance;
    private GameObject bg;
    private UISprite icon;
    private UILabel mailLabel;
    private bool isInitialized;

    private void Enable()
    {
        if (isInitialized)
            return;
        
        isInitialized = true;

        substance = GetComponent<UILabel>();

        bg = transform.Find("Bg").gameObject;

        icon = AcGameObject.FindComponent<UISprite>(bg.transform, "Icon");

        mailLabel = AcGameObject.FindComponent<UILabel>(bg.transform, "Label");
    }

    public void Init(PopupSubstanceInfo info)
    {
        Enable();

        if (AcSingleton<AcGameManager>.Instance.IsLoadedBattleScene())
        {
            // Acts as a format string: in battle scenes "Hi" becomes "[B9B1A3FF]Hi[-]", an NGUI
            // color tag. Elsewhere the text is unchanged.
            substance.text = "[B9B1A3FF]{0}[-]";
        }
        else
        {
            substance.text = "{0}";
        }
       
        substance.fontSize = info.FontSize;
    
        substance.overflowMethod = info.OverFlow;
      
        icon.spriteName = info.Icon;

        if (info.IsMailContent)
        {
            bg.SetActive(true);
            substance.text = string.Empty;
            mailLabel.text = info.text;
        }
        else
        {
            mailLabel.text = string.Empty;
            substance.text = string.Format(substance.text, info.text);
        }

        // Shrink-to-fit text gets a fixed 580x70 box. Otherwise the label keeps its current
        // height.
        if (info.OverFlow == UILabel.Overflow.ShrinkContent
            && string.IsNullOrEmpty(info.text) == false)
        {
            substance.SetDimensions(580, 70);
        }
        else
        {
            substance.SetDimensions(580, (int)substance.localSize.y);
        }
    }

    public void Init(PopupTitleInfo info)
    {
        Enable();

        substance.SetDimensions(580, (int)substance.localSize.y);

        // Wraps the title in an NGUI color tag from its type, at font size 30.
        substance.text = string.Format("[{0}]{1}[-]", info.TitleType.GetFontColor(), info.Title);
        substance.fontSize = 30;
    }
}
