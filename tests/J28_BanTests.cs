using Xunit;

public class J28_BanTests
{
	// The season's bans the server holds show in the lobby's ban list.
	[Fact]
	public void TheBanListShowsTheModesAndThePlayersCharacterBannedThisSeason()
	{
		using (new Play("Survivor", me => { Play.Server.banModes.Add("RANK"); Play.Server.banCharacters.Add(1); }))
		{
			Play.Press("UIL_Lobby/Btn_Ban");
			Play.Wait(1);

			Assert.Equal("출전 제한 리스트", Play.Text("UIL_BanPopup/Label_Title"));
			Assert.Equal("랭킹전", Play.Text("UIL_BanPopup/Table/Mode/Label_ModeDesc"));
			Assert.Equal("나쟈", Play.Text("UIL_BanPopup/Table/Charater/Label_CharacterDesc"));
		}
	}
}
