using System.Collections.Generic;
using BlackSurvival.Model;

/// <summary>
/// 연구소 가챠 화면. 잠금 연출이 끝나면 룰렛 상품을 구매하고 받은 상품을 차례로 보여준다.
/// </summary>
public class AcUIL_TechnologyGacha : AcUIScene
{
    private const int GACHA_COUNT = 1;

    private GachaProductQueue _productQueue;

    public override void _Awake()
    {
        AcGameObject.FindComponent(gameObject, "ProductQueue", ref _productQueue);
    }

    public void PurchaseGacha()
    {
        Product product = GameDB.product.FindRoulettes(PurchaseMethod.GEM, GACHA_COUNT).Find(x => AcSingleton<AcProductManager>.Instance.IsAvailableProduct(x.productId));
        if (product == null)
        {
            AcLogger.LogError("[AcUIL_TechnologyGacha.PurchaseGacha] roulette product is null");
            return;
        }

        AcSingleton<AcPurchaseManager>.Instance.Purchase(product, result =>
        {
            if (result != null && result.provideResult != null)
                _productQueue.PlayGacha(new List<ProvideResult> { result.provideResult });
        });
    }
}
