/*
 * Level purchase popup for one pass progress. The minus and plus buttons change the level count
 * within its bounds, the labels show the level range and total price, and buying requests count ×
 * 100 points. The popup closes only when the request returns no error.
 */
using System.Linq;
using BlackSurvival.Model;

/// <summary>
/// 아글라이아 패스 레벨 구매 팝업 (UIL_AglaiaPass_LevelPurchase): 살 레벨 수를 고르고 그 값을 치러 포인트를 올린다.
/// </summary>
public class AcUIL_AglaiaPassPaidPopup : AcUIPopup
{
    private AglaiaPassProgress _progress;
    private int _count;
    private UILabel _levelLabel;
    private UILabel _countLabel;
    private UILabel _priceLabel;

    protected override void _Awake()
    {
        AcGameObject.FindComponent(gameObject, "Label_Level", ref _levelLabel);
        AcGameObject.FindComponent(gameObject, "Label_Count", ref _countLabel);
        AcGameObject.FindComponent(gameObject, "Label_Price", ref _priceLabel);
        AcUIButton.EventClick(gameObject, "Btn_Minus", () => ChangeCount(-1), AcE_SOUND_FX_TYPE.UI_BTN);
        AcUIButton.EventClick(gameObject, "Btn_Plus", () => ChangeCount(1), AcE_SOUND_FX_TYPE.UI_BTN);
        AcUIButton.EventClick(gameObject, "Btn_Purchase", OnClickPurchase, AcE_SOUND_FX_TYPE.UI_BTN);
    }

    protected override void _SetData(object data)
    {
        _progress = data as AglaiaPassProgress;
        // Each opening starts again at one level.
        _count = 1;
        UpdateData();
    }

    private Product LevelProduct
    {
        get { return GameDB.product.FindType(GoodsType.AGLAIA_PASS, "LEVEL"); }
    }

    // 에피소드의 마지막 단계까지 남은 레벨 수
    private int MaxCount
    {
        // Ceiling division by 100 points per level: episode maximum 1000 and current 250 give (750
        // + 99) / 100 = 8 levels.
        get { return (GameDB.aglaiaPass.GetEpisodeData(_progress.episode).Max(x => x.point) - _progress.point + 99) / 100; }
    }

    private void ChangeCount(int add)
    {
        // Keeps the count between 1 and MaxCount. The Max(1, …) keeps the range valid when no
        // levels remain and MaxCount is zero or negative.
        _count = UnityEngine.Mathf.Clamp(_count + add, 1, UnityEngine.Mathf.Max(1, MaxCount));
        UpdateData();
    }

    private void UpdateData()
    {
        int step = GameDB.aglaiaPass.GetStep(_progress.episode, _progress.point);
        _levelLabel.text = string.Format("Lv.{0} → Lv.{1}", step, step + _count);
        _countLabel.text = _count.ToString();
        // With no LEVEL product in GameDB, the price shows as empty.
        _priceLabel.text = LevelProduct == null ? string.Empty : (LevelProduct.price * _count).ToString();
    }

    private void OnClickPurchase()
    {
        // One level costs 100 points, matching the divisor in MaxCount.
        AcSingleton<AcAglaiaPassManager>.Instance.RequestPaidPoint(_progress, _count * 100, false, (progress, err) =>
        {
            if (err == null)
                Close();
        });
    }

    protected override void _Close() { }
}
