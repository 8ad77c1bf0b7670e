/*
 * One entry in the booster or supply box list. SetData stores the item data, marks the item
 * HasInven when the owned amount is above zero, clears the selection, and shows either the
 * remaining count or the price. Clicking a booster toggles its selection after a gem check through
 * the parent booster panel, and offers the shop when gems are short. Clicking a supply box hands
 * the click to the supply box panel instead. The selection is kept only as whether Sprite_Selected
 * is active.
 */
using BlackSurvival.Model;
using UnityEngine;

/// <summary>
/// 게임 준비 설정의 부스터/보급상자 항목. 보유 수량 또는 가격을 보여주고, 누르면 선택한다.
/// </summary>
public class AcUIL_GameReady_Booster_Item : AcUIScrollViewItem
{
    public enum AcE_STATE_TYPE
    {
        None,
        HasInven
    }

    public class ItemData
    {
        public bool isSelectableAllProduct;
        public GoodsType goodsType;
        public Product product;
        public InvenGoods invenGoods;
        public AcUIL_GameReadySetting readySetting;
    }

    private GameObject _selectedObj;
    private UISprite _iconSprite;
    private UILabel _countLabel;
    private UISprite _priceIconSprite;
    private UILabel _priceLabel;

    public ItemData p_itemData { get; private set; }
    public AcE_STATE_TYPE p_stateType { get; private set; }

    protected override void _Init()
    {
        AcUIButton.EventClick(gameObject, OnClick_Btn, AcE_SOUND_FX_TYPE.UI_BTN);
        _selectedObj = AcGameObject.FindChild(gameObject, "Sprite_Selected");
        AcGameObject.FindComponent(gameObject, "Sprite_Icon", ref _iconSprite);
        AcGameObject.FindComponent(gameObject, "Label_Count", ref _countLabel);
        AcGameObject.FindComponent(gameObject, "Sprite_PriceIcon", ref _priceIconSprite);
        AcGameObject.FindComponent(gameObject, "Label_Price", ref _priceLabel);
    }

    public override void SetData(object data)
    {
        p_itemData = (ItemData)data;
        // An inventory entry with an amount of 0 counts as not owned, so the item shows its price.
        p_stateType = p_itemData.invenGoods != null && p_itemData.invenGoods.amount > 0 ? AcE_STATE_TYPE.HasInven : AcE_STATE_TYPE.None;
        Select(false);

        bool isProduct = p_itemData.product != null;
        // The price shows only for a product that is not owned; with a null product the icon
        // sprite is left as it was.
        _priceIconSprite.gameObject.SetActive(isProduct && p_stateType == AcE_STATE_TYPE.None);
        _priceLabel.gameObject.SetActive(isProduct && p_stateType == AcE_STATE_TYPE.None);
        if (isProduct)
        {
            _iconSprite.atlas = p_itemData.product.goods.GetSpriteAtlas();
            _iconSprite.spriteName = p_itemData.product.goods.GetSpriteName();
            _priceIconSprite.spriteName = p_itemData.product.purchaseMethod.GetSpriteName();
            _priceLabel.text = ((int)p_itemData.product.price).ToString();
        }
        UpdateItemCount();
    }

    public bool IsSelected()
    {
        // The selection is the active flag of the marker object, so anything that hides that
        // object also deselects the item.
        return _selectedObj.activeSelf;
    }

    public void Select(bool isSelected = true)
    {
        _selectedObj.SetActive(isSelected);
    }

    /// <summary>
    /// 보유 수량에서 선택한 만큼 뺀 수를 보여준다.
    /// </summary>
    public void UpdateItemCount()
    {
        _countLabel.gameObject.SetActive(p_stateType == AcE_STATE_TYPE.HasInven);
        if (p_stateType == AcE_STATE_TYPE.HasInven)
            _countLabel.text = (p_itemData.invenGoods.amount - (IsSelected() ? 1 : 0)).ToString();
    }

    private void GoToShop(AcE_MESSAGE_BOX_CONFIRM_TYPE type)
    {
        // Only OK from the message box opens the shop's IAP part.
        if (type == AcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
            AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Shop, AcE_UI_PART.L_Shop_IAP);
    }

    private void OnClick_Btn()
    {
        // Clicks do nothing while the matching UI reports it is waiting.
        if (AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.IsWaiting(true))
            return;

        if (p_itemData.goodsType != GoodsType.SUPPLY_BOX)
        {
            // The gem check runs only when selecting an unowned booster; deselecting, or picking
            // an owned booster, always goes through.
            if (!IsSelected() && p_stateType != AcE_STATE_TYPE.HasInven && !p_itemData.readySetting.p_booster.IsPurchasable(p_itemData.product))
            {
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowCustomMessage(LocalizationDB.Dynamic("보석부족"), LocalizationDB.Dynamic("알림"), LocalizationDB.Dynamic("구매하기"), LocalizationDB.Dynamic("취소"), AcE_MESSAGE_BOX_TYPE.YES_NO, GoToShop);
                return;
            }
            // The count is refreshed after the toggle because it depends on IsSelected.
            Select(!IsSelected());
            UpdateItemCount();
            return;
        }

        // Supply box items skip the gem check and leave selection handling to the supply box
        // panel.
        if (p_itemData.isSelectableAllProduct)
            p_itemData.readySetting.p_supplyBox.OnClick_Btn_AllItem(this);
        else
            p_itemData.readySetting.p_supplyBox.OnClick_Btn_Item(this);
    }
}
