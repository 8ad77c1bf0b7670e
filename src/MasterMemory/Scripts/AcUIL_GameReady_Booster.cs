/*
 * Fills the booster list in the game-ready setting and turns the selections into purchase data.
 * UpdateData builds one item for each single-unit booster product and attaches the owned inventory
 * goods when one is found. IsPurchasable checks the gem cost before a booster is selected.
 * RegisterBoosters writes the selected ids, and the total price of the unowned ones, to the player
 * info. Init must run first so the scroll view has its prefab.
 */
using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;

/// <summary>
/// 게임 준비 설정의 부스터. 부스터 상품을 보여주고, 매칭 시작 때 고른 부스터를 등록한다.
/// </summary>
public class AcUIL_GameReady_Booster : MonoBehaviour
{
    private AcUIScrollView _scrollView;

    public void Init()
    {
        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_Name", "부스터");
        AcGameObject.FindComponent(gameObject, "ScrollView", ref _scrollView);
        _scrollView.SetPrefab(AcSingleton<AcResourceManager>.Instance.LoadPrefab("UIL_GameReady_Booster_Item"));
    }

    public void UpdateData(AcUIL_GameReadySetting gameReadySetting)
    {
        List<InvenGoods> invenGoodsList = AcSingleton<AcPlayerInfo>.Instance.p_invenManager.GetInvenGoodsList(GoodsType.BOOSTER);
        List<AcUIL_GameReady_Booster_Item.ItemData> itemDataList = new List<AcUIL_GameReady_Booster_Item.ItemData>();
        // Only booster products with a goods amount of exactly 1 are listed, so bundles of several
        // units are skipped.
        foreach (Product product in GameDB.product.products.FindAll(x => x.goods.goodsType == GoodsType.BOOSTER && x.goods.amount == 1))
        {
            itemDataList.Add(new AcUIL_GameReady_Booster_Item.ItemData
            {
                isSelectableAllProduct = false,
                goodsType = GoodsType.BOOSTER,
                product = product,
                invenGoods = invenGoodsList == null ? null : invenGoodsList.Find(x => x.IsHaveGoods(product.goods.subType)),
                readySetting = gameReadySetting
            });
        }
        _scrollView.SetData(itemDataList);
    }

    /// <summary>
    /// 고른 부스터(보유하지 않은 것)의 값에 이 상품을 더해도 보석이 충분한지.
    /// </summary>
    public bool IsPurchasable(Product product)
    {
        // Starts from the candidate's price and adds every selected booster that is not owned,
        // because owned ones cost nothing. For example, a candidate at 30 plus a selected unowned
        // booster at 20 needs at least 50 gems. The prices are cast to int.
        int price = (int)product.price;
        foreach (AcUIL_GameReady_Booster_Item item in _scrollView.GetItemList<AcUIL_GameReady_Booster_Item>().FindAll(x => x.IsSelected() && x.p_stateType != AcUIL_GameReady_Booster_Item.AcE_STATE_TYPE.HasInven))
            price += (int)item.p_itemData.product.price;
        return AcSingleton<AcPlayerInfo>.Instance.p_user.gem >= price;
    }

    public void RegisterBoosters()
    {
        AcPlayerInfo player = AcSingleton<AcPlayerInfo>.Instance;
        // Both values are reset before the null check, so a missing list leaves no ids and a price
        // of zero.
        player.p_BoosterIdList = new List<string>();
        player.p_BoosterPurchasePrice = 0;
        List<AcUIL_GameReady_Booster_Item> itemList = _scrollView.GetItemList<AcUIL_GameReady_Booster_Item>();
        if (itemList == null)
            return;

        foreach (AcUIL_GameReady_Booster_Item item in itemList.FindAll(x => x.IsSelected()))
        {
            player.p_BoosterIdList.Add(item.p_itemData.product.productId);
            // Owned boosters are still added to the id list, but not to the price.
            if (item.p_stateType != AcUIL_GameReady_Booster_Item.AcE_STATE_TYPE.HasInven)
                player.p_BoosterPurchasePrice += (int)item.p_itemData.product.price;
        }
    }
}
