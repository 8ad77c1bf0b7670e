using System.Linq;
using GameServer;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class J53_StartEquipTests
{
	const string Tooltip = "HackObject/PanelTooltip/Tooltip/";

	// The start weapon panel's view that shows the weapon of this code (null: none).
	static string View(int item)
	{
		return Enumerable.Range(0, 6).Select(i => "PanelStartWeapon/Weapon_0" + i).SingleOrDefault(v => Play.Shown(v) != null && Play.Text(v + "/Label_Name") == GameDB.item.GetItemName(item));
	}

	// The player presses, in the start weapon panel, the weapon of this code.
	static void PickWeapon(int item)
	{
		Play.Press(View(item));
		Play.Until(() => !Ingame_Panel<PanelStartWeapon>.inst.IsOpened());
	}

	// Into a match as Play.IntoMatch goes, the player seated in the start room (field 23) with the weapon given in hand (0: the
	// character's), where the tooltip's button opens the start weapon panel.
	static MatchPlayer IntoStartRoom(int weapon = 0)
	{
		Play.ClassicGame();
		Play.Press("UIL_GameReady/Grid_Btn_Limited/Btn_Main_01");
		Play.Until(() => Play.Me.match != null, 40 * Play.Second);
		MatchState match = Play.Me.match;
		MatchPlayer me = match.Player(Play.Me.userNum);
		me.FieldType = 23;
		if (weapon != 0)
			me.Equipment[MatchState.WEAPON] = match.NewItem(weapon, 1);
		Play.Until(() => SceneManager.GetActiveScene().name == "Ingame" && match.Playing && Play.Shown(Tooltip + "Button") != null, 40 * Play.Second);
		return me;
	}

	static void OpenPanel()
	{
		Play.Press(Tooltip + "Button");
		Play.Until(() => Ingame_Panel<PanelStartWeapon>.inst.IsOpened());
	}

	[Fact]
	public void InTheStartRoomTheTooltipOpensTheOtherStartWeaponsAndThePickedOneIsInHand()
	{
		using (new Play())
		{
			MatchPlayer me = IntoStartRoom();
			Assert.Contains(GameDB.item.GetItemName(me.Equipment[MatchState.WEAPON].Item), Play.Text(Tooltip + "Label_Desc"));

			OpenPanel();
			// Character 1 holds its blade: its other own type, the stab, is offered in colour.
			Assert.Equal(Color.white, Play.Shown<UITexture>(View(14000) + "/Texture_Icon").color);
			PickWeapon(17000);
			Assert.Equal(17000, me.Equipment[MatchState.WEAPON].Item);
			Play.Press("Basic/ProfileObject");
			Play.Until(() => Ingame_Panel<Ingame_CharInfo>.inst.IsOpened());
			Assert.Equal("[FFFFFF]" + GameDB.item.GetItemName(17000) + "[-]", Play.Text("Ingame_CharInfo/Info/Equip_1/Label_Name"));
		}
	}

	[Fact]
	public void TheStartWeaponsOfTheCharactersOwnTypesShowInColourAndTheOneInHandIsNotOffered()
	{
		using (new Play())
		{
			// Character 3 (gun and bow) owned and chosen.
			Play.PlayAs(3);
			// A spike in hand: the panel offers the gun and the bow in colour, and not the spike.
			IntoStartRoom(14000);
			OpenPanel();
			Assert.Equal(new[] { Color.white, Color.white }, new[] { 18000, 17000 }.Select(x => Play.Shown<UITexture>(View(x) + "/Texture_Icon").color));
			Assert.Null(View(14000));
		}
	}
}
