using System.Collections.Generic;
using BlackSurvival.Model;
using Scenario;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class J62_ScenarioTests
{
	[Fact]
	public void AScriptRunsItsJobsInOrderThroughSwitchesConditionsAndWaitsThenLoadsTheNextScene()
	{
		EngineLoop.Reset();
		SceneManager.buildSceneNames = new List<string>(System.Enum.GetNames(typeof(AcE_GAMESCENE_TYPE)));
		ScenarioLoader.Instance.Clear();
		ScenarioLoader.Instance.AddScenario(new ScenarioInfo { id = "7", data =
			"<scenario><switch id='met' value='true'/><switch id='skipped' value='false'/>" +
			"<condition switch='skipped'><switch id='path' value='wrong'/></condition>" +
			"<condition switch='met'><wait ms='500'/><switch id='path' value='met'/></condition>" +
			"<dialogue name='Nadja' text='Wake up.'/>" +
			"<sceneLoad scene='LobbyScene'/></scenario>" });
		try
		{
			GameObject holder = TestScene_testd.ScenarioObject();
			GameObject dialogue = holder.transform.Find("Dialogue").gameObject;
			UILabel speaker = dialogue.transform.Find("Label_Name").GetComponent<UILabel>();
			UILabel line = dialogue.transform.Find("Scroll View/Label_Text").GetComponent<UILabel>();
			ScenarioManager manager = holder.AddComponent<ScenarioManager>();

			EngineLoop.Run(3);
			Assert.Equal("true", manager.GetSwitch("met"));
			Assert.Null(manager.GetSwitch("path"));
			EngineLoop.RunFor(0.4f);
			Assert.Null(manager.GetSwitch("path"));
			Assert.Equal((int)AcE_GAMESCENE_TYPE.StartScene, SceneManager.GetActiveScene().buildIndex);

			Assert.True(EngineLoop.RunUntil(() => manager.GetSwitch("path") != null, 60));
			Assert.Equal("met", manager.GetSwitch("path"));
			EngineLoop.RunFor(3f);
			Assert.Equal(LocalizationDB.Dynamic("Nadja"), speaker.text);
			Assert.Equal(LocalizationDB.Dynamic("Wake up."), line.text);
			Assert.Equal((int)AcE_GAMESCENE_TYPE.StartScene, SceneManager.GetActiveScene().buildIndex);

			dialogue.SendMessage("OnClick");
			Assert.True(EngineLoop.RunUntil(() => SceneManager.GetActiveScene().buildIndex == (int)AcE_GAMESCENE_TYPE.LobbyScene, 60));
		}
		finally
		{
			ScenarioLoader.Instance.Clear();
			EngineLoop.Reset();
		}
	}
}
