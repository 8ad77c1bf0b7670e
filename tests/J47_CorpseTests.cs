/*
 * Each test opens the Ingame_Corpse panel and checks its labels against the server-side
 * MatchPlayer or MatchMonster behind it. A corpse comes from flagging an AI rival dead in the
 * player's area, or from a one-blow kill after the stance change that fighting needs. Pressing a
 * slot and then btn_Get moves that item into the bag, and both sides are checked again.
 */
using System.Linq;
using GameServer;
using Xunit;

public class J47_CorpseTests
{
	[Fact]
	public void SearchFindsARivalsCorpseAndGetTakesThePickedItemIntoTheBag()
	{
		using (new Play())
		{
			MatchState match = Play.IntoMatch();
			MatchPlayer me = match.Player(Play.Me.userNum);
			// A rival lies dead in the player's area with what it carried.
			MatchPlayer rival = match.Players.First(x => x.IsAI);
			rival.FieldType = me.FieldType;
			rival.Dead = true;
			// Single() fails the test unless the rival carries exactly one stack, and that stack
			// is what the first corpse slot must show.
			MatchItem bread = rival.Inventory.Single();

			Play.Press("Basic/SearchCollider");
			Play.Until(() => Ingame_Panel<Ingame_Corpse>.inst.IsOpened(), 5 * Play.Second);
			// With no killer the format's second argument is null; the fight test below passes the
			// killer's nickname instead.
			Assert.Equal(LocalizationDB.StringFormat("삶을 포기한 {0}의 시체", rival.Nickname, null), Play.Text("Ingame_Corpse/Label_Name"));
			Assert.Equal(GameDB.item.GetItemName(bread.Item) + " x" + bread.Quantity, Play.Text("Ingame_Corpse/ItemParent/Inven_01/Label_Name"));
			// The second slot shows its empty marker only when the rival wears nothing, so this
			// check holds however the rival was equipped.
			Assert.Equal(rival.Equipment.Count > 0, Play.Shown("Ingame_Corpse/ItemParent/Inven_02/Label_None") == null);

			Play.Press("Ingame_Corpse/ItemParent/Inven_01");
			Play.Press("Ingame_Corpse/btn_Get");
			Play.Until(() => !Ingame_Panel<Ingame_Corpse>.inst.IsOpened());
			Assert.Empty(rival.Inventory);
			// The taken bread stacks onto bread already in the bag rather than filling a new slot,
			// hence Single() on the item id.
			Assert.Equal(4, me.Inventory.Single(x => x.Item == bread.Item).Quantity);
			Assert.Equal("[FFFFFF]" + GameDB.item.GetItemName(bread.Item) + "[-]", Play.Text("Basic/Inventory/InvenScroll/Inven_01/Label_Name"));

			// The corpse keeps its weapon for the next search; walked away from, the search finds the area's items.
			Play.Press("Basic/SearchCollider");
			Play.Until(() => Ingame_Panel<Ingame_Corpse>.inst.IsOpened(), 5 * Play.Second);
			// With the carried stack gone, the worn weapon moves up to the first slot.
			Assert.Equal(GameDB.item.GetItemName(rival.Equipment[MatchState.WEAPON].Item) + " x1", Play.Text("Ingame_Corpse/ItemParent/Inven_01/Label_Name"));
			Play.Press("MainCollider");
			// Tapping beside the panel leaves the corpse and the server lists it in LeftCorpses;
			// after that, the next search opens the item popup instead.
			Play.Until(() => me.LeftCorpses.Contains(rival));
			Play.Press("Basic/SearchCollider");
			Play.Until(() => Ingame_Panel<Ingame_ItemPopup>.inst.IsOpened(), 5 * Play.Second);
			Assert.False(Ingame_Panel<Ingame_Corpse>.inst.IsOpened());
		}
	}

	[Fact]
	public void ARivalKilledInAFightLeavesItsCorpseWithWhatItCarriedAndWhatItWore()
	{
		using (new Play())
		{
			MatchState match = Play.IntoMatch();
			MatchPlayer me = match.Player(Play.Me.userNum);
			Play.Press("Basic/FieldCommand/Button_03");
			Play.Until(() => me.Stance == 2);
			// A rival, worn down, comes to the player's area; the player meets it and kills it.
			MatchPlayer rival = match.Players.First(x => x.IsAI);
			rival.FieldType = me.FieldType;
			// One health point lets a single attack kill, so the corpse panel follows the fight
			// within the ten-second wait.
			rival.Health = 1;
			MatchItem bread = rival.Inventory.Single(), weapon = rival.Equipment[MatchState.WEAPON];
			Play.SearchUntilMet();
			Play.Press("Basic/CombatCommand/Button_01");
			Play.Until(() => Ingame_Panel<Ingame_Corpse>.inst.IsOpened(), 10 * Play.Second);
			Assert.True(rival.Dead);
			Assert.Equal(GameDB.item.GetItemName(bread.Item) + " x" + bread.Quantity, Play.Text("Ingame_Corpse/ItemParent/Inven_01/Label_Name"));
			Assert.Equal(GameDB.item.GetItemName(weapon.Item) + " x1", Play.Text("Ingame_Corpse/ItemParent/Inven_02/Label_Name"));

			// The weapon it wore, got from the corpse, goes into the player's bag.
			Play.Press("Ingame_Corpse/ItemParent/Inven_02");
			Play.Press("Ingame_Corpse/btn_Get");
			Play.Until(() => !Ingame_Panel<Ingame_Corpse>.inst.IsOpened());
			Assert.Empty(rival.Equipment);
			Assert.Contains(weapon, me.Inventory);

			// A later search finds the corpse again, named for the player who killed it.
			Play.Press("Basic/SearchCollider");
			Play.Until(() => Ingame_Panel<Ingame_Corpse>.inst.IsOpened(), 5 * Play.Second);
			// The server keeps this rival as the player's current corpse, and the killer's
			// nickname now fills the second slot of the name.
			Assert.Same(rival, me.Corpse);
			Assert.Equal(LocalizationDB.StringFormat("{1}(이)가 죽인 {0}의 시체", rival.Nickname, me.Nickname), Play.Text("Ingame_Corpse/Label_Name"));
		}
	}

	[Fact]
	public void AnAnimalKilledLeavesItsCorpseWhoseDropGetTakesIntoTheBag()
	{
		using (new Play())
		{
			MatchState match = Play.IntoMatch();
			MatchPlayer me = match.Player(Play.Me.userNum);
			Play.Press("Basic/FieldCommand/Button_03");
			Play.Until(() => me.Stance == 2);
			Play.SearchUntilMet();
			MatchMonster monster = match.Monsters.Single(x => x.FieldType == me.FieldType);
			MatchItem drop = monster.Items.Single();
			// Set only after the meeting, so the first blow kills and the monster's single drop is
			// the only corpse slot.
			monster.Health = 1;
			Play.Press("Basic/CombatCommand/Button_01");
			Play.Until(() => Ingame_Panel<Ingame_Corpse>.inst.IsOpened(), 10 * Play.Second);
			Assert.Equal(GameDB.item.GetItemName(drop.Item) + " x1", Play.Text("Ingame_Corpse/ItemParent/Inven_01/Label_Name"));

			Play.Press("Ingame_Corpse/ItemParent/Inven_01");
			Play.Press("Ingame_Corpse/btn_Get");
			Play.Until(() => monster.Items.Count == 0);
			// The drop stacks with a matching item already in the bag, as Single() on the item id
			// requires.
			Assert.Equal(3, me.Inventory.Single(x => x.Item == drop.Item).Quantity);
		}
	}
}
