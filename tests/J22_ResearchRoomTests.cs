/*
 * Drives the lobby's research room through UI presses in a Play session, then checks both what is
 * drawn and what the server-side account (Play.Me) holds. Each test prepares its account in the
 * Play constructor's callback and closes the notice popup before anything else. The first test
 * covers the character view, buying a background without putting it on, selecting it, and placing
 * a held desk. The second buys a background, puts it on straight from the purchase box, and checks
 * that it survives a language-driven restart. Names() reads the visible item list so that whole
 * lists can be compared.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

public class J22_ResearchRoomTests
{
	/// <summary>
	/// Room is the screen's root path and Viewer its item list panel; child names are appended to
	/// either one to form full paths.
	/// </summary>
	const string Room = "UIL_ResearchRoom/", Viewer = "UIL_ResearchRoom/Anchor_L/ResearchRoomItemViewer/";

	/// <summary>
	/// Reads the name label of each viewer item that is active in the hierarchy, in grid order, so
	/// inactive items are skipped.
	/// </summary>
	static string[] Names()
	{
		return Play.Shown(Viewer + "ScrollView/Grid").GetComponentsInChildren<AcUIL_BackgroundViewerItem>().Where(x => x.gameObject.activeInHierarchy)
			.Select(x => x.transform.Find("Label_Name").GetComponent<UILabel>().text).ToArray();
	}

	[Fact]
	public void ABackgroundBoughtInTheResearchRoomAndFurniturePlacedOnItAreKeptInTheServersLab()
	{
		// The account starts with 1000 gems, Live2D on for its first skin, and one desk in the
		// inventory, so it has enough for one purchase and one placement.
		using (new Play("Survivor", a =>
		{
			a.gem = 1000;
			a.skins[0]["activeLive2D"] = true;
			a.inven.Add(new JObject { ["num"] = 1, ["goodsType"] = "FURNITURE", ["subType"] = "DESK", ["amount"] = 1 });
		}))
		{
			Play.Press("UIL_NoticePopup/Button_Close");
			Play.Press("UIL_Lobby/Btn_Laboratory");
			// The NaviBar's desc text reads "off" until the Character button is pressed and "on"
			// afterwards.
			Assert.Equal("off", Play.Text(Room + "NaviBar/desc"));
			Play.Press(Room + "NaviBar/Character");
			Assert.Equal("on", Play.Text(Room + "NaviBar/desc"));
			// The skin's Live2D model shows, with its part the player may hide.
			Assert.NotNull(Play.Shown(Room + "RoomCharacter/Panel/SkinRenderer/Live2D/1001/AnimationCharacter/Drawables/Accessory"));
			Assert.NotNull(Play.Shown(Room + "NaviBar/Parts_On"));
			// The parts toggle swaps Parts_On for Parts_Off and hides the Accessory drawable.
			Play.Press(Room + "NaviBar/Live2D_Parts");
			Assert.NotNull(Play.Shown(Room + "NaviBar/Parts_Off"));
			Assert.Null(Play.Shown(Room + "RoomCharacter/Panel/SkinRenderer/Live2D/1001/AnimationCharacter/Drawables/Accessory"));
			Play.Press(Room + "NaviBar/Live2D");
			Play.Press(Room + "Anchor_L/Live2DViewer/Btn_Close");

			Play.Press(Room + "NaviBar/Background");
			// Backgrounds are listed as BASIC, LAB, NIGHT, so index 1 is LAB and index 2 is NIGHT.
			Assert.Equal(new[] { "BASIC", "LAB", "NIGHT" }.Select(x => LocalizationDB.Dynamic("GoodsName/BACKGROUND/" + x)), Names());
			Assert.NotNull(Play.Shown(Viewer + "ScrollView/Grid/UIL_ResearchRoom_Item(Clone)1/Lock"));
			Play.Press(Viewer + "ScrollView/Grid/UIL_ResearchRoom_Item(Clone)1");
			Assert.Equal(LocalizationDB.Dynamic("Goods/BACKGROUND/LAB/Desc"), Play.Text("UIL_Purchase_Popup/Label_Desc"));
			Play.Press("UIL_Purchase_Popup/Button_Purchase");
			Play.Until(() => Play.Shown("UIG_MessageBox") != null);
			// 1000 gems less LAB's price leaves 700, so the background costs 300 gems.
			Assert.Equal(700, Play.Me.gem);
			// Cancel leaves the background unapplied, unlike the OK pressed in the second test, so
			// selecting it below is what sets it.
			Play.Press("UIG_MessageBox/Button_Cancel");

			// The bought background is no longer locked (it stays beside the basic one, both owned and both holding
			// furniture); choosing it sets the lab's background.
			Play.Until(() => Play.Shown(Viewer + "ScrollView/Grid/UIL_ResearchRoom_Item(Clone)1/Lock") == null);
			Play.Press(Viewer + "ScrollView/Grid/UIL_ResearchRoom_Item(Clone)1");
			// Selecting an owned item is sent to the server; this polls until the lab's bgSubType
			// becomes LAB.
			Play.Until(() => (string)Play.Me.labs[0]["bgSubType"] == "LAB");
			Play.Press(Viewer + "Btn_Close");

			Play.Press(Room + "NaviBar/Furniture");
			// Only the one held desk is offered, under the name for furniture 1.
			Assert.Equal(new[] { LocalizationDB.Dynamic("Furniture/Name/1") }, Names());
			Play.Press(Viewer + "ScrollView/Grid/UIL_ResearchRoom_Item(Clone)0");
			Assert.NotNull(Play.Shown(Viewer + "ScrollView/Grid/UIL_ResearchRoom_Item(Clone)0/Selected"));
			Play.Press(Viewer + "Btn_Close");
			// The lab's labComponentList gains the desk only after the viewer is closed.
			Play.Until(() => ((JArray)Play.Me.labs[0]["labComponentList"]).Count == 1);
			Assert.Equal("DESK", (string)Play.Me.labs[0]["labComponentList"][0]["subType"]);

			// Going back to the basic background draws the lab's furniture again in place of the old: one desk stands.
			Play.Press(Room + "NaviBar/Background");
			Play.Press(Viewer + "ScrollView/Grid/UIL_ResearchRoom_Item(Clone)0");
			Play.Until(() => Play.Shown<UITexture>("UIL_LobbyGlobalUI/LobbyBackground/LobbyTexture").mainTexture.name == "BACKGROUND_BASIC");
			// Counts textures that have a mainTexture, inactive children included, so a desk left
			// over from the old background would make this two.
			Assert.Single(Play.Shown("UIL_LobbyGlobalUI/LobbyBackground/Furnitures").GetComponentsInChildren<UITexture>(true), x => x.mainTexture != null);
		}
	}
	// The night lab bought for gold and put on at once from the purchase's box becomes the lab's background on the
	// server, which the room draws from the next time the lobby is entered.
	[Fact]
	public void ABackgroundPutOnAtOnceWhenBoughtIsTheLabsBackground()
	{
		// 5000 gold pays for NIGHT at index 2.
		using (new Play("Survivor", a => a.gold = 5000))
		{
			Play.Press("UIL_NoticePopup/Button_Close");
			Play.Press("UIL_Lobby/Btn_Laboratory");
			Play.Press(Room + "NaviBar/Background");
			Play.Press(Viewer + "ScrollView/Grid/UIL_ResearchRoom_Item(Clone)2");
			Play.Press("UIL_Purchase_Popup/Button_Purchase");
			Play.Until(() => Play.Shown("UIG_MessageBox") != null);
			Play.Press("UIG_MessageBox/Button_OK");
			// Matches only on the prefix, because the earlier purchase box may still be shown
			// while this one arrives.
			Play.Until(() => Play.Shown("UIG_MessageBox/Label_Message")?.GetComponent<UILabel>().text.StartsWith("배경이 밤의 연구실로") == true);
			Assert.Equal("배경이 밤의 연구실로 변경되었습니다.\n\n가방에서 바꿀 수 있습니다.", Play.Text("UIG_MessageBox/Label_Message"));
			Play.Press("UIG_MessageBox/Button_OK");
			Assert.Equal("NIGHT", (string)Play.Me.labs[0]["bgSubType"]);

			Play.Press(Viewer + "Btn_Close");
			Play.Press(Room + "NaviBar/BTN_Back");
			Play.Press("UIL_LobbyGlobalUI/NaviBar/BTN_Hamburger");
			Play.Press("UIL_LobbyGlobalUI/NaviBar/HamburgerWindow/BTN_Setting");
			// The language change forces a restart, after which the room must read NIGHT back from
			// the server's lab.
			Play.Choose("UIL_SettingPopup/Setting_Basic/ComboBox_Language", "简体中文");
			Play.Press("UIG_MessageBox/Button_OK");
			Play.Until(() => Play.Shown("UIG_MessageBox") != null);
			Play.Press("UIG_MessageBox/Button_OK");
			Play.Restarted();
			Play.Press("UIL_Lobby/Btn_Laboratory");
			Assert.Equal("BACKGROUND_NIGHT", Play.Shown<UITexture>("UIL_LobbyGlobalUI/LobbyBackground/LobbyTexture").mainTexture.name);
		}
	}
}
