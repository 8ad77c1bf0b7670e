using System.Linq;
using GameServer;
using Xunit;

public class J38_SearchTests
{
	[Fact]
	public void SearchFindsTheItemsOfTheAreaAndTheOnePickedGoesInTheBag()
	{
		using (new Play())
		{
			MatchState match = Play.IntoMatch();
			MatchPlayer me = match.Player(Play.Me.userNum);
			// A lone item, the ration in the bag, shows its own marks.
			Play.Until(() => J39_ItemPopupTests.Slot(301) != null);
			Play.Press(J39_ItemPopupTests.Slot(301));
			Assert.Equal("보유", Play.Text(J39_ItemPopupTests.Popup + "Option_0/Label"));
			Play.Press("MainCollider");
			Play.Press("Basic/SearchCollider");
			Play.Until(() => Ingame_Panel<Ingame_ItemPopup>.inst.IsOpened(), 5 * Play.Second);
			MatchItem[] lying = match.FieldItems[me.FieldType].ToArray();
			Assert.Equal("아이템을 발견했다", Play.Text("Ingame_ItemPopup/Label_Title"));
			for (int i = 0; i < 3; i++)
			{
				Assert.Equal("[FFFFFF]" + GameDB.item.GetItemName(lying[i].Item) + "[-]", Play.Text("Ingame_ItemPopup/ItemFrame_0" + (i + 1) + "/Info/Label_Name"));
				Assert.DoesNotContain("Item/Desc/", Play.Text("Ingame_ItemPopup/ItemFrame_0" + (i + 1) + "/Info/Label_Desc"));   // the item's description
				// Each frame shows its own item's marks: one the player carries too (the weapon in hand) "보유", the trap none.
				Assert.Equal(lying[i].Item == me.Equipment[MatchState.WEAPON].Item ? "보유" : null, Play.Shown("Ingame_ItemPopup/ItemFrame_0" + (i + 1) + "/Option_0/Label")?.GetComponent<UILabel>().text);
			}
			// Only the frames show marks: the ration's stay hidden with the lone item's frame.
			Assert.All(Play.Shown("Ingame_ItemPopup").GetComponentsInChildren<ItemPopup_Option>(), x => Assert.StartsWith("ItemFrame_0", x.transform.parent.name));

			Play.Press("Ingame_ItemPopup/ItemFrame_02");
			Play.Press("Ingame_ItemPopup/ItemFrame_02/Info/Btn_Get");
			Play.Until(() => me.Inventory.Contains(lying[1]));
			Assert.DoesNotContain(lying[1], match.FieldItems[me.FieldType]);
			Play.Wait(0.5f);
			Assert.Equal("[FFFFFF]" + GameDB.item.GetItemName(lying[1].Item) + "[-]", Play.Text("Basic/Inventory/InvenScroll/Inven_0" + me.Inventory.Count + "/Label_Name"));
		}
	}

	[Fact]
	public void OnlyTheLaboratorySearchedOutShowsTheSystemsClueOnceThenNothing()
	{
		using (new Play())
		{
			MatchState match = Play.IntoMatch();
			MatchPlayer me = match.Player(Play.Me.userNum);
			match.Stocked = true;   // the areas hold no items
			Play.Press("Basic/SearchCollider");
			Play.Wait(3);
			Assert.False(Ingame_Panel<Ingame_Choices>.inst.IsOpened());
			Assert.Empty(me.Clues);

			Play.MoveTo(me, 17);
			Assert.DoesNotContain("Map_Mono", Play.Text("EffectManager/Mono/Monologue/Label_Monologue_Sub"));
			Play.Press("Basic/SearchCollider");
			Play.Until(() => Ingame_Panel<Ingame_Choices>.inst.IsOpened(), 5 * Play.Second);
			Assert.Equal(LocalizationDB.Dynamic("여기서 시스템을 제어할 수 있을 것 같은데.. (시스템암호코드 필요)"), Play.Text("Ingame_Choices/Select_01/Label_Name"));
			Assert.Equal(LocalizationDB.Dynamic("아무것도 하지 않는다"), Play.Text("Ingame_Choices/Select_02/Label_Name"));
			Assert.Null(Play.Shown("Ingame_Choices/Select_03"));
			Play.Press("Ingame_Choices/Select_02");
			Play.Until(() => !Ingame_Panel<Ingame_Choices>.inst.IsOpened());

			Play.Press("Basic/SearchCollider");
			Play.Wait(3);
			Assert.False(Ingame_Panel<Ingame_Choices>.inst.IsOpened());
			Assert.False(Ingame_Panel<Ingame_ItemPopup>.inst.IsOpened());
			Assert.Contains(me.FieldType, me.Clues);

			// Every search tires the player whatever it meets (so far three searches and a move): the lab's terminal, the
			// system passcode carried, then a rival come to the lab, met at once (as test hooks leave them).
			const string Stamina = "Basic/CharacterStatus/Container/StaminaObject/Label_Point";
			Assert.Equal("86 / 100", Play.Text(Stamina));
			MatchItem passcode = match.NewItem(SocketHub.SYSTEM_PASSCODE, 1);
			me.Inventory.Add(passcode);
			Play.Press("Basic/SearchCollider");
			Play.Until(() => Ingame_Panel<Ingame_Choices>.inst.IsOpened(), 5 * Play.Second);
			Assert.Equal((83f, "83 / 100"), (me.Stamina, Play.Text(Stamina)));
			Play.Press("Ingame_Choices/Select_02");
			Play.Until(() => !Ingame_Panel<Ingame_Choices>.inst.IsOpened());
			me.Inventory.Remove(passcode);
			match.Players.First(x => x.IsAI).FieldType = me.FieldType;
			me.Meeting = 1;
			Play.Press("Basic/SearchCollider");
			Play.Until(() => Ingame.inst.game.gameStatus == GameContext.IngameStatus.Battle, 5 * Play.Second);
			Assert.Equal((80f, "80 / 100"), (me.Stamina, Play.Text(Stamina)));
		}
	}
}
