using System.Linq;
using GameServer;
using Xunit;

public class J50_HackingTests
{
	[Fact]
	public void ThePasscodeEnteredAtTheLabsTerminalShutsTheSystemDownOnEveryRivalAndThePlayerWins()
	{
		using (new Play())
		{
			MatchState match = Play.IntoMatch();
			MatchPlayer me = match.Player(Play.Me.userNum);
			// The player stands in the laboratory with the system passcode in its bag.
			me.FieldType = (int)Play.Server.GameTable("fieldType").First(x => (string)x["MapCode"] == "Laboratory")["code"];
			me.Inventory.Add(match.NewItem(SocketHub.SYSTEM_PASSCODE, 1));
			Play.Press("Basic/FieldCommand/Button_03");   // the stance's answer brings the bag as the server holds it
			Play.Until(() => Play.Text("Basic/Inventory/InvenScroll/Inven_02/Label_Name").Contains(LocalizationDB.Dynamic("Item/Name/53004")));

			Play.Press("Basic/SearchCollider");
			Play.Until(() => Play.Shown("Ingame_Choices") != null, 5 * Play.Second);
			Assert.Equal(LocalizationDB.Dynamic("시스템 해제 코드 사용"), Play.Text("Ingame_Choices/Select_01/Label_Name"));
			Assert.Equal(LocalizationDB.Dynamic("아무것도 하지 않는다"), Play.Text("Ingame_Choices/Select_02/Label_Name"));

			Play.Press("Ingame_Choices/Select_01");
			Assert.NotNull(Play.Shown("HackObject/Hacking_Camera_Obj"));
			Play.Wait(1);
			Assert.Null(Play.Shown("Ingame_Choices"));
			Play.Until(() => match.Ended, 5 * Play.Second);
			Play.Until(() => Play.Shown("HackObject/Hacking_Camera_Obj") == null, 5 * Play.Second);
			Play.Until(() => Play.Text("GameWinEffect/Message") == LocalizationDB.Dynamic("실험체가 생존에 성공하였습니다."), 10 * Play.Second);
			Assert.Equal(1, me.Rank);
			Assert.DoesNotContain(me.Inventory, x => x.Item == SocketHub.SYSTEM_PASSCODE);
			Assert.All(match.Players.Where(x => x != me), x => Assert.Equal(9, x.DeadReason));
		}
	}
}
