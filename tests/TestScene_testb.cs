using System;
using UnityEngine;

// Scene objects of the battle scene as its prefabs hold them: named children with their components.
public static class TestScene_testb
{
	// The game tables as the start scene loads them (the shipped GameData files the server serves).
	public static void GameData()
	{
		Newtonsoft.Json.Linq.JObject tables = new Newtonsoft.Json.Linq.JObject();
		foreach (string file in System.IO.Directory.GetFiles(System.IO.Path.Combine(AppContext.BaseDirectory, "GameData"), "*.json"))
		{
			string name = System.IO.Path.GetFileNameWithoutExtension(file);
			if (name != "text")
				tables[name] = Newtonsoft.Json.Linq.JToken.Parse(System.IO.File.ReadAllText(file));
		}
		GameDB.Load(tables);
	}

	// The fields of a fighter with a blade in hand, as the server sends them.
	public const string ArmedFighter = ",\"characterClass\":1,\"activeCharacterSkinType\":1001,\"myWeaponType\":\"BLADE\",\"weaponVeteranGrades\":[{\"weaponType\":\"BLADE\",\"baseFamiliarity\":60}]," +
		"\"equipments\":{\"equips\":{\"1\":{\"item\":101,\"quantity\":1}}}";

	// A solo match as the startGame notification starts it (Ingame.Init with the server's MyInfoData).
	public static void SoloMatch(string fieldCharacter = "", string match = "")
	{
		GameData();
		Ingame.Init(Newtonsoft.Json.JsonConvert.DeserializeObject<BlackSurvival.Model.MyInfoData>(
			"{\"mode\":" + (int)PlayMode.NORMAL + ",\"userNum\":1,\"fieldCharacter\":{\"nickname\":\"Me\",\"perkIdList\":[],\"skillStatusList\":[]," +
			"\"characterAbility\":{\"level\":1},\"inventory\":{\"capacity\":6}" + fieldCharacter + "}" + match + "}"));
	}

	// Makes (or finds) the child at a slash path under parent and gives the last one the components.
	public static GameObject Node(Transform parent, string path, params Type[] components)
	{
		Transform at = parent;
		foreach (string name in path.Split('/'))
		{
			Transform next = at.Find(name);
			if (next == null)
			{
				next = new GameObject(name).transform;
				next.SetParent(at, false);
			}
			at = next;
		}
		foreach (Type type in components)
		{
			if (System.Array.Find(at.GetComponents<Component>(), c => type.IsInstanceOfType(c)) == null)
				at.gameObject.AddComponent(type);
		}
		return at.gameObject;
	}

	// An inactive object: the caller builds its children and serialized fields, then activates it (Awake runs then).
	public static GameObject Inactive(string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		foreach (Type type in components)
			go.AddComponent(type);
		return go;
	}

	public static T Active<T>(GameObject go, Action<T> fields = null) where T : Component
	{
		T component = go.GetComponent<T>() ?? go.AddComponent<T>();
		fields?.Invoke(component);
		go.SetActive(true);
		return component;
	}

	public static EffectManager EffectManager()
	{
		GameObject go = Inactive("EffectManager", typeof(UIPanel));
		Transform root = go.transform;
		Transform high = Node(root, "HighDepth", typeof(UIPanel)).transform;
		Node(high, "Effect_Kill", typeof(Animator));
		Node(high, "Effect_Kill/KillCount/1", typeof(UISprite));
		Node(high, "Effect_Kill/KillCount/10", typeof(UISprite));
		Node(high, "Effect_Assist", typeof(Animator));
		Node(high, "Exhaust");
		Node(high, "LevelUp", typeof(UISprite), typeof(UISpriteAnimation));
		Node(high, "Rest_HP").SetActive(false);
		Node(high, "Rest_ST").SetActive(false);
		Node(high, "FindItem", typeof(FindItemEffect));
		Node(high, "StatTwinkle");
		Node(high, "StatAtkArrow", typeof(UISpriteAnimation));
		Node(high, "StatDfnArrow", typeof(UISpriteAnimation));
		Node(root, "Battle_Apear", typeof(UILabel));
		Node(root, "Battle_Apear_BG", typeof(UISprite));
		Node(root, "Trap/Attack_Trap");
		Node(root, "Battle_Hit", typeof(UISprite));
		Node(root, "ExpCoin", typeof(ExpEffect));
		Node(root, "Eat/Eat_HP", typeof(ParticleSystem));
		Node(root, "Eat/Eat_ST", typeof(ParticleSystem));
		GameObject particles = Node(root, "Particles", typeof(ParticleScaleManager));
		return Active<EffectManager>(go, e => { e.HighDepthTransform = high; e.particle_trans = particles; });
	}

