/*
 * Shows skill, status and monster-debuff effects on its own object in response to in-game events.
 * Awake creates two caches: EffObject keyed by skill id, and EffObject keyed by monster debuff. On
 * enable, and only when the in-game effect option is on, it subscribes to the event manager,
 * pre-creates effects for the player's skills and for the status effects of every enemy's
 * character, and replays field statuses the player already has. The Play overloads look up or
 * lazily create a cached EffObject and play it. Stop and ForceStop act only on entries already in
 * the skill-id cache.
 */
using System.Collections;
using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;

public class FieldSkillEffect : MonoBehaviour
{
	/// <summary>
	/// Effect wrapper with a "fieldStatus_{id}" prefab for skills, or a named monster prefab for
	/// debuffs, plus its own choice of sound.
	/// </summary>
	public class EffObject : FieldEffectObject
	{
		protected override string path => "fieldStatus_{0}";

		private AcE_CHARACTER_SITUATION _monsterSituation;

		public const string GORILLA_EFFECT = "Mon_Bigbang";

		public const string BEAR_EFFECT = "Mon_Claw";

		public const string POISON_EFFECT = "Mon_Poison";

		public const string DEADLY_POISON_EFFECT = "Mon_DeadlyPoison";

		public EffObject(GameObject gameObject, int skillId)
			: base(gameObject, skillId)
		{
			// These assignments run after base Init, so Init has already reset soundFXType and
			// only skill id 13528 gets a skill sound.
			_monsterSituation = AcE_CHARACTER_SITUATION.NONE;
			soundEffectSkillId = Skill.NONE;
			if (skillId == 13528)
			{
				soundEffectSkillId = Skill.OCTAGON_E;
			}
		}

		public EffObject(GameObject gameObject, MonsterDebuffResult.MonsterDebuff index)
			: base(gameObject, index)
		{
			// The base debuff constructor does nothing, so this body does the prefab loading
			// itself. Unlike Init, it takes ps and anim from the prefab root instead of from an
			// "Effect" child.
			string key = string.Empty;
			_monsterSituation = AcE_CHARACTER_SITUATION.NONE;
			// Both grades of the gorilla and bear debuffs share one prefab and sound. The two
			// wickline grades use different prefabs and are voiced through the monster-situation
			// sound instead of an FX sound.
			switch (index)
			{
			case MonsterDebuffResult.MonsterDebuff.GORILLA_70:
			case MonsterDebuffResult.MonsterDebuff.GORILLA_30:
				key = "Mon_Bigbang";
				soundFXType = AcE_SOUND_FX_TYPE.GORILLA_SKILL;
				break;
			case MonsterDebuffResult.MonsterDebuff.BEAR_70:
			case MonsterDebuffResult.MonsterDebuff.BEAR_30:
				key = "Mon_Claw";
				soundFXType = AcE_SOUND_FX_TYPE.BEAR_SKILL;
				break;
			case MonsterDebuffResult.MonsterDebuff.WICKLINE_70:
				key = "Mon_Poison";
				soundFXType = AcE_SOUND_FX_TYPE.NONE;
				_monsterSituation = AcE_CHARACTER_SITUATION.MEET;
				break;
			case MonsterDebuffResult.MonsterDebuff.WICKLINE_30:
				key = "Mon_DeadlyPoison";
				soundFXType = AcE_SOUND_FX_TYPE.NONE;
				_monsterSituation = AcE_CHARACTER_SITUATION.MEET;
				break;
			}
			GameObject effectObject = NGUITools.AddChild(gameObject, AcSingleton<AcResourceManager>.Instance.LoadPrefab(key));
			if (effectObject == null)
			{
				t = null;
				return;
			}
			effectObject.SetActive(value: false);
			t = effectObject.transform;
			ps = t.GetComponent<ParticleSystem>();
			anim = t.GetComponent<Animator>();
		}

		/// <summary>
		/// Plays at most one sound, checking in this order: a skill effect sound, a plain FX sound,
		/// then a monster situation sound. Each source is used only when the ones before it are
		/// unset.
		/// </summary>
		protected override void PlaySound()
		{
			if (AcSingleton<AcSoundManager>.Instance == null)
			{
				AcLogger.LogError("[FieldSkillEffect.PlaySound] SoundManager instance is Null");
			}
			else if (soundEffectSkillId != 0)
			{
				AcSingleton<AcSoundManager>.Instance.PlaySkillEffect(AcE_SKILL_EFFECT_TYPE.FIELD_EFFECT, (int)soundEffectSkillId, 0);
			}
			else if (soundFXType != 0)
			{
				AcSingleton<AcSoundManager>.Instance.PlayFx(soundFXType);
			}
			else if (_monsterSituation != 0)
			{
				AcSingleton<AcSoundManager>.Instance.PlayMonsterSound(8, _monsterSituation, isEffect: true);
			}
		}
	}

