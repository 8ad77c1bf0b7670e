/*
 * Shows a back shade and an alpha-tweened spinner while the panel is open and hides both on close;
 * _Awake caches the tween from the spinner and hides them, so the panel starts hidden.
 */
using UnityEngine;

public class IngameLoading : Ingame_Panel<IngameLoading> {

    public GameObject backShade;
    public GameObject spinner;
    public TweenAlpha spinnerTween;

    protected override void _Awake()
    {
        SetOption(Options.OpenableAfterEndGame);

        spinnerTween = spinner.GetComponent<TweenAlpha>();

        activeOff();
    }

    protected override void OnOpen()
    {
        activeOn();
    }

    protected override void OnClose()
    {
        activeOff();
    }

    void activeOn()
    {
        // Rewinding before playing makes every open restart the tween from its first frame instead
        // of resuming it.
        spinnerTween.ResetToBeginning();
        spinnerTween.PlayForward();

        backShade.SetActive(true);
        spinner.SetActive(true);
    }

    void activeOff()
    {
        backShade.SetActive(false);
        spinner.SetActive(false);
    }



}
