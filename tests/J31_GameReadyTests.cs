/*
 * Tests the Game Ready screen with an account that Holding fills with two perk presets, two gold
 * boosters and two potentials. The first test queues and cancels once, then checks the potential
 * popup, the perk presets, the booster and supply-box grids and the gem shortage message. It then
 * starts the match and checks what the server's match player received. The second test checks that
 * a carnivore league's normal mode labels its start button with Normal 5. Both tests reach their
 * widgets through hierarchy paths, many of which are built on Setting.
 */
using System;
using System.Linq;
using GameServer;
using Newtonsoft.Json.Linq;
using UnityEngine.SceneManagement;
using Xunit;

public class J31_GameReadyTests
{
	const string Setting = "UIL_GameReady/UIL_GameReadySetting/MatchingSetting/";

	// A player who holds two gold boosters, a potential of every mode and one of the team modes, and two perk presets.
	static void Holding(Account account)
	{
		// Preset A gets pnm 1 and act true. Preset B gets pnm 2 and act false, so only A starts
		// out equipped.
		account.perkPresets = new JArray(new[] { "A", "B" }.Select((name, i) => new JObject { ["pnm"] = i + 1, ["unm"] = account.userNum, ["pnn"] = name,
			["cat"] = 1, ["fst"] = 101, ["snd"] = 102, ["act"] = i == 0 }));
		account.inven.Add(new JObject { ["num"] = 1, ["goodsType"] = "BOOSTER", ["subType"] = "GOLD", ["amount"] = 2 });
		foreach (int potential in new[] { 6002, 6301 })
			account.potentialSkills.Add(new JObject { ["skillId"] = potential, ["expireDtm"] = DateTime.Now.AddDays(1) });
	}

