using System;
using BlackSurvival.Model;
using BlackSurvival.Model.Spectator;
using UnityEngine;
using Xunit;

public class J60_SpectatorDetailTests
{
	static T Field<T>(object target, string name)
	{
		for (Type type = target.GetType(); type != null; type = type.BaseType)
		{
			System.Reflection.FieldInfo field = type.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly);
			if (field != null)
				return (T)field.GetValue(target);
		}
		return default(T);
	}

	static void Set(object target, string name, object value)
	{
		for (Type type = target.GetType(); type != null; type = type.BaseType)
		{
			System.Reflection.FieldInfo field = type.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly);
			if (field != null)
			{
				field.SetValue(target, value);
				return;
			}
		}
	}

	// A fighter of the detail view as its prefab holds it: animator, skin renderer, weapon effects, action panel with its damage mark.
	static R Fighter<R, A>(Transform parent, string name) where R : PlayerRenderer where A : PlayerActionUI
	{
		GameObject go = TestScene_testb.Node(parent, name, typeof(Animator));
		GameObject skin = TestScene_testb.Node(go.transform, "Skin", typeof(BoxCollider2D));
		foreach (string texture in new[] { "Texture_Skin", "Texture_Overlay", "Texture_SubSkin" })
		{
			TestScene_testb.Node(skin.transform, texture, typeof(UITexture), typeof(TweenAlpha));
			for (int i = 0; i < 8; i++)
				TestScene_testb.Node(skin.transform, texture + "/SubTex_" + i, typeof(UITexture));
		}
		IngameSkinRenderer skinRenderer = skin.AddComponent<IngameSkinRenderer>();
		Set(skinRenderer, "textureSkin", skin.transform.Find("Texture_Skin").GetComponent<UITexture>());
		Set(skinRenderer, "textureOverlay", skin.transform.Find("Texture_Overlay").GetComponent<UITexture>());
		Set(skinRenderer, "textureSubSkin", skin.transform.Find("Texture_SubSkin").GetComponent<UITexture>());

		GameObject panel = TestScene_testb.Node(go.transform, "ActionPanel");
		DamageMark mark = TestScene_testb.Node(panel.transform, "DamageMark", typeof(DamageMark), typeof(TweenAlpha)).GetComponent<DamageMark>();
		mark.damageUILabel = TestScene_testb.Node(mark.transform, "Damage", typeof(DamageUILabel)).GetComponent<DamageUILabel>();
		mark.addMark = TestScene_testb.Node(mark.transform, "AddMark", typeof(UISprite)).GetComponent<UISprite>();
		mark.tween = mark.GetComponent<TweenAlpha>();
		mark.damageUILabel.gameObject.SetActive(false);
		mark.addMark.gameObject.SetActive(false);
		A actionUI = panel.AddComponent<A>();
		actionUI.damageMark = mark;
		if (actionUI is EnemyPlayerActionUI enemyUI)
		{
			enemyUI.nameWidget = TestScene_testb.Node(panel.transform, "Name", typeof(UIWidget)).GetComponent<UIWidget>();
			enemyUI.nameLabel = TestScene_testb.Node(panel.transform, "Name/Label", typeof(UILabel)).GetComponent<UILabel>();
		}
		TestScene_testb.Node(go.transform, "MessageBox", typeof(PlayerMessageBox));

		R renderer = go.AddComponent<R>();
		renderer.animator = go.GetComponent<Animator>();
		renderer.skinRenderer = skinRenderer;
		renderer.fx = new ParticleSystem[7];
		for (int i = 0; i < 7; i++)
			renderer.fx[i] = TestScene_testb.Node(go.transform, "Fx/" + i, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		return renderer;
	}

	static SpectateDetailCenterUI Center()
	{
		GameObject go = TestScene_testb.Inactive("Center");
		Transform t = go.transform;
		SpectatePlayerEffect effect = TestScene_testb.Node(t, "Effect", typeof(SpectatePlayerEffect)).GetComponent<SpectatePlayerEffect>();
		effect.lanternRoot = TestScene_testb.Node(effect.transform, "Lantern");
		effect.expEffect = TestScene_testb.Node(effect.transform, "ExpCoin", typeof(ExpEffect)).GetComponent<ExpEffect>();
		effect.Attack_Trap = TestScene_testb.Node(effect.transform, "Attack_Trap");
		KillEffect kill = TestScene_testb.Node(t, "Effect_Kill", typeof(KillEffect), typeof(Animator)).GetComponent<KillEffect>();
		kill.killAnimator = kill.GetComponent<Animator>();
		kill.iconKillCount1 = TestScene_testb.Node(kill.transform, "KillCount/1", typeof(UISprite)).GetComponent<UISprite>();
		kill.iconKillCount10 = TestScene_testb.Node(kill.transform, "KillCount/10", typeof(UISprite)).GetComponent<UISprite>();
		return TestScene_testb.Active<SpectateDetailCenterUI>(go, c =>
		{
			c.effect = effect;
			c.kill = kill;
			c.target = Fighter<TargetPlayerRenderer, PlayerActionUI>(t, "Target");
			c.enemy = Fighter<EnemyPlayerRenderer, EnemyPlayerActionUI>(t, "Enemy");
		});
	}

	[Fact]
	public void TheWatchedPlayerTakesACriticalBladeHitFromTheRivalBesideHim()
	{
		EngineLoop.Reset();
		Spectator.inst = null;
		try
		{
			TestScene_testa.StartServerWithGameDB();
			AcSingleton<AcResourceManager>.Instance.Init();
			TestScene_testa.Prefab("Basic_Lantern").AddComponent<Animator>().gameObject.AddComponent<LanternFX_PlayControl>();
			TestScene_testa.Prefab(AcE_ATLAS_TYPE.IngameUI_1st.ToString()).AddComponent<UIAtlas>();
			Spectator.Init();
			Spectator.inst.Update(Newtonsoft.Json.JsonConvert.DeserializeObject<MyInfoData>("{\"mode\":" + (int)PlayMode.NORMAL + ",\"observerPlayers\":[" +
				"{\"unm\":11,\"unn\":\"Watched\",\"ast\":1001,\"cft\":26,\"cha\":{\"health\":30,\"maxHealth\":100}}," +
				"{\"unm\":12,\"unn\":\"Rival\",\"ast\":1002,\"cft\":26,\"cha\":{\"health\":100,\"maxHealth\":100}," +
				"\"eqp\":{\"equips\":{\"1\":{\"item\":101,\"quantity\":1}}},\"wvg\":[{\"weaponType\":\"BLADE\",\"baseFamiliarity\":60,\"masteryRank\":2}]}]}"), true);
			SpectateDetailCenterUI center = Center();
			center.Init();
			UITexture skin = Field<UITexture>(center.target.skinRenderer, "textureSkin");
			Assert.Equal("CharFull_1001", skin.mainTexture.name);

			center.Hit(new BattleActionSet { battleActionType = BattleActionType.PLAYER_HIT, myInfo = new UnitInfo { userNum = 12 },
				enemyInfoList = new System.Collections.Generic.List<UnitInfo> { new UnitInfo { userNum = 11 } }, damage = 37.6f, Param1 = (long)FightAddtionalEffect.CRITICAL });
			DamageMark mark = center.target.GetComponentInChildren<DamageMark>();
			Assert.False(mark.damageUILabel.gameObject.activeSelf);
			EngineLoop.RunFor(0.2f);
			Assert.True(mark.damageUILabel.gameObject.activeSelf);
			Assert.Equal("37", mark.damageUILabel.text);
			Assert.True(mark.addMark.gameObject.activeSelf);
			Assert.Equal("Ingame_Battle_Text_Crit", mark.addMark.spriteName);
			Assert.True(center.target.fx[2].isPlaying);
			Assert.False(center.target.fx[4].isPlaying);
		}
		finally
		{
			TestScene_testd.EndSpectator();
		}
	}
}
