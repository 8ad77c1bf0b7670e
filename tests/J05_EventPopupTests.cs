/*
 * Opens the event list from the nav bar's hamburger menu and checks that the first row is quest
 * 501 with a claim button. It then claims the quest and checks that the server's account and the
 * currency bar both show the 20 gems it pays.
 */
using System.Linq;
using Xunit;

public class J05_EventPopupTests
{
	[Fact]
	public void TheNavBarsEventButtonShowsTheRunningGemEventAndPaysItsReward()
	{
		using (new Play())
		{
			Play.Press("UIL_LobbyGlobalUI/NaviBar/BTN_Hamburger");
			Play.Press("UIL_LobbyGlobalUI/NaviBar/HamburgerWindow/BTN_Evnet");
			string gemEvent = "UIL_EventPopup/ScrollView/Grid/UIL_Quest_Item(Clone)0";
			Play.Until(() => Play.Shown(gemEvent) != null);
			Assert.Equal(LocalizationDB.Dynamic("Quest/Desc/501"), Play.Text(gemEvent + "/Label_Quest"));
			Assert.Equal(LocalizationDB.Dynamic("획득"), Play.Text(gemEvent + "/Btn_Receive/Label"));

			Play.Press(gemEvent + "/Btn_Receive");
			// The button label turning to 완료 shows that the reward's answer has arrived, so the
			// gem checks after it read the settled value.
			Play.Until(() => Play.Text(gemEvent + "/Btn_Receive/Label") == LocalizationDB.Dynamic("완료"));
			Assert.Equal(20, Play.Me.gem);
			Assert.True((bool)Play.Me.quests.First(q => (int)q["questId"] == 501)["rewarded"]);
			// The currency bar shows the gems the reward brought.
			Assert.Equal("20", Play.Text("UIL_LobbyGlobalUI/NaviBar/Tb_MainGoods/Goods_1/Label_Count"));
		}
	}
}
