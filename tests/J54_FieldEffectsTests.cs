using UnityEngine;
using Xunit;

public class J54_FieldEffectsTests
{
	[Fact]
	public void KillEffectSpellsTheKillCountAndHitEffectEndsAfterItsFade()
	{
		EngineLoop.Reset();
		TestScene_testb.GameData();
		Ingame.InitScenario();
		AcSingleton<AcTutorialManager>.Instance.isTutorial = false;
		EffectManager effects = TestScene_testb.EffectManager();
		Transform high = effects.HighDepthTransform;
		UISprite ones = high.Find("Effect_Kill/KillCount/1").GetComponent<UISprite>();
		UISprite tens = high.Find("Effect_Kill/KillCount/10").GetComponent<UISprite>();

		effects.OnStartKillEffect(12, false);
		Assert.True(high.Find("Effect_Kill").gameObject.activeSelf);
		Assert.Equal("Number_1", tens.spriteName);
		Assert.Equal("Number_2", ones.spriteName);
		Assert.Equal(1f, tens.alpha);

		effects.OnStartKillEffect(3, true);
		Assert.Equal(0f, ones.alpha);
		Assert.Equal(0f, tens.alpha);

		GameObject hit = effects.transform.Find("Battle_Hit").gameObject;
		effects.OnStartHitEffect(true);
		Assert.True(hit.activeSelf);
		Assert.Equal("Fx_Battle_Attacked", hit.GetComponent<UISprite>().spriteName);
		EngineLoop.RunFor(0.6f);
		Assert.False(hit.activeSelf);
	}
}
