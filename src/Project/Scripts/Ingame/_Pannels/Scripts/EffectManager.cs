using System;
using DG.Tweening;
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;

public class EffectManager : Ingame_Panel<EffectManager>
{
    /// <summary>
    /// Parent for the effects drawn above the rest of the panel; OnClose hides it by zeroing its
    /// UIPanel alpha and disabling the panel.
    /// </summary>
    public Transform HighDepthTransform;

    public Ingame_Monologue mono;

    public RestrictionAlertControl restrictionAlert;

    public GameObject sirenObject;

    public GameObject particle_trans;

    private Transform ThisTransform;

    private GameObject KillObject;

    private Animator killAnimator;

    private UISprite iconKillCount1;

    private UISprite iconKillCount10;

    private Animator assistAnimator;

    private Transform BattleAppearText;

    private Transform BattleAppearBG;

    private GameObject BattleAppearTextObj;

    private GameObject BattleAppearBGObj;

    private UILabel BattleAppearTextSprite;

    private UISprite BattleAppearBGSprite;

    private GameObject Attack_Trap;

    private ParticleScaleManager particleScaleManager;

    private GameObject HitObj;

    private Transform HitTransform;

    private UISprite HitSprite;

    private GameObject Exhaust;

    private GameObject Levelup;

    private GameObject RestHp;

    private GameObject RestSt;

    private ExpEffect GoCoin;

    private ParticleSystem eatHp;

    private ParticleSystem eatSt;

    private LanternFX_PlayControl lantern;

    private FindItemEffect FindItem;

    private UISpriteAnimation sprAttackArrow;

    private UISpriteAnimation sprDefenseArrow;

    private GameObject Twinkle;

    private GameObject AttackArrow;

    private GameObject DefenseArrow;

    /// <summary>
    /// Attack value recorded before a stance change; OnStartStanceEffect compares against it to
    /// pick an up or down arrow.
    /// </summary>
    private float PrePoint_Atk;

    private float PrePoint_Dfn;

    private float fDeltaTime = 0.08f;

    private Vector2[] arrExpCoinPos = new Vector2[12]
    {
        new Vector2(0f, -86f),
        new Vector2(0f, -26f),
        new Vector2(0f, 24f),
        new Vector2(0f, 64f),
        new Vector2(0f, 94f),
        new Vector2(0f, 104f),
        new Vector2(0f, 109f),
        new Vector2(0f, 112f),
        new Vector2(0f, 116f),
        new Vector2(0f, 120f),
        new Vector2(0f, 122f),
        new Vector2(0f, 134f)
    };

    private static readonly Color32 surprise_Text_color = new Color32(byte.MaxValue, (byte)197, (byte)204, byte.MaxValue);

    private static readonly Color32 surprise_outline_color = new Color32((byte)91, (byte)28, (byte)30, byte.MaxValue);

    private static readonly Color32 find_Text_color = new Color32((byte)201, (byte)229, byte.MaxValue, byte.MaxValue);
    

    private static readonly Color32 find_outline_color = new Color32((byte)0, (byte)71, (byte)93, byte.MaxValue);
    
