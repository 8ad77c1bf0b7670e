using System.Linq;
using GameServer;
using Xunit;

public class J39_ItemPopupTests
{
	public const string Popup = "Ingame_ItemPopup/ItemFrameBasic/";

	// The HUD's bag slot that shows the item (null: none).
	public static string Slot(int item)
	{
		return Enumerable.Range(1, 6).Select(i => "Basic/Inventory/InvenScroll/Inven_0" + i).FirstOrDefault(slot =>
			Play.Shown(slot + "/Label_Name")?.GetComponent<UILabel>().text.Contains("]" + LocalizationDB.Dynamic("Item/Name/" + item) + "[") == true);
	}

	// An item found (as a test hook puts it; a change of stance brings it to the bag) is put to its first use (wear, set)
	// from its popup.
	public static void FoundAndUsed(MatchState match, MatchPlayer me, int item)
	{
		me.Inventory.Add(match.NewItem(item, 1));
		Play.Press("Basic/FieldCommand/Button_03");
		Play.Until(() => Slot(item) != null);
		Play.Press(Slot(item));
		Play.Press(Popup + "Btn_01");
	}

	// The popup shows the item and the button reads so; the player presses it.
	static void Press(int item, string button, string use)
	{
		Assert.Contains(LocalizationDB.Dynamic("Item/Name/" + item), Play.Text(Popup + "Label_Name"));
		Assert.Equal(LocalizationDB.Dynamic("ItemUseType/" + use), Play.Text(Popup + button + "/Label"));
		Play.Press(Popup + button);
		Play.Wait(1);
	}

	[Fact]
	public void TheBagsItemsOpenThePopupWhoseButtonsEatEquipTakeOffAndDropThemOnTheServer()
	{
		using (new Play())
		{
			MatchState match = Play.IntoMatch();
			MatchPlayer me = match.Player(Play.Me.userNum);
			// Hurt, with a hat found: the next answer (a stance change) brings both to the HUD.
			me.Health = 40;
			me.Inventory.Add(match.NewItem(201, 1));
			me.Inventory.Add(match.NewItem(501, 1));
			Play.Press("Basic/FieldCommand/Button_03");
			Play.Until(() => Slot(201) != null);
			Assert.Equal(LocalizationDB.StringFormat("방어력 +{0}", 3), Play.Text(Slot(201) + "/Label_Point"));   // the hat's defence in the item table
			// A trap heals nothing: its slot shows its attack (as the turret's list does), no recovery there nor in its popup.
			Assert.Equal("공격력 20", Play.Text(Slot(501) + "/Label_Point"));
			Play.Press(Slot(501));
			Assert.Equal("설치", Play.Text(Popup + "Btn_01/Label"));
			Assert.DoesNotContain(Play.Shown("Ingame_ItemPopup").GetComponentsInChildren<UILabel>(), l => l.text.Contains(LocalizationDB.StringFormat("회복량 +{0}", 20)));
			Play.Press("MainCollider");

			// A popup closes by a tap outside it.
			Play.Press(Slot(301));
			Play.Press("MainCollider");
			Assert.Null(Play.Shown("Ingame_ItemPopup"));
			Play.Press(Slot(301));
			Press(301, "Btn_01", "Use");
			Assert.Equal(70, me.Health);
			Assert.Equal(1, me.Inventory.Single(x => x.Item == 301).Quantity);
			Assert.Equal("70 / 100", Play.Text("Basic/CharacterStatus/Container/HealthObject/Label_Point"));

			Play.Press(Slot(201));
			Assert.Equal("추천", Play.Text(Popup + "Option_0/Label"));   // no hat on the head yet
			Press(201, "Btn_01", "Equip");
			Assert.Equal(201, me.Equipment[(int)BlackSurvival.Model.ItemType.HEAD_PROTECTOR].Item);
			Assert.Null(Slot(201));

			Play.Press("Basic/ProfileObject");
			Play.Press("Ingame_CharInfo/Info/Equip_4");
			Press(201, "Btn_01", "UnEquip");
			Assert.False(me.Equipment.ContainsKey((int)BlackSurvival.Model.ItemType.HEAD_PROTECTOR));
			Assert.NotNull(Slot(201));

			Play.Press(Slot(301));
			Press(301, "Btn_03", "Drop");
			Assert.DoesNotContain(me.Inventory, x => x.Item == 301);
			Assert.Contains(match.FieldItems[me.FieldType], x => x.Item == 301);
			Assert.Null(Slot(301));

			// The trap set: it leaves the bag for the player's area, and the log says where.
			Play.Press(Slot(501));
			Press(501, "Btn_01", "Install");
			Play.Until(() => match.Traps.Any(x => x.Item.Item == 501 && x.FieldType == me.FieldType && x.Owner == me));
			Assert.DoesNotContain(me.Inventory, x => x.Item == 501);
			Play.Until(() => Slot(501) == null);
			Play.Press("Basic/InfoCommand/Buttons/Btn_Chat");
			Play.Wait(0.5f);
			Assert.Contains(LocalizationDB.StringFormat("useitem/install_trap", GameDB.item.Find(501).GetItemColorName(), LocalizationDB.FieldName(me.FieldType)),
				Play.Shown("Ingame_Chat/Panel_Chat/WrapContent").GetComponentsInChildren<UILabel>().Select(x => x.text));
		}
	}

