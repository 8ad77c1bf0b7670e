using Xunit;

public class J25_SupportTests
{
	static void OpenSettings()
	{
		Play.Press("UIL_LobbyGlobalUI/NaviBar/BTN_Hamburger");
		Play.Press("UIL_LobbyGlobalUI/NaviBar/HamburgerWindow/BTN_Setting");
	}

	// In Simplified Chinese the settings' help asks the Dianhun service for its support page, which fails offline.
	[Fact]
	public void TheSupportPageThatCannotBeReachedTellsWhy()
	{
		using (new Play())
		{
			OpenSettings();
			// In Korean the help offers its pages, a translation suggestion first.
			Play.Press("UIL_SettingPopup/Setting_Basic/Btn_Help");
			Assert.Equal("번역 개선 제안", Play.Text("UIL_ButtonPopup/Grid/UIL_ButtonPopup_Item/Label"));
			Play.Press("UIL_ButtonPopup/Button_Close");
			Play.Choose("UIL_SettingPopup/Setting_Basic/ComboBox_Language", "简体中文");
			Play.Press("UIG_MessageBox/Button_OK");
			Play.Until(() => Play.Shown("UIG_MessageBox") != null);
			Play.Press("UIG_MessageBox/Button_OK");
			Play.Restarted();
			Play.Wait(1);

			OpenSettings();
			Play.Press("UIL_SettingPopup/Setting_Basic/Btn_Help");

			Assert.Null(Play.Shown("UIG_Loading"));
			Assert.Equal("Customer support is not available", Play.Text("UIG_MessageBox/Label_Message"));
		}
	}
}