    /// <summary>
    /// Each Find path must exist under its parent, otherwise .gameObject or GetComponent runs on
    /// null and Awake throws, leaving later fields unset.
    /// </summary>
    protected override void _Awake()
    {
        SetOption(Options.Static);
        ThisTransform = base.transform;
        KillObject = HighDepthTransform.Find("Effect_Kill").gameObject;
        killAnimator = KillObject.GetComponent<Animator>();
        iconKillCount1 = HighDepthTransform.Find("Effect_Kill/KillCount/1").GetComponent<UISprite>();
        iconKillCount10 = HighDepthTransform.Find("Effect_Kill/KillCount/10").GetComponent<UISprite>();
        assistAnimator = AcGameObject.FindComponent<Animator>(HighDepthTransform, "Effect_Assist");
        BattleAppearText = ThisTransform.Find("Battle_Apear");
        BattleAppearTextObj = BattleAppearText.gameObject;
        BattleAppearTextSprite = BattleAppearText.GetComponent<UILabel>();
        BattleAppearBG = ThisTransform.Find("Battle_Apear_BG");
        BattleAppearBGObj = BattleAppearBG.gameObject;
        BattleAppearBGSprite = BattleAppearBG.GetComponent<UISprite>();
	    particleScaleManager = particle_trans.GetComponent<ParticleScaleManager>();
        Attack_Trap = ThisTransform.Find("Trap/Attack_Trap").gameObject;
        HitTransform = ThisTransform.Find("Battle_Hit");
        HitObj = HitTransform.gameObject;
        HitSprite = HitObj.GetComponent<UISprite>();
        Exhaust = HighDepthTransform.Find("Exhaust").gameObject;
        Levelup = HighDepthTransform.Find("LevelUp").gameObject;
        RestHp = HighDepthTransform.Find("Rest_HP").gameObject;
        RestSt = HighDepthTransform.Find("Rest_ST").gameObject;
        GoCoin = AcGameObject.FindComponent<ExpEffect>(ThisTransform, "ExpCoin");
        FindItem = AcGameObject.FindComponent<FindItemEffect>(HighDepthTransform, "FindItem");
        Twinkle = HighDepthTransform.Find("StatTwinkle").gameObject;
        AttackArrow = HighDepthTransform.Find("StatAtkArrow").gameObject;
        DefenseArrow = HighDepthTransform.Find("StatDfnArrow").gameObject;
        sprAttackArrow = AttackArrow.GetComponent<UISpriteAnimation>();
        sprDefenseArrow = DefenseArrow.GetComponent<UISpriteAnimation>();
        eatHp = AcGameObject.FindComponent<ParticleSystem>(base.transform, "Eat/Eat_HP");
        eatSt = AcGameObject.FindComponent<ParticleSystem>(base.transform, "Eat/Eat_ST");
        // Runs after HighDepthTransform is known, because the lantern is added as its child.
        InitLantern();
        // The experience coin effect starts stopped and only plays through OnStartGetExpEffect.
        GoCoin.Stop();
    }

    /// <summary>
    /// Clears all particles under both roots, then deletes the render textures owned by the Cubism
    /// mask controllers in the trap effect so they are released together with the panel.
    /// </summary>
    protected override void _OnDestroy()
    {
        foreach (var particle in base.transform.GetComponentsInChildren<ParticleSystem>()) {
            particle.Clear();
        }

        if (HighDepthTransform != null) {
            foreach (var particle in HighDepthTransform.GetComponentsInChildren<ParticleSystem>()) {
                particle.Clear();
            }
        }

        // Attack_Trap stays null if _Awake stopped before reaching it, so the mask cleanup is
        // skipped in that case.
        if (Attack_Trap == null) {
            return;
	    }

        var ccs = Attack_Trap.GetComponentsInChildren<Live2D.Cubism.Rendering.Masking.CubismMaskController>();
        if(ccs == null) {
            return;
        }

        foreach(var cc in ccs) {
            cc.MaskTexture.DeleteRenderTexture();
        }
    }

    /// <summary>
    /// Loads the player's chosen lantern prefab. It falls back to "Basic_Lantern" when there is no
    /// Ingame instance, the name is empty, or loading returns null. The instance is parented to
    /// HighDepthTransform and stopped until PlayLantern runs.
    /// </summary>
    void InitLantern()
    {
	    GameObject prefab = null;
        if(Ingame.inst != null && !string.IsNullOrEmpty(Ingame.inst.player.lanternName))
        {
            prefab = AcSingleton<AcResourceManager>.Instance.LoadPrefab(Ingame.inst.player.lanternName);
        }

        if(prefab == null)
        {
            prefab = AcSingleton<AcResourceManager>.Instance.LoadPrefab("Basic_Lantern");
        }

        GameObject lanternGo = NGUITools.AddChild(HighDepthTransform.gameObject, prefab);
        lantern = lanternGo.GetComponent<LanternFX_PlayControl>();
        StopLantern();
    }

    public void StopLantern()
    {
        if (lantern != null)
        {
            lantern.Stop();
        }
    }

    /// <summary>
    /// The time scale goes straight to the lantern control; nothing happens if no lantern component
    /// was found on the prefab.
    /// </summary>
    public void PlayLantern(float lanternTimeScale)
    {
        if (lantern != null)
        {
            lantern.Play(lanternTimeScale);
        }
    }

