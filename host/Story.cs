using System.Collections.Generic;
using System.Linq;

namespace Host
{
	// The story scene: a scenario script's stage (its manager with the fade, fog, choices, conversation, dialogue and
	// intro UIs), the door, the skip button and the shared popup (host/Battle.cs) under the camera; the stage is a prefab
	// that the scenes playing a scenario nest (the battle scene holds one for the single-play scenarios). The prefabs the scenario methods load, and the sound banks.
	public static partial class Scenes
	{
		static readonly string[] Story =
		{
			"Camera:Camera", "Camera/PopUp!<PopUp", "UI_Root:UIRoot",
			"UI_Root/Ingame_Door:DoorAnimationManager,Animator", "UI_Root/Ingame_Door/Label:UILabel",
			"UI_Root/SkipUI:SkipUI,UIPanel,BoxCollider2D", "UI_Root/ScenarioManager<ScenarioManager",
		};

		// The prologue plays on the battle scene's objects.
		static readonly string[] PrologueTutorial;

		static Scenes()
		{
			PrologueTutorial = Ingame;
		}

		// The prologue's story scripts the bundles hold (their text is the game's Resources).
		static readonly string[] PrologueStoryAssets = { "E01S06.nani", "E01S11.nani" };

		// The sound banks, for each voice the settings offer: the master bank's strings and a bank for each sound type
		// SoundTypeData.xml names.
		static readonly string[] SoundAssets = new[] { "Korean", "English", "Japanese" }
			.SelectMany(voice => new[] { "Master.strings", "AMB", "SFX", "Character", "Announce", "Monologue", "Monster", "Story" }
			.Select(bank => "BlackSurvival_Sound_" + voice + "_" + bank + ".bytes")).ToArray();

		static readonly Dictionary<string, string[]> StoryPrefabs = new Dictionary<string, string[]>
		{
			{ "ScenarioManager", new[] { ":Scenario.ScenarioManager", "ImgPool:ScreenCapture,UITexturePool", "ObjectPosition/Center ObjectPosition/Left ObjectPosition/Right",
				"Fog:ScenarioUI.FogUI,UIPanel", "Fog/Spr_Fog:UISprite",
				"Fade:ScenarioUI.FadeUI,UIPanel", "Fade/Spr_Fade Fade/Spr_EyeUpper Fade/Spr_EyeLower:UISprite",
				"Choices:ScenarioUI.ChoiceUI,UIPanel", "Choices.mAlpha=0", "Choices/Select_01 Choices/Select_02 Choices/Select_03:UIWidget,UIButton,BoxCollider2D",
				"Choices/Select_01/Label_Name Choices/Select_02/Label_Name Choices/Select_03/Label_Name:UILabel",
				"Choices/Select_01.onClick=Choices#Select1", "Choices/Select_02.onClick=Choices#Select2", "Choices/Select_03.onClick=Choices#Select3",
				"Conversation:ScenarioUI.ConversationUI,UIPanel,BoxCollider2D", "Conversation/Label_Name:UILabel", "Conversation/Spr_NameLine Conversation/Spr_Arrow:UISprite",
				"Conversation/Scroll%20View/Label_Text:UILabel,TypewriterEffect",
				"Dialogue:ScenarioUI.DialogueUI,UIPanel,BoxCollider2D", "Dialogue/Label_Name:UILabel", "Dialogue/Spr_CharProfile:UISprite", "Dialogue/Tex_CharProfile:UITexture",
				"Dialogue/Scroll%20View/Label_Text:UILabel,TypewriterEffect",
				"Intro:ScenarioUI.IntroUI,UIWidget", "Intro/Obj_Intro_Blood/Spr_Intro_Blood_1 Intro/Obj_Intro_Blood/Spr_Intro_Blood_2 Intro/Obj_Intro_Blood/Spr_Intro_Blood_3:UISprite",
				"Intro/Obj_Intro_Text/Label_Intro_Title:UILabel" } },
			{ "TutorialUI_Prologue", new[] { ":AcTutorialUI_Prologue,UIPanel", "CursorUI!:UISprite", "SystemMessageUI!", "SystemMessageUI/Label_SystemMessage:UILabel", "BlackScreenUI!:UISprite", "StepObject" } },
			{ "UIT_FadeInOut", new[] { ":AcUIT_FadeInOut,UIPanel", "Spr_Black:UISprite" } },
			{ "Tutorial_OP", new[] { ":AcTutorialOpening,Animator" } },
			{ "Advice", new[] { ":ScenarioUI.AdviceUI,UIPanel,BoxCollider2D", "Box:UISprite", "Box/Label:UILabel" } },
			{ "Explain", new[] { ":ScenarioUI.ExplainUI,UIPanel", "Box:UISprite", "Box/Label:UILabel" } },
			{ "Introduce", new[] { ":IntroduceUI,UIPanel,BoxCollider2D", "Character!/Label_Target Map!/Label_Target Item!/Label_Target:UILabel" } },
			{ "ClickBlock", new[] { ":UIPanel,BoxCollider2D" } },
			{ "Tutorial_Cursor", new[] { ":CursorUI,UIWidget,BoxCollider2D", "Box!:UISprite", "Label_Caption:UILabel", "Effect!" } },
			{ "Assert", new[] { ":ScenarioUI.AssertUI,UIPanel", "Health!:UISprite" } },
			{ "CreateNicknameUI", new[] { ":ScenarioUI.CreateNicknameUI", "Icon_Loading_Rotate:UISprite" } },
			{ "SupporterNadja", new[] { ":UIPanel", "Texture_Nadja:UITexture" } },
			{ "intro_MiniMap", new[] { ":UIPanel", "Texture_Map:UITexture" } },
			{ "EffectLabel", new[] { ":UILabel,TweenAlpha", "ShadowLabel:UILabel" } },
		};
	}
}
