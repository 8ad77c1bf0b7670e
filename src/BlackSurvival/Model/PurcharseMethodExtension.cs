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
			// Gems, gold and experiment memory are sold in the shop; the other currencies are only earned.
			bool sold = method == PurchaseMethod.GEM || method == PurchaseMethod.GOLD || method == PurchaseMethod.EXPERIMENT_MEMORY;
			return Korean.ReplaceJosa(LocalizationDB.StringFormat(sold ? "{0}(이)가 부족합니다. 구매하시겠습니까?" : "{0}(이)가 부족합니다.", LocalizationDB.Dynamic("PurchaseMethod/" + method)));
		}
	}
}
