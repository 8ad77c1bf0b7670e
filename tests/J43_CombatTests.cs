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
			// Character 4, its gloves in hand.
			Play.PlayAs(4);
			MatchState match = Play.IntoMatch();
			MatchPlayer me = match.Player(Play.Me.userNum);
			Play.Press("Basic/FieldCommand/Button_03");
			Play.Until(() => me.Stance == 2);

			SearchUntilMet();
			MatchMonster monster = match.Monsters.Single(x => x.FieldType == me.FieldType);
			Assert.Equal(LocalizationDB.Dynamic("Monster/" + monster.Class + "/Name"), Play.Text(Enemy + "Obj_Name/Label_Name"));
			// The animal's battle word reads in words, not its key.
			Play.Until(() => Play.Shown("BattleCharacter/BattleWord_AppearChar") != null);
			Assert.Equal(LocalizationDB.Dynamic("Monster/" + monster.Class + "/Watchword"), Play.Text("BattleCharacter/BattleWord_AppearChar/Label_BattleWord"));
			Assert.DoesNotContain("Watchword", Play.Text("BattleCharacter/BattleWord_AppearChar/Label_BattleWord"));
			Play.Press("Basic/CombatCommand/Button_01");
			Play.Wait(0.5f);
			Assert.True(monster.Health < monster.MaxHealth);
			Assert.Equal(((int)(monster.MaxHealth - monster.Health)).ToString(), Play.Text("DamageEffect/Attack/Label_Damage"));
			// The blow counts the attack the HUD shows, the gloves' with the character's.
			Assert.Equal(int.Parse(Play.Text("Basic/CharacterStatus/Container/StatBox/Label_AtkPoint")) - monster.Defence, monster.MaxHealth - monster.Health);
			Play.Wait(3);
			Assert.True(me.Health < me.MaxHealth);
			Assert.Equal(me.Health + " / " + me.MaxHealth, Play.Text("Basic/CharacterStatus/Container/HealthObject/Label_Point"));
			Assert.NotNull(Play.Shown("Basic/SearchCollider"));

			// The last two rivals standing, worn down, come to the player's area. The log names the weapon the player kills
			// the first with.
			MatchPlayer[] rivals = match.Players.Where(x => x.IsAI).Take(2).ToArray();
			foreach (MatchPlayer other in match.Players.Where(x => x.IsAI && !rivals.Contains(x)))
				other.Dead = true;
			foreach (MatchPlayer worn in rivals)
			{
				worn.FieldType = me.FieldType;
				worn.Health = 1;
			}
			SearchUntilMet();
			MatchPlayer rival = rivals.Single(x => x.Nickname == Play.Text(Enemy + "Obj_Name/Label_Name"));
			Play.Press("Basic/CombatCommand/Button_01");
			Play.Until(() => rival.Dead && Ingame.inst.game.gameStatus == GameContext.IngameStatus.Idle, 10 * Play.Second);
			Play.Press("MainCollider");   // a tap beside leaves the corpse, and the answer closes what is open
			Play.Until(() => me.Corpse == null);
			Play.Wait(0.2f);
			Play.Press("Basic/InfoCommand/Buttons/Btn_Chat");
			Play.Wait(0.5f);
			string weapon = LocalizationDB.Dynamic("Item/Name/" + me.Equipment[MatchState.WEAPON].Item);
			Assert.Contains(Play.Shown("Ingame_Chat/Panel_Chat/WrapContent").GetComponentsInChildren<UILabel>(), x => x.text.Contains(rival.Nickname) && x.text.Contains(weapon));
			Play.Key(UnityEngine.KeyCode.Escape);

			rival = rivals.Single(x => !x.Dead);
			SearchUntilMet();
			Assert.Equal(rival.Nickname, Play.Text(Enemy + "Obj_Name/Label_Name"));
			Play.Press("Basic/CombatCommand/Button_01");
			Play.Until(() => Play.Shown("GameWinEffect/Message") != null, 10 * Play.Second);
			// The win's reason reads as a text, not its key.
			Play.Until(() => !string.IsNullOrEmpty(Play.Text("GameWinEffect/Comment")));
			Assert.DoesNotContain("우승_", Play.Text("GameWinEffect/Comment"));
			Assert.True(rival.Dead);
			Assert.Equal(0, rival.Health);
			Assert.True(match.Ended);
			Assert.Equal(1, me.Rank);
			Assert.Equal(2, me.Kills);
		}
	}

	// A friend who set its watchword joins the player's private room by its code and comes to the player's area: met, the
	// battle word above it is its watchword.
	[Fact]
	public void ARivalPlayerMetSpeaksItsOwnWatchword()
	{
		using (new Play())
		{
			Play.PrivateRoom();
			OtherPlayer friend = Play.Join(1)[0];
			friend.Account.watchword = "Nobody leaves this island.";
			MatchState match = Play.StartRoom(friend);
			MatchPlayer me = match.Player(Play.Me.userNum);
			friend.GoTo(me.FieldType);
			Play.Press("Basic/FieldCommand/Button_03");
			Play.Until(() => me.Stance == 2);
			SearchUntilMet();
			Assert.Equal(friend.Account.nickname, Play.Text(Enemy + "Obj_Name/Label_Name"));
			Play.Until(() => Play.Shown("BattleCharacter/BattleWord_AppearChar") != null);
			Assert.Equal(friend.Account.watchword, Play.Text("BattleCharacter/BattleWord_AppearChar/Label_BattleWord"));
		}
	}
}
