/*
 * Configures one popup button from a PopupButtonInfo. Init first runs Enable once, which caches
 * the child widgets, picks the atlas by scene and adds a BoxCollider2D. It then applies the
 * sprite, size, colors and labels for the style. SetCallback adds handlers to the button's
 * onClick, and Update fires them when Return is released if SetReturnKey(true) was called.
 * Set2ButtonSize and Set4ButtonSize override the size and must follow Init.
 */
using UnityEngine;
using BlackSurvival.Model;

public class Popup_Button : MonoBehaviour
{
    public readonly Vector3 button_label_default_pos = new Vector3(4f, 0f, 0f);
    public readonly Vector3 button_label_buy_pos = new Vector3(9f, 13f, 0f);

    private UISprite buttonSprite;
    private UILabel buttonLabel;
    private UISprite optionIcon;
    private UILabel optionLabel;
    private ArchTweenButton button;
    private bool isReturnKey = false;
    private bool isInitialized;

    /// <summary>
    /// Private and called only from Init, so SetCallback, setButton or a size call before Init find
    /// the fields null and throw.
    /// </summary>
    private void Enable()
    {
        if (isInitialized)
            return;
        
        isInitialized = true;

        buttonSprite = GetComponent<UISprite>();
     
        button = GetComponent<ArchTweenButton>();
    
        buttonLabel = AcGameObject.FindComponent<UILabel>(transform, "Button_Label");
      
        optionIcon = AcGameObject.FindComponent<UISprite>(transform, "Option_Icon");

        optionLabel = AcGameObject.FindComponent<UILabel>(transform, "Option_Label");

        AcE_GAMESCENE_TYPE type = AcSingleton<AcGameManager>.Instance.p_currnetGameScene;
        if (type == AcE_GAMESCENE_TYPE.LobbyScene)
        {
            // The lobby uses a sliced sprite on the LobbyUI atlas. Other scenes turn off the
            // button's fx and use the IngameUI_1st atlas.
            buttonSprite.type = UIBasicSprite.Type.Sliced;
            buttonSprite.atlas = AcSingleton<AcResourceManager>.Instance.LoadINGUIAtlas(AcE_ATLAS_TYPE.LobbyUI);
            gameObject.AddComponent<BoxCollider2D>();
        }
        else
        {
            button.enabledFx = false;
            buttonSprite.atlas = AcSingleton<AcResourceManager>.Instance.LoadINGUIAtlas(AcE_ATLAS_TYPE.IngameUI_1st);
            gameObject.AddComponent<BoxCollider2D>();
        }

        // The collider then follows the sprite's size, including later SetDimensions calls.
        buttonSprite.autoResizeBoxCollider = true;
        buttonSprite.ResizeCollider();
    }

    public void SetReturnKey(bool isTrue) 
    {
        isReturnKey = isTrue;
    }

    void Update()
    {
        // GetKeyUp is true for one frame per release, and every button with isReturnKey set fires
        // on it.
        if (Input.GetKeyUp(KeyCode.Return))
        {
            if (isReturnKey)
            {
                EventDelegate.Execute(button.onClick);
            }
        }
    }

    public void Init(PopupButtonInfo info)
    {
        Enable();

        // Buy buttons hide the main label and show the option icon and label; other styles do the
        // reverse.
        if (info.style == PopupButtonStyle.BUY_GEM_BUTTON || info.style == PopupButtonStyle.BUY_GOLD_BUTTON)
        {
            setButton(false);
        }
        else
        {
            setButton(true);
        }

        buttonSprite.spriteName = info.style.GetSpriteName();

        if (info.style == PopupButtonStyle.NEGATIVE_SMALL && AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.LobbyScene))
        {
            button.spriteGrayScale = true;
        }
        // SetDimensions below replaces the pixel-perfect size with the style's size.
        buttonSprite.MakePixelPerfect();
      
        buttonSprite.SetDimensions((int)info.style.GetButtonSize().x, (int)info.style.GetButtonSize().y);
       
        buttonSprite.color = info.style.GetButtonColor();
        button.color = info.style.GetButtonColor();

        buttonLabel.text = info.GetButtonLabel();
        buttonLabel.effectColor = info.style.GetEffectColor();
        buttonLabel.color = info.style.GetFontColor();

        optionIcon.spriteName = info.GetOptionIcon();

        // Without an icon, the option label is centered at the origin. With one, the label is
        // left-pivoted at x=-13 beside the icon.
        if (string.IsNullOrEmpty(info.GetOptionIcon()))
        {
            optionIcon.gameObject.SetActive(false);

            optionLabel.pivot = UIWidget.Pivot.Center;
            optionLabel.transform.localPosition = Vector3.zero;
        }
        else
        {
            optionIcon.gameObject.SetActive(true);

            optionLabel.pivot = UIWidget.Pivot.Left;
            optionLabel.transform.localPosition = new Vector3(-13f, 0f, 0f);
        }

        optionLabel.text = info.GetOptionLabel();
        optionLabel.effectColor = info.style.GetEffectColor();
    }

    public void SetCallback(EventDelegate callback)
    {
        button.onClick.Add(callback);
    }

    public void SetCallback(ArchButtonClickEvent callback, ButtonProperty property)
    {
        // The lambda captures both arguments and calls callback with property on each click.
        button.onClick.Add(new EventDelegate(() => { callback(property); }));
    }

    public void setButton(bool isDefault)
    {
        buttonLabel.gameObject.SetActive(isDefault);
        optionIcon.gameObject.SetActive(!isDefault);
        optionLabel.gameObject.SetActive(!isDefault);
    }

    public void Set2ButtonSize()
    {
        // Fixed size 306x90 for two-button rows; the four-button variant uses 234x90.
        buttonSprite.SetDimensions(306, 90);
    }

    public void Set4ButtonSize()
    {
        buttonSprite.SetDimensions(234, 90);
    }
}
