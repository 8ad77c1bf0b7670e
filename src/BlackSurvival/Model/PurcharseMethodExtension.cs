namespace BlackSurvival.Model
{
	/// <summary>
	/// 결제 수단의 아이콘과 부족 알림.
	/// </summary>
	public static class PurcharseMethodExtension
	{
		public static string GetSpriteName(this PurchaseMethod method)
		{
			return "Icon_" + method;
		}

		public static string GetAlertText(this PurchaseMethod method)
		{
			return Korean.ReplaceJosa(LocalizationDB.StringFormat("{0}(이)가 부족합니다. 구매하시겠습니까?", LocalizationDB.Dynamic("PurchaseMethod/" + method)));
		}
	}
}
