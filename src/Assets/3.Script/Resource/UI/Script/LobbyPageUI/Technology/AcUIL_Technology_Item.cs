/*
 * Shows one lab item built from either a Product or a RouletteGoods. A Product supplies the goods,
 * price and price icon; a RouletteGoods serves as the goods and adds a grade. Clicking opens the
 * shared purchase popup with the product if there is one, or with the goods otherwise.
 */
using BlackSurvival.Model;
using UnityEngine;

/// <summary>
/// 연구소의 상품 하나. 룰렛 상품 묶음에서는 이름과 등급을, 마일리지 상점에서는 이름과 가격을 보여주고
/// 누르면 구매 팝업을 연다.
/// </summary>
public class AcUIL_Technology_Item : AcUIScrollViewItem
{
    private UILabel _nameLabel;
    private UILabel _gradeLabel;
    private UILabel _priceLabel;
    private UISprite _priceIconSprite;
    private Product _product;
    private Goods _goods;

    protected override void _Init()
    {
        AcGameObject.FindComponent(gameObject, "Label_Name", ref _nameLabel);
        AcGameObject.FindComponent(gameObject, "Label_Grade", ref _gradeLabel);
        AcGameObject.FindComponent(gameObject, "Label_Price", ref _priceLabel);
        AcGameObject.FindComponent(gameObject, "Sprite_PriceIcon", ref _priceIconSprite);
        AcUIButton.EventClick(gameObject, OnClick, AcE_SOUND_FX_TYPE.UI_BTN);
    }

    public override void SetData(object data)
    {
        _product = data as Product;
        RouletteGoods rouletteGoods = data as RouletteGoods;
        // A Product's goods come from its goods field, and a RouletteGoods is used directly as the
        // Goods.
        _goods = _product != null ? _product.goods : rouletteGoods;
        _nameLabel.text = _goods.GetName();
        // Only roulette goods show a grade; a Product leaves the grade label empty.
        _gradeLabel.text = rouletteGoods != null ? rouletteGoods.rouletteGoodsGrade.grade : string.Empty;
        _priceLabel.gameObject.SetActive(_product != null);
        _priceIconSprite.gameObject.SetActive(_product != null);
        if (_product != null)
        {
            // The price is rounded down, so 149.9 shows as 149.
            _priceLabel.text = Mathf.FloorToInt(_product.price).ToString();
            _priceIconSprite.spriteName = _product.purchaseMethod.GetSpriteName();
        }
    }

    private void OnClick()
    {
        AcSingleton<AcUIPopupManager>.Instance.p_purchase.SetData(_product != null
            ? new AcUIL_Purchase_Popup.PopupData { product = _product }
            : new AcUIL_Purchase_Popup.PopupData { goods = _goods });
    }
}
