using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class J64_PrologueTests
{
	static string Label(string path)
	{
		return J63_IntroTests.Label(path);
	}

	// The player's next move in the prologue, once no fight is playing out: a press on what the guide points at (once),
	// or a tap on through the character's line once it is written out.
	static void FollowTheGuide(ref GameObject pressed)
	{
		BattleManager.Sequence fight = BattleManager.Instance.GetSequence();
		if (fight == BattleManager.Sequence.Fighting || fight == BattleManager.Sequence.PostProcess)
			return;
		Transform cursor = Object.FindObjectsOfType<Transform>().FirstOrDefault(t => t.name == "CursorUI" && t.gameObject.activeInHierarchy && t.parent.parent?.parent?.name == "StepObject");
		if (cursor != null && cursor.parent.gameObject != pressed)
		{
			pressed = cursor.parent.gameObject;
			Play.Press("Tutorial/StepObject/" + cursor.parent.parent.name + "/" + cursor.parent.name);
		}
		else if (cursor == null && Play.Shown("Tutorial/TutorialUI_Dialogue")?.GetComponent<AcTutorialUI_Dialogue>().state == AcTutorialUI_Dialogue.State.TypeFinished)
			Play.Press("Tutorial/TutorialUI_TouchBackBG/BTN_TouchBG");
	}

	// After the intro the new guest plays the prologue's scripted match on the battle HUD: a guide points at the
	// search, the search finds an item, the guide points at taking it, and the prologue's character speaks; the guide
	// goes on through fights, crafting and the prologue's two stories, whose end brings the player to the lobby.
	[Fact]
	public void AfterTheIntroThePrologueGuidesTheFirstSearchAndTakeAndPlaysThroughToTheLobby()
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

			var stories = new System.Collections.Generic.List<string>();
			GameObject pressed = null;
			bool metInAFight = false;
			string[] option = null;
			System.Collections.Generic.List<string> log = null;
			for (int i = 0; i < 800 && SceneManager.GetActiveScene().buildIndex != (int)AcE_GAMESCENE_TYPE.LobbyScene; i++)
			{
				// Half a second, the story each frame plays kept.
				EngineLoop.RunUntil(() =>
				{
					string story = Naninovel.Engine.GetService<Naninovel.ScriptPlayer>()?.PlayedScript?.Name;
					if (story != null && !stories.Contains(story))
						stories.Add(story);
					return false;
				}, Play.Second / 2);
				FollowTheGuide(ref pressed);
				// The enemy met in a fight stands on the screen.
				metInAFight |= Play.Shown("BattleCharacter") != null && Ingame.inst?.game?.gameStatus == GameContext.IngameStatus.Battle;
				// The character info the guide opens shows the weapon's stats, the first of them the damage a hit takes off, and the
				// effects of the punch mastery's rank and the next.
				const string Info = "Ingame_CharInfo/Info/", Stat = Info + "AbilityInfo/Scroll/Wrap/Stat_0";
				if (option == null && Play.Shown(Stat) != null)
					option = new[] { Play.Text(Stat + "/Label_Name"), Play.Text(Stat + "/Label_Value"), Play.Text(Info + "SkillInfo/Obj_MasteryRank/Spr_CurrentRank/Pn_Scroll/Label_Effect"),
						Play.Text(Info + "SkillInfo/Obj_MasteryRank/Spr_NextRank/Pn_Scroll/Label_Effect") };
				// The log the game writes (its chat window, which the prologue keeps shut, holds it).
				if (log == null && Ingame.inst != null)
				{
					log = new System.Collections.Generic.List<string>();
					Ingame.inst.eventManager.OnActionLog += (type, message, emoji) => log.Add(message);
				}
			}
			Assert.Equal(new[] { "E01S06", "E01S11" }, stories);
			Assert.True(metInAFight);
			Assert.Equal(new[] { LocalizationDB.Dynamic("ItemOption/DMGED_BY_ONHIT"), "-6", LocalizationDB.Dynamic("rank_option/21"), LocalizationDB.Dynamic("rank_option/22") }, option);
			Assert.Contains(LocalizationDB.StringFormat("actionlog/notice/fuss", LocalizationDB.FieldName(4)), log);
			Assert.Contains(LocalizationDB.StringFormat("actionlog/notice/gunshot", LocalizationDB.FieldName(7)), log);
			Assert.DoesNotContain(option.Concat(log), x => x.Contains("ItemOption/") || x.Contains("rank_option/") || x.Contains("actionlog/"));
			Assert.Equal(LocalizationDB.Dynamic("Item/Name/11022"), Ingame.inst.player.GetEquipedFieldItem(BlackSurvival.Model.ItemType.WEAPON).ItemData.GetItemName());
			Play.Until(() => Play.Shown("UIL_Lobby") != null, 30 * Play.Second);
		}
	}
}
