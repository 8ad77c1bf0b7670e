// Stand-in for UnityEngine.Purchasing.PurchaseFailureReason (Unity IAP).
namespace UnityEngine.Purchasing
{
	public enum PurchaseFailureReason
	{
		PurchasingUnavailable,
		ExistingPurchasePending,
		ProductUnavailable,
		SignatureInvalid,
		UserCancelled,
		PaymentDeclined,
		DuplicateTransaction,
		Unknown
	}
}
