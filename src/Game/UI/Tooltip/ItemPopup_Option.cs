/*
 * Shows one item option tag as a colored frame with its description, hides itself for
 * ItemOption.NONE, and tells the caller through the callback whether a tag is shown.
 */
using UnityEngine;
using BlackSurvival.Model;

public class ItemPopup_Option : MonoBehaviour
{
    public UISprite sprite;
    public UILabel label;
    private const string SPRITE_NAME = "Ingame_Info_Create_Frame";

    public void SetTag(BlackSurvival.Model.ItemOption option, System.Action<bool> callback)
    {
        // NONE reports false before hiding, so the caller can lay out without this tag even when
        // the object was already hidden.
        if (option == BlackSurvival.Model.ItemOption.NONE)
        {
            if (callback != null)
                callback(false);
            if (gameObject.activeSelf)
                gameObject.SetActive(false);
            return;
        }
        if(!gameObject.activeSelf)
            gameObject.SetActive(true);
        sprite.spriteName = SPRITE_NAME;
        sprite.color = option.GetColor();
        label.text = option.GetDesc();
        if (callback != null)
            callback(true);
    }
}