	/// <summary>
	/// Skill ids whose effects are pre-created, accepted from field-status notifications, and
	/// hidden by ForceStop.
	/// </summary>
	private readonly List<int> PUBLIC_FIELD_EFFECT_LIST = new List<int>
	{
		13502,
		13501,
		13503,
		13528
	};

	private Dictionary<int, EffObject> effList;

	private Dictionary<MonsterDebuffResult.MonsterDebuff, EffObject> mobEffectList;

	private void Awake()
	{
		effList = new Dictionary<int, EffObject>();
		mobEffectList = new Dictionary<MonsterDebuffResult.MonsterDebuff, EffObject>();
	}

	private void OnEnable()
	{
		// With the effect option off, nothing is subscribed and no effects are created.
		if (!AcSingleton<AcUserConfig>.Instance.GetIngameEffectOption())
		{
			return;
		}
		Ingame.inst.eventManager.OnFieldStatusActivated += Play;
		Ingame.inst.eventManager.OnFieldEffectDeactivated += Stop;
		Ingame.inst.eventManager.OnFieldEffectForceDeactivated += ForceStop;
		Ingame.inst.eventManager.OnMonsterEffectActivate += Play;
		Ingame.inst.eventManager.OnStatusEffectActivated += Play;
		Ingame.inst.eventManager.OnStatusEffectDeactivated += Stop;
		Initialize();
		// Statuses that were active before this component was enabled would otherwise never be
		// shown, because their activation events have already fired.
		if (!(Ingame.inst == null) && Ingame.inst.player.fieldStatusSet != null && Ingame.inst.player.fieldStatusSet.Count > 0)
		{
			for (int i = 0; i < Ingame.inst.player.fieldStatusSet.Count; i++)
			{
				Play(new FieldStatusNoti(Ingame.inst.player.fieldStatusSet[i]));
			}
		}
	}

	private void Initialize()
	{
		if (Ingame.inst.player.characterSkillContextList != null)
		{
			foreach (CharacterSkillContext characterSkillContext in Ingame.inst.player.characterSkillContextList)
			{
				// The ContainsKey check keeps one EffObject per id. If two sources both name
				// 13502, only the first creates a child object.
				if (PUBLIC_FIELD_EFFECT_LIST.Contains(characterSkillContext.GetSkillId()) && !effList.ContainsKey(characterSkillContext.GetSkillId()))
				{
					effList.Add(characterSkillContext.GetSkillId(), new EffObject(base.gameObject, characterSkillContext.GetSkillId()));
				}
			}
		}
		// If the enemy data is missing, player skill effects are still created, but enemy status
		// effects are skipped.
		Dictionary<string, EnemyInfomation>.ValueCollection valueCollection = ((Ingame.inst.game.allEnemyInfomation != null && Ingame.inst.game.allEnemyInfomation.enemyInfos != null) ? Ingame.inst.game.allEnemyInfomation.enemyInfos.Values : null);
		if (valueCollection == null)
		{
			AcLogger.LogWarning("EnemyInfomations is Null");
			return;
		}
		List<int> list = new List<int>();
		foreach (EnemyInfomation enemyInfo in valueCollection)
		{
			CharacterClassData characterClassData = GameDB.character.FindClassDataBySkinType(enemyInfo.activeCharacterSkinType);
			if (characterClassData == null || characterClassData.FindSkillData() == null)
			{
				continue;
			}
			foreach (SkillData skillData in characterClassData.FindSkillData())
			{
				if (skillData.statusEffects != null && skillData.statusEffects.Count > 0)
				{
					list.AddRange(skillData.statusEffects);
				}
			}
		}
		if (list.Count <= 0)
		{
			return;
		}
		foreach (int statusEffectId in list)
		{
			if (PUBLIC_FIELD_EFFECT_LIST.Contains(statusEffectId) && !effList.ContainsKey(statusEffectId))
			{
				effList.Add(statusEffectId, new EffObject(base.gameObject, statusEffectId));
			}
		}
	}

