/*
 * Shows a timed casting window with a circular progress bar and a remaining-time label. ShowUI and
 * ShowPotentialUI reset any running cast, set the duration and type, choose the icon through
 * StartCasting, and fade the window in. Update advances progressTick every frame, gives one heal
 * tick per elapsed second to HP and stamina casts, and at needTime runs the callback and OnEnd.
 * The ending goes either through Ingame_Socket.EndRest or straight to OnEventEndRest, which clears
 * the state, sets the type to NONE and closes the window. CastingType's declared order matters:
 * values up to ST_CURE are cancel types, and values from BANDAGE on use a texture icon.
 */
using System;
using BlackSurvival.Model;
using UnityEngine;

public class CastingUI : MonoBehaviourInstance<CastingUI>
{
    private UILabel lbRestTitle;
    private UILabel lbRestTime;
    private UISprite spriteIcon;
    private UISprite maskingSpriteIcon; // 타임어빌리티 마스크 비율 꽉찬 아이콘용
    private UISprite progress;
    private UITexture textureIcon;
    
    /// <summary>
    /// Set when each cast starts and cleared in OnEventEndRest. A cast started while it is set
    /// first calls ResetProgress.
    /// </summary>
    private bool RestStatusFlag;        // 캐스팅 여부 플래그
    private CastingType castingType;    // 캐스팅 타입
   
    private TweenAlpha tweener;
    
    private float remainRestTime = -1;    // 남은 시간
    private float needTime;             // 총 시간
    private float progressTick;         // 진행도
    private bool isStart;              // 시작 했는가?
    private bool isOpen;                // 창이 열렸는가? == Not 닫혔나?
    /// <summary>
    /// The next whole second at which a heal tick fires; it starts at 1 after each reset.
    /// </summary>
    private int checkSec = 1;

    private GameObject goCollider;

    private Action callback;

    
    /// <summary>
    /// Finds the child widgets by path, hides the collider and begins with no cast and a reset
    /// progress.
    /// </summary>
    protected override void _Awake()
    {
        lbRestTitle = AcGameObject.FindComponent<UILabel>(transform, "Label_Title");
        lbRestTime = AcGameObject.FindComponent<UILabel>(transform, "Label_Time");
        spriteIcon = AcGameObject.FindComponent<UISprite>(transform, "Sprite_Icon");
        textureIcon = AcGameObject.FindComponent<UITexture>(transform, "Texture_Icon");
        progress = AcGameObject.FindComponent<UISprite>(transform, "ProgressCircle");
        maskingSpriteIcon = AcGameObject.FindComponent<UISprite>(transform, "MaskPanel/Potential_Sprite");
        tweener = transform.GetComponent<TweenAlpha>();

        goCollider = transform.Find("collider").gameObject;

        castingType = CastingType.NONE;

        goCollider.SetActive(false);
        ResetProgress();
    }

    /// <summary>
    /// Does nothing unless the window is open. isOpen is cleared first, so when OnEventEndRest
    /// calls Close again from the else branch, that call returns at once.
    /// </summary>
    public void Close()
    {
        if (!IsOpened())
            return;

        isOpen = false;
        if (null != CommandOverlay.Instance)
        {
            CommandOverlay.Instance.CastingLabel(isOpen);
        }
        if (Ingame_Socket.Instance != null && castingType <= CastingType.ST_CURE)
        {
            Ingame_Socket.Instance.EndRest();
        }
        else {
            OnEventEndRest();
        }
        AcSingleton<AcPlayerInfo>.Instance.BackKeyStatusInScence = BackKeyStatus.NONE;

        tweener.PlayReverse();
    }

    private void Open()
    {
        AcSingleton<AcPlayerInfo>.Instance.BackKeyStatusInScence = BackKeyStatus.CLOSE;

        isOpen = true;
        if (null != CommandOverlay.Instance)
        {
            CommandOverlay.Instance.CastingLabel(isOpen);
        }
        tweener.PlayForward();
    }

    /// <summary>
    /// Any alpha below 1 counts as closed, so a window that is still fading in reports closed.
    /// </summary>
    private bool IsClosed()
    {
        if (transform.GetComponent<UIWidget>().alpha >= 1)
            return false;

        return true;
    }

