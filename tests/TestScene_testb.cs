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
}
