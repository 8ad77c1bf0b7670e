// Stand-in for UnityEngine.Purchasing.ProductDefinition (Unity IAP).
namespace UnityEngine.Purchasing
{
	public class ProductDefinition
	{
		public string id { get; private set; }

		public ProductDefinition(string id)
		{
			this.id = id;
		}
	}
}
