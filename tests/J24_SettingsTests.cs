using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class J24_SettingsTests
{
	// The player picks a choice of the combo box shown at the path.
	static void Choose(string comboBox, string choice)
	{
		Play.Press(comboBox + "/Btn_SeletedBox");
		GameObject item = Play.Shown(comboBox).GetComponentsInChildren<AcUIComboBoxInfo>()
			.First(i => i.transform.Find("Label_Type").GetComponent<UILabel>().text == choice).gameObject;
		item.SendMessage("OnClick");
		EngineLoop.Step();
	}

	[Fact]
	public void ChangingTheLanguageStartsTheGameAgainInThatLanguage()
	{
		using (new Play())
		{
			Play.Press("UIL_LobbyGlobalUI/NaviBar/BTN_Hamburger");
			Play.Press("UIL_LobbyGlobalUI/NaviBar/HamburgerWindow/BTN_Setting");
			Choose("UIL_SettingPopup/Setting_Basic/ComboBox_Language", "English");
			Assert.Equal("정말로 언어 설정을 변경할까요?", Play.Text("UIG_MessageBox/Label_Message"));
			Play.Press("UIG_MessageBox/Button_OK");
			Play.Until(() => Play.Shown("UIG_MessageBox") != null);
			Assert.Equal("The language has been changed.", Play.Text("UIG_MessageBox/Label_Message"));
			Play.Press("UIG_MessageBox/Button_OK");

			Play.Until(() => SceneManager.GetActiveScene().buildIndex == (int)AcE_GAMESCENE_TYPE.StartScene);
			Play.Until(() => SceneManager.GetActiveScene().buildIndex == (int)AcE_GAMESCENE_TYPE.LobbyScene && Play.Shown("UIL_Lobby") != null, 60 * Play.Second);
			Play.Press("UIL_LobbyGlobalUI/NaviBar/BTN_Hamburger");
			Play.Press("UIL_LobbyGlobalUI/NaviBar/HamburgerWindow/BTN_Setting");
			Assert.Equal("Settings", Play.Text("UIL_SettingPopup/Label_SettingTitle"));
			Assert.Equal("English", Play.Text("UIL_SettingPopup/Setting_Basic/ComboBox_Language/Label_Select"));
			Assert.Equal("en", (string)Play.Me.settings["appLanguage"]);
		}
	}
}