    public bool IsOpened()
    {
        return isOpen;
    }

    /// <summary>
    /// The type is stored before OnStartRestByType so that a cast replacing a running one is
    /// already treated as the new type.
    /// </summary>
    public void ShowUI(CastingType type, float duration, Action callback = null, Texture2D texture = null)
    {
        Ingame_Panel<EffectManager>.inst.StopRestEffect();
        castingType = type;
        OnStartRestByType(type, duration, callback, texture);
        Open();
    }

    public void ShowPotentialUI(float duration, string sprite)
    {
        Ingame_Panel<EffectManager>.inst.StopRestEffect();
        castingType = CastingType.DURATION_POTENTIAL;
        if (RestStatusFlag)
        {
            ResetProgress();
        }
        RestStatusFlag = true;
        remainRestTime = duration;
        needTime = duration;

        AcLogger.Debug("[PotentialUI] duration: {0}", duration);
        Open();
        StartCasting(castingType, null, sprite);
    }

    /// <summary>
    /// Example: duration 10 sets both remainRestTime and needTime to 10, and progressTick counts up
    /// from 0 after a reset.
    /// </summary>
    public void OnStartRestByType(CastingType type, float duration, Action callback = null, Texture2D texture = null)
    {
        if (RestStatusFlag)
        {
            ResetProgress();
        }

        RestStatusFlag = true;
        remainRestTime = duration;
        needTime = duration;

        AcLogger.DebugHighlight("[CastingUI] remainTime = {0} / needTime = {1} / stTick = {2} / hpTic = {3} ",
            remainRestTime, needTime, Ingame_Panel<Ingame_Rest>.inst.GetStaminaTick(), Ingame_Panel<Ingame_Rest>.inst.GetHealthTick());

        this.callback = callback;
        StartCasting(type, texture);

        AcLogger.LogTrace("EffectManager", "OnStartRestByType", "{0} {1}", type, remainRestTime);
    }

    /// <summary>
    /// Exactly one of the three icon widgets stays active: the masked sprite for potentials, the
    /// texture for BANDAGE and later types, and the plain sprite otherwise.
    /// </summary>
    public void StartCasting(CastingType type, Texture2D texture, string potentialSprite = "")
    {
        if (type == CastingType.DURATION_POTENTIAL)
        {
            maskingSpriteIcon.gameObject.SetActive(true);
            maskingSpriteIcon.spriteName = potentialSprite;

            spriteIcon.gameObject.SetActive(false);
            textureIcon.gameObject.SetActive(false);
        }
        else if (type >= CastingType.BANDAGE)
        {
            maskingSpriteIcon.gameObject.SetActive(false);
            spriteIcon.gameObject.SetActive(false);
            textureIcon.gameObject.SetActive(true);
            textureIcon.mainTexture = texture;
        }
        else
        {
            maskingSpriteIcon.gameObject.SetActive(false);
            spriteIcon.gameObject.SetActive(true);
            textureIcon.gameObject.SetActive(false);
            spriteIcon.spriteName = type.GetIconSprite();
        }
        lbRestTitle.text = type.GetTitle();
        RefreshRemainTime();

        isStart = true;
    }

