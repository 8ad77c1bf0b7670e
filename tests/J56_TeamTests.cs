using BlackSurvival.Model;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

public class J56_TeamTests
{
	[Fact]
	public void TeamMatchSeesItsMatesAndTheScoreNotificationFromItsSide()
	{
		EngineLoop.Reset();
		TestScene_testb.GameData();
		MyInfoData info = JsonConvert.DeserializeObject<MyInfoData>(
			"{\"mode\":" + (int)PlayMode.TEAM + ",\"userNum\":1,\"teamNumber\":2,\"scoreRed\":0,\"scoreBlue\":0," +
			"\"teamInven\":{\"items\":[]},\"fieldCharacter\":{\"nickname\":\"Me\",\"perkIdList\":[],\"skillStatusList\":[],\"characterAbility\":{\"level\":1}}," +
			"\"allInformations\":[{\"userNickname\":\"Me\",\"userNumber\":1,\"teamNumber\":2}," +
			"{\"userNickname\":\"Mate\",\"userNumber\":7,\"teamNumber\":2,\"health\":80,\"maxHealth\":120}," +
			"{\"userNickname\":\"Rival\",\"userNumber\":9,\"teamNumber\":1}]}");
		Ingame.Init(info);
		TeamGameContext team = Ingame.inst.game.Casting<TeamGameContext>();
		Assert.NotNull(team);
		Assert.True(team.IsMyTeamPlayer("Mate"));
		Assert.False(team.IsMyTeamPlayer("Rival"));

		int shownMine = -1, shownOther = -1;
		Ingame.inst.eventManager.OnUpdateTeamScore += (mine, other) => { shownMine = mine; shownOther = other; };
		Ingame_Socket socket = AcSingleton<AcNetworkManager>.Instance.CreateSocket("Ingame_Socket");
		socket.Notification(Ingame.inst.game.PlayMode, false);
		Assert.IsType<Team_Socket_Notification>(socket.notification);
		socket.EndSocketMessage(new WebSocketMessage { method = "updateTeamScore", json = "{\"param\":{\"scoreRed\":3,\"scoreBlue\":5}}" });

		Assert.Equal(5, team.GetMyTeamScore());
		Assert.Equal(3, team.GetOtherTeamScore());
		Assert.Equal(5, shownMine);
		Assert.Equal(3, shownOther);
	}
}
