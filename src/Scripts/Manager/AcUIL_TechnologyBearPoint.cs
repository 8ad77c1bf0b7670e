using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;

/// <summary>
/// UIL_TechnologyBearPoint 화면: 곰 포인트 룰렛. 나올 수 있는 보상을 보여주고, 하루 한 번은 무료로, 그 뒤로는
/// 곰 포인트로 돌려 받은 보상을 보여준다. 닫으면 기술실의 곰 포인트 탭으로 돌아간다.
/// </summary>
public class AcUIL_TechnologyBearPoint : AcUIScene
{
    private List<RouletteRewardItem> _rewardItems = new List<RouletteRewardItem>();
    private UILabel _priceLabel;
    private GameObject _resultObj;
    private UILabel _resultLabel;
    private bool _isFree;

    public override void _Awake()
    {
        AcGameObject.FindComponentsInchild(gameObject, ref _rewardItems);
        AcGameObject.FindComponent(AcUIButton.EventClick(gameObject, "Btn_Spin", OnClick_Spin, AcE_SOUND_FX_TYPE.UI_BTN), "Label_Price", ref _priceLabel);
        AcUIButton.EventClick(gameObject, "Btn_Close", OnClick_Close, AcE_SOUND_FX_TYPE.UI_BTN);
        _resultObj = AcGameObject.FindChild(gameObject, "Result");
        AcGameObject.FindComponent(_resultObj, "Label_Result", ref _resultLabel);
    }

    public override void _ChangeScene(AcE_UI_PART partType)
    {
        for (int i = 0; i < _rewardItems.Count && i < RouletteRewardData.newRouletteReward.Count; i++)
            _rewardItems[i].Init(RouletteRewardData.newRouletteReward[i]);
        _resultObj.SetActive(false);
        UpdatePrice();
    }

    private Product FindProduct()
    {
        return GameDB.product.FindRoulettes(PurchaseMethod.BEARPOINT, 1).Find(x => AcSingleton<AcProductManager>.Instance.IsAvailableProduct(x.productId));
    }

    private void UpdatePrice()
    {
        UserApi.RequestFreeBpRouletteTime(res =>
        {
            _isFree = res.remainTime <= 0;
            Product product = FindProduct();
            _priceLabel.text = _isFree ? LocalizationDB.Dynamic("무료") : product == null ? string.Empty : Mathf.FloorToInt(product.price).ToString();
        });
    }

    private void OnClick_Spin()
    {
        Product product = FindProduct();
        if (product == null)
        {
            AcLogger.LogError("[AcUIL_TechnologyBearPoint.OnClick_Spin] roulette product is null");
            return;
        }
        // The last turn's result goes while the wheel turns again.
        _resultObj.SetActive(false);
        AcSingleton<AcPurchaseManager>.Instance.Purchase(product, result =>
        {
            // What the player owns already comes as the credit it turned into.
            Goods goods = result.provideResult.isDuplication
                ? new Goods(GoodsType.ASSET, "CREDIT", Mathf.CeilToInt(result.provideResult.rouletteGoods.rouletteGoodsGrade.credit * result.provideResult.creditBonusRate))
                : result.provideResult.rouletteGoods;
            // The supply boxes come as each of the three kinds, that many each, into the bag.
            List<ProvideResult> boxes = result.provideResult.results ?? new List<ProvideResult>();
            boxes.ForEach(x => AcSingleton<AcPlayerInfo>.Instance.p_invenManager.Update(x.invenGoods, true));
            AcSingleton<AcProductManager>.Instance.UpdateAllProduct(null);
            _resultObj.SetActive(true);
            _resultLabel.text = boxes.Count == 0 ? string.Format("{0} x{1}", goods.GetName(), goods.amount)
                : string.Join("\n", boxes.ConvertAll(x => string.Format("{0} x{1}", x.invenGoods.GetName(), goods.amount)));
            UpdatePrice();
        }, !_isFree);
    }

    private void OnClick_Close()
    {
        AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Technology, AcE_UI_PART.L_Technology_BearPoint);
    }
}
