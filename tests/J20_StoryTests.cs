using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static TestScene_testc;

public class J20_StoryTests
{
	[Fact]
	public void EpisodeWithoutItsScriptIsToldInThePopupAndClosingItReturnsToTheLobbyScene()
	{
		EngineLoop.Reset();
		Lobby();
		new GameObject("GlobalObject").AddComponent<AcGlobalObject>();
		EngineLoop.Step();
		GameObject prefab = TestScene_testa.Prefab("UIL_AglaiaPass_Story_Popup");
		foreach (string label in new[] { "Label_Title", "Label_SubTitle", "Label_Desc" })
			Path<UILabel>(prefab, label);
		Path(prefab, "Button_Close");
		prefab.AddComponent<AcFadeControl>();
		prefab.AddComponent<AcUIL_AglaiaPassStoryPopup>();
		int loads = 0;
		UnityEngine.Events.UnityAction<Scene, LoadSceneMode> counted = (scene, mode) => loads++;
		SceneManager.sceneLoaded += counted;
		try
		{
			AcSingleton<AcAglaiaStoryManager>.Instance.StartAglaiaStory(2, 3);

			Assert.Equal(("E02S03.nani", 2, 3), AcSingleton<AcAglaiaStoryManager>.Instance.GetAglaiaStoryScriptName());
			AcUIL_AglaiaPassStoryPopup popup = AcSingleton<AcUIPopupManager>.Instance.p_aglaiaPassStory;
			Assert.True(popup.gameObject.activeSelf);
			Assert.Equal(LocalizationDB.Dynamic("Apass/Episode2/Title"), Label(popup, "Label_Title"));
			Assert.Equal(LocalizationDB.Dynamic("Apass/Title/2/3"), Label(popup, "Label_SubTitle"));
			Assert.Equal(LocalizationDB.Dynamic("Apass/Desc/2/3"), Label(popup, "Label_Desc"));
			Assert.Equal(0, loads);

			Click(popup, "Button_Close");
			Assert.True(EngineLoop.RunUntil(() => loads == 1, 120));
			Assert.Equal((int)AcE_GAMESCENE_TYPE.LobbyScene, SceneManager.GetActiveScene().buildIndex);
		}
		finally
		{
			SceneManager.sceneLoaded -= counted;
		}
	}
}