	// A skin renderer with its skin and overlay textures (eight pieces each), as the prefabs hold it.
	public static SkinRenderer Skin(Transform parent, string path)
	{
		GameObject skin = Node(parent, path);
		UITexture skinTexture = Node(skin.transform, "Texture_Skin", typeof(UITexture)).GetComponent<UITexture>();
		UITexture overlay = Node(skin.transform, "Texture_Overlay", typeof(UITexture), typeof(TweenAlpha)).GetComponent<UITexture>();
		for (int i = 0; i < 8; i++)
		{
			Node(skinTexture.transform, "SubTex_" + i, typeof(UITexture));
			Node(overlay.transform, "SubTex_" + i, typeof(UITexture));
		}
		SkinRenderer renderer = skin.AddComponent<SkinRenderer>();
		Set(renderer, "textureSkin", skinTexture);
		Set(renderer, "textureOverlay", overlay);
		return renderer;
	}

	public static CastingUI CastingUI()
	{
		GameObject go = Inactive("CastingUI", typeof(UIWidget), typeof(TweenAlpha));
		foreach (string label in new[] { "Label_Title", "Label_Time" })
			Node(go.transform, label, typeof(UILabel));
		foreach (string sprite in new[] { "Sprite_Icon", "ProgressCircle", "MaskPanel/Potential_Sprite" })
			Node(go.transform, sprite, typeof(UISprite));
		Node(go.transform, "Texture_Icon", typeof(UITexture));
		Node(go.transform, "collider");
		return Active<CastingUI>(go);
	}

	public static Ingame_MainCollider MainCollider()
	{
		return Active<Ingame_MainCollider>(Inactive("MainCollider"));
	}

	private static T SkillButton<T>(Transform parent, string path) where T : SkillButton
	{
		GameObject go = Node(parent, path, typeof(UISprite), typeof(ArchTweenButton), typeof(BoxCollider2D));
		T button = go.AddComponent<T>();
		button.button = go.GetComponent<ArchTweenButton>();
		button.buttonCollider = go.GetComponent<BoxCollider2D>();
		button.icon = Node(go.transform, "Icon", typeof(UISprite)).GetComponent<UISprite>();
		button.cover = Node(go.transform, "Cover", typeof(UISprite)).GetComponent<UISprite>();
		button.cooltime = Node(go.transform, "Label_Cooltime", typeof(UILabel)).GetComponent<UILabel>();
		button.skillName = Node(go.transform, "Label_Name", typeof(UILabel)).GetComponent<UILabel>();
		return button;
	}

