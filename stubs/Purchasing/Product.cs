// Stand-in for UnityEngine.Purchasing.Product (Unity IAP): a store product; unpaid until a store fills its receipt.
namespace UnityEngine.Purchasing
{
	public class Product
	{
		public ProductDefinition definition { get; private set; }
		public string receipt { get; set; }
		public string transactionID { get; set; }

		public Product(ProductDefinition definition)
		{
			this.definition = definition;
		}
	}
}
