/*
 * Runs one battle at a time as a state machine kept in currentSequence. Encounter or Counter saves
 * both fight results, picks the battle mode, prepares the UI and game status, and starts the
 * character encounter. Surprise and counter battles call StartBattle at once; a normal encounter
 * stays in Encounter until StartBattle is called from outside. StartBattle starts the
 * BattleSequence coroutine, which plays the two attacks in fight-list order, applies my result's
 * wounds and weapon effects, and ends through BattleCharacter.EndBattle, whose callback resets
 * state and may open the corpse popup. ForceEndBattle and CancelEncounterSequence stop early, and
 * both depend on the enum's declared order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;

public class BattleManager : SingletonMonoBehaviour<BattleManager> {
	/// <summary>
	/// The declared order matters: ForceEndBattle and CancelEncounterSequence compare stages with
	/// &lt; and &gt;, so new stages must be inserted in time order.
	/// </summary>
	public enum Sequence {
		None = 0,
		Encounter,
		Fighting,
		Attack,
		Attacked,
		PostProcess
	}

	/// <summary>
	/// Holds the data for one side's attack animation, which is passed to
	/// BattleCharacter.PlayAttack.
	/// </summary>
	public class AttackResultAttributes {
		public int damage;
		public bool isShowAttack;
		public bool isMyAttack;
		public bool isCritical;
		public bool isMissed;
		public bool isDead;
		public bool useSkill;
		public bool showDamage;
		public bool isHitSuccess;
		public AcE_WEAPON_TYPE weaponType;

		/// <summary>
		/// A null targetResult means this side made no attack: isShowAttack is false, so MyAttack
		/// and EnemyAttack return at once, and the weapon type comes from the player's equipped
		/// weapon.
		/// </summary>
		public AttackResultAttributes(bool useSkill, bool isMyAttack, FightInfo targetResult) {
			this.isMyAttack = isMyAttack;
			isShowAttack = targetResult != null;
			if (targetResult != null) {
				damage = (int) targetResult.totalDamage;
				// Only NOT_DAMAGED counts as a miss; every other result type leaves isMissed
				// false.
				isMissed = targetResult.fightResultType == FightResultType.NOT_DAMAGED;
				isCritical = targetResult.isCritical;
				showDamage = true;
				isDead = targetResult.IsDead();
				this.useSkill = useSkill;
				weaponType = targetResult.getAttakerWeaponType();
				isHitSuccess = targetResult.hitSuccess;
			}
			else {
				damage = 0;
				isMissed = false;
				isCritical = false;
				showDamage = false;
				isDead = false;
				this.useSkill = false;
				weaponType = Ingame.inst.player.GetEquipedWeaponType();
				isHitSuccess = true;
			}
		}

		public AttackResultAttributes(int damage, bool isShowAttack, bool isMyAttack, bool isCritical, bool isMissed, bool isDead, bool useSkill, bool showDamage, AcE_WEAPON_TYPE weaponType) {
			this.damage = damage;
			this.isShowAttack = isShowAttack;
			this.isMyAttack = isMyAttack;
			this.isCritical = isCritical;
			this.isMissed = isMissed;
			this.isDead = isDead;
			this.useSkill = useSkill;
			this.showDamage = showDamage;
			this.weaponType = weaponType;
		}

		/// <summary>
		/// damage stays 0 and isHitSuccess stays false here, because these fields keep their C#
		/// defaults.
		/// </summary>
		public AttackResultAttributes(bool isMyAttack, bool isShowAttack, AcE_WEAPON_TYPE weaponType) {
			this.isMyAttack = isMyAttack;
			this.isShowAttack = isShowAttack;
			isMissed = false;
			isCritical = false;
			showDamage = false;
			isDead = false;
			useSkill = false;
			this.weaponType = weaponType;
		}
	}

	/// <summary>
	/// Kept so that ForceEndBattle can still run post-processing after it stops the coroutine that
	/// holds the same results.
	/// </summary>
	private FightInfo savedMyResult;
	private FightInfo savedEnemyResult;
	private BattleMode battleMode;
	private BattleUserInfo enemyInfo;
	private Sequence currentSequence;

	public Sequence GetSequence() {
		return currentSequence;
	}

	public bool IsBattle() {
		return currentSequence != Sequence.None;
	}

	public BattleMode GetBattleMode() {
		return battleMode;
	}

	/// <summary>
	/// Only enemyResult decides the mode: any non-null enemy result gives SurpriseAttack, and
	/// myResult and enemyInfo are not read.
	/// </summary>
	private BattleMode DetermineBattleMode(FightInfo myResult, FightInfo enemyResult, BattleUserInfo enemyInfo) {
		if (enemyResult != null) {
			return BattleMode.SurpriseAttack;
		}

		return BattleMode.NormalAttack;
	}

	/// <summary>
	/// Reads battleMode and enemyInfo, so Encounter and Counter must assign both before calling
	/// this.
	/// </summary>
	private void PrepareBattle() {
		Ingame.inst.game.gameStatus = GameContext.IngameStatus.Battle;

		BackGroundMapEffect.Instance.SetBlurEffect(true);
		Ingame_Panel<EffectManager>.inst.OnStartBattleAppear(battleMode == BattleMode.SurpriseAttack);

		Ingame_Panel<Ingame_Basic>.inst.OnStartBattle(battleMode, enemyInfo);

		Ingame.inst.eventManager.StartBattle(battleMode, enemyInfo);
	}

	/// <summary>
	/// Undoes PrepareBattle and sets the sequence back to None, so IsBattle returns false before
	/// the event manager is told the battle ended.
	/// </summary>
	private void EndBattle() {
		currentSequence = Sequence.None;
		savedMyResult = null;
		savedEnemyResult = null;

		Ingame.inst.game.gameStatus = GameContext.IngameStatus.Idle;

		BackGroundMapEffect.Instance.SetBlurEffect(false);
		Ingame_Panel<Ingame_EnemyInfo>.inst.DisappearUI();
		Ingame_Panel<Ingame_Basic>.inst.OnEndBattle();

		NotificationsQueueMananger.Instance.ExecuteNotification();

		Ingame.inst.eventManager.EndBattle(battleMode, enemyInfo);
	}

	public void Encounter(List<FightInfo> fightInfoList, FightInfo myResult, FightInfo enemyResult, List<FieldItem> items, BattleUserInfo enemyInfo) {
		savedMyResult = myResult;
		savedEnemyResult = enemyResult;

		currentSequence = Sequence.Encounter;
		battleMode = DetermineBattleMode(myResult, enemyResult, enemyInfo);
		this.enemyInfo = enemyInfo;

		PrepareBattle();

		MonoBehaviourInstance<BattleCharacter>.inst.EncounterEnemy(enemyInfo, battleMode, Ingame.inst.game.PlayMode.GetAttackTimeScale());

		if (battleMode == BattleMode.SurpriseAttack) {
			// With no result of my own, the surprise battle is played with the PUNCH weapon type.
			var weaponType = myResult == null ? AcE_WEAPON_TYPE.PUNCH : myResult.getAttakerWeaponType();
			StartBattle(fightInfoList, myResult, enemyResult, items, weaponType);
		}
	}

	/// <summary>
	/// Always starts the battle at once, and takes the weapon type from myResult.
	/// </summary>
	public void Counter(List<FightInfo> fightInfoList, FightInfo myResult, FightInfo enemyResult, List<FieldItem> items, BattleUserInfo enemyInfo) {
		savedMyResult = myResult;
		savedEnemyResult = enemyResult;

		currentSequence = Sequence.Encounter;
		battleMode = BattleMode.CounterAttack;
		this.enemyInfo = enemyInfo;

		PrepareBattle();

		MonoBehaviourInstance<BattleCharacter>.inst.EncounterEnemy(enemyInfo, battleMode, Ingame.inst.game.PlayMode.GetAttackTimeScale());
		StartBattle(fightInfoList, myResult, enemyResult, items, myResult.getAttakerWeaponType());
	}

	/// <summary>
	/// The new enemyInfo is what later damage bars, kill effects and corpse popups read.
	/// </summary>
	public void UpdateEnemy(BattleUserInfo enemyinfo) {
		this.enemyInfo = enemyinfo;
	}

	/// <summary>
	/// Saves the results again because this can be called directly after a normal Encounter, with
	/// results that differ from the ones saved there.
	/// </summary>
	public void StartBattle(List<FightInfo> fightInfoList, FightInfo myResult, FightInfo enemyResult, List<FieldItem> items, AcE_WEAPON_TYPE weaponType) {
		savedMyResult = myResult;
		savedEnemyResult = enemyResult;

		bool useSkill = myResult != null && myResult.useCombatSkill();
		if (useSkill) {
			Ingame_Socket.Instance.ShowSkillEffect(myResult.CombatSkillName);
		}

		// The enemy health bar changes with delay 0 when my attack goes first, and 1 when the
		// enemy strikes first.
		float enemyHealthChangeStateDelay = 0;
		if (!MyFirstAttck(fightInfoList, myResult, enemyResult))
			enemyHealthChangeStateDelay = 1;
	
		// The coroutine runs synchronously up to its first yield, so currentSequence is already
		// Fighting when this returns, and the health bar effect below plays alongside the
		// animation.
		StartCoroutine(BattleSequence(fightInfoList, myResult, enemyResult, items, useSkill));

		if (myResult == null)
			return;
		
		if (Ingame_Panel<Ingame_EnemyInfo>.inst != null) {
			// Monsters and players keep health in different fields, named sigendHealth and
			// signedHealth.
			if (enemyInfo.isMonster) {
				Ingame_Panel<Ingame_EnemyInfo>.inst.PlayDamageEffect(enemyInfo.monsterInfo.sigendHealth, enemyInfo.monsterInfo.maxHealth, myResult.totalDamage, enemyHealthChangeStateDelay);
			}
			else {
				Ingame_Panel<Ingame_EnemyInfo>.inst.PlayDamageEffect(enemyInfo.enemyInfo.signedHealth, enemyInfo.enemyInfo.maxHealth, myResult.totalDamage, enemyHealthChangeStateDelay);
			}
		}
	}

	/// <summary>
	/// Only DAMAGED and DEAD count as a landed attack; NOT_DAMAGED and any other type return false.
	/// </summary>
	private bool IsAttackSucceed(FightInfo fightResult) {
		return fightResult.fightResultType == FightResultType.DAMAGED || fightResult.fightResultType == FightResultType.DEAD;
	}

	/// <summary>
	/// The killer is always the local player's nickname. The corpse title and image come from the
	/// monster class or the enemy's nickname and skin.
	/// </summary>
	private void ShowCorpseItems(List<FieldItem> items) {
		string killerName = Ingame.inst.player.fieldCharacter.userNickname;
		if (enemyInfo.isMonster) {
			Ingame_Panel<Ingame_Corpse>.inst.SetupCorpseName(enemyInfo.monsterClass, killerName);
			Ingame_Panel<Ingame_Corpse>.inst.SetupCorpseMonster(enemyInfo.monsterClass);
		}
		else {
			Ingame_Panel<Ingame_Corpse>.inst.SetupCorpseName(enemyInfo.nickname, killerName);
			Ingame_Panel<Ingame_Corpse>.inst.SetupCorpsePlayer(enemyInfo.skinType);
		}
		Ingame_Panel<Ingame_Corpse>.inst.SetupCorpseItems(items);
		Ingame_Panel<Ingame_Corpse>.inst.openPopup();
	}

	/// <summary>
	/// When the attack kills, the kill effect plays only after the attack animation has finished,
	/// with the player's current total kill count.
	/// </summary>
	private IEnumerator MyAttack(AttackResultAttributes attributes) {
		if (!attributes.isShowAttack)
			yield break;

		yield return MonoBehaviourInstance<BattleCharacter>.inst.PlayAttack(attributes, battleMode);

		if (attributes.isDead) {
			Ingame_Panel<EffectManager>.inst.OnStartKillEffect(Ingame.inst.player.GetTotalKill(), enemyInfo.isMonster);
		}

		yield return null;
	}

	private IEnumerator EnemyAttack(AttackResultAttributes attributes) {
		if (!attributes.isShowAttack)
			yield break;

		yield return MonoBehaviourInstance<BattleCharacter>.inst.PlayAttack(attributes, battleMode);

		yield return null;
	}

	/// <summary>
	/// Builds both attribute sets, logs the actions, plays both attacks in order, then
	/// post-processes and asks BattleCharacter to end the battle.
	/// </summary>
	private IEnumerator BattleSequence(List<FightInfo> fightInfoList, FightInfo myResult, FightInfo enemyResult, List<FieldItem> items, bool useSkill) {
		var myAttackAttributes = new AttackResultAttributes(useSkill, true, myResult);
		var enemyAttackAttributes = new AttackResultAttributes(false, false, enemyResult);

		if (battleMode != BattleMode.CounterAttack) {
			for (int i = 0; i < fightInfoList.Count; i++)
			{
				if (fightInfoList[i].IsMyAttack() || fightInfoList[i].IsMyDefence())
					Ingame.inst.eventManager.MakeActionLog(AllLogType.LOG, string.Format("[C9C9C9]{0}[-]", fightInfoList[i].GetActionLog()), "");
			}
		}

		currentSequence = Sequence.Fighting;

		// Motion 진행 전/후 약간의 시간 차이를 둔다.
		float motionChangeDuration = 0.15f;
		if (MyFirstAttck(fightInfoList, myResult, enemyResult)) {
			yield return StartCoroutine(MyAttack(myAttackAttributes));

			if (enemyAttackAttributes.isShowAttack)
				motionChangeDuration = 0.15f;

			yield return new WaitForSeconds(motionChangeDuration);

			yield return StartCoroutine(EnemyAttack(enemyAttackAttributes));

			if (enemyAttackAttributes.isShowAttack)
				yield return new WaitForSeconds(0.1f);
		}
		else {
			yield return StartCoroutine(EnemyAttack(enemyAttackAttributes));

			yield return StartCoroutine(MyAttack(myAttackAttributes));

			if (myAttackAttributes.isShowAttack)
				yield return new WaitForSeconds(motionChangeDuration);
		}

		// PostProcess is set before the effects are applied, so a later ForceEndBattle does not
		// apply them a second time.
		currentSequence = Sequence.PostProcess;

		PostProcessBattle(myResult, enemyResult);

		// The corpse popup opens only after EndBattle has reset state, and only when my own result
		// reports the target dead.
		MonoBehaviourInstance<BattleCharacter>.inst.EndBattle(() => {
			EndBattle();

			if (myResult != null) {
				if (myResult.IsDead()) {
					if (Ingame.inst.game.PlayMode.IsTeamMode()) {
						// 팀모드에서 1:1 시 시체row가 출력 시 양쪽 다 죽은 경우 출력하지 않음
						if (items != null) {
							ShowCorpseItems(items);
						}
					}
					else {
						// Outside team mode, items is passed on even when it is null.
						ShowCorpseItems(items);
					}
				}
			}
		});
	}

	/// <summary>
	/// Example: with fightInfoList [enemy, me], myIdx is 1 and enemyIdx is 0, so this returns
	/// false. A result missing from the list gets index -1 and so counts as earlier.
	/// </summary>
	private bool MyFirstAttck(List<FightInfo> fightInfoList, FightInfo myFightResult, FightInfo enemyFightResult) {
		if (myFightResult == null) {
			return false;
		}

		if (enemyFightResult == null) {
			return true;
		}

		int myIdx = fightInfoList.IndexOf(myFightResult);
		int enemyIdx = fightInfoList.IndexOf(enemyFightResult);

		return myIdx < enemyIdx;
	}

	/// <summary>
	/// Only myResult's effects are applied; enemyResult takes part only in the early return.
	/// </summary>
	public void PostProcessBattle(FightInfo myResult, FightInfo enemyResult) {
		if (myResult == null && enemyResult == null) {
			return;
		}

		CheckAdditionalEffect(myResult);
		
	}

	/// <summary>
	/// Wounds are added in list order. A destroyed weapon is unequipped and shown, and the
	/// almost-broken flag adds its own effect even when the weapon was also destroyed.
	/// </summary>
	private void CheckAdditionalEffect(FightInfo info) {
		if (info == null)
			return;

		if (info.woundList != null) {
			for (var i = 0; i < info.woundList.Count; ++i) {
				Ingame.inst.player.AddWound(info.woundList[i]);
			}
		}

		if (info.weaponDestroyed) {
			Ingame.inst.player.RemoveEquipment(ItemType.WEAPON);
			Ingame_Panel<EventEffect>.inst.AddNewEventEffect(EventEffectType.BROKEN_WEAPON);
		}

		if (info.weaponAlmostBroken) {
			Ingame_Panel<EventEffect>.inst.AddNewEventEffect(EventEffectType.HALF_BROKEN_WEAPON);
		}
	}

	/// <summary>
	/// Stops every coroutine on this object, including BattleSequence. It post-processes only if
	/// BattleSequence had not already done so, and it never opens the corpse popup.
	/// </summary>
	public void ForceEndBattle() {
		if (currentSequence == Sequence.None)
			return;

		StopAllCoroutines();

		if (currentSequence < Sequence.PostProcess) {
			PostProcessBattle(savedMyResult, savedEnemyResult);
		}

		MonoBehaviourInstance<BattleCharacter>.inst.EndBattle(() => {
			EndBattle();
		});
	}

	/// <summary>
	/// Acts only while in the Encounter stage, before StartBattle has moved the sequence to
	/// Fighting, and it applies no post-processing.
	/// </summary>
	public void CancelEncounterSequence() {
		if (currentSequence == Sequence.None)
			return;

		if (currentSequence > Sequence.Encounter)
			return;

		MonoBehaviourInstance<BattleCharacter>.inst.EndBattle(() => {
			EndBattle();
		});
	}
}
