using UnityEngine;
using Xunit;

public class J35_BattleSessionTests
{
	[Fact]
	public void RestrictFieldNotificationReachesItsHandlerAndUpdatesTheMatch()
	{
		EngineLoop.Reset();
		TestScene_testb.GameData();
		Ingame.InitScenario();
		Ingame.inst.player.AddHealth(50, 100);
		Ingame_Socket socket = AcSingleton<AcNetworkManager>.Instance.CreateSocket("Ingame_Socket");
		socket.Notification(PlayMode.NORMAL, false);
		Assert.IsType<Ingame_Socket_Notification>(socket.notification);

		socket.EndSocketMessage(new WebSocketMessage
		{
			method = "restrictField",
			json = "{\"param\":{\"restrictedFieldTypes\":[3,7],\"willRestrictFieldTypes\":[5],\"restrictionFieldStep\":2," +
				"\"isNight\":true,\"fieldRestrictRemainSec\":90,\"characterAbility\":{\"level\":4}," +
				"\"characterStatUpdate\":{\"health\":20,\"maxHealth\":10}}}"
		});

		Assert.True(Ingame.inst.game.IsNight);
		Assert.True(Ingame.inst.game.IsRestrictedField(7));
		Assert.False(Ingame.inst.game.IsRestrictedField(5));
		Assert.Equal(2, Ingame.inst.game.GetRestrictionFieldStep);
		Assert.Equal(4, Ingame.inst.player.ability.level);
		Assert.Equal(70f, Ingame.inst.player.GetHealth());
		Assert.Equal(110f, Ingame.inst.player.GetMaxHealth());
	}
}
