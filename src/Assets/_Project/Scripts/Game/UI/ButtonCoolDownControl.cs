/*
 * Puts a countdown cover over a button. StartCoolDown enables the blocking collider, stores the
 * callbacks and starts counting. Update then shrinks the cover's fill and shows the whole seconds
 * left. When the time has passed, Update runs the end callback once, disables the blocker and
 * shows the ready label. OnClickBlock forwards touches to the supplied block handler while one is
 * set.
 */
using System;
using UnityEngine;

public class ButtonCoolDownControl : MonoBehaviour
{
    public UISprite buttonCover;
    public BoxCollider blockCollider;
    public UILabel desc;
    
    float duration;
    bool isEnable;
    float currentDuration;
    
    Action endCallback;
    Action blockTouchEvent;
    
    void Awake()
    {
        // Starts with an empty cover, so the button looks ready before any cooldown.
        buttonCover.fillAmount = 0f;
        buttonCover.gameObject.SetActive(true);
    }
    
    void Update()
    {
        if (isEnable)
        {
            currentDuration += Time.deltaTime; 
            // The cooldown ends only once elapsed time strictly exceeds duration. The end callback
            // is cleared after its single call.
            if (currentDuration > duration) 
            {
                if (endCallback != null)
                {
                    endCallback();
                    endCallback = null;
                }

                if (blockCollider != null)
                {
                    blockCollider.enabled = false;    
                }
                
                currentDuration = 0f;
                SetLabel(-1);
                // Passing equal values gives a fill of zero, which leaves the cover empty when the
                // cooldown ends.
                SetFillAmount(1, 1);
                isEnable = false;
            }
            else
            {
                SetFillAmount(currentDuration, duration);
                SetLabel(duration - currentDuration);
            }
        }
    }

    void SetFillAmount(float currentDuration, float maxDuration)
    {
        // The fill drops from 1 to 0 as time passes. For example, 1.5 seconds elapsed of 3 gives
        // 0.5.
        buttonCover.fillAmount = 1 - (currentDuration / maxDuration);
    }
    
    void SetLabel(float duration)
    {
        // Zero or negative time shows the ready label instead of a number.
        if (duration <= 0f)
        {
            desc.text = LocalizationDB.Dynamic("이동");
        }
        else
        {
            // Rounds up, so 2.1 seconds left shows 3, and the label only shows the ready text
            // after the end.
            desc.text = Mathf.Ceil(duration).ToString();
        }
    }

    public bool IsDuration()
    {
        return isEnable;
    }

    public void StartCoolDown(float duration, Action endCallback, Action blockTouchEvent)
    {
        if (blockCollider != null)
        {
            blockCollider.enabled = true;    
        }

        isEnable = true;
        this.duration = duration;
        this.endCallback = endCallback;
        this.blockTouchEvent = blockTouchEvent;
        currentDuration = 0;
        SetLabel(duration);
    }


    public void OnClickBlock()
    {
        if (blockTouchEvent != null)
        {
            blockTouchEvent();
        }
    }
}
