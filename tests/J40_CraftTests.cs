/*
 * Tests crafting in a match. Each test sets items in the player's bag or hand on the server,
 * presses the stance button so they reach the HUD, opens the craft panel from an item popup's
 * second button, and makes an item. Assertions check both the server's MatchPlayer and the HUD's
 * bag slots, found through J39_ItemPopupTests.Slot. Make, Type and Search are path prefixes into
 * the craft panel that all three tests share.
 */
using System.Linq;
using GameServer;
using Xunit;

public class J40_CraftTests
{
	const string Make = "Ingame_MakeItem/MakeParent/", Type = "Ingame_MakeItem/SearchParent/", Search = Type + "SearchList/Grid/";

	static string Name(int item)
	{
		return LocalizationDB.Dynamic("Item/Name/" + item);
	}

	// The names the search list shows, without their grade's colour and line break.
	static string[] Listed()
	{
		// Rows run SearchItem_01 to SearchItem_12 ({0:00} gives "01" for 1), and rows not shown
		// are skipped. Only a tag at the very start is stripped, so "[FF0000]A\nB" becomes "AB".
		return Enumerable.Range(1, 12).Select(i => Play.Shown(Search + string.Format("SearchItem_{0:00}/Label_Name", i))).Where(x => x != null)
			.Select(x => System.Text.RegularExpressions.Regex.Replace(x.GetComponent<UILabel>().text, @"^\[\w+\]|\n", "")).ToArray();
	}

	[Fact]
	public void MixOnAMaterialShowsWhatItMakesAndMakingSpendsBothMaterialsForTheMadeItem()
	{
		using (new Play())
		{
			MatchState match = Play.IntoMatch();
			MatchPlayer me = match.Player(Play.Me.userNum);
			// A hammer and two nails found: the next answer (a stance change) brings them to the HUD.
			me.Inventory.Add(match.NewItem(102, 1));
			me.Inventory.Add(match.NewItem(401, 2));
			Play.Press("Basic/FieldCommand/Button_03");
			// The nails' slot stands for both items, which come in the same answer.
			Play.Until(() => J39_ItemPopupTests.Slot(401) != null);

			Play.Press(J39_ItemPopupTests.Slot(102));
			// On a material the popup's second button reads Mix and opens the craft panel on that
			// item.
			Assert.Equal(LocalizationDB.Dynamic("ItemUseType/Mix"), Play.Text(J39_ItemPopupTests.Popup + "Btn_02/Label"));
			Play.Press(J39_ItemPopupTests.Popup + "Btn_02");
			Play.Wait(0.5f);
			Assert.Equal(Name(102), Play.Text(Make + "CurrentItem/Name/Label_Name"));
			Assert.Contains(Name(103), Play.Text(Make + "HighRank/Grid/HighRankItem_0/Label_Name"));

			// Picking the item it makes puts that item in CurrentItem and its materials in the
			// tree below.
			Play.Press(Make + "HighRank/Grid/HighRankItem_0");
			Assert.Equal(Name(103), Play.Text(Make + "CurrentItem/Name/Label_Name"));
			Assert.Equal("11", Play.Text(Make + "CurrentItem/Properties/Prop_0/Label_Value"));
			Assert.Contains(Name(102), Play.Text(Make + "MakeTree/Middle_ItemSet_1/Label_Name"));
			Assert.Contains(Name(401), Play.Text(Make + "MakeTree/Middle_ItemSet_2/Label_Name"));

			Play.Press(Make + "CurrentItem/Btn_Make");
			Play.Wait(1);
			// The hammer leaves the bag and one of the two nails is spent (2 → 1), so the ration
			// stays first and the made item is added last.
			Assert.Equal(new[] { 301, 401, 103 }, me.Inventory.Select(x => x.Item));
			Assert.Equal(1, me.Inventory.Single(x => x.Item == 401).Quantity);
			// Making closes the panel and opens the made item's popup.
			Assert.False(Ingame_Panel<Ingame_MakeItem>.inst.IsOpened());
			Assert.Contains(Name(103), Play.Text(J39_ItemPopupTests.Popup + "Label_Name"));
			Assert.NotNull(J39_ItemPopupTests.Slot(103));
			Assert.Null(J39_ItemPopupTests.Slot(102));
		}
	}

