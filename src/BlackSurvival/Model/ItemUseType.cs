/*
 * Implicit values: NONE is 0, then alphabetical, from Abandon at 1 through Use at 12.
 */
namespace BlackSurvival.Model
{
	public enum ItemUseType
	{
		NONE,   // 0: 버튼 없음 (Ingame_ItemPopup.SetBtnStatus가 숨긴다)
		Abandon,
		CastingToGet,
		Download,
		Drop,
		DropSupplyItem,
		Equip,
		Get,
		Install,
		Mix,
		UnEquip,
		Upload,
		Use
	}
}
