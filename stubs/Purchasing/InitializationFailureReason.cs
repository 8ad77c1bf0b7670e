// Stand-in for UnityEngine.Purchasing.InitializationFailureReason (Unity IAP).
namespace UnityEngine.Purchasing
{
	public enum InitializationFailureReason
	{
		PurchasingUnavailable,
		NoProductsAvailable,
		AppNotKnown
	}
}
