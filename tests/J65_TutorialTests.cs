using System;
using Xunit;

public class J65_TutorialTests
{
	const string Step = "Tutorial/StepObject/", Line = "Tutorial/TutorialUI_Dialogue/Label_Text", Edit = "UIL_Experiment_Perk_Edit/Anchor_C/";

	static string T(string key)
	{
		return LocalizationDB.Dynamic(key);
	}

	static string Said()
	{
		return Play.Shown(Line)?.GetComponent<UILabel>().text;
	}

	static bool Typing()
	{
		return Play.Shown(Line)?.GetComponent<TypewriterEffect>().enabled == true;
	}

	// The player reads the guide's lines, touching the screen once each is typed out, till what it waits for is shown.
	static void Read(Func<bool> shown)
	{
		while (!shown())
		{
			Play.Until(() => shown() || Typing());
			Play.Until(() => shown() || !Typing());
			if (!shown())
				Play.Press("Tutorial/TutorialUI_TouchBackBG/BTN_TouchBG");
		}
	}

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
	// combat training guide, the research guide points at the lab, sells a preset and walks through its perks.
	[Fact]
	public void ThePlayerOfALeagueWithTheResearchGuideAndTheGivenPerksIsGuidedToTheLabAndThroughANewPresetsPerks()
	{
		using (new Play("Survivor", a => { a.league = "RABBIT1"; a.gold = 1000; }))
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

			// In the lab the guide sells a new preset at its empty slot; the server holds it.
			Read(() => Said() == T("Tutorial_Research_Perk_scene1_1_3"));
			Play.Press(Step + "Step1/BTN_Experiment");
			Read(() => Play.Shown(Step + "Step2/Item_01") != null);
			Play.Press(Step + "Step2/Item_01");
			Play.Until(() => Play.Shown(Step + "Step3/PurchasePopup/Button_Purchase") != null);
			Play.Press(Step + "Step3/PurchasePopup/Button_Purchase");
			Play.Until(() => Play.Shown(Step + "Step3/MessageBoxPopup/BTN_OK") != null);
			Assert.Equal(2, Play.Me.perkPresets.Count);
			Assert.Equal(0, Play.Me.gold);
			Play.Press(Step + "Step3/MessageBoxPopup/BTN_OK");

			// On the new preset's edit screen it goes on to the research field's choice and the first base perk's.
			Read(() => Play.Shown(Step + "Step5/LeftInfo/Button_PerkIcon") != null);
			Play.Press(Step + "Step5/LeftInfo/Button_PerkIcon");
			Read(() => Said() == T("Tutorial_Research_Perk_scene4_1_3"));
			Play.Press(Step + "Step6/UIL_Experiment_Perk_Edit_Select_Item(Clone)1");
			Read(() => Said() == T("Tutorial_Research_Perk_scene5_4_1"));
			Assert.Equal(T("Perk/2/Title_Main"), Play.Text(Edit + "LeftInfo/Label_PerkName"));
			Play.Press(Step + "Step8/Perk_Normal_1/Button_Icon");
			Play.Until(() => Play.Shown(Step + "Step9/UIL_Experiment_Perk_Edit_Select_Item") != null);
			Play.Press(Step + "Step9/UIL_Experiment_Perk_Edit_Select_Item");
			Play.Until(() => Play.Shown(Step + "Step10/Perk_Normal_2/Button_Icon") != null);
			Assert.Equal(T("Perk/201/Title_Normal"), Play.Text(Edit + "RightInfo/Perk_Normal_1/Label_Name"));

			// The second base perk is the same list's first item, pressed again: the preset is complete.
			Play.Press(Step + "Step10/Perk_Normal_2/Button_Icon");
			Play.Until(() => Play.Shown(Step + "Step11/UIL_Experiment_Perk_Edit_Select_Item") != null);
			Play.Press(Step + "Step11/UIL_Experiment_Perk_Edit_Select_Item");
			Play.Until(() => Said() == T("Tutorial_Research_Perk_scene6_1_1"));
			Assert.Equal(T("Perk/202/Title_Normal"), Play.Text(Edit + "RightInfo/Perk_Normal_2/Label_Name"));
		}
	}
}
