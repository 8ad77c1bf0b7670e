/*
 * Checks the nickname change bought from the shop. A one-letter name is refused by the client
 * before any payment and leaves the nickname unchanged, while a valid name is confirmed, charged,
 * and shown in the lobby profile. T reads the game's localized texts.
 */
using Xunit;

public class J26_NicknameTests
{
	const string Popup = "UIL_NickChangePopup/";

	[Fact]
	public void NicknameChangeIsCheckedOnTheClientThenPaidOnTheServer()
	{
		using (new Play())
		{
			// The 1000 gems set here are what the purchases below spend.
			Play.Me.gem = 1000;
			Play.Press("UIL_Lobby/BTN_Shop");
			Play.Press("UIL_Shop/TableScrollViewAnchor/ScrollView/Table/UIL_ShopCategoryItem/Table/UIL_ShopItem", T("Lobby_LUI/Shop_Item_Name/DEM3"));
			Play.Press("UIL_Simple_Purchase_Popup/Button_Purchase");
			Play.Until(() => Play.Shown("UIG_MessageBox") != null);
			Play.Press("UIG_MessageBox/Button_OK");

			Play.Press("UIL_Shop/Grid_Tab/BTN_Item");
			Play.Press("UIL_Shop/TableScrollViewAnchor/ScrollView/Table/UIL_ShopCategoryItem/Table/UIL_ShopItem", T("Lobby_LUI/Shop_Item_Name/NCGM001"));
			// The popup shows the change's price as 300.
			Assert.Equal("300", Play.Text(Popup + "PriceTable/PriceLabel"));
			Play.Type(Popup + "NameInput", "A");
			Play.Press(Popup + "ConfirmButton");
			Assert.Equal(T("글자수 미만"), Play.Text("UIG_MessageBox/Label_Title"));
			Assert.Equal(T("최소 2글자 이상\\n 닉네임을 설정해주세요."), Play.Text("UIG_MessageBox/Label_Message"));
			Play.Press("UIG_MessageBox/Button_OK");
			// The refused name never reached the server: the nickname is still the setup's
			// default.
			Assert.Equal("Survivor", Play.Me.nickname);

			Play.Type(Popup + "NameInput", "사냥꾼");
			Play.Press(Popup + "ConfirmButton");
			Play.Until(() => Play.Shown("UIG_MessageBox") != null);
			Assert.Equal(T("닉네임 변경 확인"), Play.Text("UIG_MessageBox/Label_Title"));
			Assert.Equal("사냥꾼은 사용 가능한 닉네임입니다. 변경할까요?", Play.Text("UIG_MessageBox/Label_Message"));
			Play.Press("UIG_MessageBox/Button_OK");
			Play.Until(() => Play.Me.nickname == "사냥꾼");
			// The accepted change leaves 700 gems, 300 below the 1000 set at the start.
			Assert.Equal(700, Play.Me.gem);
			Play.Until(() => Play.Shown("UIG_MessageBox/Label_Message")?.GetComponent<UILabel>().text == T("닉네임 변경 성공"));
			Play.Press("UIG_MessageBox/Button_OK");
			Play.Press("UIL_LobbyGlobalUI/NaviBar/BTN_Home");
			Assert.Equal("사냥꾼", Play.Text("UIL_LobbyGlobalUI/NaviBar/Btn_Profile/Label_NickName"));
		}
	}

	// The text the game's table holds for a key in the player's language.
	static string T(string key)
	{
		// Returns the localized text for the key, so the assertions hold in whichever language is
		// active.
		return LocalizationDB.Dynamic(key);
	}
}
