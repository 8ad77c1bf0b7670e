using System.Collections.Generic;
using System.Linq;

namespace Host
{
	// The story scene (a scenario script's stage: its manager with the fade, fog, choices, conversation, dialogue and
	// intro UIs, the door, and the shared popup under the camera) and the prefabs the scenario methods load.
	public static partial class Scenes
	{
		static readonly string[] Story =
		{
			"Camera:Camera", "UI_Root:UIRoot",
			"Camera/PopUp!:PopUpControl,FadeControl,UIPanel", "Camera/PopUp/Title Camera/PopUp/Sprite_Error",
			"Camera/PopUp/Label_Title Camera/PopUp/Label_Desc Camera/PopUp/Btn_Left/Label Camera/PopUp/Btn_Right/Label:UILabel",
			"Camera/PopUp/Input:UIInput", "Camera/PopUp/Input/Label:UILabel", "Camera/PopUp/Input.label=Camera/PopUp/Input/Label",
			"Camera/PopUp/Reward/Sprite_Icon Camera/PopUp/Price/Sprite_Icon:UISprite", "Camera/PopUp/Reward/Label Camera/PopUp/Price/Label:UILabel",
			"UI_Root/Ingame_Door:DoorAnimationManager,Animator", "UI_Root/Ingame_Door/Label:UILabel",
			"UI_Root/SkipUI:SkipUI,UIPanel,BoxCollider2D",
			"UI_Root/ScenarioManager:Scenario.ScenarioManager", "UI_Root/ScenarioManager/ImgPool:ScreenCapture,UITexturePool",
			"UI_Root/ScenarioManager/ObjectPosition/Center UI_Root/ScenarioManager/ObjectPosition/Left UI_Root/ScenarioManager/ObjectPosition/Right",
			"UI_Root/ScenarioManager/Fog:ScenarioUI.FogUI,UIPanel", "UI_Root/ScenarioManager/Fog/Spr_Fog:UISprite",
			"UI_Root/ScenarioManager/Fade:ScenarioUI.FadeUI,UIPanel", "UI_Root/ScenarioManager/Fade/Spr_Fade UI_Root/ScenarioManager/Fade/Spr_EyeUpper UI_Root/ScenarioManager/Fade/Spr_EyeLower:UISprite",
			"UI_Root/ScenarioManager/Choices:ScenarioUI.ChoiceUI,UIPanel", "UI_Root/ScenarioManager/Choices.mAlpha=0",
			"UI_Root/ScenarioManager/Choices/Select_01 UI_Root/ScenarioManager/Choices/Select_02 UI_Root/ScenarioManager/Choices/Select_03:UIWidget,UIButton,BoxCollider2D",
			"UI_Root/ScenarioManager/Choices/Select_01/Label_Name UI_Root/ScenarioManager/Choices/Select_02/Label_Name UI_Root/ScenarioManager/Choices/Select_03/Label_Name:UILabel",
			"UI_Root/ScenarioManager/Choices/Select_01.onClick=UI_Root/ScenarioManager/Choices#Select1", "UI_Root/ScenarioManager/Choices/Select_02.onClick=UI_Root/ScenarioManager/Choices#Select2",
			"UI_Root/ScenarioManager/Choices/Select_03.onClick=UI_Root/ScenarioManager/Choices#Select3",
			"UI_Root/ScenarioManager/Conversation:ScenarioUI.ConversationUI,UIPanel,BoxCollider2D", "UI_Root/ScenarioManager/Conversation/Label_Name:UILabel",
			"UI_Root/ScenarioManager/Conversation/Spr_NameLine UI_Root/ScenarioManager/Conversation/Spr_Arrow:UISprite", "UI_Root/ScenarioManager/Conversation/Scroll+View/Label_Text:UILabel,TypewriterEffect",
			"UI_Root/ScenarioManager/Dialogue:ScenarioUI.DialogueUI,UIPanel,BoxCollider2D", "UI_Root/ScenarioManager/Dialogue/Label_Name:UILabel", "UI_Root/ScenarioManager/Dialogue/Spr_CharProfile:UISprite",
			"UI_Root/ScenarioManager/Dialogue/Tex_CharProfile:UITexture", "UI_Root/ScenarioManager/Dialogue/Scroll+View/Label_Text:UILabel,TypewriterEffect",
			"UI_Root/ScenarioManager/Intro:ScenarioUI.IntroUI,UIWidget",
			"UI_Root/ScenarioManager/Intro/Obj_Intro_Blood/Spr_Intro_Blood_1 UI_Root/ScenarioManager/Intro/Obj_Intro_Blood/Spr_Intro_Blood_2 UI_Root/ScenarioManager/Intro/Obj_Intro_Blood/Spr_Intro_Blood_3:UISprite",
			"UI_Root/ScenarioManager/Intro/Obj_Intro_Text/Label_Intro_Title:UILabel",
		};

		// The sound banks, for each voice the settings offer: the master bank's strings and a bank for each sound type
		// SoundTypeData.xml names.
		static readonly string[] SoundAssets = new[] { "Korean", "English", "Japanese" }
			.SelectMany(voice => new[] { "Master.strings", "AMB", "SFX", "Character", "Announce", "Monologue", "Monster", "Story" }
			.Select(bank => "BlackSurvival_Sound_" + voice + "_" + bank + ".bytes")).ToArray();

		static readonly Dictionary<string, string[]> StoryPrefabs = new Dictionary<string, string[]>
		{
			{ "CreateNicknameUI", new[] { ":ScenarioUI.CreateNicknameUI", "Icon_Loading_Rotate:UISprite" } },
			{ "SupporterNadja", new[] { ":UIPanel", "Texture_Nadja:UITexture" } },
			{ "intro_MiniMap", new[] { ":UIPanel", "Texture_Map:UITexture" } },
			{ "EffectLabel", new[] { ":UILabel,TweenAlpha", "ShadowLabel:UILabel" } },
		};
	}
}
