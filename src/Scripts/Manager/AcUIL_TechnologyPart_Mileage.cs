using BlackSurvival.Model;

/// <summary>
/// 기술실의 마일리지 탭: 룰렛을 돌려 쌓은 마일리지로 살 수 있는 상품 (AcUIL_Technology_MileageAndCredit).
/// </summary>
public class AcUIL_TechnologyPart_Mileage : AcUIPart
{
    private AcUIL_Technology_MileageAndCredit _mileageShop;

    private void Awake()
    {
        AcGameObject.FindComponent(gameObject, ref _mileageShop, true);
    }

    public override void _ChangePart()
    {
        _mileageShop.UpdateData(PurchaseMethod.MILEAGE);
        p_scene._ChangeScene(p_scene.p_curPart);
    }

    public override void _ClosePart()
    {
    }

    public override bool _OnBack()
    {
        return false;
    }
}
