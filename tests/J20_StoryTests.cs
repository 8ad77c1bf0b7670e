/*
 * Checks that a reached pass step's story reward plays its script and returns to the lobby without
 * logged exceptions. Standard error is redirected into a buffer for the whole run. The test seeds
 * a running episode at 500 points and takes step 5's free reward, which adds story "1_5" to the
 * account. Pressing the reward again, then confirming, loads the story scene. There the test
 * checks the Naninovel script's name and lines, waits for the lobby to come back, and then claims
 * step 4.
 */
using System;
using System.Linq;
using Naninovel;
using Newtonsoft.Json.Linq;
using UnityEngine.SceneManagement;
using Xunit;

public class J20_StoryTests
{
	[Fact]
	public void TheStoryRewardOfAReachedPassStepPlaysItsEpisodeInTheAglaiaStoryScene()
	{
		// The original stream is put back before the buffer is searched for "Exception".
		System.IO.TextWriter log = Console.Error;
		System.IO.StringWriter errors = new System.IO.StringWriter();
		Console.SetError(errors);
		using (new Play())
		{
			// The server holds a running episode whose points reach its last step.
			Play.Me.passes.Add(new JObject { ["episode"] = 1, ["point"] = 500, ["paid"] = false, ["status"] = 1, ["expireDtm"] = DateTime.Today.AddDays(30) });
			Play.Press("UIL_Lobby/Btn_APass/Btn_APass");
			string episode1 = "UIL_AglaiaPass_Archives/ScrollView/Grid/UIL_AglaiaPass_Archive_Item(Clone)0";
			// The episode's row is ready when it shows either its selected or its cleared sprite.
			Play.Until(() => Play.Shown(episode1 + "/Sprite_Selected") != null || Play.Shown(episode1 + "/Condition/Sprite_Bg_Clear") != null);
			Play.Press(episode1);
			string items = "UIL_AglaiaPass/Compensation/ScrollView/WrapContent/UIL_AglaiaPass_Item(Clone)";
			// Same row search as the pass tests' step helper, but it returns null instead of
			// throwing.
			Func<int, string> step = n => Enumerable.Range(0, 10).Select(i => items + i).FirstOrDefault(p => Play.Shown(p) != null && Play.Text(p + "/Label_Step") == n.ToString());
			Play.Until(() => step(5) != null);

			Play.Press(step(5) + "/Btn_FreeItem");
			Play.Until(() => Play.Shown(step(5) + "/Btn_FreeItem/Received") != null);
			Assert.Contains("1_5", Play.Me.stories);
			// Pressing a received story reward asks for confirmation before the story plays.
			Play.Press(step(5) + "/Btn_FreeItem");
			Play.Press("UIG_MessageBox/Button_OK");
			// The `?.` is there because the service may not exist before the engine starts.
			Play.Until(() => Engine.GetService<ScriptPlayer>()?.PlayedScript != null);
			Assert.Equal((int)AcE_GAMESCENE_TYPE.AglaiaStory, SceneManager.GetActiveScene().buildIndex);
			Script played = Engine.GetService<ScriptPlayer>().PlayedScript;
			Assert.Equal("E01S05", played.Name);
			Assert.Equal("@char Nadja", played.Lines[2]);
			Assert.Equal(LocalizationDB.Dynamic("Apass/Desc/1/5").Replace("\\n", "\n").Split('\n'), new[] { played.Lines[3], played.Lines[5] });

			// The script's last line ends the story and the game comes back to the pass's detail in the lobby.
			Assert.Equal("@endStory", played.Lines.Last());
			// Allows 30 seconds for the script to reach @endStory and for the lobby to come back.
			Play.Until(() => step(5) != null, 30 * Play.Second);
			Assert.Equal((int)AcE_GAMESCENE_TYPE.LobbyScene, SceneManager.GetActiveScene().buildIndex);
			Assert.Null(Engine.RootObject);

			// Back at the detail, another step's reward is taken.
			long gold = Play.Me.gold;
			Play.Press(step(4) + "/Btn_FreeItem");
			Play.Until(() => Play.Shown(step(4) + "/Btn_FreeItem/Received") != null);
			// Step 4's free reward pays 400 gold.
			Assert.Equal(gold + 400, Play.Me.gold);
			Console.SetError(log);
			Assert.DoesNotContain("Exception", errors.ToString());
		}
	}
}