	[Fact]
	public void NormalModeOffersTheBoostersAndSupplyBoxesTheGameSellsAndGoesIntoTheMatchWithThePickedBoxes()
	{
		using (new Play("Survivor", Holding))
		{
			// The queue, cancelled, gives the lobby back as it was.
			Play.ClassicGame();
			Play.Press("UIL_GameReady/Grid_Btn_Limited/Btn_Main_01");
			Play.Until(() => Play.Shown("UIL_Lobby/Btn_GameWaiting") != null && MatchingSocket.inst != null);
			Play.Press("UIL_Lobby/Btn_GameWaiting");
			Play.Until(() => Play.Shown("UIL_Lobby/Btn_GameReady") != null && MatchingSocket.inst == null);
			Assert.Null(Play.Shown("UIL_Lobby/Btn_GameWaiting"));

			Play.ClassicGame();
			Assert.Equal(LocalizationDB.Dynamic("LOBBY_START_STATUS_02"), Play.Text("UIL_GameReady/UIL_GameReadySetting/Title/Label_Title"));
			// The potentials offered outside the team modes: not the team's (the setting shows the player's potential first).
			Play.Until(() => Play.Text(Setting + "Potential/Label_Name") != string.Empty);
			Play.Press(Setting + "Potential");
			// Waits until at least one icon sprite exists, because the grid fills after the popup
			// opens. Of the two potentials held, only 6002's icon is expected outside the team
			// modes.
			Play.Until(() => Play.Shown("UIL_GameReadySetting_Potential_Popup/ScrollView/Grid")?.GetComponentsInChildren<UISprite>().Any(x => x.name == "Sprite_Icon") == true);
			Assert.Equal(new[] { GameDB.skill.Find(6002).GetIconSprite() }, Play.Shown("UIL_GameReadySetting_Potential_Popup/ScrollView/Grid")
				.GetComponentsInChildren<UISprite>().Where(x => x.name == "Sprite_Icon").Select(x => x.spriteName));
			Play.Press("UIL_GameReadySetting_Potential_Popup/Button_Close");

			// Only the chosen perk preset reads as equipped, the one the player then picks once picked.
			foreach (string preset in new[] { "A", "B" })
			{
				// The first pass expects A to be equipped, from its act flag, and then picks B.
				// The second pass expects B, so the choice made in the popup must stick.
				// ToDictionary keys the presets by their shown name and would throw if two presets
				// shared a name.
				Play.Press(Setting + "Perk/Btn_Change");
				Play.Until(() => Play.Shown("UIL_GameReadySetting_Perk_Popup/ScrollView/Grid")?.GetComponentInChildren<AcUIL_GameReadySetting_Perk_Item>() != null);
				var presets = Play.Shown("UIL_GameReadySetting_Perk_Popup/ScrollView/Grid").GetComponentsInChildren<AcUIL_GameReadySetting_Perk_Item>()
					.ToDictionary(x => x.transform.Find("Label_Name").GetComponent<UILabel>().text);
				Assert.Equal(new[] { preset }, presets.Where(x => x.Value.transform.Find("Sprite_Selected/Label_Selected") is UnityEngine.Transform t && t.gameObject.activeInHierarchy
					&& t.GetComponent<UILabel>().text == LocalizationDB.Dynamic("장착중")).Select(x => x.Key));
				Play.Press(presets["B"].gameObject);
			}

			AcUIL_GameReady_Booster_Item[] boosters = Play.Shown(Setting + "Booster/ScrollView/Grid").GetComponentsInChildren<AcUIL_GameReady_Booster_Item>();
			AcUIL_GameReady_Booster_Item[] boxes = Play.Shown(Setting + "SupplyBox/ScrollView/Grid").GetComponentsInChildren<AcUIL_GameReady_Booster_Item>();
			// Each of the three boosters offered shows a price of 30, and the supply-box grid
			// holds four items.
			Assert.Equal(new[] { "30", "30", "30" }, boosters.Select(b => b.transform.Find("Label_Price").GetComponent<UILabel>().text));
			Assert.Equal(4, boxes.Length);

			// A held booster is picked without gem; no gem for another: the game says so and leaves it unpicked.
			Assert.Equal("2", Play.Text(Setting + "Booster/ScrollView/Grid/UIL_GameReady_Booster_Item(Clone)0/Label_Count"));
			Play.Press(Setting + "Booster/ScrollView/Grid/UIL_GameReady_Booster_Item(Clone)0");
			Assert.Equal("1", Play.Text(Setting + "Booster/ScrollView/Grid/UIL_GameReady_Booster_Item(Clone)0/Label_Count"));
			Play.Press(Setting + "Booster/ScrollView/Grid/UIL_GameReady_Booster_Item(Clone)1");
			Assert.Equal(LocalizationDB.Dynamic("보석부족"), Play.Text("UIG_MessageBox/Label_Message"));
			Play.Press("UIG_MessageBox/Button_Cancel");
			// The unheld booster costs gem that the account lacks, so cancelling the message must
			// leave it unselected.
			Assert.False(boosters[1].IsSelected());
			// A herbivore league takes every supply box free.
			Play.Press(Setting + "SupplyBox/ScrollView/Grid/UIL_GameReady_Booster_Item(Clone)0");
			Assert.True(boxes.All(b => b.IsSelected()));
			Play.Press(Setting + "SupplyBox/Btn_Help");
			Assert.Equal(LocalizationDB.Dynamic("LOBBY_START_READY_SUPPLYBOX_HELP"), Play.Text("UIL_GameReady_Help/Label_Desc"));
			Play.Press("UIL_GameReady_Help/Button_Close");

			Play.Press("UIL_GameReady/Grid_Btn_Limited/Btn_Main_01");
			Play.Until(() => SceneManager.GetActiveScene().name == "Ingame", 40 * Play.Second);
			MatchPlayer me = Play.Me.match.Player(Play.Me.userNum);
			// The server-side match player records the boxes and boosters that were picked. The
			// inventory keeps one gold booster, 2 minus the one used.
			Assert.Equal(new[] { "OFFENSIVE_BOX", "DEFENSIVE_BOX", "ICE_BOX" }, me.SupplyBoxes);
			Assert.Equal(new[] { "GOLD" }, me.Boosters);
			Assert.Equal(1, (int)Play.Me.InvenGoods("BOOSTER", "GOLD")["amount"]);
			Assert.Equal(0, Play.Me.gem);
		}
	}

	// A carnivore league's normal classic game starts Normal 5 beside solo.
	[Fact]
	public void ACarnivoreLeaguesNormalGameStartsNormal5()
	{
		using (new Play("Survivor", a => { a.league = "FOX1"; a.carnivBattle = 10; }))
		{
			Play.Press("UIL_Lobby/Btn_GameReady");
			Play.Press("UIL_GameReady/Part_MultiPlay/Table_MultiPlay/Btn_ClassicGame");
			Play.Until(() => Play.Shown("UIL_GameReady/Part_MultiPlay/Table_MultiPlay/Btn_ClassicGame/Grid_Btns/Btn_NomalMode") != null);
			Play.Press("UIL_GameReady/Part_MultiPlay/Table_MultiPlay/Btn_ClassicGame/Grid_Btns/Btn_NomalMode");
			Play.Until(() => Play.Shown("UIL_GameReady/Grid_Btn_Limited/Btn_Main_01") != null);
			// The label must equal the localized Normal 5 name inside the start format. The second
			// assertion fails if localization only echoed the key back, a case in which the first
			// assertion could still pass.
			Assert.Equal(LocalizationDB.StringFormat("{0} 시작", LocalizationDB.Dynamic("NormalMatchingMode/Normal5")), Play.Text("UIL_GameReady/Grid_Btn_Limited/Btn_Main_01/Label"));
			Assert.DoesNotContain("NormalMatchingMode", Play.Text("UIL_GameReady/Grid_Btn_Limited/Btn_Main_01/Label"));
		}
	}
}
