namespace BlackSurvival.Model
{
	public enum ItemUseType
	{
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
