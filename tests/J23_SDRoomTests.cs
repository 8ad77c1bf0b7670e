/*
 * Checks the avatar room: placing held avatars and a desk, saving them into the account's AVATAR
 * lab, buying a second room with gems, and having a third purchase refused. Every list item is
 * addressed by the items path plus an index. A placement reaches the server only once the item
 * viewer is closed. The room entry is looked up once and then re-read while the test polls.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

public class J23_SDRoomTests
{
	[Fact]
	public void AvatarsAndFurnitureThePlayerHoldsArePlacedInTheAvatarRoomAndKeptAndASecondRoomIsBoughtWithGems()
	{
		// The account gets 300 gems, exactly one room's price, so the second purchase spends
		// everything and the third must fail.
		using (new Play("Survivor", account =>
		{
			account.inven.Add(new JObject { ["num"] = 1, ["goodsType"] = "AVATAR", ["subType"] = "1001", ["amount"] = 1 });
			account.inven.Add(new JObject { ["num"] = 2, ["goodsType"] = "AVATAR", ["subType"] = "2001", ["amount"] = 1 });
			account.inven.Add(new JObject { ["num"] = 3, ["goodsType"] = "FURNITURE", ["subType"] = "DESK", ["amount"] = 1 });
			account.gem = 300;
		}))
		{
			Play.Press("UIL_LobbyGlobalUI/NaviBar/BTN_Hamburger");
			Play.Press("UIL_LobbyGlobalUI/NaviBar/HamburgerWindow/BTN_Avatar");
			Play.Until(() => Play.Shown("UIL_SDRoom/NaviBar/Avatar") != null);
			Play.Press("UIL_SDRoom/NaviBar/Avatar");
			// Base path for the viewer's items; an index such as 0 or 1 is appended to it.
			string items = "UIL_SDRoom/Anchor_L/SDRoomItemViwer/ScrollView/Grid/UIL_ResearchRoom_Item(Clone)";
			Play.Until(() => Play.Shown(items + "0") != null);
			Assert.Equal(LocalizationDB.Dynamic("Goods/AVATAR/1001/Name"), Play.Text(items + "0/Label_Name"));

			// Pressing both avatars fills slots SD_Character_1 and SD_Character_2.
			Play.Press(items + "0");
			Play.Press(items + "1");
			Assert.NotNull(Play.Shown("UIL_SDRoom/SDCharacterManager/SD_Character_1/Character"));
			Assert.NotNull(Play.Shown("UIL_SDRoom/SDCharacterManager/SD_Character_2/Character"));
			Play.Press("UIL_SDRoom/Anchor_L/SDRoomItemViwer/Btn_Close");
			// The account's first lab whose labType is AVATAR.
			JToken room = Play.Me.labs.First(l => (string)l["labType"] == "AVATAR");
			// The list reaches 2, in the order the avatars were placed, only after the viewer is
			// closed.
			Play.Until(() => room["labComponentList"].Count() == 2);
			Assert.Equal(new[] { "1001", "2001" }, room["labComponentList"].Select(c => (string)c["subType"]));

			// A desk is drawn in the room's back row (the room's own child, as its prefab holds it) and kept with the avatars.
			string desk = "UIL_SDRoom/Furniture_Backward/FurnitureInstnace";
			Play.Press("UIL_SDRoom/NaviBar/Furniture");
			Play.Press(items + "0");
			Assert.NotNull(Play.Shown(desk));
			Play.Press("UIL_SDRoom/Anchor_L/SDRoomItemViwer/Btn_Close");
			// The desk is appended as the third component, after both avatars.
			Play.Until(() => room["labComponentList"].Count() == 3);
			Assert.Equal("DESK", (string)room["labComponentList"][2]["subType"]);

			Play.Press("UIL_SDRoom/NaviBar/RoomComboBox/Button_DropDown");
			// The "+" entry opens the room purchase popup, priced at 300.
			Play.Press("UIL_SDRoom/NaviBar/RoomComboBox/UIL_DropDown_View/Grid/UIL_DropDown_Item", "+");
			Play.Until(() => Play.Shown("UIL_SDRoom_Simple_Purchase_Popup") != null);
			Assert.Equal("300", Play.Text("UIL_SDRoom_Simple_Purchase_Popup/Button_Purchase/Table/Label"));
			Play.Press("UIL_SDRoom_Simple_Purchase_Popup/Button_Purchase");
			// 300 gems minus 300 leaves 0.
			Play.Until(() => Play.Me.labs.Count(l => (string)l["labType"] == "AVATAR") == 2);
			Assert.Equal(0, Play.Me.gem);

			// The new room is bare; back in the first, its desk is drawn again.
			Play.Press("UIG_MessageBox/Button_OK");
			// The newly bought room is now shown, and it holds no desk.
			Assert.Null(Play.Shown(desk));
			Play.Press("UIL_SDRoom/NaviBar/RoomComboBox/Button_DropDown");
			// The first room is listed as its localized name followed by " 1".
			Play.Press("UIL_SDRoom/NaviBar/RoomComboBox/UIL_DropDown_View/Grid/UIL_DropDown_Item", LocalizationDB.Dynamic("아바타 연구실") + " 1");
			Assert.NotNull(Play.Shown(desk));
			// A third with no gem left: the server refuses it and the room says the purchase failed, once.
			Play.Press("UIL_SDRoom/NaviBar/RoomComboBox/Button_DropDown");
			Play.Press("UIL_SDRoom/NaviBar/RoomComboBox/UIL_DropDown_View/Grid/UIL_DropDown_Item", "+");
			Play.Press("UIL_SDRoom_Simple_Purchase_Popup/Button_Purchase");
			Play.Until(() => Play.Shown("UIG_MessageBox") != null);
			Assert.Equal(LocalizationDB.Dynamic("상품 구매 오류 발생"), Play.Text("UIG_MessageBox/Label_Message"));
			Assert.Null(Play.Shown("UIL_SDRoomPopup"));
		}
	}
}
