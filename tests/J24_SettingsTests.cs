using Xunit;

public class J24_SettingsTests
{
	// The settings show the terms the player agreed to; a language picked there starts the game again in it.
	[Fact]
	public void ChangingTheLanguageStartsTheGameAgainInThatLanguage()
	{
		using (new Play())
		{
			Play.Press("UIL_LobbyGlobalUI/NaviBar/BTN_Hamburger");
			Play.Press("UIL_LobbyGlobalUI/NaviBar/HamburgerWindow/BTN_Setting");
			Play.Press("UIL_SettingPopup/Setting_Basic/Btn_terms");
			Assert.Equal("개인정보 보호정책", Play.Text("UIL_TermAgreePopup/AccessTerms_2/Label_AccessTerms_Subtitle"));
			Play.Press("UIL_TermAgreePopup/Button_Close");
			// A language the texts have no column for reads them in English.
			Play.Choose("UIL_SettingPopup/Setting_Basic/ComboBox_Language", "简体中文");
			Assert.Equal("정말로 언어 설정을 변경할까요?", Play.Text("UIG_MessageBox/Label_Message"));
			Play.Press("UIG_MessageBox/Button_OK");
			Play.Until(() => Play.Shown("UIG_MessageBox") != null);
			Assert.Equal("The language has been changed.", Play.Text("UIG_MessageBox/Label_Message"));
			Play.Press("UIG_MessageBox/Button_OK");

			Play.Restarted();
			Assert.Equal("Shop", Play.Text("UIL_Lobby/BTN_Shop/Label"));
			Assert.Equal(Play.Me.gem.ToString(), Play.Text("UIL_LobbyGlobalUI/NaviBar/Tb_MainGoods/Goods_1/Label_Count"));
			Assert.Null(Play.Shown("UIL_GameWaiting"));
			Assert.Null(Play.Shown("UIL_Chat"));
			Play.Press("UIL_LobbyGlobalUI/NaviBar/BTN_Hamburger");
			Play.Press("UIL_LobbyGlobalUI/NaviBar/HamburgerWindow/BTN_Setting");
			Assert.Equal("Settings", Play.Text("UIL_SettingPopup/Label_SettingTitle"));
			Assert.Equal("简体中文", Play.Text("UIL_SettingPopup/Setting_Basic/ComboBox_Language/Label_Select"));
			Assert.Equal("zh_CN", (string)Play.Me.settings["appLanguage"]);
			// A coupon the server never issued is refused, in the player's language.
			Play.Press("UIL_SettingPopup/Setting_Basic/Btn_Coupon");
			Play.Type("UIL_CodeInputPopup/Input", "NOSUCHCODE");
			Play.Press("UIL_CodeInputPopup/Button_OK");
			Play.Until(() => Play.Shown("UIG_MessageBox") != null);
			Assert.Equal("The goods could not be given.", Play.Text("UIG_MessageBox/Label_Message"));
		}
	}
}
