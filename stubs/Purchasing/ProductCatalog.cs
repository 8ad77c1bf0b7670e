// Stand-in for UnityEngine.Purchasing.ProductCatalog (Unity IAP catalog): the products the game declares.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public class ProductCatalog
	{
		private readonly List<ProductCatalogItem> _products = new List<ProductCatalogItem>();

		public void Add(ProductCatalogItem item)
		{
			_products.Add(item);
		}
	}
}