	private void OnDestroy()
	{
		if (AcSingleton<AcUserConfig>.Instance.GetIngameEffectOption() && Ingame.inst != null)
		{
			Ingame.inst.eventManager.OnFieldStatusActivated -= Play;
			Ingame.inst.eventManager.OnFieldEffectDeactivated -= Stop;
			Ingame.inst.eventManager.OnFieldEffectForceDeactivated -= ForceStop;
			Ingame.inst.eventManager.OnMonsterEffectActivate -= Play;
			Ingame.inst.eventManager.OnStatusEffectActivated -= Play;
			Ingame.inst.eventManager.OnStatusEffectDeactivated -= Stop;
		}
	}

	public void Play(FieldStatusNoti noti)
	{
		// Field statuses outside the list are ignored.
		if (PUBLIC_FIELD_EFFECT_LIST.Contains(noti.fieldStatusSet.skillId))
		{
			PlayEffect(noti.fieldStatusSet.skillId, isCastingSkill: false);
		}
	}

	public void Play(StatusEffectContext ctx)
	{
		if (ctx == null || ctx.data == null)
		{
			return;
		}
		SkillData data = ctx.data;
		// Only Cast_Effect skills show an effect. They are keyed by UISkillId, which is not
		// checked against the list, so any such id gets an effect created on demand.
		if (data.skillLogNotiType == SkillLogNotiType.Cast_Effect)
		{
			PlayEffect(data.UISkillId, isCastingSkill: false);
		}
	}

	public void Play(MonsterDebuffResult.MonsterDebuff index)
	{
		// An index equal to zero is skipped.
		if (index != 0)
		{
			PlayEffect(index);
		}
	}

	private void PlayEffect(MonsterDebuffResult.MonsterDebuff index)
	{
		// Lazy creation covers a Play call that arrives before Awake has built the dictionaries.
		if (mobEffectList == null)
		{
			mobEffectList = new Dictionary<MonsterDebuffResult.MonsterDebuff, EffObject>();
		}
		EffObject effObject = null;
		if (mobEffectList.ContainsKey(index))
		{
			effObject = mobEffectList[index];
		}
		else
		{
			// A prefab that fails to load is still cached, and its EffObject then ignores every
			// call because its transform is null.
			effObject = new EffObject(base.gameObject, index);
			mobEffectList.Add(index, effObject);
		}
		if (effObject != null)
		{
			effObject.Play();
		}
	}

	private void PlayEffect(int skillId, bool isCastingSkill)
	{
		if (effList == null)
		{
			effList = new Dictionary<int, EffObject>();
		}
		EffObject effObject = null;
		if (effList.ContainsKey(skillId))
		{
			effObject = effList[skillId];
		}
		else
		{
			effObject = new EffObject(base.gameObject, skillId);
			effList.Add(skillId, effObject);
		}
		if (effObject != null)
		{
			effObject.Play();
		}
	}

	public void Stop(FieldStatusNoti noti)
	{
		StopEffect(noti.fieldStatusSet.skillId);
	}

	public void Stop(int skillId)
	{
		// Maps a raw skill id to its UISkillId, or keeps the id when the skill is unknown. This
		// matches the key that Play(StatusEffectContext) used.
		SkillData skillData = GameDB.skill.Find(skillId);
		int uiSkillId = ((skillData != null) ? skillData.UISkillId : skillId);
		StopEffect(uiSkillId);
	}

	public void StopEffect(int skillId)
	{
		// Ids with no cached effect are ignored.
		if (effList != null && effList.Count > 0 && effList.ContainsKey(skillId))
		{
			effList[skillId].Stop();
		}
	}

	/// <summary>
	/// Coroutine that waits two seconds and then hides every cached skill effect, including ids
	/// outside the list.
	/// </summary>
	private IEnumerator DisableObject()
	{
		yield return new WaitForSeconds(2f);
		foreach (EffObject value in effList.Values)
		{
			value.ForceStop();
		}
	}

	public void ForceStop()
	{
		if (effList == null || effList.Count <= 0)
		{
			return;
		}
		foreach (int key in effList.Keys)
		{
			// Only listed ids are hidden, so effects created from status contexts under other ids
			// stay visible.
			if (PUBLIC_FIELD_EFFECT_LIST.Contains(key))
			{
				effList[key].ForceStop();
			}
		}
	}
}
