// Stand-in for UnityEngine.Purchasing.LocalizedProductDescription (Unity IAP catalog).
namespace UnityEngine.Purchasing
{
	public class LocalizedProductDescription
	{
		public TranslationLocale googleLocale;
		public string Title;
		public string Description;
	}
}