	[Fact]
	public void EquippingAWeaponOfALowMasteryAsksFirstThenSwapsTheWeaponInHandIntoTheBag()
	{
		using (new Play())
		{
			MatchState match = Play.IntoMatch();
			MatchPlayer me = match.Player(Play.Me.userNum);
			int knife = me.Equipment[MatchState.WEAPON].Item;
			me.Inventory.Add(match.NewItem(102, 1));
			Play.Press("Basic/FieldCommand/Button_03");
			Play.Until(() => Slot(102) != null);

			Play.Press(Slot(102));
			Assert.Equal("숙련도 부족", Play.Text(Popup + "Option_0/Label"));
			Press(102, "Btn_01", "Equip");
			Assert.Contains(BlackSurvival.Model.AcE_WEAPON_TYPE.BLUNT.GetName(), Play.Text("Ingame_ItemPopup/VeteranAlertPopup/TopLabel"));
			// The alert names the character's own weapon types (blade, stab) and no other.
			string suited = string.Join(", ", me.MasteryTypes.Select(x => System.Enum.Parse<BlackSurvival.Model.AcE_WEAPON_TYPE>(x).GetName()));
			string bottom = Play.Text("Ingame_ItemPopup/VeteranAlertPopup/BottomLabel");
			Assert.Equal(LocalizationDB.StringFormat("인게임안내문구2_\"현재 캐릭터에 적합한 숙련도는 [D8B31E]{0}[-] 입니다.\"", "[" + suited + "]"), bottom);
			Assert.DoesNotContain("인게임안내문구", bottom);
			Assert.Equal(knife, me.Equipment[MatchState.WEAPON].Item);

			Play.Press("Ingame_ItemPopup/VeteranAlertPopup/Btn_Apply");
			Play.Wait(1);
			Assert.Equal(102, me.Equipment[MatchState.WEAPON].Item);
			Assert.Contains(me.Inventory, x => x.Item == knife);
			Assert.NotNull(Slot(knife));
			Assert.Null(Slot(102));
		}
	}

	[Fact]
	public void EquippingAWeaponOfTheCharactersOwnTypeShowsNoUnsuitedTooltip()
	{
		using (new Play())
		{
			MatchState match = Play.IntoMatch();
			MatchPlayer me = match.Player(Play.Me.userNum);
			// A stab weapon, the character's other type beside the blade in hand.
			me.Inventory.Add(match.NewItem(12005, 1));
			Play.Press("Basic/FieldCommand/Button_03");
			Play.Until(() => Slot(12005) != null);
			Play.Press(Slot(12005));
			Press(12005, "Btn_01", "Equip");
			Play.Until(() => Slot(12005) == null);
			Assert.Equal(12005, me.Equipment[MatchState.WEAPON].Item);
			Assert.Null(Play.Shown("HackObject/PanelTooltip/Tooltip"));
		}
	}
}
