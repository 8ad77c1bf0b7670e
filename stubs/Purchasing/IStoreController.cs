// Stand-in for UnityEngine.Purchasing.IStoreController (Unity IAP): the initialised store's products.
namespace UnityEngine.Purchasing
{
	public interface IStoreController
	{
		ProductCollection products { get; }
		void ConfirmPendingPurchase(Product product);
	}
}
