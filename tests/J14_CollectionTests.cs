/*
 * Seeds the account's inventory with two music items, only the first active, and three character
 * voice packs. The test then walks the collection's music, special effect and voice tabs. Applying
 * the second music item is checked on the server-side flags. The special effect tab must hold a
 * single item. The voice tab must list, for each of three characters, a default voice followed by
 * the bought pack.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

public class J14_CollectionTests
{
	const string Collection = "UIL_Collection/";

	[Fact]
	public void TheBagsMusicTabListsTheOwnedMusicAndApplyingOneIsKeptByTheServer()
	{
		using (new Play("Survivor", a =>
		{
			// Only BGM_01 starts active, so applying BGM_02 can be seen turning one flag off and
			// the other on.
			a.inven.Add(new JObject { ["num"] = 1, ["goodsType"] = "BGM", ["subType"] = "BGM_01", ["amount"] = 1, ["isActivated"] = true });
			a.inven.Add(new JObject { ["num"] = 2, ["goodsType"] = "BGM", ["subType"] = "BGM_02", ["amount"] = 1, ["isActivated"] = false });
			// One voice pack for each of the three characters; the voice tab pairs each with that
			// character's default.
			a.inven.Add(new JObject { ["num"] = 3, ["goodsType"] = "CHARACTER_VOICE", ["subType"] = "VOICE_1001", ["amount"] = 1, ["isActivated"] = false });
			a.inven.Add(new JObject { ["num"] = 4, ["goodsType"] = "CHARACTER_VOICE", ["subType"] = "VOICE_2001", ["amount"] = 1, ["isActivated"] = false });
			a.inven.Add(new JObject { ["num"] = 5, ["goodsType"] = "CHARACTER_VOICE", ["subType"] = "VOICE_3001", ["amount"] = 1, ["isActivated"] = false });
		}))
		{
			Play.Press("UIL_Lobby/BTN_Collection");
			Play.Press(Collection + "Grid_Tab/BTN_Bgm");
			// The lobby's default music comes first; the music the server holds follows.
			Play.Press(Collection + "ScrollView/Grid/UIL_CollectionItem(Clone)1");
			Assert.Equal(LocalizationDB.Dynamic("Goods/BGM/BGM_01/Name"), Play.Text(Collection + "ItemInfo/Label_Name"));
			// The active item's button reads as already applied.
			Assert.Equal(LocalizationDB.Dynamic("적용중"), Play.Text(Collection + "ItemInfo/ButtonTable/Button_Interaction/Label"));

			Play.Press(Collection + "ScrollView/Grid/UIL_CollectionItem(Clone)2");
			Assert.Equal(LocalizationDB.Dynamic("Goods/BGM/BGM_02/Desc"), Play.Text(Collection + "ItemInfo/Label_Desc"));
			// Pressing the button on the inactive BGM_02 applies it and brings up a message box
			// once the server replies.
			Play.Press(Collection + "ItemInfo/ButtonTable/Button_Interaction");
			Play.Until(() => Play.Shown("UIG_MessageBox") != null);
			// The server now holds BGM_02 active and BGM_01 inactive.
			Assert.False((bool)Play.Me.InvenGoods("BGM", "BGM_01")["isActivated"]);
			Assert.True((bool)Play.Me.InvenGoods("BGM", "BGM_02")["isActivated"]);

			// The special effect tab holds the announcer alone, not the music, lantern, emoticon or background.
			Play.Press("UIG_MessageBox/Button_OK");
			Play.Press(Collection + "Grid_Tab/BTN_SpecialEffect");
			// Assert.Single requires exactly one collection item in the grid.
			Assert.Single(Play.Shown(Collection + "ScrollView/Grid").GetComponentsInChildren<AcUIL_CollectionItem>());
			Assert.Equal(LocalizationDB.Dynamic("Goods/ANNOUNCE/TOMAS/Name"), Play.Text(Collection + "ItemInfo/Label_Name"));

			// The voice tab lists each character's default voice beside the bought voice pack, each once.
			Play.Press(Collection + "Grid_Tab/BTN_VoicePack");
			// Three characters, each with a default voice and a bought pack, make 6 items.
			Assert.Equal(6, Play.Shown(Collection + "ScrollView/Grid").GetComponentsInChildren<AcUIL_CollectionItem>().Length);
			Assert.Equal(new[] { "나쟈 기본 보이스", "나쟈 보이스팩", "토마스 기본 보이스", "토마스 보이스팩", "안젤리카 기본 보이스", "안젤리카 보이스팩" }, Enumerable.Range(0, 6).Select(i =>
			{
				// Each item is pressed in turn and the info panel's name read back. This gives
				// default-then-pack order per character.
				Play.Press(Collection + "ScrollView/Grid/UIL_CollectionItem(Clone)" + i);
				return Play.Text(Collection + "ItemInfo/Label_Name");
			}));
		}
	}
}
