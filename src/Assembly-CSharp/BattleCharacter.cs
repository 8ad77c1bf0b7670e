/*
 * Drives the opponent's side of a battle scene: skin rendering, team buff effects, the battle word
 * label and the enemy info panel. EncounterEnemy activates the object, stores the enemy, fills the
 * info panel, plays a meeting voice and slides the skin in. PlayAttack runs attack or damage
 * coroutines against that stored enemy. EndBattle slides the skin off screen, deactivates the
 * object and then runs the callback. Reset stops coroutines and hides the panel and word, and it
 * runs once during _Awake.
 */
using BlackSurvival.Model;
using DG.Tweening;
using System;
using Console = ArchExtension.Console;
using UnityEngine;

public class BattleCharacter : MonoBehaviourInstance<BattleCharacter>
{
	protected override void _Awake()
	{
		this.skinRenderer = AcGameObject.FindComponent<IngameSkinRenderer>(base.transform, "Container/IngameSkinRenderer");
		this.teamBuffEffect = AcGameObject.FindComponent<BattleCharacterEffect>(base.transform, "Container/Effect");
		this.watchWordLabelTransform = base.transform.Find("BattleWord_AppearChar").gameObject;
		this.watchWordLabel = base.transform.Find("BattleWord_AppearChar/Label_BattleWord").GetComponent<UILabel>();
		this.Reset();
	}

	public void Reset()
	{
		base.StopAllCoroutines();
		this.ShowEnemyInfoPanel(false);
		this.ShowBattleWord(false);
	}

	public void ShowBattleWord(bool isVisible)
	{
		this.watchWordLabelTransform.gameObject.SetActive(isVisible);
	}

	private void ShowEnemyInfoPanel(bool isVisible)
	{
		// The info panel is a separate singleton; if it is absent the call logs an error and does
		// nothing.
		if (Ingame_Panel<Ingame_EnemyInfo>.inst == null)
		{
			AcLogger.LogError("Ingame_EnemyInfo is null");
			return;
		}
		if (isVisible)
		{
			Ingame_Panel<Ingame_EnemyInfo>.inst.AppearUI();
		}
		else
		{
			Ingame_Panel<Ingame_EnemyInfo>.inst.DisappearUI();
		}
	}

	private void SetupCharacterTexture(BattleUserInfo enemyInfo)
	{
		// Monsters use a class-based skin; players get their skin, Live2D flag and transform mode
		// plus a bucketed health state.
		if (enemyInfo.isMonster)
		{
			this.skinRenderer.SetMonsterSkin(enemyInfo.monsterClass);
		}
		else
		{
			this.skinRenderer.SetSkin(enemyInfo.skinType, enemyInfo.enemyInfo.activeLive2D, enemyInfo.transformMode, true);
			this.skinRenderer.UpdateHealthStatus(this.EnemyHealthStatus(enemyInfo.enemyInfo.health, enemyInfo.enemyInfo.maxHealth));
		}
	}

	private float EnemyHealthStatus(float health, float maxHealth)
	{
		// Zero max health counts as full health, which also avoids dividing by zero.
		if (maxHealth == 0f)
		{
			return 1f;
		}
		// The ratio rounds up to the next 20% step: 45 of 100 gives 0.45, which returns 0.6, and
		// zero or negative health returns 0.2.
		float num = health / maxHealth;
		if (num <= 0.2f)
		{
			return 0.2f;
		}
		if (num <= 0.4f)
		{
			return 0.4f;
		}
		if (num <= 0.6f)
		{
			return 0.6f;
		}
		if (num <= 0.8f)
		{
			return 0.8f;
		}
		return 1f;
	}

