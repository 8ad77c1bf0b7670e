using System;
using UnityEngine;

// The objects a scene file holds for these tests, by the names the game's code finds them under.
static class TestScene_testd
{
	public static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject child = new GameObject(name);
		if (parent != null)
			child.transform.SetParent(parent.transform);
		foreach (Type component in components)
			child.AddComponent(component);
		return child;
	}

	// What a spectator test leaves behind: the spectator, the server stand-in and the scene's objects.
	public static void EndSpectator()
	{
		Spectator.inst = null;
		GameServer.GameServerHost.Stop();
		EngineLoop.Reset();
	}

	static T Add<T>(GameObject parent, string name) where T : Component
	{
		return Child(parent, name, typeof(T)).GetComponent<T>();
	}

	// The observer scene's default panel: the minimap with a zone for each given area, and the live log, whose rows
	// come from the "SpectatorLog" prefab.
	public static SpectatorDefaultPanel SpectatorDefaultPanel(params int[] zoneFields)
	{
		GameObject row = UnityEngine.Resources.Load<GameObject>("SpectatorLog");
		SpectateLiveLogItem item = row.AddComponent<SpectateLiveLogItem>();
		item.timeLabel = Add<UILabel>(row, "Label_Time");
		item.messageTable = Add<SpectateLogMessageTable>(row, "MessageTable");
		item.messageTable.table = item.messageTable.gameObject.AddComponent<UITable>();
		item.messageTable.message = Add<UILabel>(item.messageTable.gameObject, "Label_Message");
		item.messageTable.imageGrid = Add<SpectateLogImageGrid>(item.messageTable.gameObject, "ImageGrid");
		item.messageTable.imageGrid.grid = item.messageTable.imageGrid.gameObject.AddComponent<UIGrid>();
		foreach (string asset in new[] { "SpectatorLog.prefab", "Ingame_Kill_Icon.png" })
			AcSingleton<AcResourceManager>.Instance.AddResource(asset.ToUpper(), new AcAssetInfo(asset.Replace(".prefab", ""), "observer", new AssetBundle()));

		GameObject root = Child(null, "SpectatorDefaultPanel");
		root.SetActive(false);
		SpectatorDefaultPanel panel = root.AddComponent<SpectatorDefaultPanel>();
		panel.minimap = Add<Spectator_Minimap>(root, "Minimap");
		GameObject map = Child(panel.minimap.gameObject, "Map_Lumia");
		foreach (int field in zoneFields)
			MapZone(map, field);
		panel.logPanel = Add<SpectateLogPanel>(root, "LogPanel");
		panel.logPanel.panel = panel.logPanel.gameObject.AddComponent<UIPanel>();
		panel.logPanel.scrollView = Add<UIScrollView>(panel.logPanel.gameObject, "ScrollView");
		panel.logPanel.table = Add<UITable>(panel.logPanel.scrollView.gameObject, "Table");
		root.SetActive(true);
		return panel;
	}

	static void MapZone(GameObject map, int field)
	{
		GameObject zone = TestScene_testa.Build(Child(map, "Zone_" + field, typeof(SpectateMapZone)),
			"Zone:MapFieldObject,UISprite,ArchTweenButton,ButtonProperty", "Zone/Nameback:UISprite", "Zone/Nameback/Label_MapName:UILabel",
			"Zone/Spr_Warning:UISprite", "Zone/Spr_Warning/Spr_WarningIcon", "Zone/Spr_Warning/Sprite:UISprite", "Zone/SafetyEffect:UISprite,TweenAlpha", "Zone/Spr_Ban",
			"MapIcons:MiniMapIconZone", "MapIcons/Trap:UISprite,TweenAlpha", "MapIcons/Trap/TrapIcon:UITexture", "MapIcons/Monster:MobFieldObject,UIWidget,TweenAlpha",
			"MapIcons/Fx:MapFieldSound", "MapIcons/FieldStatusEffect:MapFieldStatusEffect",
			"PlayerMark:PlayerMapMark", "PlayerMark/OnePlayer:UISprite", "PlayerMark/OnePlayer/Situation_Dead:PlayerDeadEffect", "PlayerMark/OnePlayer/Texture:UITexture",
			"PlayerMark/Players:UISprite", "PlayerMark/Players/PlayersLabel:UILabel", "PlayerMark/Corpse:UIPanel", "PlayerMark/Corpse/corpseAlpha:TweenAlpha",
			"PlayerMark/Corpse/corpseAlpha/DeadPlayer:UISprite", "PlayerMark/Corpse/corpseAlpha/DeadPlayer/Texture:UITexture",
			"PlayerMark/Corpse/corpseAlpha/DeadPlayers:UISprite", "PlayerMark/Corpse/corpseAlpha/DeadPlayers/Label:UILabel");
		zone.transform.Find("Zone").GetComponent<ButtonProperty>().optionNumber = field;
		MobFieldObject mobs = zone.transform.Find("MapIcons/Monster").GetComponent<MobFieldObject>();
		mobs.grid = Add<UIGrid>(mobs.gameObject, "Grid");
		mobs.mobIcons = new System.Collections.Generic.List<UISprite> { Add<UISprite>(mobs.grid.gameObject, "Mob_0"), Add<UISprite>(mobs.grid.gameObject, "Mob_1") };
		MapFieldSound sound = zone.transform.Find("MapIcons/Fx").GetComponent<MapFieldSound>();
		sound.screamP = sound.noisyP = sound.gunP = UnityEngine.Resources.Load<GameObject>("FieldSoundEffect");
		if (sound.gunP.GetComponent<Animator>() == null)
			sound.gunP.AddComponent<Animator>();
	}
}
