namespace BlackSurvival.Model
{
    // 상점 상품: 내용물(goods)과 결제 수단, 가격
    public class Product
    {
        public string productId;
        public Goods goods;
        public PurchaseMethod purchaseMethod;
        public float price;
        public float steamchinaPrice;
    }
}
