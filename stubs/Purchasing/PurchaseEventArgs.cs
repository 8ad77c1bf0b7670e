// Stand-in for UnityEngine.Purchasing.PurchaseEventArgs (Unity IAP): the product a store says was bought.
namespace UnityEngine.Purchasing
{
	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }

		public PurchaseEventArgs(Product purchasedProduct)
		{
			this.purchasedProduct = purchasedProduct;
		}
	}
}
