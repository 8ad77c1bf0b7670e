/*
 * Tests the broadcasts panel for an account with the streamer flag set. The test opens the panel
 * from the hamburger menu and closes it with Escape and by moving to the ranking screen. It then
 * registers a broadcast and finds it listed after the official item. Finally it creates a private
 * custom game with an observer, which the server must list with its title, password, room key and
 * play mode.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class J34_BroadcastTests
{
	/// <summary>
	/// Path prefixes for the rows of the live list and for the views inside the big popup.
	/// </summary>
	const string Live = "BroadcastPanel/SubView/Live/ScrollView/Grid/", Ready = "BigPopupControl/BroadcastReadyView/";

	// A streamer opens the broadcasts from the hamburger menu (Escape closes them, and so does going to another screen),
	// registers a room in the broadcast settings, and the live list then shows it under the official banner; the custom
	// games tab creates one.
	[Fact]
	public void AStreamersRegisteredRoomShowsInTheLiveListAndACustomGameIsListedUnderItsTitle()
	{
		using (new Play("Survivor", me => me.streamer = true))
		{
			Play.Press("UIL_NoticePopup/Button_Close");
			Play.Until(() => Play.Shown("UIL_EventBanner_Popup") != null);
			// The banners close one at a time, so Close is pressed for as long as a banner popup
			// is still shown.
			while (Play.Shown("UIL_EventBanner_Popup") != null)
				Play.Press("UIL_EventBanner_Popup/Button_Close");
			Play.Press("UIL_LobbyGlobalUI/NaviBar/BTN_Hamburger");
			Play.Press("UIL_LobbyGlobalUI/NaviBar/HamburgerWindow/BTN_LiveTV");
			// The panel counts as ready only once the first item exists, loading has gone and the
			// panel's alpha has reached 1.
			Play.Until(() => Play.Shown(Live + "Item_0") != null && Play.Shown("UIG_Loading") == null && Play.Shown<UIPanel>("BroadcastPanel").alpha == 1);
			Play.Key(KeyCode.Escape);
			Play.Until(() => Play.Shown("BroadcastPanel") == null);
			// Escape must close the panel quietly, with no message box left behind.
			Assert.Null(Play.Shown("UIG_MessageBox"));
			Play.Press("UIL_LobbyGlobalUI/NaviBar/BTN_Hamburger");
			Play.Press("UIL_LobbyGlobalUI/NaviBar/HamburgerWindow/BTN_LiveTV");
			Play.Until(() => Play.Shown(Live + "Item_0") != null && Play.Shown("UIG_Loading") == null && Play.Shown<UIPanel>("BroadcastPanel").alpha == 1);
			Play.Press("UIL_LobbyGlobalUI/NaviBar/BTN_Hamburger");
			Play.Press("UIL_LobbyGlobalUI/NaviBar/HamburgerWindow/BTN_Ranking");
			Play.Until(() => Play.Shown("BroadcastPanel") == null);
			Assert.NotNull(Play.Shown("UIL_Ranking"));

			Play.Press("UIL_LobbyGlobalUI/NaviBar/BTN_Hamburger");
			Play.Press("UIL_LobbyGlobalUI/NaviBar/HamburgerWindow/BTN_LiveTV");
			Play.Wait(2);
			Assert.Equal("블랙서바이벌 공식 방송", Play.Text(Live + "Item_0/Label_Title"));
			// Before registration the list holds only the official item.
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

			// The registered broadcast comes second in the list. The address typed in the settings
			// is stored on the account's broadcast room.
			Assert.Equal("Survivor의 방송", Play.Text(Live + "Item_1/Label_Title"));
			Assert.Equal("Twitch", Play.Text(Live + "Item_1/Label_Platform"));
			Assert.Equal("https://www.twitch.tv/survivor", (string)Play.Me.broadcastRoom["webAddress"]);

			Play.Press("BroadcastPanel/Tab/Tab_Ready");
			Play.Wait(2);
			Assert.Equal("커스텀 게임", Play.Text("BroadcastPanel/Label_SubViewTitle"));
			Play.Press("BroadcastPanel/Btn_Setting");
			Assert.Equal("커스텀 게임 만들기", Play.Text(Ready + "Label_Head"));
			// Reads the three labels of the create view by their paths under Ready and compares
			// them in order.
			Assert.Equal(new[] { "방 제목", "만들기", "필요한 보석" }, new[] { "Label_Top", "Btn_Confirm/Label", "Label_TotalGem" }.Select(l => Play.Text(Ready + l)));

			// A private classic room the streamer watches: it opens at once on the battle server, which lists it under its
			// title with its password and seats the streamer as its observer.
			Play.Type(Ready + "Input_Title", "Survivors only");
			Play.Press(Ready + "ComboBox_Private/SeletedBox");
			// Combo box options are picked by their container child's name, here the private and
			// observer choices.
			Play.Press(Ready + "ComboBox_Private/Container/비공개/Bg");
			Play.Type(Ready + "PassInput/Input", "4321");
			Play.Press(Ready + "ComboBox_Observer/SeletedBox");
			Play.Press(Ready + "ComboBox_Observer/Container/관전/Bg");
			Play.Press(Ready + "Btn_Confirm");
			Play.Until(() => Play.Shown("UIL_GameWaiting") != null);
			JObject room = Play.Server.OpenRooms.Single();
			// Exactly one room is open on the server. Its title, password and room key match what
			// was entered and what the match holds, and its play mode reads HIDDEN.
			Assert.Equal(new[] { "Survivors only", "4321", Play.Me.match.RoomKey, "HIDDEN" }, new[] { "title", "password", "roomKey", "playMode" }.Select(k => (string)room[k]));
			Assert.Equal(Play.Me.userNum, Play.Me.match.ObserverUserNum);
		}
	}
}
