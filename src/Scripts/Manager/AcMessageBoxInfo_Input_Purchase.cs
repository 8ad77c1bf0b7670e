using BlackSurvival.Model;

/// <summary>
/// 구매 입력 메세지 박스에 보여줄 정보.
/// </summary>
public class AcMessageBoxInfo_Input_Purchase : AcMessageBoxInfo_Input
{
    public PurchaseMethod purchaseMethod;
    public int price;
}
