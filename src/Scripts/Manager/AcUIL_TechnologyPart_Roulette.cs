/*
 * Runs both the season and the Aglaia roulette tab with one component, reading the roulette type
 * from the scene's current part each time the part opens. It groups the roulette's goods by goods
 * type for the scroll view and shows gem prices for the 1-pull and 11-pull products of that type.
 * A pull click switches to the gacha scene and then hands it the chosen product.
 */
using System.Linq;
using BlackSurvival.Model;
using UnityEngine;

/// <summary>
/// 기술실의 룰렛 탭 (시즌, 아글라이아). 룰렛에서 나오는 상품을 종류별로 묶어 보여주고,
/// 1회/11회 뽑기를 누르면 그 룰렛 상품으로 가챠 화면을 연다.
/// </summary>
public class AcUIL_TechnologyPart_Roulette : AcUIPart
{
    private AcUIScrollView _scrollView;
    private UILabel _price1Label;
    private UILabel _price11Label;
    private AcE_ROULETTE_TYPE _rouletteType;

    private void Awake()
    {
        AcGameObject.FindComponent(gameObject, "ScrollView", ref _scrollView);
        _scrollView.SetPrefab(AcSingleton<AcResourceManager>.Instance.LoadPrefab("UIL_Technology_Item_Group"));
        AcGameObject.FindComponent(AcUIButton.EventClick(gameObject, "Btn_Gacha1", () => OnClick_Gacha(1), AcE_SOUND_FX_TYPE.UI_BTN), "Label_Price", ref _price1Label);
        AcGameObject.FindComponent(AcUIButton.EventClick(gameObject, "Btn_Gacha11", () => OnClick_Gacha(11), AcE_SOUND_FX_TYPE.UI_BTN), "Label_Price", ref _price11Label);
    }

    public override void _ChangePart()
    {
        // Any part other than Aglaia falls back to the season roulette.
        _rouletteType = p_scene.p_curPart == AcE_UI_PART.L_Technology_Aglaia ? AcE_ROULETTE_TYPE.AGLAIA_ROULETTE : AcE_ROULETTE_TYPE.SEASON_ROULETTE;
        _scrollView.SetData(GameDB.product.FindRouletteGoods(_rouletteType).GroupBy(x => x.goodsType)
            .Select(x => new AcUIL_Technology_Item_Group.GroupData { goodsType = x.Key, rouletteGoods = x.ToList() }).ToList());
        _price1Label.text = Price(FindProduct(1));
        _price11Label.text = Price(FindProduct(11));
        p_scene._ChangeScene(p_scene.p_curPart);
    }

    public override void _ClosePart()
    {
    }

    public override bool _OnBack()
    {
        return false;
    }

    private Product FindProduct(int count)
    {
        // Returns the first gem product with the given pull count whose goods subtype equals the
        // roulette type's name and which the product manager reports as available, or null if
        // there is none.
        return GameDB.product.FindRoulettes(PurchaseMethod.GEM, count).Find(x => x.goods.subType == _rouletteType.ToString()
            && AcSingleton<AcProductManager>.Instance.IsAvailableProduct(x.productId));
    }

    private static string Price(Product product)
    {
        return product == null ? string.Empty : Mathf.FloorToInt(product.price).ToString();
    }

    private void OnClick_Gacha(int count)
    {
        Product product = FindProduct(count);
        if (product == null)
        {
            AcLogger.LogError("[AcUIL_TechnologyPart_Roulette.OnClick_Gacha] roulette product is null");
            return;
        }
        // SetProduct comes after the scene change because the gacha scene's _ChangeScene clears
        // its product.
        AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_TechnologyGacha);
        AcSingleton<AcUIManager>.Instance.p_technologyGachaUI.SetProduct(product);
    }
}
