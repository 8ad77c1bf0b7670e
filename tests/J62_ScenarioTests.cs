using Xunit;

public class J62_ScenarioTests
{
	static string Label(string path)
	{
		return Play.Shown(path)?.GetComponent<UILabel>().text;
	}

	// The intro's script (scenario.json row 0) in the story scene: its dialogue waits for the player, its choice
	// sets a switch, and only the condition on that switch runs.
	[Fact]
	public void TheIntroScriptWaitsForTheDialogueAndBranchesOnThePlayersChoice()
	{
		using (new Play(null))
		{
			Play.Until(() => Label("Dialogue/Scroll View/Label_Text") == LocalizationDB.Dynamic("눈을 떴구나. 여기는 루미아 섬이야."), 30 * Play.Second);
			Play.Wait(2);
			Assert.NotEqual(1f, Play.Shown<UIPanel>("ScenarioManager/Choices").alpha);
			Play.Press("ScenarioManager/Dialogue");

			Play.Until(() => Play.Shown<UIPanel>("ScenarioManager/Choices").alpha == 1f);
			Assert.Equal(LocalizationDB.Dynamic("너는 누구야?"), Play.Text("Choices/Select_01/Label_Name"));
			Assert.Equal(LocalizationDB.Dynamic("여기서 나가야 해."), Play.Text("Choices/Select_02/Label_Name"));
			Play.Press("Choices/Select_02");

			Play.Until(() => Label("ScenarioManager/EffectLabel") == LocalizationDB.Dynamic("나가려면 먼저 살아남아야 해."));
			Play.Until(() => Play.Shown("PopUp/Input") != null);
			Assert.NotEqual(1f, Play.Shown<UIPanel>("ScenarioManager/Choices").alpha);
		}
	}
}
