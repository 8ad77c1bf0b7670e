using System.Linq;
using GameServer;
using Xunit;

public class J52_AliveListTests
{
	const string Rows = "Ingame_AliveList/ListScroll/Grid/UserListInfo_0";

	[Fact]
	public void TheAliveListShowsEveryRivalTheServerSeatedAndMutesOneForThePlayer()
	{
		using (new Play())
		{
			MatchState match = Play.IntoMatch();
			MatchPlayer me = match.Player(Play.Me.userNum);
			// A rival come to the player's area is met at the next search (as test hooks leave them) and run from.
			MatchPlayer met = match.Players.First(x => x.IsAI);
			met.FieldType = me.FieldType;
			me.Meeting = 1;
			Play.SearchUntilMet();
			Play.Press("Basic/CombatCommand/Button_03");
			Play.Until(() => Play.Shown("Basic/SearchCollider") != null);
			Play.Press("Basic/InfoCommand/Buttons/Btn_Alive");
			Play.Wait(0.5f);

			MatchPlayer[] rivals = match.Players.Where(x => x != me).ToArray();
			Assert.Equal(rivals.Select(x => x.Nickname).OrderBy(x => x), Enumerable.Range(1, rivals.Length).Select(i => Play.Text(Rows + i + "/Table/Label_Name")).OrderBy(x => x));
			Assert.Null(Play.Shown(Rows + (rivals.Length + 1)));
			Assert.Equal(LocalizationDB.StringFormat("{0}명 생존", rivals.Length), Play.Text("Ingame_AliveList/bg_top/classic/aliveCount"));
			// The rival met shows where, a moment ago; the others were never met.
			for (int i = 1; i <= rivals.Length; i++)
				Assert.Equal(Play.Text(Rows + i + "/Table/Label_Name") == met.Nickname ? LocalizationDB.StringFormat("조금전 [{1}]", 0, LocalizationDB.FieldName(me.FieldType))
					: LocalizationDB.Dynamic("만난적없음"), Play.Text(Rows + i + "/Label_Time"));
			MatchPlayer first = rivals.Single(x => x.Nickname == Play.Text(Rows + "1/Table/Label_Name"));
			Assert.Equal("Lv. " + first.Level, Play.Text(Rows + "1/Label_Level"));
			Assert.Equal("WeaponIcon_" + first.MasteryTypes[0], Play.Shown<UISprite>(Rows + "1/Icon_Mastery").spriteName);

			Play.Press(Rows + "1/Mute_Icon/Mute_Button");
			Play.Wait(0.2f);
			Assert.Equal(new[] { first.Nickname }, me.Muted);
			Assert.Equal("Ingame_Chat_Icon_Off", Play.Shown<UISprite>(Rows + "1/Mute_Icon").spriteName);

			// A reconnaissance spends one of the match's two, as the button counts.
			Assert.Equal(LocalizationDB.Dynamic("정찰") + "\n(2/2)", Play.Text("Ingame_AliveList/Btn_Reconnoiter/Label"));
			Play.Press("Ingame_AliveList/Btn_Reconnoiter");
			Play.Until(() => Play.Text("Ingame_AliveList/Btn_Reconnoiter/Label").EndsWith("(1/2)"));
			Assert.Equal(1, me.ReconCount);
		}
	}
}
