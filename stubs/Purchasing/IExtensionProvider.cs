// Stand-in for UnityEngine.Purchasing.IExtensionProvider (Unity IAP): the store-specific extensions.
namespace UnityEngine.Purchasing
{
	public interface IExtensionProvider
	{
	}
}
