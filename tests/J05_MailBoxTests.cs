/*
 * Walks through the mail box from the lobby. It checks the red dots for unread mail, then the
 * welcome mail paying 100 gems into both the server's account and the currency bar. It then reads
 * and deletes the second mail and checks that the server keeps only the first one, marked
 * received.
 */
using System.Linq;
using Xunit;

public class J05_MailBoxTests
{
	[Fact]
	public void TheMailBoxShowsTheServersMailsPaysAnAttachmentAndDeletesAMail()
	{
		using (new Play())
		{
			// The server holds unread mails and a cleared quest not yet claimed: the lobby's red dots say so.
			Assert.NotNull(Play.Shown("UIL_Lobby/BTN_Quest/Sprite_RedDot"));
			Play.Press("UIL_LobbyGlobalUI/NaviBar/BTN_Hamburger");
			Assert.NotNull(Play.Shown("UIL_LobbyGlobalUI/NaviBar/HamburgerWindow/BTN_MailBox/Sprite_RedDot"));
			Play.Press("UIL_LobbyGlobalUI/NaviBar/HamburgerWindow/BTN_MailBox");
			// Mail numbers are taken as userNum * 100 plus 1 and 2, so for user 7 the rows are
			// Mail_701 and Mail_702.
			long first = Play.Me.userNum * 100 + 1, second = first + 1;
			Play.Until(() => Play.Shown("UIL_MailBox/ScrollView/Grid/Mail_" + first) != null);
			string welcome = "UIL_MailBox/ScrollView/Grid/Mail_" + first;
			Assert.Equal("루미아 섬에 오신 것을 환영합니다", Play.Text(welcome + "/Label_Title"));
			Assert.NotNull(Play.Shown(welcome + "/Sprite_New"));

			Play.Press(welcome + "/Btn_Receive");
			Play.Until(() => Play.Shown("UIL_MailBox_RewardPopup") != null);
			Assert.Equal("100", Play.Text("UIL_MailBox_RewardPopup/Label_Count"));
			Assert.Equal(100, Play.Me.gem);
			Assert.Equal("100", Play.Text("UIL_LobbyGlobalUI/NaviBar/Tb_MainGoods/Goods_1/Label_Count"));
			Play.Press("UIL_MailBox_RewardPopup/Button_Close");
			// Once the reward is taken, both the receive button and the new mark must leave the
			// welcome row.
			Play.Until(() => Play.Shown(welcome + "/Btn_Receive") == null && Play.Shown(welcome + "/Sprite_New") == null);

			Play.Press("UIL_MailBox/ScrollView/Grid/Mail_" + second + "/Btn_Read");
			Play.Until(() => Play.Text("UIL_MailBox/Detail/Label_Message") == "매주 목요일 오전에 정기 점검이 있습니다.");
			Play.Press("UIL_MailBox/ScrollView/Grid/Mail_" + second + "/Btn_Delete");
			Play.Until(() => Play.Shown("UIL_MailBox/ScrollView/Grid/Mail_" + second) == null);
			// Only the first mail's number remains among the server's mails after the delete.
			Assert.Equal(new[] { first }, Play.Me.mails.Select(m => (long)m["mailNum"]));
			Assert.True((bool)Play.Me.mails[0]["received"]);
		}
	}
}