	[Fact]
	public void AMaterialInHandIsSpentFromTheHand()
	{
		using (new Play())
		{
			MatchState match = Play.IntoMatch();
			MatchPlayer me = match.Player(Play.Me.userNum);
			// The hammer goes straight into the hand, so the bag holds only the ration and the
			// single nail.
			me.Equipment[MatchState.WEAPON] = match.NewItem(102, 1);
			me.Inventory.Add(match.NewItem(401, 1));
			Play.Press("Basic/FieldCommand/Button_03");
			Play.Until(() => J39_ItemPopupTests.Slot(401) != null);

			Play.Press(J39_ItemPopupTests.Slot(401));
			Play.Press(J39_ItemPopupTests.Popup + "Btn_02");
			Play.Wait(0.5f);
			// The search lists by type: an armour slot, then a weapon kind, one of whose items opens its making.
			Play.Press(Make + "SearchBtn");
			Play.Press(Type + "BigType_02");
			Play.Press(Type + "Check_Armor/Check_Armor_03/Collider");
			Assert.Equal(new[] { 201, 21007, 21008 }.Select(Name), Listed());
			Play.Press(Type + "BigType_01");
			Play.Press(Type + "Check_Weapon/Check_Weapon_05/Collider");
			Assert.Equal(new[] { 102, 103, 12000, 8325, 12001 }.Select(Name), Listed());
			// The second row is 103, the second item of the list checked above.
			Play.Press(Search + "SearchItem_02");
			Assert.Equal(Name(103), Play.Text(Make + "CurrentItem/Name/Label_Name"));
			Play.Press(Make + "CurrentItem/Btn_Make");
			Play.Wait(1);
			// The hand's hammer is spent and the hand is left empty. The lone nail is spent whole,
			// so its slot is gone, and the made item goes to the bag.
			Assert.False(me.Equipment.ContainsKey(MatchState.WEAPON));
			Assert.Equal(new[] { 301, 103 }, me.Inventory.Select(x => x.Item));
			Assert.Null(J39_ItemPopupTests.Slot(401));
		}
	}

	[Fact]
	public void MakingWithNoRoomInTheBagIsRefusedAndSpendsNothingUntilASlotIsFreed()
	{
		using (new Play())
		{
			MatchState match = Play.IntoMatch();
			MatchPlayer me = match.Player(Play.Me.userNum);
			// The hammer in hand; two nails and four hats found fill the bag's six slots beside the rations.
			me.Equipment[MatchState.WEAPON] = match.NewItem(102, 1);
			me.Inventory.Add(match.NewItem(401, 2));
			// Ration, nails and four hats give six entries, and Slot only scans six slots.
			for (int i = 0; i < 4; i++)
				me.Inventory.Add(match.NewItem(201, 1));
			Play.Press("Basic/FieldCommand/Button_03");
			Play.Until(() => J39_ItemPopupTests.Slot(401) != null);

			// The nail's making: the nailed hammer made of it and the hammer in hand has no room, so the panel says the bag is full.
			Play.Press(J39_ItemPopupTests.Slot(401));
			Play.Press(J39_ItemPopupTests.Popup + "Btn_02");
			// The press waits until the panel is open and done fading.
			Play.Until(() => Ingame_Panel<Ingame_MakeItem>.inst.IsOpened() && !Ingame_Panel<Ingame_MakeItem>.inst.IsFading());
			Play.Press(Make + "HighRank/Grid/HighRankItem_0");
			Assert.Equal(Name(103), Play.Text(Make + "CurrentItem/Name/Label_Name"));
			Play.Press(Make + "CurrentItem/Btn_Make");
			string full = "[FF0000]" + LocalizationDB.Dynamic("인벤토리가 가득 찼어") + "[-]";
			// The refusal shows as the red title, and the panel stays open.
			Play.Until(() => Play.Text("Ingame_MakeItem/TitleLabel") == full);
			Assert.True(Ingame_Panel<Ingame_MakeItem>.inst.IsOpened());
			Assert.Equal(102, me.Equipment[MatchState.WEAPON].Item);
			Assert.Equal(new[] { 301, 401, 201, 201, 201, 201 }, me.Inventory.Select(x => x.Item));
			Assert.Equal(2, me.Inventory.Single(x => x.Item == 401).Quantity);
			// The made item is nowhere: not in the bag, the hand or any area's ground.
			Assert.DoesNotContain(me.Inventory.Concat(me.Equipment.Values).Concat(match.FieldItems.Values.SelectMany(x => x)), x => x.Item == 103);

			// A hat dropped frees a slot: the nailed hammer is made.
			Play.Press("MainCollider");
			Play.Until(() => !Ingame_Panel<Ingame_MakeItem>.inst.IsOpened());
			Play.Press(J39_ItemPopupTests.Slot(201));
			Play.Press(J39_ItemPopupTests.Popup + "Btn_03");
			// The drop goes through the server, taking the hats from four to three.
			Play.Until(() => me.Inventory.Count(x => x.Item == 201) == 3);
			Play.Press(J39_ItemPopupTests.Slot(401));
			Play.Press(J39_ItemPopupTests.Popup + "Btn_02");
			Play.Until(() => Ingame_Panel<Ingame_MakeItem>.inst.IsOpened() && !Ingame_Panel<Ingame_MakeItem>.inst.IsFading());
			Play.Press(Make + "HighRank/Grid/HighRankItem_0");
			Play.Press(Make + "CurrentItem/Btn_Make");
			Play.Until(() => J39_ItemPopupTests.Slot(103) != null);
			Assert.False(me.Equipment.ContainsKey(MatchState.WEAPON));
			// With a slot free, the hammer leaves the hand, one nail is spent, and the made item
			// fills the sixth slot.
			Assert.Equal(new[] { 301, 401, 201, 201, 201, 103 }, me.Inventory.Select(x => x.Item));
			Assert.Equal(1, me.Inventory.Single(x => x.Item == 401).Quantity);
		}
	}
}