	private static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).SetValue(target, value);
	}

	// The scene's main camera, under which the panels are looked up.
	public static Transform MainCamera()
	{
		GameObject camera = new GameObject("Camera", typeof(Camera));
		camera.tag = "MainCamera";
		return camera.transform;
	}

	// The battle HUD (Ingame_Basic) under the scene's camera, with the inventory rotation it drives.
	public static Ingame_Basic Basic()
	{
		GameObject rotate = Inactive("InventoryRotate", typeof(BoxCollider2D));
		Node(rotate.transform, "InvenScroll");
		Active<InventoryRotate>(rotate);

		GameObject blood = Inactive("BloodEffect", typeof(UIPanel));
		Node(blood.transform, "Blood", typeof(UIWidget));
		Active<BloodEffect>(blood);

		Transform camera = MainCamera();
		GameObject go = Inactive("Basic", typeof(UIPanel));
		go.transform.SetParent(camera, false);
		Transform t = go.transform;
		Node(t, "InfoCommand", typeof(UIWidget));
		Node(t, "InfoCommand/LeftTime/Label_Time", typeof(UILabel));
		Node(t, "InfoCommand/LeftTime/Label_Place", typeof(UILabel));
		Node(t, "InfoCommand/LeftTime/SrirenIcon", typeof(UISprite));
		foreach (string button in new[] { "InfoCommand/Buttons/Btn_Chat", "InfoCommand/Buttons/Btn_Alive", "InfoCommand/Buttons/Emoji/Btn_Emoji", "InfoCommand/Btn_Team", "InfoCommand/Btn_Navi" })
			Node(t, button, typeof(UISprite), typeof(ArchTweenButton));
		Node(t, "InfoCommand/Buttons/Btn_Alive/label", typeof(UILabel));
		Node(t, "SearchCollider");
		GameObject score = Node(t, "TeamScore");
		TeamScore teamScore = score.AddComponent<TeamScore>();
		teamScore.goalScore = Node(score.transform, "Goal", typeof(UILabel)).GetComponent<UILabel>();
		teamScore.myTeamScore = Node(score.transform, "Mine", typeof(UILabel)).GetComponent<UILabel>();
		teamScore.otherTeamScore = Node(score.transform, "Other", typeof(UILabel)).GetComponent<UILabel>();
		teamScore.myTeamMark = Node(score.transform, "MineMark", typeof(UISprite)).GetComponent<UISprite>();
		teamScore.otherTeamMark = Node(score.transform, "OtherMark", typeof(UISprite)).GetComponent<UISprite>();
		foreach (string label in new[] { "TeamBuff/desc", "TeamBuff/atk/desc", "TeamBuff/def/desc", "TeamDesc/desc" })
			Node(t, label, typeof(UILabel));
		Node(t, "TeamTagSlayer");
		Node(t, "TeamPlayers");
		Node(t, "TreetNavigator");

		Node(t, "CharacterStatus", typeof(UIWidget), typeof(TweenAlpha));
		Transform status = Node(t, "CharacterStatus/Container").transform;
		Node(status, "LevelObject/Label_Level", typeof(UILabel));
		Node(status, "ExpObject", typeof(UIProgressBar));
		Node(status, "StatBox/Label_AtkPoint", typeof(UILabel));
		Node(status, "StatBox/Label_DfnPoint", typeof(UILabel));
		Node(status, "MasteryBox/Bg_MasteryType/Spr_MasteryType", typeof(UISprite));
		Node(status, "MasteryBox/Obj_MasteryExp", typeof(UIProgressBar));
		MasteryUI mastery = Node(status, "MasteryBox/Obj_Rank").AddComponent<MasteryUI>();
		mastery.mainRank = Node(mastery.transform, "Main", typeof(UISprite), typeof(Animator)).GetComponent<UISprite>();
		mastery.subRank = Node(mastery.transform, "Sub", typeof(UISprite), typeof(Animator)).GetComponent<UISprite>();
		foreach (string bar in new[] { "HealthObject", "StaminaObject" })
		{
			Node(status, bar, typeof(UIProgressBar));
			Node(status, bar + "/Label_Point", typeof(UILabel));
			Node(status, bar + "/" + bar.Replace("Object", ""), typeof(UISprite));
			Node(status, bar + "/" + bar.Replace("Object", "") + "Result", typeof(UIProgressBar), typeof(TweenColor));
		}

		Skin(t, "ProfileObject/Container/SkinRenderer");

		Transform field = Node(t, "FieldCommand", typeof(TweenAlpha)).transform;
		SkillButton<SkillButton>(field, "Skill");
		SkillButton<SkillButton>(field, "Potential");
		foreach (string button in new[] { "Button_01", "Button_02", "Button_03", "Buttons/Button_Remember", "Buttons/Button_Quick" })
			Node(field, button, typeof(UISprite), typeof(ArchTweenButton), typeof(BoxCollider2D));
		Node(field, "Button_03/Spr_Icon", typeof(UISprite));
		Node(field, "Buttons/Button_Remember/Remember_Count", typeof(UILabel));
		Node(field, "Buttons/Button_Quick/Sprite_State", typeof(UISprite));
		Node(field, "Buttons/Button_Quick/Label", typeof(UILabel));

		Node(t, "CombatCommand", typeof(TweenAlpha));
		SkillButton<SkillButton>(t, "CombatCommand/Skill");
		for (int i = 1; i <= 3; i++)
		{
			Node(t, "CombatCommand/Button_0" + i, typeof(UISprite), typeof(ArchTweenButton), typeof(BoxCollider2D));
			Node(t, "CombatCommand/Button_0" + i + "/" + (i == 3 ? "Label_RunAway" : "Label_Atk"), typeof(UILabel));
			Node(t, "CombatCommand/Button_0" + i + "/Spr_Icon", typeof(UISprite));
		}

		Node(t, "Inventory", typeof(UIWidget), typeof(TweenAlpha));
		for (int i = 1; i <= 6; i++)
		{
			Transform slot = Node(t, "Inventory/InvenScroll/Inven_0" + i, typeof(BoxCollider2D)).transform;
			Node(slot, "Tx_Icon", typeof(UITexture));
			Node(slot, "Label_Name", typeof(UILabel));
			Node(slot, "Label_Point", typeof(UILabel));
			Node(slot, "BrokenMark");
			Node(t, "Inventory/InvenSlots/Inven_0" + i + "/Spr_InvenFull");
		}
		Node(t, "ActionLog/ActionLog", typeof(ActionLogUI));
		Node(t, "DebuffMsg", typeof(UIWidget));
		Node(t, "DebuffMsg/Label", typeof(UILabel));
		Node(t, "SkillEffect/SkillEffect", typeof(Animator), typeof(SkillEffectManager));
		Node(t, "SkillEffect/SkillEffect/Texture_Character", typeof(UITexture));
		return Active<Ingame_Basic>(go);
	}
}
