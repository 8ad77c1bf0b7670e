/*
 * Shows one reward icon and its amount. StandaloneInit finds the sprite, texture and amount label,
 * and must run before StandaloneSetData. StandaloneSetData shows the texture when one is given;
 * otherwise it shows the sprite named by imageKey from the given atlas.
 */
using System;
using BlackSurvival.Model;
using UnityEngine;

/// <summary>
/// 아글라이아 패스 보상 아이콘 하나. 아이콘(스프라이트 또는 텍스처)과 수량을 보여준다.
/// </summary>
public class AcUIL_AglaiaPassRewardItem : MonoBehaviour
{
    private UISprite _iconSprite;
    private UITexture _iconTexture;
    private UILabel _amountLabel;

    public void StandaloneInit()
    {
        AcGameObject.FindComponent(gameObject, "Sprite_Icon", ref _iconSprite);
        AcGameObject.FindComponent(gameObject, "Texture_Icon", ref _iconTexture);
        AcGameObject.FindComponent(gameObject, "Label_Amount", ref _amountLabel);
    }

    public void StandaloneSetData(Tuple<string, UIAtlas, Texture, Goods> data)
    {
        (string imageKey, UIAtlas atlas, Texture texture, Goods goods) = data;
        // Exactly one of the texture and the sprite is active, and a null texture selects the
        // sprite.
        _iconTexture.gameObject.SetActive(texture != null);
        _iconTexture.mainTexture = texture;
        _iconSprite.gameObject.SetActive(texture == null);
        _iconSprite.atlas = atlas;
        _iconSprite.spriteName = imageKey;
        // The amount is shown as a plain integer with no formatting.
        _amountLabel.text = goods.amount.ToString();
    }
}
