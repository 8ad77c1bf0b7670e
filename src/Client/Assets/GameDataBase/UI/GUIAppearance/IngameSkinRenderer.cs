/*
 * Drives the in-battle character portrait, which is drawn either as a flat texture skin (a main
 * layer plus a sub-skin layer, each with piece textures) or as a Live2D animated skin, and plays
 * timed attack and hit sequences on it. Awake builds the materials and the list of eight sub-skin
 * pieces, and the first OnEnable applies other players' Live2D skins when the user option allows
 * it. The skin setters record renderType, which _EnemyAttack, _Hit and SpectatorMode_Play read to
 * choose between texture tweens and Live2D motions. EnemyAttack and Hit start coroutines that
 * chain DOTween moves, damage numbers, screen effects and sounds, and both end in
 * ResetCharacterPosition, which kills tweens and restores positions and scales.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BlackSurvival.Model;
using DG.Tweening;
using UnityEngine;

public class IngameSkinRenderer : SkinRenderer
{
	public SkinRenderType RenderType
	{
		get
		{
			return this.renderType;
		}
	}

	/// <summary>
	/// Context-menu helper that restores the five step delays to their field defaults, which sum to
	/// 0.75 s (0.15 + 0.05 + 0.05 + 0.3 + 0.2).
	/// </summary>
	[ContextMenu("Reset Default Seconds")]
	private void ResetDefaultSeconds()
	{
		this.firstStepSeconds = 0.15f;
		this.secondStepSeconds = 0.05f;
		this.thirdStepSeconds = 0.05f;
		this.fourthStepSeconds = 0.3f;
		this.fifthStepSeconds = 0.2f;
	}

	protected override void Awake()
	{
		base.Awake();
		if (this.textureSkin.material == null)
		{
			Material material = new Material(this.shader);
			this.textureSkin.material = material;
		}
		// Finds exactly eight children named SubTex_0 to SubTex_7; their list index is the key
		// that SetTextureSkin uses for piece textures, so piece keys must stay in 0..7.
		for (int i = 0; i < 8; i++)
		{
			UITexture uitexture = AcGameObject.FindComponent<UITexture>(this.textureSubSkin.transform, string.Format("SubTex_{0}", i));
			if (uitexture.material == null)
			{
				Material material = new Material(this.shader);
				uitexture.material = material;
			}
			this.textureSubSkinPieces.Add(uitexture);
		}
		// Subscribed here and removed in OnDestroy, so the handler does not outlive this
		// component.
		if (Ingame.inst != null)
		{
			Ingame.inst.eventManager.OnEndBattle += this.EndBattle;
		}
		// Reset so that the first OnEnable after Awake runs the Live2D skin setup.
		this.initialized = false;
		base.GetComponent<BoxCollider2D>().enabled = false;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		this.Clear(this.textureSkin, this.textureSkinPieces, true);
		this.Clear(this.textureOverlay, this.textureOverlayPieces, false);
		if (Ingame.inst != null)
		{
			Ingame.inst.eventManager.OnEndBattle -= this.EndBattle;
		}
	}

	private void OnEnable()
	{
		// Later enables return here, so the Live2D setup runs once per Awake.
		if (this.initialized)
		{
			return;
		}
		this.initialized = true;
		this.InitializeL2DSkinList();
	}

	/// <summary>
	/// Calls SetLive2DSkin for every opponent whose nickname differs from the local player's and
	/// who has Live2D active, then clears both texture layers; returns with no change when the
	/// Live2D option is off or any link from Ingame.inst down to enemyInfos is null.
	/// </summary>
	public void InitializeL2DSkinList()
	{
		if (!AcSingleton<AcUserConfig>.Instance.GetLive2DOption())
		{
			return;
		}
		if (Ingame.inst == null || Ingame.inst.game == null || Ingame.inst.game.allEnemyInfomation == null || Ingame.inst.game.allEnemyInfomation.enemyInfos == null)
		{
			return;
		}
		foreach (EnemyInfomation enemyInfomation in Ingame.inst.game.allEnemyInfomation.enemyInfos.Values)
		{
			if (!Ingame.inst.player.GetMyNickname().Equals(enemyInfomation.userNickname) && enemyInfomation.activeLive2D)
			{
				this.SetLive2DSkin(enemyInfomation.activeCharacterSkinType, true, false);
			}
		}
		this.Clear(this.textureSkin, this.textureSkinPieces, true);
		this.Clear(this.textureOverlay, this.textureOverlayPieces, false);
	}

	public override void SetSkin(int skinCode, bool isLive2D, bool transformMode = false, bool fullTexture = true)
	{
		// The base always receives fullTexture as true, whatever the caller passed.
		base.SetSkin(skinCode, isLive2D, transformMode, true);
		// The overlay plays only when transforming into a non-Live2D skin; in every other case it
		// is cleared.
		if (transformMode && this.renderType != SkinRenderer.SkinRenderType.LIVE2D)
		{
			base.PlayOverlay(0f, 1f);
		}
		else
		{
			this.Clear(this.textureOverlay, this.textureOverlayPieces, false);
		}
		// Caches the animator's controller and a list of its clips, each null when missing;
		// PlayEnemyHitMotion searches this list.
		this.runtimeAnimatorController = ((this.animator != null && this.animator.runtimeAnimatorController != null) ? this.animator.runtimeAnimatorController : null);
		this.animationClips = ((this.runtimeAnimatorController != null && this.runtimeAnimatorController.animationClips != null) ? this.runtimeAnimatorController.animationClips.ToList<AnimationClip>() : null);
	}

	public override void SetLive2DSkin(int skinCode, bool fullTexture, bool transformMode = false)
	{
		base.SetLive2DSkin(skinCode, fullTexture, transformMode);
		// GetLayerIndex returns -1 for a missing layer, so only Live2D skins with a Special layer
		// reset to the normal state and, when transforming, then play Special.
		if (this.renderType == SkinRenderer.SkinRenderType.LIVE2D && this.animator.GetLayerIndex("Special") > -1)
		{
			this.PlayMotion(SkinRenderer.ANIMATION_STATE_NORMAL, 0.03f);
			if (transformMode)
			{
				this.PlayMotion("Special", 0.03f);
			}
		}
	}

	public override int TestSetSkin()
	{
		// TEST mode makes _Hit skip the player's equipment lookup.
		this.mode = IngameSkinRenderer.Mode.TEST;
		int num = base.TestSetSkin();
		this.SetTextureSkin(num, true, false);
		return num;
	}

	public void TestLive2DSkin()
	{
		this.mode = IngameSkinRenderer.Mode.TEST;
		// renderType is set before the base call and, unlike TestSetSkin, no texture skin is
		// applied.
		this.renderType = SkinRenderer.SkinRenderType.LIVE2D;
		base.TestSetSkin();
	}

	public override void SetTextureSkin(int skinCode, bool fullTexture, bool isOverlay = false)
	{
		// Uses the base Clear rather than the override, so the sub-skin is not hidden just before
		// being shown again.
		base.Clear(this.textureSkin, this.textureSkinPieces, true);
		this.textureSkin.gameObject.SetActive(true);
		this.textureSkin.alpha = 1f;
		this.textureSubSkin.gameObject.SetActive(true);
		this.renderType = SkinRenderer.SkinRenderType.TEXTURE;
		Texture2D mainTexture = null;
		mainTexture = GameDB.character.GetSkinTexture(skinCode, false);
		Dictionary<int, Texture2D> skinTexturePieces = GameDB.character.GetSkinTexturePieces(skinCode, false);
		// Each dictionary key indexes both piece lists, and the same piece texture goes on the
		// main and sub layers.
		if (skinTexturePieces != null)
		{
			using (Dictionary<int, Texture2D>.KeyCollection.Enumerator enumerator = skinTexturePieces.Keys.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					int num = enumerator.Current;
					this.textureSkinPieces[num].gameObject.SetActive(true);
					this.textureSubSkinPieces[num].gameObject.SetActive(true);
					this.textureSkinPieces[num].mainTexture = skinTexturePieces[num];
					this.textureSubSkinPieces[num].mainTexture = skinTexturePieces[num];
				}
			}
		}
		this.textureSkin.mainTexture = mainTexture;
		this.textureSubSkin.mainTexture = mainTexture;
	}

	public override void SetMonsterSkin(int monserClass)
	{
		// The Clear override hides the sub-skin if it is active, so the monster texture lands on a
		// sub-skin that is then inactive.
		this.Clear(this.textureSkin, this.textureSkinPieces, true);
		this.Clear(this.textureOverlay, this.textureOverlayPieces, false);
		this.renderType = SkinRenderer.SkinRenderType.TEXTURE;
		Texture2D fullTexture = GameDB.monster.GetFullTexture(monserClass);
		this.textureSkin.mainTexture = fullTexture;
		this.textureSubSkin.mainTexture = fullTexture;
		base.GrayScale(false);
	}

	protected override void Clear(UITexture mainTexture, List<UITexture> pieceTextures, bool isHalfClear = true)
	{
		base.Clear(mainTexture, pieceTextures, isHalfClear);
		// Sub-skin pieces are blanked only when the sub-skin object is itself active; when it is
		// already hidden they keep their textures.
		if (this.textureSubSkin.gameObject.activeSelf)
		{
			this.textureSubSkin.gameObject.SetActive(false);
			for (int i = 0; i < this.textureSubSkinPieces.Count; i++)
			{
				this.textureSubSkinPieces[i].mainTexture = null;
				this.textureSubSkinPieces[i].gameObject.SetActive(false);
			}
		}
	}

	private void EndBattle(BattleMode battleMode, BattleUserInfo enemyInfo)
	{
	}

	public Coroutine EnemyAttack(BattleUserInfo enemyInfo, BattleManager.AttackResultAttributes attributes, bool test = false)
	{
		// StartCoroutine cannot run on an inactive object, so callers get null instead of a
		// Coroutine and must allow for it.
		if (!base.gameObject.activeInHierarchy)
		{
			return null;
		}
		return base.StartCoroutine(this._EnemyAttack(enemyInfo, attributes, test));
	}

	public Coroutine Hit(BattleUserInfo enemyInfo, BattleManager.AttackResultAttributes attributes)
	{
		if (!base.gameObject.activeInHierarchy)
		{
			return null;
		}
		return base.StartCoroutine(this._Hit(enemyInfo, attributes));
	}

	/// <summary>
	/// The enemy's attack on the local player; lastWaitingTime starts at 1 s and each step delay is
	/// subtracted, so with defaults the final wait is 1 − 0.75 = 0.25 s and the whole sequence
	/// lasts about 1 s. If the delays sum above 1 s, the final wait is not positive and the
	/// sequence runs longer.
	/// </summary>
	private IEnumerator _EnemyAttack(BattleUserInfo enemyInfo, BattleManager.AttackResultAttributes attributes, bool test)
	{
		AcLogger.Debug("[SkinRenderer] EnemyAttack");
		if (this.renderType == SkinRenderer.SkinRenderType.TEXTURE)
		{
			this.textureSubSkin.gameObject.SetActive(true);
		}
		float timePerStep = 0.1f;
		float lastWaitingTime = 1f;
		// Despite the name, this offset is (0, −15), so the sub-skin dips 15 units down.
		Vector2 zero = new Vector2(0f, -15f);
		if (!test)
		{
			this.EnemySound(enemyInfo, AcE_CHARACTER_SITUATION.ATTACK);
		}
		if (this.renderType == SkinRenderer.SkinRenderType.TEXTURE)
		{
			// Texture: the main layer fades from 0 to 0.65 alpha over 0.5 s while the sub-skin
			// dips and shrinks to 0.95 in 0.1 s; Live2D instead plays the attack motion and
			// shrinks its parent to 0.9.
			EffectControl.Play_Alpha_From_To(this.textureSkin.gameObject, timePerStep * 5f, 0f, 0.65f, UITweener.Style.Once, null, null, null);
			this.textureSubSkin.transform.DOLocalMove(zero, timePerStep, false);
			this.textureSubSkin.transform.DOScale(0.95f, timePerStep);
		}
		else
		{
			this.PlayMotion("attack", 0.03f);
			this.live2DController.transform.parent.DOScale(0.9f, timePerStep);
		}
		yield return new WaitForSeconds(this.firstStepSeconds);
		lastWaitingTime -= this.firstStepSeconds;
		if (this.renderType == SkinRenderer.SkinRenderType.TEXTURE)
		{
			// Lunge: the main layer grows to 1.6 over 0.2 s while the sub-skin returns to its
			// origin and full scale.
			this.textureSkin.transform.DOScale(1.6f, 0.2f);
			this.textureSubSkin.transform.DOLocalMove(Vector2.zero, timePerStep, false);
			this.textureSubSkin.transform.DOScale(1f, timePerStep);
			this.textureSkin.transform.DOLocalMove(Vector2.zero, timePerStep, false);
			this.textureSubSkin.transform.DOLocalMove(Vector2.zero, timePerStep, false);
		}
		else
		{
			this.live2DController.transform.parent.DOScale(1.15f, timePerStep);
			this.live2DController.transform.parent.DOLocalMove(Vector3.zero, timePerStep, false);
		}
		yield return new WaitForSeconds(this.secondStepSeconds);
		lastWaitingTime -= this.secondStepSeconds;
		// The damage number and hit effect appear only after the first two delays, each skipped
		// when its instance is missing.
		if (MonoBehaviourInstance<DamageEffect>.Instance != null)
		{
			MonoBehaviourInstance<DamageEffect>.Instance.SetHitDamage(attributes.damage, attributes.isCritical, attributes.isHitSuccess);
		}
		if (Ingame_Panel<EffectManager>.inst != null)
		{
			Ingame_Panel<EffectManager>.inst.OnStartHitEffect(true);
		}
		yield return new WaitForSeconds(this.thirdStepSeconds);
		lastWaitingTime -= this.thirdStepSeconds;
		if (this.renderType == SkinRenderer.SkinRenderType.TEXTURE)
		{
			// Fades the main layer back from 0.65 to 0 over 0.5 s.
			EffectControl.Play_Alpha_From_To(this.textureSkin.gameObject, timePerStep * 5f, 0.65f, 0f, UITweener.Style.Once, null, null, null);
		}
		if (MonoBehaviourInstance<BackGroundMapEffect>.Instance != null)
		{
			MonoBehaviourInstance<BackGroundMapEffect>.Instance.MoveLeftRight(true);
		}
		// Sound priority is miss, then critical, then the local player's hit voice; test runs play
		// none.
		if (AcSingleton<AcSoundManager>.Instance != null && !test)
		{
			if (attributes.isMissed)
			{
				AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.HIT_MISS);
			}
			else if (attributes.isCritical)
			{
				AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.HIT_CRITICAL);
			}
			else
			{
				this.MySound(AcE_CHARACTER_SITUATION.HIT);
			}
		}
		yield return new WaitForSeconds(this.fourthStepSeconds);
		lastWaitingTime -= this.fourthStepSeconds;
		if (this.renderType == SkinRenderer.SkinRenderType.TEXTURE)
		{
			this.textureSubSkin.transform.DOScale(1f, timePerStep);
		}
		else
		{
			this.live2DController.transform.parent.DOScale(1f, 0.2f);
		}
		yield return new WaitForSeconds(this.fifthStepSeconds);
		lastWaitingTime -= this.fifthStepSeconds;
		// The die voice plays after the fifth delay and before the reset.
		if (attributes.isDead)
		{
			this.MySound(AcE_CHARACTER_SITUATION.DIE);
		}
		this.ResetCharacterPosition(true);
		yield return new WaitForSeconds(lastWaitingTime);
		yield break;
	}

	/// <summary>
	/// The local player's hit on the enemy: the texture layers flash from orange to white over 1 s
	/// and the whole portrait is punched 80 units left over 0.63 s with vibrato 23 and elasticity
	/// 5; Live2D plays the enemy-hit motion instead.
	/// </summary>
	private IEnumerator _Hit(BattleUserInfo enemyInfo, BattleManager.AttackResultAttributes attributes)
	{
		if (this.renderType == SkinRenderer.SkinRenderType.TEXTURE)
		{
			EffectControl.Play_Color_From_To(this.textureSkin.gameObject, 1f, IngameSkinRenderer.CHARACTER_COLOR_1, Color.white, UITweener.Style.Once, null, null);
			EffectControl.Play_Color_From_To(this.textureSubSkin.gameObject, 1f, IngameSkinRenderer.CHARACTER_COLOR_2, Color.white, UITweener.Style.Once, null, null);
			this.transform.DOPunchPosition(IngameSkinRenderer.POSITION_PUNCH, 0.63f, 23, 5f, false);
		}
		else
		{
			this.PlayEnemyHitMotion();
		}
		if (Ingame_Panel<EffectManager>.inst != null)
		{
			Ingame_Panel<EffectManager>.inst.OnStartHitEffect(false);
			// Only REAL mode reads the silencer from the player's equipment; TEST mode always
			// passes false.
			bool isSilencer = (this.mode == IngameSkinRenderer.Mode.REAL) ? Ingame.inst.player.equipments.IsAvailableSilencer() : false;
			Ingame_Panel<EffectManager>.inst.OnStartAttackEffect(attributes.weaponType, isSilencer);
		}
		if (MonoBehaviourInstance<DamageEffect>.Instance != null)
		{
			MonoBehaviourInstance<DamageEffect>.Instance.SetAttackDamage(attributes.damage, attributes.isCritical, attributes.isHitSuccess);
		}
		// The sound waits 0.73 s, just after the 0.63 s punch, with the same miss, critical, voice
		// priority as _EnemyAttack but using the enemy's voice.
		yield return new WaitForSeconds(0.73f);
		if (attributes.isMissed)
		{
			AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.HIT_MISS);
		}
		else if (attributes.isCritical)
		{
			AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.HIT_CRITICAL);
		}
		else
		{
			this.EnemySound(enemyInfo, AcE_CHARACTER_SITUATION.HIT);
		}
		this.ResetCharacterPosition(true);
		yield break;
	}

	/// <summary>
	/// Plays the enemy-hit state only when the clip list cached by SetSkin has a clip with exactly
	/// that name; a null list or no match falls back to the generic hit state.
	/// </summary>
	private void PlayEnemyHitMotion()
	{
		if (this.animationClips != null)
		{
			if (this.animationClips.Exists((AnimationClip x) => x.name == SkinRenderer.ANIMATION_STATE_ENEMY_HIT))
			{
				AcLogger.LogWarning("stateName (ANIMATION_STATE_ENEMY_HIT)");
				this.PlayMotion(SkinRenderer.ANIMATION_STATE_ENEMY_HIT, 0f);
				return;
			}
		}
		AcLogger.LogWarning("stateName (ANIMATION_STATE_ENEMY_HIT) is Null or Empty");
		this.PlayMotion(SkinRenderer.ANIMATION_STATE_HIT, 0f);
	}

	public void ResetCharacterPosition(bool isShow)
	{
		// Tweens are stopped first so none can overwrite the restored values on later frames.
		this.StopAllTweens();
		if (!isShow)
		{
			// Writes into the shared static, so the hidden position keeps x = −1400 but takes the
			// shown y for every instance.
			IngameSkinRenderer.CHARACTER_POSITION_HIDE.y = IngameSkinRenderer.CHARACTER_POSITION.y;
			base.transform.localPosition = IngameSkinRenderer.CHARACTER_POSITION_HIDE;
		}
		else
		{
			base.transform.localPosition = IngameSkinRenderer.CHARACTER_POSITION;
		}
		this.textureSkin.transform.localPosition = Vector3.zero;
		this.textureSkin.transform.localScale = IngameSkinRenderer.DEFAULT_CHARACTER_SCALE;
		this.textureSubSkin.transform.localPosition = Vector3.zero;
		this.textureSubSkin.transform.localScale = IngameSkinRenderer.DEFAULT_CHARACTER_SCALE;
		if (this.live2DController != null)
		{
			this.live2DController.transform.parent.localPosition = Vector3.zero;
			this.live2DController.transform.parent.localScale = IngameSkinRenderer.DEFAULT_CHARACTER_SCALE;
		}
	}

	/// <summary>
	/// DOKill(false) stops tweens on these targets without jumping them to their end values;
	/// ResetCharacterPosition then sets the final values.
	/// </summary>
	private void StopAllTweens()
	{
		this.transform.DOKill(false);
		this.textureSkin.DOKill(false);
		this.textureSubSkin.DOKill(false);
		if (this.live2DController != null)
		{
			this.live2DController.transform.parent.DOKill(false);
		}
	}

	public void EnemySound(BattleUserInfo enemyInfo, AcE_CHARACTER_SITUATION situation)
	{
		if (AcSingleton<AcSoundManager>.Instance == null)
		{
			AcLogger.LogError("[IngameSkinRender.EnemySound] AcSoundManager is Null");
			return;
		}
		// Monsters use their class sound; players use the voice for their skin type with an empty
		// voice name.
		if (enemyInfo.isMonster)
		{
			AcSingleton<AcSoundManager>.Instance.PlayMonsterSound(enemyInfo.monsterClass, situation, false);
			return;
		}
		AcSingleton<AcSoundManager>.Instance.PlayVoice(AcE_VOICE_TYPE.CHARACTER, enemyInfo.skinType, situation, "", false);
	}

	/// <summary>
	/// Uses the local player's skin type and chosen voice name, and returns silently when there is
	/// no sound manager.
	/// </summary>
	public void MySound(AcE_CHARACTER_SITUATION situation)
	{
		if (AcSingleton<AcSoundManager>.Instance == null)
		{
			return;
		}
		int skinType = Ingame.inst.player.SkinType;
		AcSingleton<AcSoundManager>.Instance.PlayVoice(AcE_VOICE_TYPE.CHARACTER, skinType, situation, Ingame.inst.player.voiceName, false);
	}

	/// <summary>
	/// Texture skins pass name to the callback unchanged. In Live2D, Attack plays the attack motion
	/// and reports Live2D_Attack, Damage plays the hit motion and reports Live2D_Damage unless
	/// target is true (then no callback), and any other name is reported unchanged with no motion.
	/// </summary>
	public void SpectatorMode_Play(bool target, string name, Action<string> callback)
	{
		string text = name;
		if (this.renderType == SkinRenderer.SkinRenderType.TEXTURE)
		{
			if (callback != null)
			{
				callback(name);
			}
		}
		else
		{
			if (name == "Attack")
			{
				this.PlayMotion("attack", 0.03f);
				text = "Live2D_Attack";
			}
			else if (name == "Damage")
			{
				this.PlayEnemyHitMotion();
				text = "Live2D_Damage";
				if (target)
				{
					return;
				}
			}
			if (callback != null)
			{
				callback(text);
			}
		}
	}

	/// <summary>
	/// Defaults to REAL, the first enum value; the test methods switch it to TEST.
	/// </summary>
	[SerializeField]
	protected IngameSkinRenderer.Mode mode;

	public static Vector3 CHARACTER_POSITION = new Vector3(0f, 0f, 0f);

	public static Vector3 CHARACTER_POSITION_HIDE = new Vector3(-1400f, 0f, 0f);

	public static Vector3 WICKELINE_POSITION = new Vector3(-9f, -30f, 0f);

	public static Vector3 HUNTING_DOG_POSITION = new Vector3(-9f, -18f, 0f);

	private static Vector3 DEFAULT_CHARACTER_SCALE = Vector3.one;

	private const float DEFAULT_SCALE_X = 1f;

	private const float APPEAR_TIME = 0.25f;

	private const string LIVE2D_SPECIAL_LAYER = "Special";

	private const int SPECIAL_DISABLE_COUNT = -1;

	/// <summary>
	/// Offset for the punch in _Hit: 80 units to the left.
	/// </summary>
	private static Vector3 POSITION_PUNCH = new Vector3(-80f, 0f, 0f);

	/// <summary>
	/// The same orange on both layers: semi-transparent on the main layer, opaque on the sub-skin.
	/// </summary>
	private static Color CHARACTER_COLOR_1 = new Color(1f, 0.3764f, 0f, 0.5882f);

	private static Color CHARACTER_COLOR_2 = new Color(1f, 0.3764f, 0f, 1f);

	/// <summary>
	/// Filled by Awake with the eight SubTex children in index order.
	/// </summary>
	[SerializeField]
	protected List<UITexture> textureSubSkinPieces = new List<UITexture>();

	[SerializeField]
	protected UITexture textureSubSkin;

	/// <summary>
	/// The five step delays are waited on in order by _EnemyAttack, each limited to 0–1 s in the
	/// inspector.
	/// </summary>
	[SerializeField]
	[Range(0f, 1f)]
	private float firstStepSeconds = 0.15f;

	[SerializeField]
	[Range(0f, 1f)]
	private float secondStepSeconds = 0.05f;

	[SerializeField]
	[Range(0f, 1f)]
	private float thirdStepSeconds = 0.05f;

	[SerializeField]
	[Range(0f, 1f)]
	private float fourthStepSeconds = 0.3f;

	[SerializeField]
	[Range(0f, 1f)]
	private float fifthStepSeconds = 0.2f;

	private RuntimeAnimatorController runtimeAnimatorController;

	private List<AnimationClip> animationClips;

	private bool initialized;

	public enum Mode
	{
		REAL,
		TEST
	}
}
