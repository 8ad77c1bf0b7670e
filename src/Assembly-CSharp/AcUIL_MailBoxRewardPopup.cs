/*
 * Shows one received Goods: its icon from the goods' atlas and sprite, its name and its amount.
 */
using BlackSurvival.Model;

/// <summary>
/// 우편 첨부를 받았을 때 받은 재화를 보여주는 팝업.
/// </summary>
public class AcUIL_MailBoxRewardPopup : AcUIPopup
{
    protected override void _SetData(object data)
    {
        // Data must be Goods; anything else leaves goods null and the next member access throws.
        Goods goods = data as Goods;
        UISprite icon = AcGameObject.FindComponent<UISprite>(gameObject, "Sprite_Icon");
        icon.atlas = goods.GetSpriteAtlas();
        icon.spriteName = goods.GetSpriteName();
        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_Name", goods.GetName(), false);
        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_Count", goods.amount.ToString(), false);
    }

    protected override void _Close() { }
}