    protected override void OnClose()
    {
        HighDepthTransform.GetComponent<UIPanel>().alpha = 0f;
        HighDepthTransform.GetComponent<UIPanel>().enabled = false;
    }

    public void ShowAssist()
    {
        assistAnimator.gameObject.SetActive(value: true);
        assistAnimator.Play("Assist");
    }

    /// <summary>
    /// Shows the kill banner. Kill-count digits and the announcer voice are suppressed for monster
    /// kills and during the tutorial.
    /// </summary>
    public void OnStartKillEffect(int killCount, bool isMonster)
    {
        KillObject.SetActive(value: true);
        if (isMonster || AcSingleton<AcTutorialManager>.Instance.isTutorial)
        {
            iconKillCount1.alpha = 0f;
            iconKillCount10.alpha = 0f;
        }
        else
        {
            // Two digits are shown from 10 upward: for example, 23 gives tens sprite "Number_2"
            // and ones sprite "Number_3", while 7 shows only "Number_7" with the tens icon hidden.
            if (killCount > 9)
            {
                iconKillCount1.alpha = 1f;
                iconKillCount10.alpha = 1f;
                int num = killCount / 10;
                iconKillCount10.spriteName = string.Format("Number_{0}", num.ToString());
                int num2 = killCount % 10;
                iconKillCount1.spriteName = string.Format("Number_{0}", num2.ToString());
            }
            else
            {
                iconKillCount1.alpha = 1f;
                iconKillCount10.alpha = 0f;
                iconKillCount1.spriteName = string.Format("Number_{0}", killCount.ToString());
            }

            if(AcSingleton<AcSoundManager>.Instance != null)
            {
                // The announcement index is zero-based (kill 1 maps to index 0), and it plays only
                // when that index is a defined AcE_KILL_KEY value; higher counts play no voice.
                if(AcEnum.IsDefinedInt<AcE_KILL_KEY>(killCount - 1))
                {
                    AcSingleton<AcSoundManager>.Instance.PlayIngameAnnounce(AcE_ANNOUNCE_VOICE_TYPE.alarm_kill, killCount - 1);
                }
            }
        }

        killAnimator.Play("Kill");
    }
    public void ActiveFalseKillEffect()
    {
        if (KillObject.activeSelf)
        {
            KillObject.SetActive(value: false);
        }
    }

    /// <summary>
    /// Chooses the colors, localized text and background for the surprise or the found-enemy
    /// variant. It then stops both banner coroutines before starting one, so a new encounter never
    /// runs alongside an older one. The string-based StopCoroutine only works because the coroutine
    /// is also started by name.
    /// </summary>
    public void OnStartBattleAppear(bool flagSurprize)
    {
        if (flagSurprize)
        {
            BattleAppearTextSprite.gradientBottom = surprise_Text_color;
            BattleAppearTextSprite.effectColor = surprise_outline_color;
            BattleAppearTextSprite.text = "[b]" + LocalizationDB.Dynamic("적 기습!")+"[/b]";
            BattleAppearBGSprite.spriteName = "Fx_Battle_Surprise_BG";
            StopCoroutine("IeBattleApear");
            StopCoroutine("IeBattleSurprize");
            StartCoroutine("IeBattleSurprize");
        }
        else
        {
            BattleAppearTextSprite.gradientBottom = find_Text_color;
            BattleAppearTextSprite.effectColor = find_outline_color;
            BattleAppearTextSprite.text = "[b]" + LocalizationDB.Dynamic("적 발견!") + "[/b]";
            BattleAppearBGSprite.spriteName = "Fx_Battle_Find_BG";
            StopCoroutine("IeBattleSurprize");
            StopCoroutine("IeBattleApear");
            StartCoroutine("IeBattleApear");
        }
    }

