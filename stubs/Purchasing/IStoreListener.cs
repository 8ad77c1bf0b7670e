// Stand-in for UnityEngine.Purchasing.IStoreListener (Unity IAP): what a store reports back to the game.
namespace UnityEngine.Purchasing
{
	public interface IStoreListener
	{
		void OnInitializeFailed(InitializationFailureReason error);
		void OnPurchaseFailed(Product item, PurchaseFailureReason failureReason);
		void OnInitialized(IStoreController storeController, IExtensionProvider extensionProvider);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs eventArgs);
	}
}
