using BlackSurvival.Model;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

public class J45_SkillTests
{
	[Fact]
	public void DeactivatedNotificationStartsTheSkillCooltimeWhichRunsDownWithTheMatchClock()
	{
		EngineLoop.Reset();
		TestScene_testb.GameData();
		new GameObject("IngameProgress").AddComponent<IngameProgress>();
		Ingame.Init(JsonConvert.DeserializeObject<MyInfoData>(
			"{\"mode\":" + (int)PlayMode.NORMAL + ",\"userNum\":1,\"fieldCharacter\":{\"nickname\":\"Me\",\"characterClass\":1," +
			"\"perkIdList\":[],\"characterAbility\":{\"level\":1},\"skillStatusList\":[{\"skillId\":1012,\"isActivated\":true,\"remainDuration\":5,\"initialCoolTime\":30}]}}"));
		CharacterSkillContext combat = Ingame.inst.player.FindSkillContext(1012);
		Assert.NotNull(Ingame.inst.player.FindSkillContext(1011));
		Assert.True(combat.isActivate);

		Ingame_Socket socket = AcSingleton<AcNetworkManager>.Instance.CreateSocket("Ingame_Socket");
		socket.Notification(PlayMode.NORMAL, false);
		socket.EndSocketMessage(new WebSocketMessage
		{
			method = "specialtyDeactivated",
			json = "{\"param\":{\"skillId\":1012,\"skillStatus\":{\"skillId\":1012,\"remainCooltime\":30,\"initialCoolTime\":30}}}"
		});
		Assert.False(combat.isActivate);
		Assert.Equal(0f, combat.duration);
		Assert.Equal(30f, combat.cooltime);

		EngineLoop.RunFor(5f);
		Assert.Equal(25f, combat.cooltime, 1);
	}
}