    /// <summary>
    /// The text slides in from the left and the background from the right, both reaching centre in
    /// 0.15 s. They then drift to x=20 over 0.7 s with InExpo easing and leave toward the opposite
    /// sides in 0.15 s. The objects stay active but off screen afterwards.
    /// </summary>
    private IEnumerator IeBattleApear()
    {
        BattleAppearText.localPosition = new Vector2(-1120f, 0f);
        BattleAppearBG.localPosition = new Vector2(1120f, 0f);
        BattleAppearText.localScale = new Vector2(1f, 1f);
        BattleAppearBG.localScale = new Vector2(1f, 1f);
        BattleAppearTextObj.SetActive(value: true);
        BattleAppearBGObj.SetActive(value: true);
        BattleAppearTextSprite.alpha = 1f;
        BattleAppearBGSprite.alpha = 1f;
        // DOKill stops any earlier slide still running on these transforms, so the new moves start
        // from the reset positions.
        BattleAppearText.DOKill();
        BattleAppearBG.DOKill();
        BattleAppearText.DOLocalMoveX(0f, 0.15f);
        BattleAppearBG.DOLocalMoveX(0f, 0.15f);
        yield return new WaitForSeconds(0.15f);
        BattleAppearText.DOLocalMoveX(20f, 0.7f).SetEase(Ease.InExpo);
        BattleAppearBG.DOLocalMoveX(20f, 0.7f).SetEase(Ease.InExpo);
        yield return new WaitForSeconds(0.7f);
        BattleAppearText.DOLocalMoveX(1120f, 0.15f);
        BattleAppearBG.DOLocalMoveX(-1120f, 0.15f);
    }

    /// <summary>
    /// The text pops from scale 0 to 1 while fading in over 0.05 s, then shakes. At the same time
    /// the background unfolds vertically from y-scale 0 to 1 over 0.1 s. After 0.5 s the background
    /// folds back and both fade out over 0.5 s.
    /// </summary>
    private IEnumerator IeBattleSurprize()
    {
        BattleAppearText.localPosition = new Vector2(0f, 0f);
        BattleAppearBG.localPosition = new Vector2(0f, 0f);
        BattleAppearTextObj.transform.localScale = new Vector2(0f, 0f);
        BattleAppearBGObj.transform.localScale = new Vector2(1f, 0f);
        BattleAppearTextObj.SetActive(value: true);
        BattleAppearBGObj.SetActive(value: true);
        BattleAppearTextSprite.alpha = 1f;
        BattleAppearBGSprite.alpha = 1f;
        BattleAppearTextObj.transform.DOScale(1f, 0.05f);
        EffectControl.Play_Alpha_From_To(BattleAppearTextObj, 0.05f, 0f, 1f, UITweener.Style.Once);
        yield return new WaitForSeconds(0.05f);
        BattleAppearTextObj.transform.DOPunchPosition(new Vector3(30f, 30f, 0f), 0.3f,16,1,false);
        EffectControl.Play_Scale_From_To(BattleAppearBGObj, 0.1f, new Vector2(1f, 0f), new Vector2(1f, 1f), UITweener.Style.Once);
        yield return new WaitForSeconds(0.5f);
        EffectControl.Play_Scale_From_To(BattleAppearBGObj, 0.5f,  new Vector2(1f, 1f), new Vector2(1f, 0f), UITweener.Style.Once);
        EffectControl.Play_Alpha_From_To(BattleAppearBGObj, 0.5f, 1f, 0f, UITweener.Style.Once);
        EffectControl.Play_Alpha_From_To(BattleAppearTextObj, 0.5f, 1f, 0f, UITweener.Style.Once);
    }

    public void OnStartAttackEffect(AcE_WEAPON_TYPE type,bool useSilencer)
    {
        if (particleScaleManager != null)
        {
            particleScaleManager.Play(type, useSilencer);
        }
    }
    public void StopAttackEffect()
    {
	    if(particleScaleManager != null)
	    {
            particleScaleManager.Stop();
	    }
    }

    /// <summary>
    /// The flag picks the sprite and the coroutine: true uses "Fx_Battle_Attacked" with
    /// IeHitEffect, and false uses "Fx_Battle_Hit" with IeAttackEffect. Both coroutines deactivate
    /// HitObj when they end.
    /// </summary>
    public void OnStartHitEffect(bool flagAttack = false)
    {
        if (HitObj == null)
        {
            return;
        }

        HitObj.SetActive(value: true);
        if (flagAttack)
        {
            HitSprite.alpha = 0.4f;
            HitSprite.spriteName = "Fx_Battle_Attacked";
            StartCoroutine(IeHitEffect());
        }
        else
        {
            HitSprite.alpha = 0f;
            HitSprite.spriteName = "Fx_Battle_Hit";
            StartCoroutine(IeAttackEffect());
        }
    }

