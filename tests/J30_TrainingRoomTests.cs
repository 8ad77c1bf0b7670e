using UnityEngine;
using Xunit;
using static TestScene_testc;

public class J30_TrainingRoomTests
{
	[Fact]
	public void TrainingRoomOpensAsALobbyScreenWithItsFourModes()
	{
		EngineLoop.Reset();
		Lobby();
		GameObject prefab = TestScene_testa.Prefab("UIL_TrainingRoom");
		Path<UILabel>(prefab, "BTN_Back/Label");
		foreach (string mode in new[] { "Tutorial", "Practice", "Single", "Private" })
		{
			Path<UILabel>(prefab, "BTN_Mode" + mode + "/Label_Name");
			Path<UILabel>(prefab, "BTN_Mode" + mode + "/Label_Contents");
		}
		Path<UILabel>(prefab, "Label_Title");
		Path<UILabel>(prefab, "Label_SubTitle");
		prefab.AddComponent<AcUIL_TrainingRoom>();
		AcUIManager ui = AcSingleton<AcUIManager>.Instance;

		ui.ChangeScene(AcE_UI_SCENE.L_TrainingRoom);
		Assert.Equal(AcE_UI_SCENE.L_TrainingRoom, ui.p_curUIScene);
		AcUIL_TrainingRoom room = Object.FindObjectOfType<AcUIL_TrainingRoom>();
		Assert.True(room.gameObject.activeInHierarchy);
		Assert.Equal(LocalizationDB.Dynamic("훈련장"), Label(room, "Label_Title"));
		Assert.Equal(LocalizationDB.Dynamic("싱글대전"), Label(room, "BTN_ModeSingle/Label_Name"));
		Assert.Equal(LocalizationDB.Dynamic("친구들과 우정파괴 게임을 진행합니다(업적, 실험일지 조건 달성 불가능)"), Label(room, "BTN_ModePrivate/Label_Contents"));
		Assert.Equal(LocalizationDB.Dynamic("뒤로가기"), Label(room, "BTN_Back/Label"));
		Assert.NotNull(room.transform.Find("BTN_ModeTutorial").GetComponent<AcUIButton>());
	}
}
