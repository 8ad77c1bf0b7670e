/*
 * Covers the screen while the player moves between map areas, and offers general fade helpers.
 * OnStartMoveEffect disables search and move-button input, shows a blocking collider and fades the
 * main sprite to opaque. When it is opaque, CallbackMoveEnd switches the map place, monologue and
 * background and runs the caller's callback. It then starts MoveEffectEndFadeIn, which after 0.3 s
 * restores the move button and shrinks and fades the side sprites and the main sprite. After 0.5 s
 * it drops the collider and restores search. SetupDarkScreen runs the same reveal without changing
 * maps, finishing in ComplateDarkScreen.
 */
using UnityEngine;
using System.Collections;

public class MoveMapEffect : Ingame_Panel<MoveMapEffect>
{
    /// <summary>
    /// Cover and reveal last 0.5 s; the main sprite's reveal uses half, 0.25 s.
    /// </summary>
    private float fAlphaTime = 0.5f;

    private UISprite sprMoveEffectLeft;
    private UISprite sprMoveEffectRight;
    private UISprite sprMoveEffectMain;
    private TweenAlpha twMainShade;

    /// <summary>
    /// Kept active exactly while m_flagMoveAction is true; every assignment of the flag is followed
    /// by SetActive with it.
    /// </summary>
    private GameObject MoveEffectCollider;

    private Transform ThisTransform;

    private bool m_flagMoveAction = false;

    /// <summary>
    /// Read by CallbackMoveEnd; 0 skips the map, monologue and background change.
    /// </summary>
    public int MoveFieldTarget = 0;

    public bool flagGUI = false;

    /// <summary>
    /// Lets a new move stop a pending reveal from an earlier one.
    /// </summary>
    private Coroutine moveEffectCoroutine;

    private System.Action onFinishedCallback;

    protected override void _Awake()
    {
        SetOption(Options.Static);

        ThisTransform = this.transform;

        sprMoveEffectLeft = ThisTransform.Find("SpriteLeft").GetComponent<UISprite>();
        sprMoveEffectRight = ThisTransform.Find("SpriteRight").GetComponent<UISprite>();
        sprMoveEffectMain = ThisTransform.Find("SpriteMain").GetComponent<UISprite>();

        twMainShade = ThisTransform.Find("SpriteFade").GetComponent<TweenAlpha>();
        twMainShade.delay = 0;
        twMainShade.duration = 0.3f;

        MoveEffectCollider = ThisTransform.Find("BlankCollider").gameObject;
    }

    /// <summary>
    /// Plays the SpriteFade tween forward or in reverse. The message is sent at once, not when the
    /// fade ends.
    /// </summary>
    public void OnFade(float _Time = 0.3f, bool _FadeOut = true, GameObject _Target = null, string _SendMsg = "")
    {
        sprMoveEffectMain.enabled = true;

        twMainShade.duration = _Time;
        if (_FadeOut == true)
        {
            twMainShade.PlayForward();
        }
        else
        {
            twMainShade.PlayReverse();
        }

        if (_Target != null && _SendMsg != "")
        {
            _Target.SendMessage(_SendMsg);
        }
    }

    public void OnFadeIn(float _Time, bool isAllCover = true)
    {
        if (isAllCover)
        {
            // A higher NGUI panel depth draws above more panels; 1900 versus 1000 chooses how much
            // UI the fade covers.
            gameObject.GetComponent<UIPanel>().depth = 1900;
        }
        else
        {
            gameObject.GetComponent<UIPanel>().depth = 1000;
        }

        EffectControl.Play_Alpha_From_To(sprMoveEffectMain.gameObject, _Time, 1.0f, 0f, UITweener.Style.Once);
    }

