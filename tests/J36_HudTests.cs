using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

public class J36_HudTests
{
	[Fact]
	public void HudShowsTheCharacterAndItsButtonsOpenPanelsTheMainColliderCloses()
	{
		using (new Play())
		{
			MatchState match = Play.IntoMatch();
			MatchPlayer me = match.Player(Play.Me.userNum);
			Assert.Equal("1", Play.Text("Basic/CharacterStatus/Container/LevelObject/Label_Level"));
			Assert.Equal(((int)me.Offence).ToString(), Play.Text("Basic/CharacterStatus/Container/StatBox/Label_AtkPoint"));
			Assert.Equal(((int)me.Defence).ToString(), Play.Text("Basic/CharacterStatus/Container/StatBox/Label_DfnPoint"));
			Assert.Equal(LocalizationDB.StringFormat("{0}명", match.Players.Count - 1), Play.Text("Basic/InfoCommand/Buttons/Btn_Alive/label"));

			Play.Press("Basic/ProfileObject");
			Assert.True(Ingame_Panel<Ingame_CharInfo>.inst.IsOpened());
			Assert.NotNull(Play.Shown("MainCollider"));
			Play.Press("MainCollider");
			Play.Wait(0.5f);
			Assert.False(Ingame_Panel<Ingame_CharInfo>.inst.IsOpened());
			Assert.Null(Play.Shown("MainCollider"));

			Play.Press("Basic/InfoCommand/Buttons/Btn_Alive");
			Play.Wait(0.5f);
			string[] listed = Play.Shown("Ingame_AliveList/ListScroll/Grid").GetComponentsInChildren<AliveListItem>()
				.Select(i => i.transform.Find("Table/Label_Name").GetComponent<UILabel>().text).ToArray();
			Assert.Equal(match.Players.Where(p => p != me).Select(p => p.Nickname).OrderBy(n => n), listed.OrderBy(n => n));
			Play.Press("MainCollider");
			Play.Wait(0.5f);
			Assert.False(Ingame_Panel<Ingame_AliveList>.inst.IsOpened());
		}
	}
}
