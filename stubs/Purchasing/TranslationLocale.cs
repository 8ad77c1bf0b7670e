// Stand-in for UnityEngine.Purchasing.TranslationLocale (Unity IAP catalog).
namespace UnityEngine.Purchasing
{
	public enum TranslationLocale
	{
		en_US,
		ko_KR,
		ja_JP,
		zh_CN,
		zh_TW,
		th_TH,
		vi_VN,
		ru_RU,
		de_DE,
		fr_FR,
		es_ES,
		it_IT,
		pt_BR,
		pl_PL,
		id_ID
	}
}
