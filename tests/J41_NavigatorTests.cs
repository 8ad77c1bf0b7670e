using System.Linq;
using GameServer;
using Xunit;

public class J41_NavigatorTests
{
	const string Navi = "Ingame_TreeNavigator/";

	static string Name(int item)
	{
		return LocalizationDB.Dynamic("Item/Name/" + item);
	}

	// The lines the material list shows.
	static string[] Materials()
	{
		return Play.Shown(Navi + "ListPanel/List").GetComponentsInChildren<UILabel>().Where(l => l.name == "Desc").Select(l => l.text).ToArray();
	}

	// The names the dictionary's page lists.
	static string Listed()
	{
		return string.Join(",", Play.Shown(Navi + "select/Dictionary/items/list/grid").GetComponentsInChildren<UILabel>().Where(l => l.name == "Label_Name").Select(l => l.text));
	}

	[Fact]
	public void ATargetPickedFromTheDictionaryListsItsMaterialsWithTheAreasTheyLieInUntilTheBagHoldsThem()
	{
		using (new Play())
		{
			MatchState match = Play.IntoMatch();
			MatchPlayer me = match.Player(Play.Me.userNum);

			Play.Press(Navi + "target/btn_select");
			Assert.Equal(LocalizationDB.Dynamic("도감에서 목표를 선택해주세요."), Play.Text(Navi + "TargetDesc/Label"));
			// The dictionary opens on the hand's weapon type (a blade); the armour button shows the armour's types and the
			// weapon button the weapons' again, whose blunt toggle lists the hammer and what it makes.
			const string Slot = Navi + "select/Dictionary/items/list/grid/SearchItem_02", Types = Navi + "select/Dictionary/items/";
			Assert.DoesNotContain(Name(103), Play.Text(Slot + "/Label_Name"));
			Play.Press(Types + "btns_itemType/btnItemType_02");
			Assert.Null(Play.Shown(Types + "check_itemSubType/check_weapon"));
			Assert.NotNull(Play.Shown(Types + "check_itemSubType/check_armor"));
			// Each type's button lists its first toggle's items (the chest's armour, the bread, the nails); the last toggle of the others the specials.
			Assert.Contains(Name(22017), Listed());
			Play.Press(Types + "btns_itemType/btnItemType_03");
			Assert.Contains(Name(301), Listed());
			Play.Press(Types + "btns_itemType/btnItemType_04");
			Assert.Contains(Name(401), Listed());
			Play.Press(Types + "check_itemSubType/check_miscellany/Check_Miscellany_13/Collider");
			Assert.Contains(Name(53004), Listed());
			Play.Press(Types + "btns_itemType/btnItemType_01");
			Play.Press(Types + "check_itemSubType/check_weapon/Check_Weapon_5/Collider");
			Assert.Contains(Name(103), Play.Text(Slot + "/Label_Name"));
			// One type is on at a time: pressing the one on keeps it on and its list.
			Play.Press(Types + "check_itemSubType/check_weapon/Check_Weapon_5/Collider");
			Assert.Contains(Name(103), Play.Text(Slot + "/Label_Name"));
			Assert.Equal(new[] { "Check_Weapon_5" }, Play.Shown(Types + "check_itemSubType/check_weapon").GetComponentsInChildren<UIToggle>().Where(t => t.value).Select(t => t.transform.parent.name));
			Play.Press(Slot);

			Assert.Equal(LocalizationDB.Dynamic("목표") + " : " + Name(103), Play.Text(Navi + "TargetDesc/Label"));
			Assert.NotNull(Play.Shown(Slot + "/selected"));
			string areas = string.Join(", ", new[] { 1, 26 }.Select(f => GameDB.fieldType.Find(f).Name)), hammer = Name(102) + " : " + GameDB.fieldType.Find(26).Name;
			Assert.Equal(new[] { hammer, Name(401) + " : " + areas }, Materials());
			Play.Press(Navi + "select/Btn_Close");
			Assert.Null(Play.Shown(Navi + "select"));
			Play.Press(Navi + "ListPanel/Arrow");
			Assert.Null(Play.Shown(Navi + "ListPanel/List"));
			Play.Press(Navi + "target/btn_select");
			Assert.Null(Play.Shown(Navi + "select"));
			Assert.Equal(new[] { hammer, Name(401) + " : " + areas }, Materials());

			// Nails picked up: the list marks them had.
			me.Inventory.Add(match.NewItem(401, 1));
			Play.Press("Basic/FieldCommand/Button_03");
			Play.Until(() => Materials().Contains(Name(401)));
			Assert.Equal(new[] { hammer, Name(401) }, Materials());
		}
	}
}
