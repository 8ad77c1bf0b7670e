/*
 * Drives a press-and-hold unlock. Pressing the "Box" trigger starts one coroutine that moves
 * progress from 0 toward 1, releasing the press reverses it, and reaching 1 fires the purchase.
 * Init wires the press and release events to PlayForward and PlayReverse. Sequence advances
 * progress each frame and calls UpdateProgress to move the scanner, grow the background and fill
 * the fingerprint. PlayForward and PlayReverse mostly change the shared state, which Sequence
 * reads every frame. Complete locks out input until Ready resets the state to Forward.
 */
using System.Collections;
using UnityEngine;

public class GachaOpenLock : MonoBehaviour
{
    private enum AnimationState { Forward, Reverse, Complete }
    private const float OFFSET = 0.1f;
    private const float MAX_HEIGHT = 260;
    private const float BASE_PLAY_SPEED = 1f;
    /// <summary>
    /// At 1.8 per second, holding from 0 to 1 takes about 0.56 seconds.
    /// </summary>
    private const float FORWARD_SPEED = 1.8f;
    private const float REVERSE_SPEED = 3f;     // 약 0.3초 동안 재생

    private AnimationState state = AnimationState.Forward;
    /// <summary>
    /// Kept in 0..1 by clamping every frame; 0 means idle and 1 triggers Complete.
    /// </summary>
    private float progress = 0;
    private Animator animator;
    private ParticleSystem scanner;
    private UISprite fingerPrint;
    private UISprite background;
    private UIEventTrigger eventTrigger;
    private Vector2 current;
    /// <summary>
    /// Handle to the running Sequence, or null when none runs; it keeps a second press from
    /// starting a second Sequence.
    /// </summary>
    private Coroutine coroutine = null;

    protected void Awake()
    {
        Init();
    }

    public void Init()
    {
        animator = NGUITools.FindInParents<Animator>(gameObject);
        scanner = AcGameObject.FindComponent<ParticleSystem>(transform, "Box/Gacha_Touch_FX");
        fingerPrint = AcGameObject.FindComponent<UISprite>(transform, "Box/GlowAnimation/FingerGlow");
        background = AcGameObject.FindComponent<UISprite>(transform, "Box/GlowAnimation/BgGlow");
        var box = AcGameObject.FindComponent<Transform>(transform, "Box");
        eventTrigger = box.GetComponent<UIEventTrigger>();
        if (eventTrigger == null)
        {
            eventTrigger = box.gameObject.AddComponent<UIEventTrigger>();
        }
        // Clearing before adding keeps the repeated Init calls (Awake, then Ready) from
        // registering each handler twice.
        eventTrigger.onPress.Clear();
        eventTrigger.onPress.Add(new EventDelegate(PlayForward));
        eventTrigger.onRelease.Clear();
        eventTrigger.onRelease.Add(new EventDelegate(PlayReverse));

    }

    public void Ready()
    {
        Init();
        Reset();
        gameObject.SetActive(true);
    }

    private void Reset()
    {
        // Stops a leftover Sequence so it cannot reach 1 and complete after the reset.
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
            coroutine = null;
        }
        state = AnimationState.Forward;
        progress = 0;
        animator.Play("Gacha_Text_On");
        // At progress 0 this hides the fingerprint, puts the scanner at y 130 and sets the
        // background height to 0.
        UpdateProgress();
    }

    public void UpdateProgress()
    {
        fingerPrint.enabled = progress > 0.01f;
        // Progress maps 130 to -130, so 0.5 gives y 0; current.x stays 0 and z becomes 0 on
        // assignment.
        current.y = Mathf.Lerp(130, -130, progress);
        scanner.transform.localPosition = current;
        // Height is 260 times progress, rounded; for example 0.5 gives 130.
        background.SetDimensions(background.width, Mathf.RoundToInt(MAX_HEIGHT * progress));

        // 핑거 프린팅은 0.8 roll
        var fingerfill = Mathf.Clamp01(progress - OFFSET);
        // The fill stays 0 below progress 0.1 and reaches 1 at progress 0.9; for example 0.5 gives
        // (0.5 - 0.1) / 0.8 = 0.5.
        fingerfill /= 0.8f;
        fingerPrint.fillAmount = fingerfill;
    }

    private IEnumerator Sequence()
    {
        scanner.Play();
        do
        {
            // The direction is read from state every frame, so a release during a running Sequence
            // turns it around without a new coroutine; at 60 fps, forward adds 0.03 per frame.
            progress += BASE_PLAY_SPEED * ((state == AnimationState.Forward) ? FORWARD_SPEED : -REVERSE_SPEED) * Time.deltaTime;
            progress = Mathf.Clamp01(progress);
            UpdateProgress();
            yield return null;
        } while (0 < progress && progress < 1);
        scanner.Stop();
        // Cleared so the next press can start a fresh Sequence.
        coroutine = null;
        if (progress >= 1)
        {
            Complete();
        }
    }

    private void PlayForward()
    {
        if (state == AnimationState.Complete) return;
        state = AnimationState.Forward;
        animator.Play("Gacha_Text_On");
        // If a Sequence is already running, for example while reversing, only the direction
        // changes.
        if (coroutine == null)
        {
            coroutine = StartCoroutine(Sequence());
        }
    }
    private void PlayReverse()
    {
        // No coroutine is started here; if none is running, progress simply stays where it is.
        if (state == AnimationState.Complete) return;
        animator.Play("Gacha_Text_Off");
        state = AnimationState.Reverse;

    }

    private void Complete()
    {
        state = AnimationState.Complete;
        animator.Play("Gacha_Success");
        AcSingleton<AcUIManager>.Instance.p_technologyGachaUI.PurchaseGacha();
    }

}