    /// <summary>
    /// Shrinks the hit sprite from scale 2 to 1 while fading in over 0.2 s, fades it out over 0.3
    /// s, and then hides it, 0.5 s in total.
    /// </summary>
    private IEnumerator IeAttackEffect()
    {
        HitTransform.localScale = new Vector3(2f, 2f, 0f);
        HitTransform.DOKill();
        HitTransform.DOScale(1f, 0.2f);
        EffectControl.Play_Alpha_From_To(HitSprite.gameObject, 0.2f, 0f, 1f, UITweener.Style.Once);
        yield return new WaitForSeconds(0.2f);
        EffectControl.Play_Alpha_From_To(HitSprite.gameObject, 0.3f, 1f, 0f, UITweener.Style.Once);
        yield return new WaitForSeconds(0.3f);
        HitObj.SetActive(value: false);
    }

    /// <summary>
    /// Unlike IeAttackEffect, this grows the sprite slowly from 1 to 1.1 over 1.1 s. It fades out
    /// after 0.5 s, so the scale tween is still running when the object is hidden.
    /// </summary>
    private IEnumerator IeHitEffect()
    {
        HitTransform.localScale = new Vector3(1f, 1f, 0f);
        HitTransform.DOKill();
        HitTransform.DOScale(1.1f, 1.1f);
        EffectControl.Play_Alpha_From_To(HitSprite.gameObject, 0.2f, 0f, 1f, UITweener.Style.Once);
        yield return new WaitForSeconds(0.2f);
        EffectControl.Play_Alpha_From_To(HitSprite.gameObject, 0.3f, 1f, 0f, UITweener.Style.Once);
        yield return new WaitForSeconds(0.3f);
        HitObj.SetActive(value: false);
    }
    public void OnStartHitEffect_Loop(float _Time)
    {
        StartCoroutine(IeHitEffect_Loop(_Time));
    }
    /// <summary>
    /// Holds the hit overlay and shakes it for _Time seconds before a 3 s fade. For example, _Time
    /// = 2 gives 0.2 + 2 + 3 = 5.2 s until HitObj is hidden. This method does not activate HitObj
    /// itself.
    /// </summary>
    private IEnumerator IeHitEffect_Loop(float _Time)
    {
        HitTransform.localScale = new Vector3(1f, 1f, 0f);
        HitTransform.DOKill();
        HitTransform.DOScale(1.1f, 1.1f);
        EffectControl.Play_Alpha_From_To(HitSprite.gameObject, 0.2f, 0f, 1f, UITweener.Style.Once);
        yield return new WaitForSeconds(0.2f);
        HitTransform.DOPunchPosition(new Vector3(10f, 10f, 0f), _Time, 10, 0f, true);
        yield return new WaitForSeconds(_Time);
        EffectControl.Play_Alpha_From_To(HitSprite.gameObject, 3f, 1f, 0f, UITweener.Style.Once);
        yield return new WaitForSeconds(3f);
        HitObj.SetActive(value: false);
    }
    public void OnStartTrapEffect(int Damage, Action callback)
    {
        StartCoroutine(ShowTrapEffect(Damage, callback));
    }
    /// <summary>
    /// Timeline: the trap fades in at 0 s and the background rotates at 0.5 s. At 0.65 s the hit
    /// flash, the damage number and the "damage" animation start, and the trap sound plays at 0.85
    /// s. Everything fades from 1.05 s, and at 1.55 s the callback runs before both objects are
    /// deactivated, so IsPlayingTrap still returns true inside the callback.
    /// </summary>
    private IEnumerator ShowTrapEffect(int Damage, Action callback)
    {
        Attack_Trap.SetActive(value: true);
        EffectControl.Play_Alpha_From_To(Attack_Trap, 0.2f, 0f, 1f, UITweener.Style.Once);
        yield return new WaitForSeconds(0.5f);
        MonoBehaviourInstance<BackGroundMapEffect>.Instance.RotateEffect(4f);
        yield return new WaitForSeconds(0.15f);
        // The hit overlay may already be active from another hit effect; it is reused rather than
        // restarted.
        if (!HitObj.activeSelf)
        {
            HitObj.SetActive(value: true);
        }

        HitTransform.localScale = new Vector3(1f, 1f, 0f);
        HitTransform.DOKill();
        HitTransform.DOScale(1.1f, 1.1f);
        EffectControl.Play_Alpha_From_To(HitSprite.gameObject, 0.15f, 0f, 1f, UITweener.Style.Once);
        MonoBehaviourInstance<DamageEffect>.Instance.SetHitDamage(Damage, false, true);
        Ingame.inst.eventManager.AnimationUpdate("damage");
        yield return new WaitForSeconds(0.2f);
        AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.SEARCH_TRAP);
        yield return new WaitForSeconds(0.2f);
        EffectControl.Play_Alpha_From_To(HitSprite.gameObject, 0.3f, 1f, 0f, UITweener.Style.Once);
        EffectControl.Play_Alpha_From_To(Attack_Trap, 0.5f, 1f, 0f, UITweener.Style.Once);
        yield return new WaitForSeconds(0.5f);
        callback?.Invoke();

