using Xunit;

public class J65_TutorialTests
{
	[Fact]
	public void ClosingTheFirstLobbyEntrysNoticesWalksTheNewPlayerThroughTheCombatTrainingGuide()
	{
		using (new Play())
		{
			Play.Until(() => Play.Shown("UIL_NoticePopup/Texture_Notice") != null);
			Assert.Equal("1/2", Play.Text("UIL_NoticePopup/Label_Page"));
			Play.Press("UIL_NoticePopup/Btn_Next");
			Assert.Equal("2/2", Play.Text("UIL_NoticePopup/Label_Page"));
			Play.Wait(2);
			Assert.Null(Play.Shown("Tutorial"));

			Play.Press("UIL_NoticePopup/Button_Close");
			// The packs' and the first-purchase event's banners come next; the guide starts once they are closed.
			Play.Until(() => Play.Shown("UIL_EventBanner_Popup") != null);
			foreach (string banner in new[] { "Banner_LEAGUE_UP_HORSE", "Banner_LEAGUE_UP_ELEPHANT", "Banner_FIRST_IAP" })
			{
				Assert.Equal(banner, Play.Shown<UITexture>("UIL_EventBanner_Popup/Texture_Banner").mainTexture.name);
				Play.Press("UIL_EventBanner_Popup/Button_Close");
			}
			Play.Until(() => Play.Shown("Tutorial/StepObject/Step1/Btn_GameReady") != null);
			Assert.Null(Play.Shown("UIL_NoticePopup"));
			Assert.Equal(Play.Text("UIL_Lobby/Btn_GameReady/Label"), Play.Text("Tutorial/StepObject/Step1/Btn_GameReady/Label"));

			// Each focused button presses the screen's own and the guide goes on to the next.
			Play.Press("Tutorial/StepObject/Step1/Btn_GameReady");
			Play.Until(() => Play.Shown("UIL_GameReady") != null && Play.Shown("Tutorial/StepObject/Step2/UIL_Tab_02") != null);
			Play.Press("Tutorial/StepObject/Step2/UIL_Tab_02");
			Play.Until(() => Play.Shown("Tutorial/StepObject/Step3/Btn_Combat") != null);
			Play.Press("Tutorial/StepObject/Step3/Btn_Combat");
			Play.Until(() => Play.Shown("Tutorial") == null);
		}
	}

	// A player of a league that has the research guide, whose perks are still the ones the game gave: skipping the
	// combat training guide, the research guide points at the lab.
	[Fact]
	public void ThePlayerOfALeagueWithTheResearchGuideAndTheGivenPerksIsGuidedToTheLab()
	{
		using (new Play("Survivor", a => a.league = "RABBIT1"))
		{
			Play.Until(() => Play.Shown("UIL_NoticePopup/Texture_Notice") != null);
			Play.Press("UIL_NoticePopup/Button_Close");
			// The event banners come first.
			while (Play.Shown("UIL_EventBanner_Popup") != null || Play.Shown("Tutorial/StepObject/Step1/Btn_GameReady") == null)
			{
				Play.Until(() => Play.Shown("UIL_EventBanner_Popup") != null || Play.Shown("Tutorial/StepObject/Step1/Btn_GameReady") != null);
				if (Play.Shown("UIL_EventBanner_Popup") != null)
					Play.Press("UIL_EventBanner_Popup/Button_Close");
			}
			Play.Press("Tutorial/TutorialUI_TouchBackBG/TopRigth/BTN_Skip");
			Play.Until(() => Play.Shown("Tutorial/StepObject/Step1/BTN_Experiment") != null);
			Assert.Equal(LocalizationDB.Dynamic("Tutorial_Research_Perk_scene1_1_1"), Play.Text("Tutorial/TutorialUI_Dialogue/Label_Text"));
		}
	}
}
