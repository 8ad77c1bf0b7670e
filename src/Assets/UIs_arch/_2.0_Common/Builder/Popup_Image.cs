/*
 * Shows the sprite from a PopupImageInfo on the "Spr_Img" child, found once. The atlas is replaced
 * only when the info supplies one. After native sizing, a sprite wider or taller than 100 is
 * scaled to 0.8; for example, 120x80 becomes 96x64 on screen.
 */
using UnityEngine;
using BlackSurvival.Model;

public class Popup_Image : MonoBehaviour
{
    private UISprite spr_img;
    private string sprite_str;
    private bool isInitialized;

    private void Enable()
    {
        if (isInitialized)
            return;

        isInitialized = true;

        spr_img = AcGameObject.FindComponent<UISprite>(transform, "Spr_Img");
        sprite_str = string.Empty;
    }

    public void Init(PopupImageInfo info)
    {
        Enable();

        sprite_str = info.Sprite;
       
        if (info.uiAtlas != null)
        {
            spr_img.atlas = info.uiAtlas;
        }
       
        spr_img.spriteName = sprite_str;

        spr_img.MakePixelPerfect();
        if (spr_img.width > 100 || spr_img.height > 100)
        {
            spr_img.transform.localScale = Vector2.one * 0.8f;
        }
    }
}
