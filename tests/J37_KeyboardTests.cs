using GameServer;
using UnityEngine;
using Xunit;

public class J37_KeyboardTests
{
	// The player binds the map to G in the settings' PC tab, then plays a match from the keyboard: the overlay names the
	// keys, Page Down walks the cursor along the bag, G opens and closes the map, Space searches the area (the server counts
	// the search) and shows what was found, Escape closes it; 2 on a bag item opens the craft panel, Z opens and closes
	// the rest.
	[Fact]
	public void MappedKeysMoveTheCursorOpenThePanelsAndSearchAsRebound()
	{
		using (new Play())
		{
			Play.Press("UIL_LobbyGlobalUI/NaviBar/BTN_Hamburger");
			Play.Press("UIL_LobbyGlobalUI/NaviBar/HamburgerWindow/BTN_Setting");
			Play.Press("UIL_SettingPopup/Btn_Steam");
			string rows = "UIL_SettingPopup/Setting_Steam/ScrollView_Key/Grid_Key/SettingItem";
			Play.Press(rows, "지도", "Btn_Edit");
			Play.Key(KeyCode.G);
			Play.Press("UIL_SettingPopup/Setting_Steam/Btn_Apply");
			Play.Press("UIG_MessageBox/Button_OK");
			Assert.Equal("단축키가 변경되었습니다.", Play.Text("UIG_MessageBox/Label_Message"));
			Play.Press("UIG_MessageBox/Button_OK");
			Play.Press("UIL_SettingPopup/Button_Close");

			MatchState match = Play.IntoMatch();
			MatchPlayer me = match.Player(Play.Me.userNum);
			Assert.Equal("G", Play.Text("PanelCommandOverlay/OverlayBasicUIPanel/FieldCommand/map"));
			Assert.Equal("Z", Play.Text("PanelCommandOverlay/OverlayBasicUIPanel/FieldCommand/rest"));

			// A trap found beside the bread: the next answer (a stance change) brings it to the bag's second slot.
			me.Inventory.Add(match.NewItem(501, 1));
			Play.Press("Basic/FieldCommand/Button_03");
			Play.Until(() => J39_ItemPopupTests.Slot(501) == "Basic/Inventory/InvenScroll/Inven_02");
			UISprite cursor = Play.Shown<UISprite>("Ingame_Cursor/CursorSprite");
			Assert.Equal(0f, cursor.alpha);
			Play.Key(KeyCode.PageDown);
			Assert.Equal(1f, cursor.alpha);
			Assert.Equal(Play.Shown("Basic/Inventory/InvenScroll/Inven_01").transform.position, cursor.transform.position);
			Play.Key(KeyCode.PageDown);
			Assert.Equal(Play.Shown("Basic/Inventory/InvenScroll/Inven_02").transform.position, cursor.transform.position);
			Assert.NotEqual(Vector3.zero, cursor.transform.position);
			Play.Key(KeyCode.Return);
			Play.Wait(1);
			Assert.Contains(LocalizationDB.Dynamic("Item/Name/501"), Play.Text(J39_ItemPopupTests.Popup + "Label_Name"));   // Return on the bag slot under the cursor opens its item
			Play.Key(KeyCode.Escape);
			Play.Wait(1);

			Play.Key(KeyCode.M);
			Play.Wait(1);
			Assert.Null(Play.Shown("Ingame_MiniMap"));
			Play.Key(KeyCode.G);
			Play.Wait(1);
			Assert.NotNull(Play.Shown("Ingame_MiniMap"));
			Play.Key(KeyCode.G);
			Play.Wait(1);
			Assert.Null(Play.Shown("Ingame_MiniMap"));

			Play.Key(KeyCode.Space);
			string found = LocalizationDB.Dynamic("아이템을 발견했다");
			Play.Until(() => Play.Shown("Ingame_ItemPopup/Label_Title")?.GetComponent<UILabel>().text == found, 10 * Play.Second);
			Assert.True(me.Meeting > 0);
			Play.Wait(0.5f);
			Assert.Equal(0f, cursor.alpha);
			Play.Key(KeyCode.Escape);
			Play.Wait(1);
			Assert.Null(Play.Shown("Ingame_ItemPopup"));
			Assert.Null(Play.Shown("PopUp"));   // Escape closed the popup without asking to give up the game

			Play.Press("Basic/Inventory/InvenScroll/Inven_01");
			Play.Key(KeyCode.Alpha2);
			Play.Wait(1);
			Assert.NotNull(Play.Shown("Ingame_MakeItem"));
			Play.Key(KeyCode.Escape);
			Play.Wait(1);
			Assert.Null(Play.Shown("Ingame_MakeItem"));
			Assert.Null(Play.Shown("PopUp"));

			Play.Key(KeyCode.Z);
			Play.Wait(1);
			Assert.NotNull(Play.Shown("Ingame_Rest"));
			Play.Key(KeyCode.Z);
			Play.Wait(1);
			Assert.Null(Play.Shown("Ingame_Rest"));
		}
	}

	// With the keyboard the found items' popup leaves the cursor hidden (as above); once the player searches with the
	// pad's A, the overlay shows the pad's commands, and the pad's stick pushed right puts the cursor on the first found
	// item's take button.
	[Fact]
	public void ThePadsStickPutsTheCursorOnTheFirstFoundItem()
	{
		using (new Play())
		{
			Play.IntoMatch();
			UISprite cursor = Play.Shown<UISprite>("Ingame_Cursor/CursorSprite");
			Assert.Null(Play.Shown("PanelCommandOverlay/OverlayBasicInnerUIPanel/SmartCommand"));
			Play.Key(KeyCode.JoystickButton0);
			Assert.NotNull(Play.Shown("PanelCommandOverlay/OverlayBasicInnerUIPanel/SmartCommand"));
			string found = LocalizationDB.Dynamic("아이템을 발견했다");
			Play.Until(() => Play.Shown("Ingame_ItemPopup/Label_Title")?.GetComponent<UILabel>().text == found, 10 * Play.Second);
			Play.Wait(0.5f);
			Assert.Equal(0f, cursor.alpha);
			Host.Keyboard.Tilt("Horizontal", 1f);
			Play.Wait(0.1f);
			Host.Keyboard.Tilt("Horizontal", 0f);
			Assert.Equal(1f, cursor.alpha);
			Assert.Equal(Play.Shown("Ingame_ItemPopup/ItemFrame_01/Info").transform.Find("Btn_Get").position, cursor.transform.position);
		}
	}
}
