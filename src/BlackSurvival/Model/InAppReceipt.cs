namespace BlackSurvival.Model
{
    // 스토어 결제 영수증: 서버에 보내 보상을 받는다 (token: 결제 전에 받은 IAP 토큰)
    public class InAppReceipt
    {
        public string token;
        public string productId;
        public string transactionId;
        public string store;
        public string receiptData;
        public string encryptedUserNum;

        public bool IsSameReceipt(string receiptToken)
        {
            return token == receiptToken;
        }
    }
}
