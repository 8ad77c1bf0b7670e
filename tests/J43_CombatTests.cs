using System.Linq;
using GameServer;
using Xunit;

public class J43_CombatTests
{
	const string Enemy = "Ingame_EnemyInfo/Anchor_R/Spr_MainBG/Obj_EnemyInfo_Status/";

	static void SearchUntilMet()
	{
		Play.SearchUntilMet();
		Assert.Equal(GameContext.IngameStatus.Battle, Ingame.inst.game.gameStatus);
	}

	[Fact]
	public void SearchMeetsAnAnimalWhoseHealthFallsByTheDamageShownAndKillingTheLastRivalWins()
	{
		using (new Play())
		{
			MatchState match = Play.IntoMatch();
			MatchPlayer me = match.Player(Play.Me.userNum);
			Play.Press("Basic/FieldCommand/Button_03");
			Play.Until(() => me.Stance == 2);

			SearchUntilMet();
			MatchMonster monster = match.Monsters.Single(x => x.FieldType == me.FieldType);
			Assert.Equal(LocalizationDB.Dynamic("Monster/" + monster.Class + "/Name"), Play.Text(Enemy + "Obj_Name/Label_Name"));
			Play.Press("Basic/CombatCommand/Button_01");
			Play.Wait(0.5f);
			Assert.True(monster.Health < monster.MaxHealth);
			Assert.Equal(((int)(monster.MaxHealth - monster.Health)).ToString(), Play.Text("DamageEffect/Attack/Label_Damage"));
			Play.Wait(3);
			Assert.True(me.Health < me.MaxHealth);
			Assert.Equal(me.Health + " / " + me.MaxHealth, Play.Text("Basic/CharacterStatus/Container/HealthObject/Label_Point"));
			Assert.NotNull(Play.Shown("Basic/SearchCollider"));

			// The last rival standing, worn down, comes to the player's area.
			MatchPlayer rival = match.Players.First(x => x.IsAI);
			foreach (MatchPlayer other in match.Players.Where(x => x.IsAI && x != rival))
				other.Dead = true;
			rival.FieldType = me.FieldType;
			rival.Health = 1;
			SearchUntilMet();
			Assert.Equal(rival.Nickname, Play.Text(Enemy + "Obj_Name/Label_Name"));
			Play.Press("Basic/CombatCommand/Button_01");
			Play.Until(() => Play.Shown("GameWinEffect/Message") != null, 10 * Play.Second);
			Assert.True(rival.Dead);
			Assert.Equal(0, rival.Health);
			Assert.True(match.Ended);
			Assert.Equal(1, me.Rank);
			Assert.Equal(1, me.Kills);
		}
	}
}
