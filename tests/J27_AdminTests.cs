using System.Linq;
using UnityEngine.SceneManagement;
using Xunit;

public class J27_AdminTests
{
	// An operator's account sees the operator's tools in the lobby; the skins it lacks come free, the currency top-up
	// adds to what the server holds, and resetting the account starts the game again as a new player.
	[Fact]
	public void AnOperatorGetsTheMissingSkinsFreeTopsUpTheCurrencyAndResetsTheAccount()
	{
		using (new Play("Survivor", me => { me.isAdmin = true; me.gem = 1000; }))
		{
			Play.Press("UIL_Lobby/Btn_Admin");
			Play.Wait(1);
			Play.Press("UIL_AdminPopup/Btn_Skins");
			Play.Until(() => Play.Shown("UIG_MessageBox") != null);
			Assert.Equal("상품 구매 성공\n", Play.Text("UIG_MessageBox/Label_Message"));
			Play.Press("UIG_MessageBox/Button_OK");
			Play.Until(() => Play.Shown("UIG_MessageBox") != null);
			Assert.Equal("미보유 스킨 구매 완료", Play.Text("UIG_MessageBox/Label_Message"));
			Assert.Contains(Play.Me.skins, s => (int)s["characterSkinType"] == 1002);
			Assert.Equal(1000, Play.Me.gem);

			Play.Press("UIG_MessageBox/Button_OK");
			Play.Press("UIL_AdminPopup/Btn_Currency");
			Play.Until(() => Play.Shown("UIG_MessageBox") != null);
			Assert.Equal("재화 충전 완료", Play.Text("UIG_MessageBox/Label_Message"));
			Assert.Equal(11000, Play.Me.gem);
			Assert.Equal(11000, AcSingleton<AcPlayerInfo>.Instance.p_user.gem);

			long operatorNum = Play.Me.userNum;
			Play.Press("UIG_MessageBox/Button_OK");
			Play.Press("UIL_AdminPopup/Btn_UserInit");
			Play.Press("UIG_MessageBox/Button_OK");
			Play.Until(() => Play.Shown("UIG_MessageBox") != null);
			Play.Press("UIG_MessageBox/Button_OK");
			Play.Until(() => SceneManager.GetActiveScene().buildIndex == (int)AcE_GAMESCENE_TYPE.Story, 60 * Play.Second);
			Assert.Null(Play.Server.Find(operatorNum));
			Assert.Equal(string.Empty, Play.Me.nickname);
		}
	}

	// The characters it lacks come free too; the operator's kill and revival of the active character change what the
	// server holds.
	[Fact]
	public void AnOperatorGetsTheMissingCharactersFreeAndKillsAndRevivesTheActiveCharacter()
	{
		using (new Play("Survivor", me => { me.isAdmin = true; me.gem = 1000; }))
		{
			Play.Press("UIL_Lobby/Btn_Admin");
			Play.Wait(1);
			Play.Press("UIL_AdminPopup/Btn_Characters");
			Play.Until(() => Play.Shown("UIG_MessageBox") != null);
			Assert.Equal("미보유 캐릭터 구매 완료", Play.Text("UIG_MessageBox/Label_Message"));
			Assert.Equal(4, Play.Me.characters.Count);
			Assert.Equal(1000, Play.Me.gem);
			Play.Press("UIG_MessageBox/Button_OK");
			Play.Press("UIL_AdminPopup/Btn_EnterDead");
			Play.Until(() => Play.Shown("UIG_MessageBox") != null && Play.Text("UIG_MessageBox/Label_Message") == "출전 캐릭 사망 완료");
			Assert.Equal("DEAD", (string)Play.Me.ActiveCharacter()["characterStatus"]);
			Play.Press("UIG_MessageBox/Button_OK");
			Play.Press("UIL_AdminPopup/Btn_EnterRevival");
			Play.Until(() => Play.Shown("UIG_MessageBox") != null && Play.Text("UIG_MessageBox/Label_Message") == "출전 캐릭 부활 완료");
			Assert.Equal("NORMAL", (string)Play.Me.ActiveCharacter()["characterStatus"]);

			// The quick league buttons and the league list move the account to the carnivore leagues they name.
			Play.Press("UIG_MessageBox/Button_OK");
			Play.Press("UIL_AdminPopup/Btn_LeagueWolf");
			Play.Until(() => Play.Shown("UIG_MessageBox") != null);
			Assert.Equal("늑대로 리그 변경 완료.", Play.Text("UIG_MessageBox/Label_Message"));
			Assert.Equal("WOLF1", Play.Me.league);
			Play.Press("UIG_MessageBox/Button_OK");
			Play.Press("UIL_AdminPopup/Btn_LeagueLion");
			Play.Until(() => Play.Shown("UIG_MessageBox") != null);
			Assert.Equal("LION1", Play.Me.league);
			Play.Press("UIG_MessageBox/Button_OK");
			Play.Choose("UIL_AdminPopup/Combo_League", "늑대");
			Play.Until(() => Play.Shown("UIG_MessageBox") != null);
			Assert.Equal("WOLF1", Play.Me.league);

			// The list names every league, the unplaced one and the herbivore leagues' levels too (a league with two names twice);
			// choosing the unplaced one or a level moves the account there (the unplaced one no currency top-up).
			string[] names = { "배치 전", "쥐", "쥐", "토끼", "토끼", "토끼", "토끼", "말", "코끼리", "코끼리", "여우", "여우", "여우", "늑대", "늑대", "사자", "사자", "곰", "용" };
			foreach ((int choice, string held) in new[] { (0, "NONE"), (2, "League_4"), (3, "League_5"), (6, "League_9"), (7, "League_10"), (9, "League_24") })
			{
				Play.Press("UIG_MessageBox/Button_OK");
				Play.Press("UIL_AdminPopup/Combo_League/Btn_SeletedBox");
				AcUIComboBoxInfo[] leagues = Play.Shown("UIL_AdminPopup/Combo_League").GetComponentsInChildren<AcUIComboBoxInfo>();
				Assert.Equal(names, leagues.Select(x => x.GetComponentInChildren<UILabel>().text));
				Play.Press(leagues[choice].gameObject);
				Play.Until(() => Play.Shown("UIG_MessageBox") != null);
				Assert.Equal(names[choice] + "로 리그 변경 완료.", Play.Text("UIG_MessageBox/Label_Message"));
				Assert.Equal(held, Play.Me.league);
			}
			Assert.Equal(1000, Play.Me.gem);

			// The lion league's points, its top, are the lion league wherever the game reads a league from points: the profile's best league.
			Play.Press("UIG_MessageBox/Button_OK");
			Play.Press("UIL_AdminPopup/Btn_LeagueLion");
			Play.Until(() => Play.Shown("UIG_MessageBox") != null);
			Play.Press("UIG_MessageBox/Button_OK");
			Play.Press("UIL_AdminPopup/Button_Close");
			Play.Press("UIL_LobbyGlobalUI/NaviBar/Btn_Profile");
			string best = "UIL_Profile/Part_Profile/Grid_RecordItem/UIL_Profile_RecordItem/Label_Count";
			Play.Until(() => Play.Shown(best) != null && Play.Text(best) != string.Empty);
			Assert.Equal("사자", Play.Text(best));
		}
	}
}
