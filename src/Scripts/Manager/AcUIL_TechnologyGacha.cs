using System.Collections.Generic;
using BlackSurvival.Model;

/// <summary>
/// 연구소 가챠 화면. 잠금 연출이 끝나면 룰렛 상품(기술실에서 고른 1회 또는 11회)을 구매하고 받은 상품을 차례로
/// 보여준 뒤, 결과 화면에 모아 보여준다.
/// </summary>
public class AcUIL_TechnologyGacha : AcUIScene
{
    private const int GACHA_COUNT = 1;

    private GachaProductQueue _productQueue;
    private GachaOpenLock _openLock;
    private GachaResult _result;
    private Product _product;
    private List<ProvideResult> _provideResults;

    public override void _Awake()
    {
        AcGameObject.FindComponent(gameObject, "ProductQueue", ref _productQueue);
        AcGameObject.FindComponent(gameObject, "Lock", ref _openLock);
        AcGameObject.FindComponent(gameObject, "Result", ref _result);
        _productQueue.onGachaFinished = ShowResult;
    }

    public override void _ChangeScene(AcE_UI_PART partType)
    {
        _product = null;
        _result.gameObject.SetActive(false);
        _productQueue.Clear();
        _openLock.Ready();
    }

    // 기술실에서 고른 룰렛 상품
    public void SetProduct(Product product)
    {
        _product = product;
    }

    public void PurchaseGacha()
    {
        Product product = _product ?? GameDB.product.FindRoulettes(PurchaseMethod.GEM, GACHA_COUNT).Find(x => AcSingleton<AcProductManager>.Instance.IsAvailableProduct(x.productId));
        if (product == null)
        {
            AcLogger.LogError("[AcUIL_TechnologyGacha.PurchaseGacha] roulette product is null");
            return;
        }

        AcSingleton<AcPurchaseManager>.Instance.Purchase(product, result =>
        {
            if (result != null && result.provideResult != null)
            {
                _provideResults = result.provideResult.results ?? new List<ProvideResult> { result.provideResult };
                // What was won goes to the bag; the owned characters and skins and the full skin list (which the shop and
                // the character detail read) are fetched again.
                _provideResults.ForEach(x => AcSingleton<AcPlayerInfo>.Instance.p_invenManager.Update(x.invenGoods, true));
                AcSingleton<AcProductManager>.Instance.UpdateAllProduct(all => CharacterApi.RequestAllCharacterSkinList(skins => { }));
                _productQueue.PlayGacha(_provideResults);
            }
        });
    }

    private void ShowResult()
    {
        _result.ShowResult();
        _result.SetResult(_provideResults);
    }
}
