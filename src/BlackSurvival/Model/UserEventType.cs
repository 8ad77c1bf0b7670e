/*
 * Lists player event kinds grouped by prefix: character, fight, map hacking, item, crafting and
 * search outcomes.
 */
namespace BlackSurvival.Model
{
	public enum UserEventType
	{
		Char_Equip,
		Char_LevelUp,
		Fight_Blunt,
		Fight_Broken,
		Fight_Wound,
		HackingMap_Fail,
		HackingMap_Nothing,
		HackingMap_Ok,
		Item_BlackIron_Blunt,
		Item_BlackIron_Fail,
		Item_BlackIron_Ok,
		Item_Reload,
		Item_Silencer,
		MakeItem,
		Search_Exp,
		Search_Item,
		Search_Nothing,
		Search_Trap
	}
}
