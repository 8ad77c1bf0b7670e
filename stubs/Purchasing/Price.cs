// Stand-in for UnityEngine.Purchasing.Price (Unity IAP catalog).
namespace UnityEngine.Purchasing
{
	public class Price
	{
		public decimal value;
	}
}
