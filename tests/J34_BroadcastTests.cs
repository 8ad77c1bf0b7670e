using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

public class J34_BroadcastTests
{
	const string Live = "BroadcastPanel/SubView/Live/ScrollView/Grid/", Ready = "BigPopupControl/BroadcastReadyView/";

	// A streamer opens the broadcasts from the hamburger menu, registers a room in the broadcast settings, and the live
	// list then shows it under the official banner; the custom games tab creates one.
	[Fact]
	public void AStreamersRegisteredRoomShowsInTheLiveListAndACustomGameIsListedUnderItsTitle()
	{
		using (new Play("Survivor", me => me.streamer = true))
		{
			Play.Press("UIL_LobbyGlobalUI/NaviBar/BTN_Hamburger");
			Play.Press("UIL_LobbyGlobalUI/NaviBar/HamburgerWindow/BTN_LiveTV");
			Play.Wait(2);
			Assert.Equal("블랙서바이벌 공식 방송", Play.Text(Live + "Item_0/Label_Title"));
			Assert.Null(Play.Shown(Live + "Item_1"));

			Play.Press("BroadcastPanel/Btn_Setting");
			Play.Wait(1);
			Play.Type("BigPopupControl/BroadcastSettingView/Input_Platform", "Twitch");
			Play.Type("BigPopupControl/BroadcastSettingView/Input_Address", "https://www.twitch.tv/survivor");
			Play.Press("BigPopupControl/BroadcastSettingView/Btn_Regist");
			Play.Until(() => Play.Shown("UIG_MessageBox") != null);
			Assert.Equal("방송이 등록되었습니다.", Play.Text("UIG_MessageBox/Label_Message"));
			Play.Press("UIG_MessageBox/Button_OK");
			Play.Wait(2);

			Assert.Equal("Survivor의 방송", Play.Text(Live + "Item_1/Label_Title"));
			Assert.Equal("Twitch", Play.Text(Live + "Item_1/Label_Platform"));
			Assert.Equal("https://www.twitch.tv/survivor", (string)Play.Me.broadcastRoom["webAddress"]);

			Play.Press("BroadcastPanel/Tab/Tab_Ready");
			Play.Wait(2);
			Assert.Equal("커스텀 게임", Play.Text("BroadcastPanel/Label_SubViewTitle"));
			Play.Press("BroadcastPanel/Btn_Setting");
			Assert.Equal("커스텀 게임 만들기", Play.Text(Ready + "Label_Head"));

			// A private room, the streamer playing in it: Game Ready's "enter" opens it on the battle server, which lists
			// it under its title with its password.
			Play.Type(Ready + "Input_Title", "Survivors only");
			Play.Press(Ready + "ComboBox_Private/SeletedBox");
			Play.Press(Ready + "ComboBox_Private/Container/비공개/Bg");
			Play.Type(Ready + "PassInput/Input", "4321");
			Play.Press(Ready + "Btn_Confirm");
			Play.Until(() => Play.Shown("UIL_GameReady/Grid_Btn_Normal/Btn_Main_01") != null);
			Assert.Equal("입장하기", Play.Text("UIL_GameReady/Grid_Btn_Normal/Btn_Main_01/Label"));
			Play.Press("UIL_GameReady/Grid_Btn_Normal/Btn_Main_01");
			Play.Until(() => Play.Shown("UIL_GameWaiting") != null);
			JObject room = Play.Server.OpenRooms.Single();
			Assert.Equal(new[] { "Survivors only", "4321", Play.Me.match.RoomKey }, new[] { "title", "password", "roomKey" }.Select(k => (string)room[k]));
		}
	}
}
