using UnityEngine.SceneManagement;
using Xunit;

public class J64_PrologueTests
{
	static string Label(string path)
	{
		return J63_IntroTests.Label(path);
	}

	// After the intro the new guest plays the prologue's scripted match on the battle HUD: a guide points at the
	// search, the search finds an item, the guide points at taking it, and the prologue's character speaks.
	[Fact]
	public void AfterTheIntroThePrologueGuidesTheFirstSearchAndTake()
	{
		using (new Play(null))
		{
			J63_IntroTests.NameTheNewGuest("Newbie");
			Play.Until(() => SceneManager.GetActiveScene().buildIndex == (int)AcE_GAMESCENE_TYPE.PrologueTutorial, 30 * Play.Second);
			Play.Until(() => Label("Tutorial/SystemMessageUI/Label_SystemMessage") == LocalizationDB.Dynamic("ingame_guide_001"), 30 * Play.Second);
			Assert.Equal("110 / 139", Play.Text("Basic/CharacterStatus/Container/HealthObject/Label_Point"));
			Assert.Equal("104 / 104", Play.Text("Basic/CharacterStatus/Container/StaminaObject/Label_Point"));
			Assert.NotNull(Play.Shown("Tutorial/StepObject/Step2/SearchCollider/CursorUI"));

			Play.Press("Tutorial/StepObject/Step2/SearchCollider");
			Play.Until(() => Label("Tutorial/SystemMessageUI/Label_SystemMessage") == LocalizationDB.Dynamic("ingame_guide_002"), 30 * Play.Second);
			Assert.Equal("101 / 104", Play.Text("Basic/CharacterStatus/Container/StaminaObject/Label_Point"));
			Assert.Contains(LocalizationDB.Dynamic("Item/Name/51013"), Play.Text("Ingame_ItemPopup/ItemFrameBasic/Label_Name"));
			Assert.NotNull(Play.Shown("Tutorial/StepObject/Step3/Btn_01/CursorUI"));

			Play.Press("Tutorial/StepObject/Step3/Btn_01");
			Play.Until(() => Label("Tutorial/TutorialUI_Dialogue/Label_Text") == LocalizationDB.Dynamic("speechbubble_char_hyunwoo_001"), 30 * Play.Second);
			Assert.Null(Play.Shown("Tutorial/SystemMessageUI"));
			Assert.Contains(LocalizationDB.Dynamic("Item/Name/51013"), Play.Text("Basic/Inventory/InvenScroll/Inven_03/Label_Name"));
		}
	}
}