    public void OnFadeOut(float _Time, bool isAllCover = true)
    {
        if (isAllCover)
        {
            gameObject.GetComponent<UIPanel>().depth = 1900;
        }
        else
        {
            gameObject.GetComponent<UIPanel>().depth = 1000;
        }

        // Despite the names, OnFadeOut raises the main sprite from 0 to 1 (cover) and OnFadeIn
        // lowers it (reveal).
        EffectControl.Play_Alpha_From_To(sprMoveEffectMain.gameObject, _Time, 0f, 1.0f, UITweener.Style.Once);
    }

    public bool IsEffectFading()
    {
        // A main sprite with no TweenAlpha at all counts as not fading.
        if (sprMoveEffectMain.gameObject.GetComponent<TweenAlpha>())
        {
            if(sprMoveEffectMain.gameObject.GetComponent<TweenAlpha>().isActiveAndEnabled)
            {
                return true;
            }

            return false;
        }
        return false;
    }

    public void SkipFade()
    {
        if (sprMoveEffectMain.gameObject.GetComponent<TweenAlpha>() && sprMoveEffectMain.gameObject.GetComponent<TweenAlpha>().isActiveAndEnabled)
        {
            // Factor 1 puts the tween at its end value.
            sprMoveEffectMain.gameObject.GetComponent<TweenAlpha>().tweenFactor = 1f;
        }
    }

    public void SetMapFadeAlpha(float _alpha)
    {
        sprMoveEffectMain.alpha = _alpha;
    }

    public void OnStartMoveEffect(int mapType, System.Action callback = null)
    {
        if(onFinishedCallback != null)
        {
            onFinishedCallback = null;
        }

        // Replaces any callback from an earlier move, so only the latest one runs.
        onFinishedCallback = callback;


        if(Ingame_Basic.inst != null)
        { 
            Ingame_Basic.inst.ActiveSearchCollider(false);
            Ingame_Basic.inst.SetMoveBtnColliderEnabled(false);
        }
        // An earlier transition is still running; its reveal is stopped so it cannot uncover the
        // screen during this cover.
        if (m_flagMoveAction)
        {
            StopCoroutine(moveEffectCoroutine);
        }

        // Side sprites start invisible at width 1200, the start of the reveal's 1200 → 0 width
        // tween.
        sprMoveEffectLeft.enabled = true;
        sprMoveEffectLeft.width = 1200;
        sprMoveEffectLeft.alpha = 0;

        sprMoveEffectRight.enabled = true;
        sprMoveEffectRight.width = 1200;
        sprMoveEffectRight.alpha = 0;

        sprMoveEffectMain.enabled = true;
        sprMoveEffectMain.alpha = 0.1f;

        m_flagMoveAction = true;

        AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.COMMAND_MOVE);

        MoveEffectCollider.SetActive(m_flagMoveAction);

        MoveFieldTarget = mapType;

