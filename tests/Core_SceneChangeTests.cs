using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class Core_SceneChangeTests
{
	[Fact]
	public void SpectatorResultLeavesForTheStartSceneWhenNoSocketIsLeft()
	{
		EngineLoop.Reset();
		SceneManager.buildSceneNames.Clear();
		foreach (AcE_GAMESCENE_TYPE type in System.Enum.GetValues(typeof(AcE_GAMESCENE_TYPE)))
			SceneManager.buildSceneNames.Add(type.ToString());
		AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.Observer);
		EngineLoop.Step();
		Assert.True(AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.Observer));

		GameObject panel = new GameObject("Observer_Result", typeof(UIPanel));
		Observer_Result result = panel.AddComponent<Observer_Result>();
		result.OnClickLeft();
		EngineLoop.RunFor(0.6f);

		Assert.Equal(AcE_GAMESCENE_TYPE.StartScene, AcSingleton<AcGameManager>.Instance.p_currnetGameScene);
		Assert.Equal((int)AcE_GAMESCENE_TYPE.StartScene, SceneManager.GetActiveScene().buildIndex);
		Assert.True(panel == null);
	}
}
