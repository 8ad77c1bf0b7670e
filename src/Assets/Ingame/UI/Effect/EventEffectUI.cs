/*
 * Runs one broadcast-style event banner. A caller passes an EventEffectData and an anchor to
 * SetEventEffectTypeAndShowEffect, which copies the event's type, character number, nickname,
 * skill name, damage and hit flag into fields, resets every child widget and the bar color, then
 * slides the banner in from x 1280. When the slide ends, AddQueueEventEffectMethod fills the
 * DelegateQueueControl with a per-type timetable of Step1, Step2, Step3 and MoveExit callbacks.
 * Each step switches on the stored event type to swap sprites, portrait textures, sprite
 * animations and the localized description. MoveExit slides the banner out to x -500, and
 * ActvieFale hides it and clears the queue, so every step depends on fields set before the queue
 * starts.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Chooses a sprite animation frame prefix; GetStringPrefix maps each value to the start of the
/// frame names the Add, Main or Cover animation plays, for example SIREN to Fx_Event_Siren_.
/// </summary>
public enum PrefixType
{
	ATTACKTED_CHAR,
	ATTACKED_LIGHT,
	ATTACKED_SPARK,
	BROKEN_LIGHT,
	BROKEN_SWORD,
	GUN,
	GUN_FIRE_BULLET,
	GUN_FIRE_FLASH,
	MURDER_BLOOD,
	NOISY,
	SIREN,
	SKULL,
	SPEAKER,
    SPEAKER_LIGHT,
    WOUND_LINE
}

/// <summary>
/// Holds cached references into an already built banner object, so one instance can be reused for
/// event after event by calling SetEventEffectTypeAndShowEffect again; as a plain class it acts
/// only through these calls and the tweens and queue they start.
/// </summary>
public class EventEffectUI
{
    private GameObject ParentObj;
    private Transform ParentTransform;
    
    private Transform EventImgTransform;
    
    private Transform transEventBackBar;   
    private Transform transEventAdd;
    private Transform transEventCover;
    private Transform transEventCircle;
      
    private GameObject objEventDesc;    
    private GameObject objEventBG;
    private GameObject objEventMain;
    private GameObject objTextureMain;
    private GameObject objEventCover;
    private GameObject objEventCircle;
    private GameObject objEventAdd;
    private GameObject objEventBackBar;
    
    private UISprite sprEventDesc;
    private UISprite sprEventBG;
    private UISprite sprEventMain;
    private UITexture texEventMain;
    private UISprite sprEventCover;
    private UISprite sprEventCircle;
    private UISprite sprEventAdd;
    private UISprite sprEventBackBar;
        
    private UILabel lbEventDesc;
    /// <summary>
    /// The damage label receives the damage text in bold tags; miss and guard are marker objects
    /// that only the attacked step turns on.
    /// </summary>
    private UILabel damage;
    private GameObject miss;
    private GameObject guard;
    
    private UISpriteAnimation aniEventMain;
    private UISpriteAnimation aniEventCover;
    private UISpriteAnimation aniEventAdd;
    private UISpriteAnimation aniEventCircle;
    
    /// <summary>
    /// Timed callback queue taken from the QueueEffectControl child; AddQueueEventEffectMethod
    /// fills it per event and ActvieFale clears it.
    /// </summary>
    private DelegateQueueControl eventQueue;
    
    // SetEventEffectTypeAndShowEffect에서 구성되는 인수
    private EventEffectType eventEffectType;
    /// <summary>
    /// Character number used to fetch the portrait texture from GameDB.character in the death and
    /// attacked steps.
    /// </summary>
    private int eventCharImgNumb;
    private string damage_text;
    private string name_text;
    private string skill_name;
    /// <summary>
    /// When false, the attacked step shows the guard marker; it stays true until the first event
    /// data overrides it.
    /// </summary>
    private bool hitSuccess = true;

    
    /// <summary>
    /// Resolves each child widget once by its fixed name under pParent, so later methods only
    /// toggle cached references; chained access on a child that is not there throws here, at
    /// construction, instead of during a show.
    /// </summary>
    public EventEffectUI(GameObject pParent, int _nNum)
    {   
        ParentObj = pParent;
        ParentTransform = ParentObj.transform;
        
        eventCharImgNumb = 0;
        
        // Starts at NONE, so an InitBarColor run before any event picks the red bar.
        eventEffectType = EventEffectType.NONE;
        
        #region Widget Transform 찾기
        eventQueue = ParentTransform.Find( "QueueEffectControl").GetComponent<DelegateQueueControl>();
        
        objEventDesc            = ParentTransform.Find("LabelBack").gameObject;
        sprEventDesc            = objEventDesc.GetComponent<UISprite>();
        lbEventDesc             = sprEventDesc.transform.Find("Label").GetComponent<UILabel>();
        
        objEventBG              = ParentTransform.Find("SpriteBack").gameObject;
        sprEventBG              = objEventBG.GetComponent<UISprite>();

        EventImgTransform = ParentTransform.Find("SpriteMain");

        objEventMain            = EventImgTransform.gameObject;
        sprEventMain            = objEventMain.GetComponent<UISprite>();
        aniEventMain            = objEventMain.GetComponent<UISpriteAnimation>();

        objTextureMain          = ParentTransform.Find("TextureMain").gameObject;
        texEventMain            = objTextureMain.GetComponent<UITexture>();

        transEventCover = ParentTransform.Find("SpriteCover");
        
        objEventCover           = transEventCover.gameObject;
        sprEventCover           = objEventCover.GetComponent<UISprite>();
        aniEventCover           = objEventCover.GetComponent<UISpriteAnimation>();

        transEventCircle = ParentTransform.Find("SpriteCircle");
        
        objEventCircle          = transEventCircle.gameObject;
        sprEventCircle          = objEventCircle.GetComponent<UISprite>();
        aniEventCircle          = objEventCircle.GetComponent<UISpriteAnimation>();
        
        objEventAdd             = ParentTransform.Find("SpriteAdd").gameObject;
        // SpriteAdd is looked up twice: once for the GameObject that gets activated and once for
        // the Transform that positions and animates it.
        transEventAdd           = ParentTransform.Find("SpriteAdd");
        sprEventAdd             = transEventAdd.GetComponent<UISprite>();
        aniEventAdd             = transEventAdd.GetComponent<UISpriteAnimation>();
        
        objEventBackBar         = ParentTransform.Find("SpriteBar").gameObject;
        transEventBackBar       = ParentTransform.Find("SpriteBar");
        sprEventBackBar         = transEventBackBar.GetComponent<UISprite>();
        
        damage                  = ParentTransform.FindComponent<UILabel>("Damage");
        miss                    = ParentTransform.Find("Miss").gameObject;
        guard                   = ParentTransform.Find("Guard").gameObject;
        
        #endregion        
    }

    //
    // 모든 오브젝트 상태 초기화
    //
    
    public void InitObejctStatus()
    {
        #region 오브젝트 초기화
        // Hides every layer and disables the sprites and animations, so nothing from the previous
        // event stays visible before the new steps turn on only the layers they need.
        objEventMain.SetActive(false);
        objTextureMain.SetActive(false);
        objEventAdd.SetActive(false);
        objEventCover.SetActive(false);
        objEventCircle.SetActive(false);
        
        objEventBG.SetActive(false);
        objEventDesc.SetActive(false);

        sprEventMain.enabled = false;
        sprEventAdd.enabled = false;
        sprEventCover.enabled = false;

        aniEventMain.enabled = false;
        aniEventAdd.enabled = false;
        aniEventCover.enabled = false;

        // Restores default offsets because several steps move these sprites, e.g. INJURY puts
        // SpriteMain at x -574, and that offset would otherwise carry into the next event.
        sprEventMain.transform.localPosition = new Vector2(50, 0 );
        sprEventAdd.transform.localPosition = new Vector2(51, 1 );
        sprEventCover.transform.localPosition = new Vector2(50, 0);

        lbEventDesc.text = "";
        damage.text = "";
        
        miss.SetActive(false);
        guard.SetActive(false);

        // GetComponent returns null when no such tween is attached, so each check skips a missing
        // component; disabling stops a fade, slide or ping-pong flash left running by the last
        // event.
        if (sprEventDesc.GetComponent<TweenAlpha>())
        {
            sprEventDesc.GetComponent<TweenAlpha>().enabled = false;
        }

        if (sprEventMain.GetComponent<TweenAlpha>())
        {
            sprEventMain.GetComponent<TweenAlpha>().enabled = false;
        }

        if (sprEventAdd.GetComponent<TweenAlpha>())
        {
            sprEventAdd.GetComponent<TweenAlpha>().enabled = false;
        }

        if (sprEventMain.GetComponent<TweenPosition>())
        {
            sprEventMain.GetComponent<TweenPosition>().enabled = false;
        }

        if (sprEventAdd.GetComponent<TweenPosition>())
        {
            sprEventAdd.GetComponent<TweenPosition>().enabled = false;
        }

        if (lbEventDesc.GetComponent<TweenAlpha>())
        {
            lbEventDesc.GetComponent<TweenAlpha>().enabled = false;
        }

        if (sprEventCover.GetComponent<TweenAlpha>())
        {
            sprEventCover.GetComponent<TweenAlpha>().enabled = false;
        }

        if (sprEventCover.GetComponent<TweenAlpha>())
        {
            sprEventCover.GetComponent<TweenAlpha>().enabled = false;
        }
        
        // The portrait or sprite can be left gray by a death event, so each event starts in color
        // here.
        if (sprEventMain.IsGrayScale())
        {
            sprEventMain.GrayScale(false);
        }
        #endregion
        
        // Must run after eventEffectType is set, because the bar color is chosen from it.
        InitBarColor();
    }


    //
    // 이벤트 타입에 따른 바 색깔 초기화
    //
    
    private void InitBarColor( )
    {
        // NONE, the attack types and INJURY give red; weapon break, noise, scream and gunshot give
        // blue; death, the siren and half-broken weapons give yellow. Types with no case, such as
        // ATTACKED_SKILL, leave the bar sprites as the last event set them.
        switch (eventEffectType)
        {
            case EventEffectType.NONE:
            case EventEffectType.ATTACKED:
            case EventEffectType.ATTACKED_CRITICAL:
            case EventEffectType.ATTACKED_ITEMSKILL:
            case EventEffectType.INJURY:
                SetBarColor(BgBarColor.RED);
                break;

            case EventEffectType.BROKEN_WEAPON:
            case EventEffectType.NOISY:
            case EventEffectType.SCREAM:
            case EventEffectType.GUN_SHOT_SOUND:
                SetBarColor(BgBarColor.BLUE);
                break;
            
            case EventEffectType.ANYONE_DIE:
            case EventEffectType.BAN_MAP_SIREN:
            case EventEffectType.HALF_BROKEN_WEAPON:
                SetBarColor(BgBarColor.YELLOW);
                break;
        }
    }
    
    //
    // 이벤트 방송 위젯 활성화/비활성화 시키는 메서드
    //
    
    public void SetActive(bool flagOn)
    {
        // Toggles the whole banner; the children keep their own active states underneath.
        ParentObj.SetActive(flagOn);
    }

    
    //
    // 이벤트 타입 지정 하고 이벤트 방송 로그 MoveAppear 호출하는 메서드
    //
    
    public void SetEventEffectTypeAndShowEffect(EventEffectData data, Vector2 anchor)
    {
        // All event fields are copied before InitObejctStatus, because its bar color and every
        // later step read these fields rather than data.
        eventEffectType = data.GetEventType();
        eventCharImgNumb = data.GetCharNum();
        name_text = data.GetNickName();
        // Item-skill attacks show the item skill name and all other types show the regular skill
        // name; an empty name selects the no-skill wording in the steps.
        if (eventEffectType == EventEffectType.ATTACKED_ITEMSKILL)
        {
            skill_name = data.GetItemSkillName();
        }
        else
        {
            skill_name = data.GetSkillName();
        }
        
        damage_text = data.GetDamage();
        hitSuccess = data.GetHitSuccess();


        InitObejctStatus();

        // Starts the slide-in; the timed steps are queued only once it completes.
        MoveAppear(anchor, data.SkillCode);
    }

    //
    // 각 이벤트에 따른 Flow Proc을 반환해주는 메서드
    //
    
    public DelegateQueueControl GetEventEffectStep()
    {
        // Returns the queue shared by all steps, so a caller can work with the timing of this
        // banner.
        return eventQueue;
    }
    
    //
    // gameobject를 반환해주는 메서드
    //
    public GameObject GetGameObject()
    {
        return ParentObj;
    }
    
    //
    // 오브젝트가 만들어지는 시점에 Anchoring을 강제로 업데이트 시킵니다.
    //
    
    public void UpdateWidget()
    {
        // Makes the root UIWidget recompute its anchors at once; it needs a UIWidget on the root
        // object.
        ParentObj.GetComponent<UIWidget>().UpdateAnchors();
    }
    
    //
    // 에셋 번들 Animation 파일이름 prefix를 반환해주는 메서드
    //
    
    private string GetStringPrefix(PrefixType nType)
    {
        string sPrefix = "";
        
        // NGUI's UISpriteAnimation plays the atlas sprites whose names begin with its namePrefix,
        // so each returned string selects a frame set. Fx_Event_Scream_Speaker_01, which the
        // SCREAM step sets directly, is one frame of the SPEAKER set.
        switch (nType)
        {
            case PrefixType.ATTACKTED_CHAR:
                sPrefix = "Fx_Event_Attack_Char_";
                break;
            
            case PrefixType.ATTACKED_LIGHT:
                sPrefix = "Fx_Event_Attack_Light_";
                break;
            
            case PrefixType.ATTACKED_SPARK:
                sPrefix = "Fx_Event_Attack_Spark_";
                break;
            
            case PrefixType.BROKEN_LIGHT:
                sPrefix = "Fx_Event_Destroy_Flare_";
                break;
            
            case PrefixType.BROKEN_SWORD:
                sPrefix = "Fx_Event_Destroy_Sword_";
                break;
            
            case PrefixType.GUN:
                sPrefix = "Fx_Event_Gunfire_Gun_";
                break;
            
            case PrefixType.GUN_FIRE_BULLET:
                sPrefix = "Fx_Event_Gunfire_Bullet_";
                break;
            
            case PrefixType.GUN_FIRE_FLASH:
                sPrefix = "Fx_Event_Gunfire_Flash_";
                break;
            
            case PrefixType.MURDER_BLOOD:
                sPrefix = "Fx_Event_Murder_Blood_";
                break;
            
            case PrefixType.NOISY:
                sPrefix = "Fx_Event_Pic_Noisy_";
                break;
            
            case PrefixType.SIREN:
                sPrefix = "Fx_Event_Siren_";
                break;
            
            case PrefixType.SKULL:
                sPrefix = "Fx_Event_Wound_Skull_";
                break;
            
            case PrefixType.SPEAKER:
                sPrefix = "Fx_Event_Scream_Speaker_";
                break;
            
            case PrefixType.SPEAKER_LIGHT:
                sPrefix = "Fx_Event_Scream_Light_";
                break;
            
            case PrefixType.WOUND_LINE:
                sPrefix = "Fx_Event_Wound_Line_";
                break;
        }

        return sPrefix;
    }

    //
    // 이벤트 타입에 따른 Delegate Queue를 Setting 시켜 각 단계 별 이펙트 메서드와 호출되는 시간을 시키는 메서드 
    //
    
    public void AddQueueEventEffectMethod()
    {
        // Runs as the completion callback of the slide-in, so steps start only after the banner
        // arrives; the description holder is shown and the damage label emptied before any step
        // fills them.
        objEventDesc.SetActive(true);
        damage.text = "";

        // Each addEntry pairs a time value with a step callback, and together these values set how
        // each event type paces its steps before MoveExit.
        switch (eventEffectType)
        {
            // Noise, gunshot and siren events draw everything in Step1, then hold until the exit.
            case EventEffectType.NOISY:
            case EventEffectType.GUN_SHOT_SOUND:
            case EventEffectType.BAN_MAP_SIREN:
                eventQueue.addEntry(0f, () => Callback_EventEffect_Step1(0f));
                eventQueue.addEntry(2.5f, () => MoveExit());
                break;

            case EventEffectType.ATTACKED:
            case EventEffectType.ATTACKED_ITEMSKILL:
                // Attacked events pass 0.5 as Step1's option, which becomes the first float of the
                // alpha tween on the add sprite; the critical case passes 0.
                eventQueue.addEntry(0f, () => Callback_EventEffect_Step1(0.5f));
                eventQueue.addEntry(0.5f, () => Callback_EventEffect_Step2(0f));
                eventQueue.addEntry(2f, () => MoveExit()); 
                break;

            case EventEffectType.ATTACKED_CRITICAL:
                eventQueue.addEntry(0f, () =>Callback_EventEffect_Step1(0f));
                eventQueue.addEntry(0.5f, () => Callback_EventEffect_Step2(0f));
                eventQueue.addEntry(2f, () => MoveExit()); 
                break;
            
            case EventEffectType.BROKEN_WEAPON:
                eventQueue.addEntry(0f, () => Callback_EventEffect_Step1(0f));
                eventQueue.addEntry(0.3f, () => Callback_EventEffect_Step2(0f));
                eventQueue.addEntry(2.5f, () => MoveExit());
                break;
            
            case EventEffectType.HALF_BROKEN_WEAPON:
                eventQueue.addEntry(0f, () => Callback_EventEffect_Step1(0f));
                eventQueue.addEntry(0.3f, () => Callback_EventEffect_Step2(0f));
                // Step3 has no HALF_BROKEN_WEAPON case, so this entry changes nothing on screen.
                eventQueue.addEntry(2f, () => Callback_EventEffect_Step3(0f));
                eventQueue.addEntry(0.5f, () => MoveExit());
                break;

            case EventEffectType.ANYONE_DIE:
                eventQueue.addEntry(0f, () => Callback_EventEffect_Step1(0f));
                eventQueue.addEntry(0.6f, () => Callback_EventEffect_Step2(0f));
                eventQueue.addEntry(2.5f, () => MoveExit());
                break;
            
            case EventEffectType.INJURY:
                eventQueue.addEntry(0f, () =>Callback_EventEffect_Step1(0f));
                eventQueue.addEntry(0.4f, () =>Callback_EventEffect_Step2(0f));
                // INJURY writes its description only in Step3, after the skull and wound-line
                // moves of Steps 1 and 2.
                eventQueue.addEntry(0.4f, () =>Callback_EventEffect_Step3(0f));
                eventQueue.addEntry(2f, () => MoveExit());
                break;
            
            case EventEffectType.SCREAM:
                eventQueue.addEntry(0f, () =>Callback_EventEffect_Step1(0f));
                eventQueue.addEntry(0.2f, () => Callback_EventEffect_Step2(0f));
                eventQueue.addEntry(0.15f, () => Callback_EventEffect_Step3(0f));
                eventQueue.addEntry(0.5f, () => MoveExit());
                break;
        }
        
        // Hands the entries added above to the queue's timed run.
        eventQueue.EnqueByTimeTable();
    }
    
    //
    // 이벤트 종료 후 EventEffect Object 비활성화 시키는 ㅁㅔ서드
    //
    public void ActvieFale()
    {
        // Ends the event: hides the root, marks the queue finished and drops any steps still
        // pending.
        ParentObj.SetActive(false);
        eventQueue.IsEndExcute = true;
        eventQueue.ClearQueue();               
    }

    //
    // 이벤트 시작 전 호출(Move Right to Left)
    //
    
    public void MoveAppear( Vector2 anchor, int skillId)
    {
        // Places the banner at x 1280 on the anchor's row, then DOTween moves x to anchor.x over
        // 0.2 seconds with snapping to whole units; y stays at anchor.y.
        ParentObj.transform.localPosition = new Vector2(1280f, anchor.y);
        // The back bar shows only during the slide; Step1 hides it again when the box appears.
        objEventBackBar.SetActive(true);
        ParentObj.transform.DOLocalMoveX(anchor.x, 0.2f, true).OnComplete(AddQueueEventEffectMethod);
        // Sound is skipped only when a nonzero skill id names a skill whose log notice type is
        // Cast_Effect; an id of 0 skips the GameDB lookup and goes on to PlaySound.
        if (skillId != 0 && GameDB.skill.Find(skillId).skillLogNotiType == SkillLogNotiType.Cast_Effect )
            return;
        PlaySound(eventEffectType);
    }

    //
    // 이벤트 끝나고 호출(-Move)
    //
    
    public void MoveExit()
    {
        // Slides the banner to local x -500 in 0.2 seconds, then hides it and clears the queue
        // through ActvieFale.
        ParentObj.transform.DOLocalMoveX(-500, 0.2f, true).OnComplete(ActvieFale);
    }
    //
    // 각 Step에 따른 Method 호출
    //
    public void Callback_EventEffect_Step1(float option = 0f)
    {
        // Swaps the sliding back bar for the box background and empties the damage label; DOKill
        // stops a punch-scale still running from a previous event, which would otherwise keep
        // scaling the label.
        objEventBackBar.SetActive(false);  
        objEventBG.SetActive(true);
        damage.text = "";
        damage.transform.DOKill();

        switch (eventEffectType)
        {
            case EventEffectType.ANYONE_DIE:
                sprEventAdd.transform.localPosition = new Vector2(50, 0);
                // A death first shows the victim portrait in color; Step2 redraws the same texture
                // in grayscale after its delay.
                SetTexture_Main( GameDB.character.GetEventStatTexture(eventCharImgNumb), false);
                ShowAniAdd(PrefixType.MURDER_BLOOD, true, false, 8);
                // The localized format string receives the nickname as argument 0.
                SetDesc(String.Format(LocalizationDB.Dynamic("누군가살해되었다"), name_text), false, false);
                break;
            
            case EventEffectType.ATTACKED:
            case EventEffectType.ATTACKED_ITEMSKILL:
                
                damage.text = $"[b]{damage_text}[/b]";
                // DOPunchScale kicks the label's scale by (2,2,1) over 0.4 seconds with one
                // vibration and then returns to the starting scale; the critical case uses (4,4,1)
                // over 0.6 seconds.
                damage.transform.DOPunchScale( new Vector3(2, 2, 1), 0.4f, 1).SetEase( Ease.InExpo);
                // Guard and miss are set independently: a failed hit shows guard, an empty damage
                // text shows miss, and both can show at once.
                if (!hitSuccess)
                    guard.SetActive(true);
                if( string.IsNullOrEmpty(damage_text))
                    miss.SetActive(true);
                sprEventAdd.transform.localPosition = new Vector2(53, 17);
                SetSprite_Add("Fx_Event_Attack_Spark_02");
                // Without a skill name the plain attack text gets only the nickname; with one, the
                // nickname is argument 0 and the skill name argument 1.
                if (string.IsNullOrEmpty(skill_name) )
                {
                    SetDesc(String.Format(LocalizationDB.Dynamic("누구의공격"), name_text), false, false);
                }
                else
                {
                    SetDesc(String.Format(LocalizationDB.Dynamic("스킬로공격"), name_text,skill_name ), false, false);
                }

                // option is the first float of this tween, so the value queued for the two
                // attacked types, 0.5, shapes this fade.
                EffectControl.Play_Alpha_From_To(objEventAdd, option, 1f, 0.2f, UITweener.Style.Once);
                break;
            
            case EventEffectType.ATTACKED_CRITICAL:
                damage.text = $"[b]{damage_text}[/b]";
                damage.transform.DOPunchScale( new Vector3(4, 4,1), 0.6f, 1).SetEase( Ease.InExpo);
                ShowAniAdd(PrefixType.ATTACKED_SPARK, false,false,8);
                // Critical hits clear the text here and write it in Step2, when the portrait
                // appears.
                SetDesc("", false, false);
                break;
            
            case EventEffectType.BAN_MAP_SIREN:
                sprEventMain.transform.localPosition = new Vector2(59, 6);
                ShowAniMain(PrefixType.SIREN, true, true, 8);
                ShowAniCircle(false);
                // The siren flashes the description background through SetDesc's BgFlashOn.
                SetDesc(LocalizationDB.Dynamic("금지구역 경보!"), false, true);
                break;
            
            case EventEffectType.HALF_BROKEN_WEAPON:
                ShowAniAdd(PrefixType.BROKEN_LIGHT, false, false, 4);
                SetDesc(LocalizationDB.Dynamic("무기파괴 위험!"), false, false);
                break;
            
            case EventEffectType.BROKEN_WEAPON:
                ShowAniAdd(PrefixType.BROKEN_LIGHT, false, false, 4);
                SetDesc(LocalizationDB.Dynamic("무기가 파괴되었다."), false, false);
                break;
            
            case EventEffectType.GUN_SHOT_SOUND:
                // Lays out three layers at fixed offsets: the gun as main, the muzzle flash as
                // cover and the bullet as add. DOLocalJump then arcs the bullet to (88.1, -12.6)
                // with jump power 4, one jump, over 0.5 seconds.
                sprEventMain.transform.localPosition = new Vector2(39.6f, 3.4f);
                sprEventCover.transform.localPosition = new Vector2(80.6f, 38.3f);
                sprEventAdd.transform.localPosition = new Vector2(-39.3f, -3.1f);

                ShowAniMain(PrefixType.GUN, true, false, 10);
                ShowAniCorver(PrefixType.GUN_FIRE_FLASH, false, false, 10);
                ShowAniAdd(PrefixType.GUN_FIRE_BULLET, false, false, 8);
                ShowAniCircle(false);
                sprEventAdd.transform.DOLocalJump(new Vector3(88.1f, -12.6f), 4, 1, 0.5f, true);
                SetDesc(LocalizationDB.Dynamic("총소리가 들렸다"), false, false);
                break;
            
            case EventEffectType.INJURY:
                // The skull starts at x -574 and shifts to -581.1 while the wound line moves from
                // x -507.4 to -744.3; Step2 moves them again, from 48.9 to 67.2 and from -144.3 to
                // 122.6.
                sprEventMain.transform.localPosition = new Vector2(-574, -21.5f);
                ShowAniAdd(PrefixType.WOUND_LINE, true, false, 2);
                ShowAniMain(PrefixType.SKULL, true, false, 4);
                EffectControl.Play_LocalPosition_From_To(sprEventMain.gameObject, 0.1f, new Vector2(-574, -21.5f), new Vector2(-581.1f, -21.5f));
                EffectControl.Play_LocalPosition_From_To(sprEventAdd.gameObject, 0.5f, new Vector2(-507.4f, 22.2f), new Vector2(-744.3f, 22.2f));
                break;
            
            case EventEffectType.NOISY:
                sprEventMain.transform.localPosition = new Vector2(64, 7.4f);
                ShowAniMain(PrefixType.NOISY, false, false, 5);
                SetDesc(LocalizationDB.Dynamic("소란스럽다"), false, false);
                break;
            
            case EventEffectType.SCREAM:
                sprEventMain.transform.localPosition = new Vector2(55.1f, -2.3f);
                // Scream starts on one static frame; SetSprite_Main disables the main animation,
                // so this frame stays until Step2.
                SetSprite_Main("Fx_Event_Scream_Speaker_01");
                SetDesc(LocalizationDB.Dynamic("비명소리가 난다"), false, false);
                break;
            
            default:
                break;
        }
    }
    
    public void Callback_EventEffect_Step2(float option = 0f)
    {
        switch (eventEffectType)
        {
            case EventEffectType.ANYONE_DIE:
                // Same portrait, now grayscale; SetTexture_Main toggles gray only when the current
                // state differs.
                SetTexture_Main( GameDB.character.GetEventStatTexture(eventCharImgNumb), true);
                ShowAniCircle(false);
                break;
            
            case EventEffectType.ATTACKED:
            case EventEffectType.ATTACKED_ITEMSKILL:
                // The spark from Step1 is hidden as the portrait and the light cover take its
                // place.
                objEventAdd.SetActive(false);
                SetTexture_Main( GameDB.character.GetEventStatTexture(eventCharImgNumb), false);
                ShowAniCircle(false);
                ShowAniCorver(PrefixType.ATTACKED_LIGHT, false, false, 10);
                break;
            
            case EventEffectType.ATTACKED_CRITICAL:
                SetTexture_Main( GameDB.character.GetEventStatTexture(eventCharImgNumb), false);
                ShowAniCircle(false);
                // With no skill name the critical text flashes through labelFlashOn; with one, the
                // attack-with-skill text is shown without the flash.
                if (string.IsNullOrEmpty(skill_name))
                {
                    SetDesc(String.Format(LocalizationDB.Dynamic("치명타입혔다"), name_text), true, false);
                }
                else
                {
                    SetDesc(String.Format(LocalizationDB.Dynamic("스킬로공격"), name_text,skill_name ), false, false);
                }
                ShowAniCorver(PrefixType.ATTACKED_LIGHT, false, false, 10);
                ShowAniCircle(false);
                break;
            
            case EventEffectType.BROKEN_WEAPON:
                // Besides the banner, a broken weapon triggers the E_surprise animation through
                // the in-game event manager.
                Ingame.inst.eventManager.AnimationUpdate("E_surprise");
                ShowAniMain(PrefixType.BROKEN_SWORD, false, false, 7);
                ShowAniCircle(false);
                break;
            
            case EventEffectType.HALF_BROKEN_WEAPON:
                // A half break plays the same sword frames as a full break, but at 2 frames per
                // second instead of 7.
                ShowAniMain(PrefixType.BROKEN_SWORD, false, false, 2);
                ShowAniCircle(false);
                break;
            
            case EventEffectType.INJURY:
                ShowAniAdd(PrefixType.WOUND_LINE, true, false, 2);
                ShowAniCircle(false);
                EffectControl.Play_LocalPosition_From_To(sprEventMain.gameObject, 0.1f, new Vector2(48.9f, -3.5f), new Vector2(67.2f, -3.5f));
                EffectControl.Play_LocalPosition_From_To(sprEventAdd.gameObject, 0.5f, new Vector2(-144.3f, -27.5f), new Vector2(122.6f, -27.5f));
                break;
            
            case EventEffectType.SCREAM:
                // The speaker moves left while its light animation plays to the right; Step3 puts
                // the speaker back at its Step1 position.
                sprEventMain.transform.localPosition = new Vector2(-42.2f, 15.4f);
                sprEventAdd.transform.localPosition = new Vector2(109.7f, 24.1f);
                ShowAniAdd(PrefixType.SPEAKER_LIGHT, false, false, 8);
                ShowAniCircle(false);
                break;
            
            default:
                break;
        }

    }
    
    public void Callback_EventEffect_Step3(float option = 0f)
    {
        switch (eventEffectType)
        {
            case EventEffectType.INJURY:
                // INJURY writes its text only here and hides the wound line.
                SetDesc(LocalizationDB.Dynamic("부상 당했다"), false, false);
                ShowAniCircle(false);
                objEventAdd.SetActive(false);
                break;
            
            case EventEffectType.SCREAM:
                sprEventMain.transform.localPosition = new Vector2(55.1f, -2.3f);
                break;
        }
    }
    public void PlaySound(EventEffectType _event)
    {
        // Types with no case keep NONE, and that value is still passed to PlayFx.
        AcE_SOUND_FX_TYPE sound = AcE_SOUND_FX_TYPE.NONE;
        switch (_event)
        {
            case EventEffectType.NOISY:
            case EventEffectType.SCREAM:
                sound = AcE_SOUND_FX_TYPE.EFFECT_LOUD;
                break;
            case EventEffectType.INJURY:
                sound = AcE_SOUND_FX_TYPE.EFFECT_WOUNDED;
                break;
            case EventEffectType.ANYONE_DIE:
                sound = AcE_SOUND_FX_TYPE.EFFECT_DEAD;
                break;
            case EventEffectType.ATTACKED:
            case EventEffectType.ATTACKED_CRITICAL:
            case EventEffectType.ATTACKED_SKILL:
            case EventEffectType.ATTACKED_ITEMSKILL:
                sound = AcE_SOUND_FX_TYPE.EFFECT_MET;
                break;
            case EventEffectType.BAN_MAP_SIREN:
                sound =  AcE_SOUND_FX_TYPE.EFFECT_SIREN;
                break;
            case EventEffectType.BROKEN_WEAPON:
                sound =  AcE_SOUND_FX_TYPE.EFFECT_BROKEN;
                break;
            case EventEffectType.HALF_BROKEN_WEAPON:
                sound =  AcE_SOUND_FX_TYPE.EFFECT_HALFBROKEN;
                break;
            case EventEffectType.GUN_SHOT_SOUND:
                sound =  AcE_SOUND_FX_TYPE.EFFECT_GUN;
                break;
        }
        AcSingleton<AcSoundManager>.Instance.PlayFx(sound);
    }
    //
    // 각 에셋번들 Animation 적용 메서드
    //
    #region Event Animation
    public void ShowAniCircle(bool endActiveOn = false)
    {
        // The circle always plays the Fx_Event_Circle_ frames, and one flag drives both loop and
        // EndActive. Every call in this class passes false, and framesPerSecond is not set here,
        // so the component keeps its current speed.
        aniEventCircle.enabled = true;
        sprEventCircle.enabled = true;
        sprEventCircle.alpha = 1f;
        // Restarts from the first frame, so a reused layer does not resume partway through its
        // sequence.
        aniEventCircle.ResetToBeginning();
        aniEventCircle.namePrefix = "Fx_Event_Circle_";
        aniEventCircle.loop = endActiveOn;
        aniEventCircle.EndActive = endActiveOn;
              
        objEventCircle.SetActive(true);
    }
    
    public void ShowAniAdd(PrefixType _prefixType ,bool endActiveOn = false, bool loopOn = false, int frame = 8)
    {
        // Turns on the animation and the sprite, resets alpha to 1 in case a fade left it lower,
        // and sets prefix, speed and looping before activating the object.
        aniEventAdd.enabled = true;
        sprEventAdd.enabled = true;
        sprEventAdd.alpha = 1f;
        aniEventAdd.ResetToBeginning();
        aniEventAdd.namePrefix = (GetStringPrefix(_prefixType));
        aniEventAdd.framesPerSecond = frame;
        aniEventAdd.loop = loopOn;
        aniEventAdd.EndActive = endActiveOn;
        
        objEventAdd.SetActive(true);
    }
    
    public void ShowAniMain(PrefixType _prefixType, bool endActiveOn = false, bool loopOn = false, int frame = 10)
    {
        aniEventMain.enabled = true;
        sprEventMain.enabled = true;
        // Main shows either an animated sprite or a portrait texture; starting the animation
        // disables and hides the texture, so only one is drawn.
        texEventMain.enabled = false;
        sprEventMain.alpha = 1f;
        aniEventMain.ResetToBeginning();
        aniEventMain.namePrefix = (GetStringPrefix(_prefixType));
        aniEventMain.framesPerSecond = frame;
        aniEventMain.loop = loopOn;
        aniEventMain.EndActive = endActiveOn;
        
        objEventMain.SetActive(true);
        objTextureMain.SetActive(false);

        // Pops the main layer from 1.4 to 1 scale over 0.4 seconds while EffectControl fades its
        // alpha.
        objEventMain.transform.localScale = new Vector3(1.4f,1.4f);
        objEventMain.transform.DOScale( 1f, 0.4f);
        EffectControl.Play_Alpha_From_To( sprEventMain.gameObject, 0.2f, 0.5f, 1f, UITweener.Style.Once);
    }
    
    public void ShowAniCorver(PrefixType _prefixType ,bool endActiveOn = false, bool loopOn = false, int frame = 10)
    {
        aniEventCover.enabled = true;
        sprEventCover.enabled = true;
        sprEventCover.alpha = 1f;
        aniEventCover.ResetToBeginning();
        aniEventCover.namePrefix = (GetStringPrefix(_prefixType));
        aniEventCover.framesPerSecond = frame;
        aniEventCover.loop = loopOn;
        aniEventCover.EndActive = endActiveOn;
        
        objEventCover.SetActive(true);
    }
    #endregion
    //
    // sprite 변경 메서드
    #region Event Sprite
            
    private void SetSprite_Main(string _spriteName , bool IsGrayScale = false)
    {
        // Shows one fixed frame: the animation is disabled so it cannot replace spriteName, and
        // MakePixelPerfect sizes the sprite to that frame.
        sprEventMain.enabled = true;
        aniEventMain.enabled = false;
        texEventMain.enabled = false;
        
        sprEventMain.spriteName = _spriteName;
        sprEventMain.MakePixelPerfect();
        if (IsGrayScale)
        {
            // Gray is toggled only when the requested state differs from the current one.
            if(!sprEventMain.IsGrayScale())
                sprEventMain.GrayScale(true);
        }
        else
        {
            if (sprEventMain.IsGrayScale())
                sprEventMain.GrayScale(false);
        }
        
        objEventMain.SetActive(true);
        objTextureMain.SetActive(false);
    }

    private void SetTexture_Main(Texture2D texture, bool IsGrayScale = false)
    {
        // Mirrors SetSprite_Main for Texture2D portraits: the texture is turned on, the sprite and
        // animation off, and the texture object is shown while the sprite object is hidden.
        texEventMain.enabled = true;
        sprEventMain.enabled = false;
        aniEventMain.enabled = false;
        
        texEventMain.mainTexture = texture;
        texEventMain.MakePixelPerfect();
        if(IsGrayScale != texEventMain.IsGrayScale())
            texEventMain.GrayScale(IsGrayScale);
               
        objTextureMain.SetActive(true);
        objEventMain.SetActive(false);
    }
    
    private void SetSprite_Add(string _spriteName)
    {
        // Static frame on the add layer; its position is not touched here, so callers set it
        // beforehand.
        sprEventAdd.enabled = true;
        aniEventAdd.enabled = false;
        sprEventAdd.spriteName = _spriteName;
        sprEventAdd.MakePixelPerfect();
        
        objEventAdd.SetActive(true);
    }
    #endregion
    //
    // 텍스트 부분 변경 메서드
    //
    
    private void SetDesc(string contents, bool labelFlashOn = false, bool BgFlashOn = false)
    {
        // Each call pops the label from 1.4 to 1 scale over 0.4 seconds and sets both alphas back
        // to 1, undoing a flash left from the last description.
        lbEventDesc.text = contents;
        lbEventDesc.alpha = 1f;
        sprEventDesc.alpha = 1f;
        lbEventDesc.transform.localScale = new Vector3(1.4f, 1.4f);
        lbEventDesc.transform.DOScale(1f, 0.4f);
        
        // The flashes are ping-pong alpha tweens between 1 and 0 on the label or its background.
        if (labelFlashOn)
        {
            EffectControl.Play_Alpha_From_To(lbEventDesc.gameObject, 0.2f, 1f, 0f,UITweener.Style.PingPong);
        }
        
        if (BgFlashOn)
        {
            EffectControl.Play_Alpha_From_To(sprEventDesc.gameObject, 0.2f, 1f, 0f,UITweener.Style.PingPong);
        }
    }
    
    //
    // 바탕 색깔 변경 메서드
    //
    
    private void SetBarColor(BgBarColor barColor)
    {
        var colorPrefix = "";

        switch (barColor)
        {
            case BgBarColor.RED:
                colorPrefix = "Fx_Event_Attack";
                break;
            
            case BgBarColor.BLUE:
                colorPrefix = "Fx_Event_Gunfire";
                break;
            
            case BgBarColor.YELLOW:
                colorPrefix = "Fx_Event_Murder";
                break;
        }

        // Builds three sprite names from one prefix: RED, for example, gives Fx_Event_Attack_Box
        // for the box, Fx_Event_Attack_Background for the description back and
        // Fx_Event_Attack_Line for the back bar. Only the bar is resized to its sprite.
        sprEventBG.spriteName = $"{colorPrefix}_Box";
        sprEventDesc.spriteName = $"{colorPrefix}_Background";
        sprEventBackBar.spriteName = $"{colorPrefix}_Line";
        sprEventBackBar.MakePixelPerfect();
    }
    
    
    // 이벤트바 X 위치 변경
    public void SetEventBarPosX(float fPosX)
    {
        // Copies the position, changes only x and writes it back, because localPosition is a
        // struct property whose fields cannot be set in place; y and z are kept.
        Vector3 temp = transEventBackBar.localPosition;
        temp.x = fPosX;
        transEventBackBar.localPosition = temp;
    }
}
