/*
 * Shows one tooltip with text at a given position, with an optional button and direction arrow,
 * and closes it after a set time. ShowTooltip restarts a timer coroutine held in showCoroutine,
 * and Hide stops that coroutine and closes the panel at once.
 */
using System;
using System.Collections;
using UnityEngine;

public class PanelTooltip : Ingame_Panel<PanelTooltip>
{
    public enum ArrowDirection
    {
        NONE,
        BOTTOM,
        TOP,
        LEFT,
        RIGHT,
        BOTTOM_LEFT
    }

    public GameObject tooltip;

    public UILabel desc;

    public GameObject button;

    public UpDownEffect arrow;

    public Action buttonEvent;

    private float duration = 3f;

    private float currentDuration;

    private IEnumerator showCoroutine;

    protected override void _Awake()
    {
    }

    /// <summary>
    /// Adds the frame delta each fixed-update step until the elapsed time reaches duration, then
    /// closes the panel.
    /// </summary>
    private IEnumerator showForDuration()
    {
        currentDuration = 0f;
        while (currentDuration < duration)
        {
            currentDuration += Time.deltaTime;
            yield return new WaitForFixedUpdate();
        }
        close();
    }

    public void ShowTooltip(Vector2 position, string desc, float duration, ArrowDirection arrowDirection, Action buttonEvent)
    {
        openPopup();
        // Stops the previous timer so it cannot close the newly shown tooltip early.
        if (showCoroutine != null)
        {
            StopCoroutine(showCoroutine);
        }
        tooltip.transform.localPosition = position;
        this.desc.text = desc;
        this.duration = duration;
        tooltip.SetActive(value: true);
        showCoroutine = showForDuration();
        // The button appears only when a callback is given; otherwise OnClickButton does nothing.
        if (buttonEvent != null)
        {
            button.SetActive(value: true);
            this.buttonEvent = buttonEvent;
        }
        else
        {
            button.SetActive(value: false);
            this.buttonEvent = null;
        }
        StartCoroutine(showCoroutine);
        if (arrow != null)
        {
            // NONE hides the arrow. Any other direction plays it with the position and direction
            // derived from the enum.
            if (arrowDirection == ArrowDirection.NONE)
            {
                arrow.gameObject.SetActive(value: false);
            }
            else
            {
                arrow.Play(TooltipArrowDirectionExtension.GetPosition(arrowDirection), TooltipArrowDirectionExtension.GetDirection(arrowDirection));
            }
        }
    }

    public void Hide()
    {
        if (showCoroutine != null)
        {
            StopCoroutine(showCoroutine);
        }
        close();
    }

    public void OnClickButton()
    {
        if (buttonEvent != null)
        {
            buttonEvent();
        }
    }
}
