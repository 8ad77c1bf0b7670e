/*
 * Both tests start from FoundInTheLab, which moves the player into the area whose table row has
 * map code E2, searches it and takes the item in the given popup frame. The system passcode, used
 * through the choice that a second search offers, ends the match with the player ranked first. The
 * laptop hacks only inside the lab, and a finished hack clears the areas that a forced restriction
 * step added.
 */
using System.Linq;
using GameServer;
using Xunit;

public class J50_HackingTests
{
	/// <summary>
	/// This is read from the server's fieldType table on each access; First throws if no row has
	/// that map code.
	/// </summary>
	static int Lab { get { return (int)Play.Server.GameTable("fieldType").First(x => (string)x["MapCode"] == "E2")["code"]; } }

	// From the alley the player goes to the laboratory (the areas are linked) and searches it: the system passcode and a
	// laptop lie there. It takes one of them and closes the popup.
	static void FoundInTheLab(MatchPlayer me, int frame, int item)
	{
		Play.MoveTo(me, Lab);
		Play.Press("Basic/SearchCollider");
		Play.Until(() => Ingame_Panel<Ingame_ItemPopup>.inst.IsOpened(), 5 * Play.Second);
		// The frame number is appended after a zero, so only frames 1 to 9 can be addressed.
		string found = "Ingame_ItemPopup/ItemFrame_0" + frame;
		Assert.Contains(LocalizationDB.Dynamic("Item/Name/" + item), Play.Text(found + "/Info/Label_Name"));
		Play.Press(found);
		Play.Press(found + "/Info/Btn_Get");
		Play.Until(() => me.Inventory.Any(x => x.Item == item));
		Play.Wait(0.5f);
		Play.Press("Ingame_ItemPopup/Btn_Close");
		Play.Until(() => !Ingame_Panel<Ingame_ItemPopup>.inst.IsOpened());
	}

	[Fact]
	public void ThePasscodeEnteredAtTheLabsTerminalShutsTheSystemDownOnEveryRivalAndThePlayerWins()
	{
		using (new Play())
		{
			MatchState match = Play.IntoMatch();
			MatchPlayer me = match.Player(Play.Me.userNum);
			FoundInTheLab(me, 1, SocketHub.SYSTEM_PASSCODE);

			Play.Press("Basic/SearchCollider");
			// With the passcode in the bag, searching the lab brings up a choice panel instead of
			// the item popup.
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
			// The win's reason reads as a text, not its key.
			Play.Until(() => !string.IsNullOrEmpty(Play.Text("GameWinEffect/Comment")));
			Assert.DoesNotContain("우승_", Play.Text("GameWinEffect/Comment"));
			Assert.Equal(1, me.Rank);
			Assert.DoesNotContain(me.Inventory, x => x.Item == SocketHub.SYSTEM_PASSCODE);
			// Each other player's death record must carry the same reason code after the shutdown.
			Assert.All(match.Players.Where(x => x != me), x => Assert.Equal(9, (int)x.DeadReason["drt"]));
		}
	}

	[Fact]
	public void ALaptopHacksOnlyInTheLabAndItsHackOnceRunOpensTheRestrictedAreas()
	{
		using (new Play())
		{
			MatchState match = Play.IntoMatch();
			MatchPlayer me = match.Player(Play.Me.userNum);
			FoundInTheLab(me, 2, SocketHub.LAPTOP);
			Play.MoveTo(me, 1);
			Play.Press("Basic/Inventory/InvenScroll/Inven_02");
			Play.Press("Ingame_ItemPopup/ItemFrameBasic/Btn_01");
			Play.Wait(1);
			// Area 1 is not the lab, so using the laptop starts no hack and opens no panel.
			Assert.Null(me.Hacking);
			Assert.Null(Play.Shown("HackObject/PanelHacking"));

			Play.Press("MainCollider");   // a tap beside closes the item popup
			Play.MoveTo(me, Lab);
			match.NextRestriction = System.DateTime.UtcNow;   // the step's time is up (a test hook): the lake and the start island close
			// Waiting for area 18 to be restricted gives the hack something to clear.
			Play.Until(() => match.Restricted.Contains(18));
			Play.Press("Basic/Inventory/InvenScroll/Inven_02");
			Play.Press("Ingame_ItemPopup/ItemFrameBasic/Btn_01");
			Play.Until(() => Play.Shown("HackObject/PanelHacking") != null, 5 * Play.Second);
			Assert.NotNull(me.Hacking);
			Play.Wait(3.5f);
			// By 3.5 seconds into the hack, the countdown label has turned red.
			Assert.Equal((UnityEngine.Color)new UnityEngine.Color32(245, 0, 0, 255), Play.Shown<UILabel>("HackObject/PanelHacking/Label_Count").color);
			Play.Until(() => match.HackedBy == me.Nickname, 5 * Play.Second);
			Assert.Null(me.Hacking);
			// The completed hack has cleared every restricted area, which lets the move to 18
			// below succeed.
			Assert.Empty(match.Restricted);
			Play.Wait(0.5f);
			Assert.Null(Play.Shown("HackObject/PanelHacking"));
			Play.MoveTo(me, 18);   // the lake is open again

			Play.Press("Basic/InfoCommand/Buttons/Btn_Chat");
			Play.Wait(0.5f);
			string[] log = Play.Shown("Ingame_Chat/Panel_Chat/WrapContent").GetComponentsInChildren<UILabel>().Select(x => x.text).ToArray();
			Assert.Contains(log, x => x.Contains(LocalizationDB.StringFormat("{0}초 뒤 해킹이 발각됩니다!", 3)));   // the warning the hack sent
		}
	}
}
