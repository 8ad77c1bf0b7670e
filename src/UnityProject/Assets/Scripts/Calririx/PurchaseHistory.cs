// 유저의 상품 구매 기록
public class PurchaseHistory
{
    public string productId;
}
