/*
 * Sets up a popup text input. Enable runs once and caches the UIInput and UILabel on this object,
 * the "Bg_Sub" sprite and the "Bg" object. Init sets the keyboard type and sizes and skins the box
 * by scene. The lobby gets 354x46, "Text_Box" on LobbyUI, with Bg hidden; other scenes get 440x80,
 * "Ingame_Common_Frame" on IngameUI_1st, with Bg shown.
 */
using UnityEngine;
using BlackSurvival.Model;

public class Popup_Input : MonoBehaviour
{
    private readonly Vector2 lobby_size = new Vector2(354f, 46f);
    private readonly Vector2 ingame_size = new Vector2(440f, 80f);
    private  UIInput input;
    private UILabel input_label;
    
    private GameObject onlyImageObj;
    private UISprite input_sprite;
    private bool isInitialized;

    private void Enable()
    {
        if (isInitialized)
            return;
        
        isInitialized = true;

        input = GetComponent<UIInput>();
       
        input_label = GetComponent<UILabel>();
       
        input_sprite = AcGameObject.FindComponent<UISprite>(transform, "Bg_Sub");
        
        onlyImageObj = transform.Find("Bg").gameObject;
    }

    public void Init(PopupInputInfo input)
    {
        Enable();

        // The parameter shadows the field, so this.input is needed to reach the UIInput.
        this.input.keyboardType = input.KeyboardType;
       
        AcE_GAMESCENE_TYPE type = AcSingleton<AcGameManager>.Instance.p_currnetGameScene;
        if (type == AcE_GAMESCENE_TYPE.LobbyScene)
        {
            input_sprite.SetDimensions((int)lobby_size.x, (int)lobby_size.y);
            input_label.SetDimensions((int)lobby_size.x, (int)lobby_size.y);
            input_sprite.atlas = AcSingleton<AcResourceManager>.Instance.LoadINGUIAtlas(AcE_ATLAS_TYPE.LobbyUI);
            input_sprite.spriteName = "Text_Box";
            onlyImageObj.SetActive(false);
        }
        else
        {
            input_sprite.SetDimensions((int)ingame_size.x, (int)ingame_size.y);
            input_label.SetDimensions((int)ingame_size.x, (int)ingame_size.y);
            input_sprite.atlas = AcSingleton<AcResourceManager>.Instance.LoadINGUIAtlas(AcE_ATLAS_TYPE.IngameUI_1st);
            input_sprite.spriteName = "Ingame_Common_Frame";
            onlyImageObj.SetActive(true);
        }
    }

    public void SetCallback(EventDelegate callback)
    {
        // EventDelegate.Set replaces the existing onSubmit handlers rather than adding to them.
        // Calling it before Init throws because input is still null.
        EventDelegate.Set(input.onSubmit, callback);
    }
}