    /// <summary>
    /// Returns true while any cast is active. With bandageIgnore set, a BANDAGE cast is reported as
    /// not resting.
    /// </summary>
    public bool GetRestStatus(bool bandageIgnore = false)
    {
        bool flag = true;
        if (bandageIgnore)
        {
            flag = castingType != CastingType.BANDAGE;
        }

        if (castingType != CastingType.NONE && flag)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Relies on enum order: every type declared up to and including ST_CURE counts as cancellable.
    /// </summary>
    public bool IsCancelType()
    {
        if (castingType <= CastingType.ST_CURE)
            return true;

        return false;
    }

    public bool IsPotentialCast()
    {
        return castingType == CastingType.DURATION_POTENTIAL;
    }

    public CastingType getCastingType() {
        return castingType;
    }

    private void Update()
    {
        // 설정해둔 시간이랑 비교해서 끝나면 창을 닫으셈
        if (isStart)
        {
            // At most one tick fires per frame. Example: with needTime 3, ticks fire on the first
            // frames past 1 and past 2, and past 3 only when that frame also ends the cast.
            if (progressTick > checkSec)
            {
                PlayEffect();
                RestCall(castingType);
                checkSec++;
            }
            // On the frame that ends the cast, remainRestTime still holds the previous frame's
            // value, which is needTime - progressTick and so 0 or less.
            if (progressTick >= needTime)
            {
                isStart = false;
                if (callback != null) {
                    callback();
                }
                OnEnd();
            }

            progressTick += Time.deltaTime;
            remainRestTime = needTime - progressTick;

            // Lerp clamps the ratio, so the fill stays between 0 and 1 even when progressTick
            // overshoots needTime.
            progress.fillAmount = Mathf.Lerp(0.0f, 1.0f, progressTick / needTime);
            RefreshRemainTime();
        }
        else
        {
            // 만약 현재 켜진 ui의 strat false / 캐스팅 타입이 None 일 경우 닫으셈
            // RestStatusFlag, remainRestTime 등을 초기화 하는 기능을 담고 있음
            if (castingType == CastingType.NONE)
            {
                // Runs every idle frame, but Close returns at once unless the window is open.
                Close();
            }
        }
    }

    /// <summary>
    /// Does not touch castingType or RestStatusFlag; OnEventEndRest clears those separately.
    /// </summary>
    private void ResetProgress()
    {
        progressTick = 0;
        checkSec = 1;
        isStart = false;
        needTime = 0;
        callback = null;
        remainRestTime = -1;
    }

    private void PlayEffect() {
        if (castingType == CastingType.HP_CURE) {
            Ingame_Panel<EffectManager>.inst.OnStartSetRestHp(true);
        }

        if (castingType == CastingType.ST_CURE) {
            Ingame_Panel<EffectManager>.inst.OnStartSetRestSt(true);
        }
    }

    /// <summary>
    /// Cancel types and potentials finish locally through OnEventEndRest. Other types go to
    /// Ingame_Socket.EndRest when a socket exists.
    /// </summary>
    public void OnEnd() {
        //서버에 보내줌
        if (!IsCancelType()) {
            if (castingType == CastingType.DURATION_POTENTIAL) {
                OnEventEndRest();
                return;
            }
            if (Ingame_Socket.Instance != null) {
                Ingame_Socket.Instance.EndRest();
            }
        } else {
            OnEventEndRest();
        }
    }

    /// <summary>
    /// A potential closed with time left sends PotentialCancel. On a natural finish, remainRestTime
    /// is at most 0 (for example, needTime 5 and progressTick 5.02 give -0.02), so no cancel is
    /// sent.
    /// </summary>
    public void OnEventEndRest() {
        if (castingType == CastingType.DURATION_POTENTIAL) {
            if (remainRestTime > 0) {
                Ingame_Socket.Instance.PotentialCancel();
            }
        }
        Ingame_Panel<EffectManager>.inst.StopRestEffect();    
        ResetProgress();
        RestStatusFlag = false;
        castingType = CastingType.NONE;

        // The status goes back to Idle only when it is still FieldCasting, so any other status set
        // meanwhile is kept.
        if (Ingame.inst.game.gameStatus == GameContext.IngameStatus.FieldCasting) {
            Ingame.inst.game.gameStatus = GameContext.IngameStatus.Idle;
        }
        Close();
    }


    /// <summary>
    /// The heal amounts are read from the rest panel on every tick; types other than HP_CURE and
    /// ST_CURE give nothing.
    /// </summary>
    private void RestCall(CastingType type) {
        switch (type) {
            case CastingType.HP_CURE: {
                    Ingame.inst.player.AddHealth(Ingame_Panel<Ingame_Rest>.inst.GetHealthTick(),0);
                } break;
            case CastingType.ST_CURE: {
                    Ingame.inst.player.AddStamina(Ingame_Panel<Ingame_Rest>.inst.GetStaminaTick(), 0);
                } break;
        }
    }

    /// <summary>
    /// Rounds up to whole seconds: for example, 75.2 becomes 76 and shows as 01:16.
    /// </summary>
    private void RefreshRemainTime() {
        var totalSeconds = Mathf.CeilToInt(remainRestTime);
        var minute = totalSeconds / 60;
        var second = totalSeconds % 60;
        lbRestTime.text = string.Format("{0:00}:{1:00}", minute, second);
    }
}
