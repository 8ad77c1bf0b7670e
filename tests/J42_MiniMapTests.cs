using UnityEngine;
using Xunit;

public class J42_MiniMapTests
{
	private static void Field(Transform map, int code)
	{
		Transform field = TestScene_testb.Node(map, code.ToString(), typeof(UISprite), typeof(UIPlayAnimation)).transform;
		TestScene_testb.Node(field, "Nameback", typeof(UISprite));
		TestScene_testb.Node(field, "Nameback/Label_MapName", typeof(UILabel));
		TestScene_testb.Node(field, "Nameback/MapSkill", typeof(UIGrid));
		TestScene_testb.Node(field, "Spr_Warning", typeof(UISprite));
		TestScene_testb.Node(field, "Spr_Warning/Spr_WarningIcon");
		TestScene_testb.Node(field, "Spr_Warning/Sprite", typeof(UISprite));
		TestScene_testb.Node(field, "SafetyEffect", typeof(UISprite), typeof(TweenAlpha));
		TestScene_testb.Node(field, "Spr_Ban");
		TestScene_testb.Node(field, "Position", typeof(UISprite));
		TestScene_testb.Node(field, "Position/Label_Count", typeof(UILabel));
		TestScene_testb.Node(field, "teamPlayer", typeof(MiniMapTeamCountView));
	}

	[Fact]
	public void MapMarksRestrictedAreasAndMovesOnlyToOpenOnes()
	{
		EngineLoop.Reset();
		TestScene_testb.SoloMatch("", ",\"fieldType\":1");
		TestScene_testb.MainCamera();
		TestScene_testb.Active<IngameUIManager>(TestScene_testb.Inactive("IngameUIManager"));
		TestScene_testb.CastingUI();
		GameObject moveGo = TestScene_testb.Inactive("MoveMapEffect", typeof(UIPanel));
		foreach (string sprite in new[] { "SpriteLeft", "SpriteRight", "SpriteMain" })
			TestScene_testb.Node(moveGo.transform, sprite, typeof(UISprite));
		TestScene_testb.Node(moveGo.transform, "SpriteFade", typeof(UISprite), typeof(TweenAlpha));
		TestScene_testb.Node(moveGo.transform, "BlankCollider");
		TestScene_testb.Active<MoveMapEffect>(moveGo);

		GameObject desc = TestScene_testb.Inactive("MiniMapDesc");
		TestScene_testb.Node(desc.transform, "Label_Restriction", typeof(UILabel));
		TestScene_testb.Node(desc.transform, "Label_Reopen", typeof(UILabel));
		TestScene_testb.Active<MiniMapDesc>(desc);
		GameObject go = TestScene_testb.Inactive("Ingame_MiniMap", typeof(UIPanel));
		Transform map = TestScene_testb.Node(go.transform, "Map").transform;
		foreach (int code in new[] { 1, 14, 26 })
			Field(map, code);
		Ingame_MiniMap minimap = TestScene_testb.Active<Ingame_MiniMap>(go, m => m.desc = desc.GetComponent<MiniMapDesc>());
		go.SetActive(false);

		Ingame_Socket_Notification notification = new GameObject("Notification").AddComponent<Ingame_Socket_Notification>();
		notification.EndSocketMessage(new WebSocketMessage { method = "restrictField", json = "{\"param\":{\"restrictedFieldTypes\":[14],\"willRestrictFieldTypes\":[26],\"restrictionFieldStep\":1}}" });
		minimap.openPopup();
		EngineLoop.Run(20);

		Assert.Equal("1", desc.transform.Find("Label_Restriction").GetComponent<UILabel>().text);
		Assert.True(map.Find("1/Position").gameObject.activeSelf);
		Assert.Equal("Ingame_Map_Icon_Me", map.Find("1/Position").GetComponent<UISprite>().spriteName);
		Assert.False(map.Find("14/Spr_Warning").gameObject.activeSelf);
		Assert.False(map.Find("14").GetComponent<UIPlayAnimation>().enabled);
		Assert.True(map.Find("26/Spr_Warning").gameObject.activeSelf);

		ButtonProperty banned = new GameObject("Btn").AddComponent<ButtonProperty>();
		banned.optionNumber = 14;
		minimap.OnClickPlace(banned);
		Assert.True(minimap.IsOpened());
		Assert.Equal(1, Ingame.inst.player.currentFieldType);

		ButtonProperty open = new GameObject("Btn").AddComponent<ButtonProperty>();
		open.optionNumber = 26;
		minimap.OnClickPlace(open);
		EngineLoop.Run(20);
		Assert.Equal(26, Ingame.inst.player.currentFieldType);
		Assert.True(moveGo.transform.Find("BlankCollider").gameObject.activeSelf);
		Assert.False(minimap.IsOpened());
	}
}