        Attack_Trap.SetActive(value: false);
        HitObj.SetActive(value: false);
    }

    /// <summary>
    /// Reports whether a trap sequence is running, using Attack_Trap's active state. ShowTrapEffect
    /// sets it at the start and clears it at the end, and StopEffect also clears it.
    /// </summary>
    public bool IsPlayingTrap()
    {
	    if(Attack_Trap==null)
	    {
            return false;
	    }

        return Attack_Trap.activeSelf;
    }
    /// <summary>
    /// Exhaust is only activated here and is not deactivated anywhere in this class.
    /// </summary>
    public void OnStartExhaust()
    {
        Ingame.inst.eventManager.AnimationUpdate("exhaustion");
        AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.SEARCH_EXHAUSTED);
        Exhaust.SetActive(value: true);
    }

    public void OnStartLevelUp()
    {
        AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.EFFECT_LEVELUP);
        StopCoroutine("ShowLevelUp");
        StartCoroutine("ShowLevelUp");
    }
    /// <summary>
    /// Resetting an existing TweenAlpha first keeps the alpha left by a previous fade-out from
    /// hiding the new play. The sprite animation is set to run once, held for 0.8 s, faded over 1
    /// s, then hidden.
    /// </summary>
    private IEnumerator ShowLevelUp()
    {
        if (Levelup.gameObject.GetComponent<TweenAlpha>())
        {
            Levelup.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
        }

        Levelup.SetActive(value: true);
        Levelup.GetComponent<UISprite>().alpha = 1f;
        Levelup.GetComponent<UISpriteAnimation>().EndActive = true;
        Levelup.GetComponent<UISpriteAnimation>().loop = false;
        yield return new WaitForSeconds(0.8f);
        EffectControl.Play_Alpha_From_To(Levelup.gameObject, 1f, 1f, 0f, UITweener.Style.Once);
        yield return new WaitForSeconds(1f);
        Levelup.SetActive(value: false);
    }

    /// <summary>
    /// The HP sound plays on every call, but the effect object is toggled only when its active
    /// state differs from the requested one.
    /// </summary>
    public void OnStartSetRestHp(bool changed)
    {
        AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.EFFECT_HP);
        if (RestHp.activeSelf == changed)
        {
            return;
        }

        RestHp.SetActive(changed);
    }

    public void OnStartSetRestSt(bool changed)
    {
        AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.EFFECT_STAMINA);
        if (RestSt.activeSelf == changed)
        {
            return;
        }

        RestSt.SetActive(changed);
    }

    /// <summary>
    /// Hides only the two rest effects; StopEffect hides them together with the other persistent
    /// effects.
    /// </summary>
    public void StopRestEffect()
    {
        if (RestHp.activeSelf)
        {
            RestHp.SetActive(value: false);
        }

        if (RestSt.activeSelf)
        {
            RestSt.SetActive(value: false);
        }
    }
    
    /// <summary>
    /// Each call starts its own 1.5 s timer that stops the coin effect when it elapses.
    /// </summary>
    public void OnStartGetExpEffect()
    {
        GoCoin.Play();
        StartCoroutine(ExpEffect());
    }

    private IEnumerator ExpEffect()
    {
        yield return new WaitForSeconds(1.5f);
        GoCoin.Stop();
    }

    public void OnStartFindItem(ItemGrade bType)
    {
        FindItem.PlayFindItemEffect(bType);
    }

	/// <summary>
	/// Picks the arrow sprite prefix and shows the arrow. Nothing in this class hides it again.
	/// </summary>
	private void SetAttackArrow(bool isAtkUp)
	{
		if(isAtkUp)
		{
            sprAttackArrow.namePrefix = "Fx_Status_Posture_Up_";
		}
		else
		{
			sprAttackArrow.namePrefix = "Fx_Status_Posture_Down_";
		}

        AttackArrow.SetActive(value: true);
	}

	private void SetDefenseArrow(bool isDfnUp)
	{
		if(isDfnUp)
		{
			sprDefenseArrow.namePrefix = "Fx_Status_Posture_Up_";
		}
		else
		{
			sprDefenseArrow.namePrefix = "Fx_Status_Posture_Down_";
		}

		DefenseArrow.SetActive(true);
	}

	/// <summary>
	/// Must be called before OnStartStanceEffect; otherwise the comparison uses the values from the
	/// previous stance change, or 0 if none was stored yet.
	/// </summary>
	public void SetPointBeforeChangeStance(float _PrePoint_Atk, float _PrePoint_Dfn)
	{
		PrePoint_Atk = _PrePoint_Atk;
		PrePoint_Dfn = _PrePoint_Dfn;
	}

	/// <summary>
	/// Each stat gets an arrow only if it changed: with stored attack 10 and defense 5, new values
	/// 12 and 5 show an up arrow for attack and no defense arrow. Equal values leave any earlier
	/// arrow as it was.
	/// </summary>
	public void OnStartStanceEffect(float _CurPoint_Atk, float _CurPont_Dfn)
	{
        AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.COMMAND_STANCE);
        Twinkle.SetActive(value: true);
	    if( _CurPoint_Atk > PrePoint_Atk)
	    {
            SetAttackArrow(true);
	    }
	    else if( _CurPoint_Atk < PrePoint_Atk)
	    {
            SetAttackArrow(false);
	    }

	    if( _CurPont_Dfn > PrePoint_Dfn)
	    {
            SetDefenseArrow(true);
	    }
	    else if(_CurPont_Dfn < PrePoint_Dfn)
	    {
            SetDefenseArrow(false);
	    }
	}

    /// <summary>
    /// Hides level-up, experience coins, trap, rest effects and the lantern. Kill, hit, encounter
    /// banner, stance arrows, exhaust and restriction alert are left as they are. A running
    /// ShowTrapEffect coroutine is not stopped, so its callback can still fire later.
    /// </summary>
    public void StopEffect()
    {
        if (Levelup.activeSelf) {
            Levelup.SetActive(value: false);
        }

        GoCoin.Stop();

        if (Attack_Trap.activeSelf) {
            Attack_Trap.SetActive(value: false);
        }

        if (RestHp.activeSelf) {
            RestHp.SetActive(value: false);
        }

        if (RestSt.activeSelf) {
            RestSt.SetActive(value: false);
        }

        StopLantern();
    }

    /// <summary>
    /// Starts or ends the restriction alert and keeps the siren object's active state matching
    /// isOn. The activeSelf checks avoid redundant SetActive calls.
    /// </summary>
    public void SetRestrictionAlert(bool isOn, bool isReservedForeverRestriction)
    {
        if(isOn)
        {
            restrictionAlert.begin(isReservedForeverRestriction);

            if ((sirenObject.activeSelf == false))
            {
                sirenObject.SetActive(true);
            }
        }
        else
        {
            restrictionAlert.end();
            if (sirenObject.activeSelf)
            {
                sirenObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Stopping a running system first makes Play restart the burst from the beginning instead of
    /// continuing the current one.
    /// </summary>
    public void PlayEatHP()
    {
        if (eatHp.isPlaying) {
            eatHp.Stop();
        }

        eatHp.Play();
    }

    public void PlayEatSt()
    {
        if (eatSt.isPlaying) {
            eatSt.Stop();
        }

        eatSt.Play();
    }
}