        // EffectControl calls CallbackMoveEnd by name on this component when the main sprite
        // reaches 1, i.e. fully covered after 0.5 s.
        EffectControl.Play_Alpha_From_To(sprMoveEffectMain.gameObject, fAlphaTime, 0, 1, UITweener.Style.Once, this, "CallbackMoveEnd");
    }

    void CallbackMoveEnd()
    {
        // Runs while the screen is covered, before the new map is shown.
        Resources.UnloadUnusedAssets();

        if (MoveFieldTarget != 0)
        {
            if(Ingame_Basic.inst != null)
                Ingame_Basic.inst.SetCurMapPlace(MoveFieldTarget);
            if (EffectManager.inst != null)
                EffectManager.inst.mono.ShowMonologue_MoveMap(MoveFieldTarget);
            BackGroundMapEffect.Instance.ChangeBackGround(MoveFieldTarget);
        }

        if (onFinishedCallback != null)
        {
            onFinishedCallback();
        }

        // Started after the callback, so the caller's work is done before the reveal.
        moveEffectCoroutine = StartCoroutine(MoveEffectEndFadeIn());
    }

    private IEnumerator MoveEffectEndFadeIn()
    {
        yield return new WaitForSeconds(0.3f);

        if (Ingame_Socket.Instance != null)
        {
            Ingame_Socket.Instance.SetMovingMap(false);
        }

        if(Ingame_Basic.inst != null)
        {
            Ingame_Basic.inst.SetMoveBtnColliderEnabled(true);
        }

        EffectControl.Play_Size_Width_From_To(sprMoveEffectLeft.gameObject, fAlphaTime, 1200, 0, UITweener.Style.Once);
        EffectControl.Play_Size_Width_From_To(sprMoveEffectRight.gameObject, fAlphaTime, 1200, 0, UITweener.Style.Once);

        EffectControl.Play_Alpha_From_To(sprMoveEffectLeft.gameObject, fAlphaTime, 1.0f, 0f, UITweener.Style.Once);
        EffectControl.Play_Alpha_From_To(sprMoveEffectRight.gameObject, fAlphaTime, 1.0f, 0f, UITweener.Style.Once);

        // The main sprite clears in 0.25 s while the side sprites take 0.5 s.
        EffectControl.Play_Alpha_From_To(sprMoveEffectMain.gameObject, fAlphaTime * 0.5f, 1.0f, 0f, UITweener.Style.Once);

        // Waits the full 0.5 s so the collider and search return only after every reveal tween is
        // done.
        yield return new WaitForSeconds(fAlphaTime);

        m_flagMoveAction = false;
        MoveEffectCollider.SetActive(m_flagMoveAction);
        if(Ingame_Basic.inst != null)
        { 
            Ingame_Basic.inst.ActiveSearchCollider(true);
        }
    }

    /// <summary>
    /// Unlike OnStartMoveEffect, this makes the side sprites opaque at once and plays no sound,
    /// calls no callback and does not touch Ingame_Basic.
    /// </summary>
    public void SetupDarkScreen()
    {
        sprMoveEffectLeft.enabled = true;
        sprMoveEffectLeft.width = 1200;
        sprMoveEffectLeft.alpha = 1;

        sprMoveEffectRight.enabled = true;
        sprMoveEffectRight.width = 1200;
        sprMoveEffectRight.alpha = 1;

        sprMoveEffectMain.enabled = true;
        sprMoveEffectMain.alpha = 0.1f;

        m_flagMoveAction = true;
        MoveEffectCollider.SetActive(m_flagMoveAction);
        
        StartDarkScreen();
    }

    public void StartDarkScreen()
    {
        EffectControl.Play_Size_Width_From_To(sprMoveEffectLeft.gameObject, fAlphaTime, 1200, 0, UITweener.Style.Once);
        EffectControl.Play_Size_Width_From_To(sprMoveEffectRight.gameObject, fAlphaTime, 1200, 0, UITweener.Style.Once);

        EffectControl.Play_Alpha_From_To(sprMoveEffectLeft.gameObject, fAlphaTime, 1.0f, 0f, UITweener.Style.Once);
        EffectControl.Play_Alpha_From_To(sprMoveEffectRight.gameObject, fAlphaTime, 1.0f, 0f, UITweener.Style.Once);

        // ComplateDarkScreen fires at 0.25 s, when the main sprite is clear. It disables the side
        // sprites while their 0.5 s tweens are still running.
        EffectControl.Play_Alpha_From_To(sprMoveEffectMain.gameObject, fAlphaTime * 0.5f, 1.0f, 0f, UITweener.Style.Once, GetComponent<MoveMapEffect>(), "ComplateDarkScreen");
    }

    private void ComplateDarkScreen()
    {
        // Set explicitly so the main sprite is clear regardless of the tween's last frame.
        sprMoveEffectMain.alpha = 0;
        sprMoveEffectLeft.enabled = false;
        sprMoveEffectRight.enabled = false;

        m_flagMoveAction = false;
        MoveEffectCollider.SetActive(m_flagMoveAction);
    }
}
