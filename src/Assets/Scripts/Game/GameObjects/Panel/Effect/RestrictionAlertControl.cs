/*
 * Flashes a warning that an area will soon become restricted. begin picks the permanent or
 * temporary text and starts a looping coroutine that cycles the background between its original
 * color and translucent red. end stops the loop and restores the color. One cycle is: hold 2 s,
 * fade to red in 0.05 s, hold 0.5 s, fade back in 1.5 s. When Ingame_Basic's timer is under 30,
 * the holds and the fade back shorten. The coroutine captures originColor and sets isPlaying,
 * which end and begin rely on.
 */
using UnityEngine;

using System.Collections;

public class RestrictionAlertControl : MonoBehaviour
{
    public float durationRed = 0.05f;
    public float durationOriginal = 1.5f;
    public float durationWaitAtRed = 0.5f;
    public float durationWaitAtWhite = 2f;

    protected UISprite bg;
    protected UILabel label;
    protected Color originColor;
    /// <summary>
    /// Alpha 0.78431374 equals 200/255.
    /// </summary>
    protected Color targetColor = new Color(1f, 0f, 0f, 0.78431374f);
    protected Color blankColor = new Color(0f, 0f, 0f, 0f);

    protected IEnumerator coFlickering;
    protected bool isPlaying;

    protected virtual void Awake()
    {
        bg = AcGameObject.FindComponent<UISprite>(base.transform, "BG");
        label = AcGameObject.FindComponent<UILabel>(base.transform, "Label_Desc");

        // Outside the Ingame scene the label keeps its layout position. Inside it, the label's y
        // becomes -75 in team mode or -40 otherwise; field initializers have already set these
        // values before Awake runs.
        if (AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.Ingame))
            label.transform.localPosition = Ingame.inst.game.PlayMode.IsTeamMode() ? new Vector2(label.transform.localPosition.x, Team_Pos_Y) : new Vector2(label.transform.localPosition.x, Classic_Pos_Y);
    }

    public void begin(bool isForeverRestriction)
    {
        // StartCoroutine runs the iterator up to its first yield at once, so isPlaying is already
        // true when a first begin returns; repeated calls are ignored until end.
        if (this.isPlaying) { return; }

        if (isForeverRestriction)
        {
            if (this.isActiveAndEnabled) this.label.text = LocalizationDB.Dynamic("곧 영구 금지구역이 됩니다.");
        }
        else
        {
            if (this.isActiveAndEnabled) this.label.text = LocalizationDB.Dynamic("곧 금지구역이 됩니다.");
        }
        // Kept so end can stop this exact iterator.
        this.coFlickering = this._flickering();
        if (this.isActiveAndEnabled)
            this.label.gameObject.SetActive(true);
        if (this.isActiveAndEnabled)
            base.StartCoroutine(this.coFlickering);
    }

    public void end()
    {
        // Null until the first begin, so end before any begin does nothing.
        if (this.coFlickering == null) return;

        this.bg.color = this.originColor;
        this.label.gameObject.SetActive(false);

        base.StopCoroutine(this.coFlickering);

        this.isPlaying = false;
    }

    protected virtual IEnumerator _flickering()
    {
        float tick = 0;
        Phase phase = Phase.waitAtWhite;
        this.originColor = this.bg.color;
        this.isPlaying = true;

        while (true)
        {
            switch (phase)
            {
                case Phase.red:
                    // Progress is elapsed time over duration, capped at 1. With durationRed 0.05,
                    // tick 0.025 gives 0.5, halfway to red.
                    float filterRed = Mathf.Min(tick / this.durationRed, 1f);
                    this.bg.color = Color.Lerp(this.originColor, this.targetColor, filterRed);
                    this.label.color = Color.Lerp(new Color32(1, 1, 1, 1), Color.white, filterRed);
                    if (filterRed >= 1f)
                    {
                        phase = Phase.waitAtRed;
                        tick = 0;
                    }
                    break;

                case Phase.original:
                    // Under 30 on the timer, the fade back takes 1.5 × 0.3 = 0.45 s; the white
                    // hold becomes 2 × 0.1 = 0.2 s and the red hold 0.5 × 0.4 = 0.2 s.
                    float filterOriginal = Mathf.Min(tick / (this.durationOriginal * (Ingame_Basic.inst.GetTimer() < 30 ? 0.3f : 1f)), 1f);
                    this.bg.color = Color.Lerp(this.targetColor, this.originColor, filterOriginal);
                    this.label.color = Color.Lerp(Color.white, new Color32(1, 1, 1, 0), filterOriginal);
                    if (filterOriginal >= 1f)
                    {
                        phase = Phase.waitAtWhite;
                        tick = 0;
                    }
                    break;

                case Phase.waitAtWhite:
                case Phase.waitAtRed:
                    if (phase == Phase.waitAtWhite)
                    {
                        // Wait phases do their whole wait in one yield, then fall through to reset
                        // tick and take one more fixed-step yield before the next fade begins.
                        yield return new WaitForSeconds(this.durationWaitAtWhite * (Ingame_Basic.inst.GetTimer() < 30 ? 0.1f : 1f));
                        phase = Phase.red;
                    }
                    else
                    {
                        yield return new WaitForSeconds(this.durationWaitAtRed * (Ingame_Basic.inst.GetTimer() < 30 ? 0.4f : 1f));
                        phase = Phase.original;
                    }
                    tick = 0;
                    break;
            }
            tick += Time.deltaTime;
            // The loop resumes after each fixed update but advances tick by Time.deltaTime.
            yield return new WaitForFixedUpdate();
        }
    }

    /// <summary>
    /// The cycle runs in this order, starting at waitAtWhite.
    /// </summary>
    protected enum Phase
    {
        waitAtWhite,
        red,
        waitAtRed,
        original,
    }

    protected float Classic_Pos_Y = -40f;
    protected float Team_Pos_Y = -75f;
}
