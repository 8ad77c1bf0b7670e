using UnityEngine;
using Xunit;

public class J43_CombatTests
{
	private static DamageNumber Number(Transform parent, string name)
	{
		GameObject go = TestScene_testb.Node(parent, name);
		DamageNumber number = go.AddComponent<DamageNumber>();
		number.damageLabel = TestScene_testb.Node(go.transform, "Label_Damage", typeof(UILabel)).GetComponent<UILabel>();
		number.critical = TestScene_testb.Node(go.transform, "Critical", typeof(UISprite));
		number.miss = TestScene_testb.Node(go.transform, "Miss", typeof(UISprite));
		number.guard = TestScene_testb.Node(go.transform, "Guard", typeof(UISprite));
		number.damageSprite = TestScene_testb.Node(go.transform, "Sprite_Damage", typeof(UISprite));
		go.SetActive(false);
		return number;
	}

	[Fact]
	public void DamageNumbersShowDealtTakenMissedAndGuardedBlowsThenFade()
	{
		EngineLoop.Reset();
		GameObject go = TestScene_testb.Inactive("DamageEffect");
		DamageNumber attack = Number(go.transform, "Attack");
		DamageNumber hit = Number(go.transform, "Hit");
		DamageEffect effect = TestScene_testb.Active<DamageEffect>(go, d => { d.Attack = attack; d.Hit = hit; });

		effect.SetAttackDamage(35, true);
		effect.SetHitDamage(12);
		Assert.True(attack.gameObject.activeSelf);
		Assert.Equal("35", attack.damageLabel.text);
		Assert.True(attack.critical.activeSelf);
		Assert.Equal("-12", hit.damageLabel.text);
		Assert.False(hit.critical.activeSelf);

		EngineLoop.RunFor(1f);
		effect.SetHitDamage(0);
		Assert.True(hit.miss.activeSelf);
		Assert.Equal(string.Empty, hit.damageLabel.text);
		effect.SetAttackDamage(20, false, false);
		Assert.True(attack.guard.activeSelf);
		Assert.False(attack.critical.activeSelf);

		EngineLoop.RunFor(3.1f);
		Assert.False(attack.gameObject.activeSelf);
		Assert.False(hit.gameObject.activeSelf);
	}
}
