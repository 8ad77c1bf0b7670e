using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

public class J57_TeamAlertTests
{
	// The player holds the alert toggle, drags the pointer this far from it (world units) and lets go.
	static void PickAlert(float dx, float dy)
	{
		Vector3 toggle = Camera.main.WorldToScreenPoint(Play.Shown("PanelAllTeamPlayers/Toggle").transform.position);
		Input.SetMousePosition(toggle + new Vector3(dx, dy) * Screen.height / 2);
		Play.Hold("PanelAllTeamPlayers/Toggle", 0.3f);
		Play.Wait(0.5f);
	}

	[Fact]
	public void TheHelpCornerOfTheAlertToggleTellsTheTeamAndShowsThePlayersOwnAlert()
	{
		using (new Play())
		{
			MatchState match = J56_TeamTests.IntoTeamMatch();
			MatchPlayer me = match.Player(Play.Me.userNum);
			PickAlert(-0.3f, 0.1f);
			Assert.Equal((int)TeamAlertType.Help, (int)me.Alerts.Single()["alertType"]);
			Assert.Equal(LocalizationDB.Dynamic("도와줘"), Play.Text("PanelAllTeamPlayers/MyTeamAlert/Alert_01/Label_Desc"));

			PickAlert(0.02f, 0.02f);   // let go on the toggle itself: no alert
			Assert.Single(me.Alerts);
			PickAlert(0.3f, -0.1f);
			Assert.Equal((int)TeamAlertType.Monster, (int)me.Alerts.Last()["alertType"]);
			Assert.Equal(LocalizationDB.Dynamic("여기 야생동물이 있어!"), Play.Text("PanelAllTeamPlayers/MyTeamAlert/Alert_01/Label_Desc"));
		}
	}
}
