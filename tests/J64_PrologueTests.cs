using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class J64_PrologueTests
{
	[Fact]
	public void ThePrologueSetsUpTheScriptedMatchThenAfterTheOpeningPointsTheFirstSearch()
	{
		EngineLoop.Reset();
		SceneManager.buildSceneNames = new List<string>(System.Enum.GetNames(typeof(AcE_GAMESCENE_TYPE)));
		AcSingleton<AcResourceManager>.Instance.Init();
		TestScene_testa.Prefab("UIT_FadeInOut", typeof(UIPanel));
		TestScene_testa.Prefab("Tutorial_OP");
		TestScene_testa.Prefab("Basic_Lantern", typeof(LanternFX_PlayControl));
		GameObject touch = Resources.Load<GameObject>("TutorialUI_TouchBackBG");
		TestScene_testd.Child(touch, "TopRigth", typeof(UIAnchor), typeof(UIPanel));
		TestScene_testd.Child(touch, "BTN_TouchBG", typeof(UISprite));
		TestScene_testd.Child(touch, "BTN_Skip");
		TestScene_testa.Prefab("TutorialUI_TouchBackBG");
		GameObject prologue = Resources.Load<GameObject>("TutorialUI_Prologue");
		foreach (string child in new[] { "CursorUI", "SystemMessageUI", "BlackScreenUI", "StepObject" })
			TestScene_testb.Node(prologue.transform, child);
		TestScene_testb.Node(prologue.transform, "SystemMessageUI/Label_SystemMessage", typeof(UILabel));
		TestScene_testa.Prefab("TutorialUI_Prologue", typeof(UIPanel), typeof(AcTutorialUI_Prologue));

		TestScene_testb.GameData();
		GameDB.character.characters.Add(Newtonsoft.Json.JsonConvert.DeserializeObject<CharacterClassData>(
			"{\"characterClass\":4,\"defaultSkinCode\":1001,\"ability\":[{\"offence\":14,\"defence\":19,\"health\":139,\"maxHealth\":139,\"stamina\":104,\"maxStamina\":104,\"punchFamiliarity\":70}],\"skillIds\":[]}"));
		GameDB.fieldType = new FieldTypeDB(Newtonsoft.Json.JsonConvert.DeserializeObject<List<FieldTypeData>>(
			"[{\"code\":8,\"mapType\":\"LUMIA\"},{\"code\":16,\"mapType\":\"LUMIA\"},{\"code\":17,\"mapType\":\"LUMIA\"},{\"code\":18,\"mapType\":\"LUMIA\"}]"), new List<FieldRestrictionData>());
		GameDB.perk = new PerkDB(Newtonsoft.Json.JsonConvert.DeserializeObject<List<PerkData>>("[{\"id\":10001,\"level\":1},{\"id\":10101,\"level\":1},{\"id\":10201,\"level\":1}]"));
		AcTutorialManager tutorials = AcSingleton<AcTutorialManager>.Instance;
		tutorials.ResetDB();
		tutorials.isTutorial = true;
		Ingame.InitScenario();
		try
		{
			AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.PrologueTutorial);
			EngineLoop.Step();
			TestScene_testb.MainCollider();
			TestScene_testb.CastingUI();
			GameObject background = TestScene_testb.Inactive("BackGroundMap");
			TestScene_testb.Node(background.transform, "Background", typeof(UITexture));
			TestScene_testb.Active<BackGroundMapEffect>(background);
			Ingame_Basic hud = TestScene_testb.Basic();
			TestScene_testb.Node(hud.transform, "SearchCollider", typeof(BoxCollider2D), typeof(UIEventTrigger));
			TestScene_teste.MakeItem();
			TestScene_teste.ItemPopup();
			GameObject enemy = TestScene_testb.Inactive("Ingame_EnemyInfo", typeof(UIPanel));
			Transform enemyBG = TestScene_testb.Node(enemy.transform, "Anchor_R/Spr_MainBG").transform;
			foreach (string label in new[] { "Obj_Name/Label_Name", "Obj_Level/Label_Level", "Obj_Familiarity/Label_Type", "Obj_Familiarity/Label_MasteryRank" })
				TestScene_testb.Node(enemyBG, "Obj_EnemyInfo_Status/" + label, typeof(UILabel));
			foreach (string sprite in new[] { "Obj_Health/HealthResult", "Obj_Health/Health", "Obj_Name/ResearchResult" })
				TestScene_testb.Node(enemyBG, "Obj_EnemyInfo_Status/" + sprite, typeof(UISprite));
			TestScene_testb.Node(enemyBG, "Obj_EnemyInfo_Status/Obj_Slayer");
			TestScene_testb.Node(enemyBG, "StatusGrid", typeof(EnemyStatusGrid));
			TestScene_testb.Node(enemyBG, "StatusGridBg", typeof(UISprite));
			for (int i = 0; i < 6; i++)
			{
				TestScene_testb.Node(enemyBG, "Obj_ItemBox/Itembox_0" + i + "/Texture", typeof(UITexture));
				TestScene_testb.Node(enemyBG, "Obj_ItemBox/Itembox_0" + i + "/Sprite", typeof(UISprite));
				TestScene_testb.Node(enemyBG, "Obj_ItemBox/Itembox_0" + i + "/Spr_Rand", typeof(UISprite));
				TestScene_testb.Node(enemyBG, "Obj_ItemBox/Itembox_0" + i + "/Label", typeof(UILabel));
			}
			TestScene_testb.Active<Ingame_EnemyInfo>(enemy);
			GameObject icons = TestScene_testb.Inactive("PanelStatusIcon");
			TestScene_testb.Node(icons.transform, "Container/Grid", typeof(StatusIconGrid));
			TestScene_testb.Node(icons.transform, "Container/ToolTip", typeof(StatusIconTooltip));
			TestScene_testb.Active<PanelStatusIcon>(icons);

			EngineLoop.Step();
			TestScene_testb.EffectManager();
			new GameObject("AcGlobalObject").AddComponent<AcGlobalObject>();
			Assert.True(EngineLoop.RunUntil(() => tutorials.p_curTutorial != null, 10));
			Assert.Equal(3, tutorials.p_curTutorial.p_key);
			UILabel message = GameObject.Find("Tutorial").transform.Find("SystemMessageUI/Label_SystemMessage").GetComponent<UILabel>();
			Assert.Equal("14M-RFT04", Ingame.inst.player.fieldCharacter.userNickname);
			EngineLoop.RunFor(3.5f);
			Assert.Equal(LocalizationDB.Dynamic("ingame_guide_001"), message.text);
			Transform tutorial = GameObject.Find("Tutorial").transform;
			Transform status = hud.transform.Find("CharacterStatus/Container");
			UILabel stamina = status.Find("StaminaObject/Label_Point").GetComponent<UILabel>();
			Assert.Equal("110 / 139", status.Find("HealthObject/Label_Point").GetComponent<UILabel>().text);
			Assert.Equal("104 / 104", stamina.text);
			Assert.True(tutorial.Find("BlackScreenUI").gameObject.activeSelf);
			Transform search = tutorial.Find("StepObject/Step2/SearchCollider");
			Assert.True(search.GetComponent<BoxCollider2D>().enabled);
			Assert.True(search.Find("CursorUI").gameObject.activeSelf);

			search.gameObject.SendMessage("OnClick");
			EngineLoop.Run(3);
			Assert.Equal("101 / 104", stamina.text);
			Assert.False(tutorial.Find("BlackScreenUI").gameObject.activeSelf);
			Assert.False(message.gameObject.activeInHierarchy);
			Assert.False(search.Find("CursorUI").gameObject.activeSelf);
		}
		finally
		{
			tutorials.AllClear();
			tutorials.isTutorial = false;
			EngineLoop.Reset();
			TestScene_testb.GameData();
		}
	}
}
