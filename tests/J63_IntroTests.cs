using UnityEngine.SceneManagement;
using Xunit;

public class J63_IntroTests
{
	// The text of the label shown at the path, or null while it is not shown.
	public static string Label(string path)
	{
		return Play.Shown(path)?.GetComponent<UILabel>().text;
	}

	// A new guest goes through the intro: the first line, a choice, the nickname and its confirmation.
	public static void NameTheNewGuest(string nickname, string taken = null)
	{
		string line = LocalizationDB.Dynamic("눈을 떴구나. 여기는 루미아 섬이야.");
		Play.Until(() => Label("Dialogue/Scroll View/Label_Text") == line, 30 * Play.Second);
		Assert.Equal(LocalizationDB.Dynamic("Character/1/Name"), Play.Text("Dialogue/Label_Name"));
		Play.Wait(0.5f);
		Play.Press("ScenarioManager/Dialogue");
		Play.Until(() => Play.Shown<UIPanel>("ScenarioManager/Choices").alpha == 1f);
		Play.Press("Choices/Select_01");

		Play.Until(() => Play.Shown("PopUp/Input") != null);
		Assert.Equal(LocalizationDB.Dynamic("게임에서 사용할 이름을 정해주세요"), Play.Text("PopUp/Label_Desc"));
		if (taken != null)
		{
			// A name another player holds is refused, and the name is asked again.
			Play.Type("PopUp/Input", taken);
			Play.Press("PopUp/Btn_Left");
			Play.Until(() => Label("PopUp/Title/Label_Title") == LocalizationDB.Dynamic("존재하는 닉네임"));
			Play.Press("PopUp/Btn_Left");
			Play.Until(() => Play.Shown("PopUp/Input") != null);
		}
		Play.Type("PopUp/Input", nickname);
		Play.Press("PopUp/Btn_Left");
		Play.Until(() => Label("PopUp/Title/Label_Title") == LocalizationDB.Dynamic("닉네임 확인"));
		Assert.Null(Play.Shown("PopUp/Input"));
		Assert.Equal("", Play.Me.nickname);

		Play.Press("PopUp/Btn_Left");
	}

	[Fact]
	public void ANewGuestNamesThemselvesInTheIntroStoryAndGoesOnToThePrologue()
	{
		System.IO.TextWriter log = System.Console.Error;
		System.IO.StringWriter errors = new System.IO.StringWriter();
		System.Console.SetError(errors);
		using (new Play(null, a => Play.Server.SignUp(0, "other-Taken").nickname = "Taken"))
		{
			NameTheNewGuest("Newbie", "Taken");
			System.Console.SetError(log);
			Assert.DoesNotContain("Exception", errors.ToString());
			Play.Until(() => SceneManager.GetActiveScene().buildIndex == (int)AcE_GAMESCENE_TYPE.PrologueTutorial, 30 * Play.Second);
			Assert.Equal("Newbie", Play.Me.nickname);
			Assert.Equal("Newbie", AcSingleton<AcPlayerInfo>.Instance.p_user.nickname);
		}
	}
}
