using System.Linq;
using GameServer;
using UnityEngine.SceneManagement;
using Xunit;

public class J53_StartEquipTests
{
	const string Tooltip = "HackObject/PanelTooltip/Tooltip/";

	// The player presses, in the start weapon panel, the weapon that reads so.
	static void PickWeapon(string name)
	{
		Play.Press(Enumerable.Range(0, 3).Select(i => "PanelStartWeapon/Weapon_0" + i).Single(v => Play.Shown(v) != null && Play.Text(v + "/Label_Name") == name));
	}

	[Fact]
	public void InTheStartRoomTheTooltipOpensTheOtherStartWeaponsAndThePickedOneIsInHand()
	{
		using (new Play())
		{
			// Into a match as Play.IntoMatch goes, the player seated in the start room (field 23).
			Play.ClassicGame();
			Play.Press("UIL_GameReady/Grid_Btn_Limited/Btn_Main_01");
			Play.Until(() => Play.Me.match != null, 40 * Play.Second);
			MatchState match = Play.Me.match;
			MatchPlayer me = match.Player(Play.Me.userNum);
			me.FieldType = 23;
			Play.Until(() => SceneManager.GetActiveScene().name == "Ingame" && match.Playing && Play.Shown(Tooltip + "Button") != null, 40 * Play.Second);
			Assert.Contains(GameDB.item.GetItemName(me.Equipment[MatchState.WEAPON].Item), Play.Text(Tooltip + "Label_Desc"));

			Play.Press(Tooltip + "Button");
			Play.Until(() => Ingame_Panel<PanelStartWeapon>.inst.IsOpened());
			PickWeapon(GameDB.item.GetItemName(17000));
			Play.Until(() => !Ingame_Panel<PanelStartWeapon>.inst.IsOpened());
			Assert.Equal(17000, me.Equipment[MatchState.WEAPON].Item);
			Play.Press("Basic/ProfileObject");
			Play.Until(() => Ingame_Panel<Ingame_CharInfo>.inst.IsOpened());
			Assert.Equal("[FFFFFF]" + GameDB.item.GetItemName(17000) + "[-]", Play.Text("Ingame_CharInfo/Info/Equip_1/Label_Name"));
		}
	}
}
