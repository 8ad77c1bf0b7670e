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

	[Fact]
	public void ATargetPickedFromTheDictionaryListsItsMaterialsWithTheAreasTheyLieInUntilTheBagHoldsThem()
	{
		using (new Play())
		{
			MatchState match = Play.IntoMatch();
			MatchPlayer me = match.Player(Play.Me.userNum);
			// A hammer in hand: the next answer (a stance change) brings it to the client.
			me.Equipment[MatchState.WEAPON] = match.NewItem(102, 1);
			Play.Press("Basic/FieldCommand/Button_03");
			Play.Until(() => Ingame.inst.player.GetEquipedWeaponType() == BlackSurvival.Model.AcE_WEAPON_TYPE.BLUNT);

			Play.Press(Navi + "target/btn_select");
			Assert.Equal(LocalizationDB.Dynamic("도감에서 목표를 선택해주세요."), Play.Text(Navi + "TargetDesc/Label"));
			// The dictionary opens on the hand's weapon type: the hammer, and what it makes.
			const string Slot = Navi + "TargetList/Dictionary/items/list/grid/SearchItem_02";
			Assert.Contains(Name(103), Play.Text(Slot + "/Label_Name"));
			Play.Press(Slot);

			Assert.Equal(LocalizationDB.Dynamic("목표") + " : " + Name(103), Play.Text(Navi + "TargetDesc/Label"));
			Assert.NotNull(Play.Shown(Slot + "/selected"));
			string areas = string.Join(", ", new[] { 1, 26 }.Select(f => GameDB.fieldType.Find(f).Name));
			Assert.Equal(new[] { Name(102), Name(401) + " : " + areas }, Materials());
			Play.Press(Navi + "TargetList/Btn_Close");
			Assert.Null(Play.Shown(Navi + "TargetList"));
			Play.Press(Navi + "ListPanel/Arrow");
			Assert.Null(Play.Shown(Navi + "ListPanel/List"));
			Play.Press(Navi + "target/btn_select");
			Assert.Null(Play.Shown(Navi + "TargetList"));
			Assert.Equal(new[] { Name(102), Name(401) + " : " + areas }, Materials());

			// Nails picked up: the list marks them had.
			me.Inventory.Add(match.NewItem(401, 1));
			Play.Press("Basic/FieldCommand/Button_03");
			Play.Until(() => Materials().Contains(Name(401)));
			Assert.Equal(new[] { Name(102), Name(401) }, Materials());
		}
	}
}
