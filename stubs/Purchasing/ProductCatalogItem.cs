// Stand-in for UnityEngine.Purchasing.ProductCatalogItem (Unity IAP catalog): one product and its store ids.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public class ProductCatalogItem
	{
		public string id;
		public ProductType type;
		public Price googlePrice;
		public int applePriceTier;
		public LocalizedProductDescription defaultDescription;

		private readonly Dictionary<string, string> _storeIds = new Dictionary<string, string>();

		public void SetStoreID(string store, string id)
		{
			_storeIds[store] = id;
		}
	}
}
