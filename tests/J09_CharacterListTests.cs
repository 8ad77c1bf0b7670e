/*
 * Drives the lobby's character list through the Play harness, with one server product marking a
 * character as new. The test checks that all four characters appear in order, that the owned,
 * selected and new markers sit on the right items, and that a weapon tab narrows the list. It then
 * opens a filtered item's detail and returns home. Names reads the list back at each step,
 * counting only active items.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class J09_CharacterListTests
{
	const string Grid = "UIL_Character/ScrollView/Grid/";

	/// <summary>
	/// Counts only items active in the hierarchy, so items a tab deactivates drop out. Order
	/// follows GetComponentsInChildren, which is hierarchy order, so the asserts compare sequences
	/// in grid order.
	/// </summary>
	static string[] Names()
	{
		// Grid ends with '/' so child names can be appended to it. Trimming the slash gives the
		// path of the grid object itself.
		return Play.Shown(Grid.TrimEnd('/')).GetComponentsInChildren<AcUIL_Character_Item>().Where(x => x.gameObject.activeInHierarchy)
			.Select(x => x.transform.Find("Label_CharacterName").GetComponent<UILabel>().text).ToArray();
	}

	[Fact]
	public void TheListShowsEveryCharacterTheOwnedFirstAndAWeaponTabFiltersIt()
	{
		// The server lists Tomas (CHR002) as a new character.
		using (new Play("Survivor", a => Play.Server.newProducts.Add(new Newtonsoft.Json.Linq.JObject
		{
			["productId"] = "CHR002", ["type"] = "NEW", ["leagueType"] = "ALL", ["beginDtm"] = System.DateTime.Today, ["endDtm"] = System.DateTime.Today.AddDays(7)
		})))
		{
			Play.Press("UIL_Lobby/BTN_Character");
			string[] all = { "Character/1/Name", "Character/2/Name", "Character/3/Name", "Character/4/Name" };
			// Assert.Equal compares the sequences element by element, so both the order and the
			// count of names must match characters 1 to 4.
			Assert.Equal(all.Select(LocalizationDB.Dynamic), Names());
			Assert.NotNull(Play.Shown(Grid + "UIL_Character_Item(Clone)0/Have"));
			Assert.NotNull(Play.Shown(Grid + "UIL_Character_Item(Clone)0/Sprite_Selected"));
			// The second item is the character seeded as a NEW product, so it shows the not-owned
			// and new marks.
			Assert.NotNull(Play.Shown(Grid + "UIL_Character_Item(Clone)1/NotHave"));
			Assert.NotNull(Play.Shown(Grid + "UIL_Character_Item(Clone)1/Sprite_New"));

			Play.Press("UIL_Character/UIL_Character_Tab_BLUNT");
			Assert.Equal(new[] { LocalizationDB.Dynamic("Character/2/Name") }, Names());
			Assert.NotNull(Play.Shown("UIL_Character/UIL_Character_Tab_BLUNT/Selected"));

			// After the BLUNT filter, the item named Clone0 opens character 2's detail, as the
			// skin name checked next shows.
			Play.Press(Grid + "UIL_Character_Item(Clone)0");
			Play.Wait(0.5f);
			Assert.Equal(LocalizationDB.Dynamic("skinName_02001"), Play.Text("UIL_CharacterDetail/Stat/Label_Name"));
			// Character 2 was shown as not owned, and its detail is expected to have no promotion
			// section.
			Assert.Null(Play.Shown("UIL_CharacterDetail/Stat/Promotion"));
			Play.Press("UIL_LobbyGlobalUI/NaviBar/BTN_Home");
			Assert.NotNull(Play.Shown("UIL_Lobby/BTN_Character"));
		}
	}
}