	public void EncounterEnemy(BattleUserInfo enemyInfo, BattleMode battleMode, float timeScale)
	{
		this.teamBuffEffect.Clear();
		base.gameObject.SetActive(true);
		this.timeScale = timeScale;
		this.enemyInfo = enemyInfo;
		if (enemyInfo.isMonster)
		{
			Ingame_Panel<Ingame_EnemyInfo>.inst.SetupMonster(enemyInfo.monsterInfo);
		}
		else
		{
			Ingame_Panel<Ingame_EnemyInfo>.inst.SetupEnemy(enemyInfo.enemyInfo);
		}
		this.watchWordLabel.text = enemyInfo.watchWord;
		// The target is the zero vector unless the monster class is 8 or 4, which use their own
		// positions.
		Vector3 characterPosition = Vector3.zero;
		if (enemyInfo.isMonster)
		{
			if (enemyInfo.monsterClass == 8)
			{
				characterPosition = BattleCharacter.WICKELINE_POSITION;
			}
			else if (enemyInfo.monsterClass == 4)
			{
				characterPosition = BattleCharacter.HUNTING_DOG_POSITION;
			}
		}
		// Surprise attacks skip the meeting voice; monster classes 8 and 9 play the monster's own
		// sound, and all other enemies play the player's voice.
		if (battleMode != BattleMode.SurpriseAttack)
		{
			if (enemyInfo.isMonster && (enemyInfo.monsterClass == 8 || enemyInfo.monsterClass == 9))
			{
				this.EnemySound(AcE_CHARACTER_SITUATION.MEET);
			}
			else
			{
				this.MySound(AcE_CHARACTER_SITUATION.MEET);
			}
		}
		this.skinRenderer.ResetCharacterPosition(false);
		this.SetupCharacterTexture(enemyInfo);
		this.ShowEnemyInfoPanel(true);
		// After a 0.1 s delay the skin moves to 20 units left of the target, then settles on it
		// over 0.3 s; team buffs and the battle word appear only after the first move.
		this.skinRenderer.transform.DOLocalMoveX(characterPosition.x - 20f, 0.25f, true).SetDelay(0.1f).OnComplete(delegate
		{
			if (enemyInfo.enemyInfo != null && enemyInfo.enemyInfo.IsHaveTeamBuff())
			{
				this.teamBuffEffect.ActiveTeamBuff(enemyInfo.enemyInfo.teamBuffList);
			}
			this.ShowBattleWord(true);
			this.skinRenderer.transform.DOLocalMoveX(characterPosition.x, 0.3f, false);
		});
	}

	public void EndBattle(Action callback)
	{
		this.ShowBattleWord(false);
		this.ShowEnemyInfoPanel(false);
		Ingame_Panel<EffectManager>.inst.StopAttackEffect();
		this.skinRenderer.transform.DOLocalMove(BattleCharacter.CHARACTER_POSITION_HIDE, 0.25f, false).OnComplete(delegate
		{
			this.gameObject.SetActive(false);
			if (callback != null)
			{
				callback();
			}
		});
	}

	public Coroutine PlayAttack(BattleManager.AttackResultAttributes attributes, BattleMode battleMode)
	{
		// Stops any earlier attack coroutine first, so only one attack animation runs at a time.
		base.StopAllCoroutines();
		this.skinRenderer.ResetCharacterPosition(true);
		if (attributes.isMyAttack)
		{
			if (attributes.useSkill)
			{
				AcSingleton<AcSoundManager>.Instance.PlayVoice(AcE_VOICE_TYPE.CHARACTER, Ingame.inst.player.SkinType, AcE_CHARACTER_SITUATION.SKILL_COMBAT, string.Empty, false);
			}
			else
			{
				this.MySound(AcE_CHARACTER_SITUATION.ATTACK);
			}
			Ingame.inst.eventManager.AnimationUpdate("attack");
			// The returned coroutine lets callers yield until the hit animation finishes.
			return this.skinRenderer.Hit(this.enemyInfo, attributes);
		}
		Ingame.inst.eventManager.AnimationUpdate("damage");
		return this.skinRenderer.EnemyAttack(this.enemyInfo, attributes, false);
	}

	public void MySound(AcE_CHARACTER_SITUATION situtation)
	{
		if (AcSingleton<AcSoundManager>.Instance == null)
		{
			return;
		}
		if (Ingame.inst == null)
		{
			return;
		}
		AcSingleton<AcSoundManager>.Instance.PlayVoice(AcE_VOICE_TYPE.CHARACTER, Ingame.inst.player.SkinType, situtation, Ingame.inst.player.voiceName, false);
	}

	public void EnemySound(AcE_CHARACTER_SITUATION situation)
	{
		if (AcSingleton<AcSoundManager>.Instance == null)
		{
			return;
		}
		// Relies on enemyInfo set by EncounterEnemy; monsters play class sounds and players play
		// their skin's voice.
		if (this.enemyInfo.isMonster)
		{
			AcSingleton<AcSoundManager>.Instance.PlayMonsterSound(this.enemyInfo.monsterClass, situation, false);
		}
		else
		{
			AcSingleton<AcSoundManager>.Instance.PlayVoice(AcE_VOICE_TYPE.CHARACTER, this.enemyInfo.skinType, situation, string.Empty, false);
		}
	}

	public static Vector3 WICKELINE_POSITION = new Vector3(-9f, -30f, 0f);

	public static Vector3 HUNTING_DOG_POSITION = new Vector3(-9f, -18f, 0f);

	private const float APPEAR_TIME = 0.25f;

	private IngameSkinRenderer skinRenderer;

	private BattleCharacterEffect teamBuffEffect;

	private GameObject watchWordLabelTransform;

	private UILabel watchWordLabel;

	private float timeScale = 1f;

	public BattleUserInfo enemyInfo;

	public static Vector3 CHARACTER_POSITION_HIDE = new Vector3(-1400f, 0f, 0f);
}
