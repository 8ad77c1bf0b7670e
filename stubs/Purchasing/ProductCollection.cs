// Stand-in for UnityEngine.Purchasing.ProductCollection (Unity IAP): the store's products by id.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public class ProductCollection
	{
		private readonly List<Product> _products;

		public ProductCollection(List<Product> products)
		{
			_products = products;
		}

		public Product WithID(string id)
		{
			return _products.Find(p => p.definition.id == id);
		}
	}
}
