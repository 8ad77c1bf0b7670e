/*
 * Countdown label. SetTimer shows the object and then either clears and hides it when the expiry
 * has already passed, or starts a coroutine that updates the text about once a second and calls
 * the end callback on reaching zero. Starting a new timer, calling Clear and disabling the object
 * each stop the running coroutine first, so one timer runs at a time. An optional child shadow
 * label mirrors the main text.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 남은 시간 Label 표출 UI Script
/// </summary>
public class AcUIL_ExpiredTimeLabel : MonoBehaviour
{
    private UILabel _timeLabel;
    private UILabel _timeShadowLabel;

    private Coroutine _timerCoroutine;

    private void Awake()
    {
        AcGameObject.FindComponent( gameObject, name, ref _timeLabel, true );
        AcGameObject.FindComponentInChild( gameObject, ref _timeShadowLabel, false );
    }

    private void OnDisable()
    {
        Clear_Coroutine();
    }

    public void SetTimer( TimeSpan timeSpan, bool isShadow = false, bool isAddRemainText = false, Callback endCallback = null )
    {
        // The duration is anchored to local DateTime.Now at the time of the call.
        SetTimer( DateTime.Now + timeSpan, isShadow, isAddRemainText, endCallback );
    }

    public void SetTimer( DateTime expireTime, bool isShadow = false, bool isAddRemainText = false, Callback endCallback = null )
    {
        gameObject.SetActive( true );
        
        // A shadow label is searched for again when one is requested and Awake found none.
        if ( isShadow && _timeShadowLabel == null )
            AcGameObject.FindComponentInChild( gameObject, ref _timeShadowLabel, false );
        
        
        // An expiry at or before now hides the object without running the coroutine, so
        // endCallback is not called.
        if( ( expireTime -  DateTime.Now).TotalSeconds <= 0 )
        {
            Clear();
            return;
        }
        
        Clear_Coroutine();
        _timerCoroutine = StartCoroutine( RunTimer( expireTime, isShadow, isAddRemainText, endCallback ) );
    }
    
    
    private IEnumerator RunTimer( DateTime expireTime, bool isShadow, bool isAddRemainText, Callback endCallback )
    {
        bool bFirst = true;
        WaitForSeconds waitOneSec = new WaitForSeconds( 1f );

        while ( true )
        {
            TimeSpan remainTime = expireTime - DateTime.Now;
            // The label is drawn on the first pass and afterwards only when the check after the
            // wait sets bFirst.
            if ( bFirst )
            {
                bFirst = false;
                SetTimeLabel( remainTime, isShadow, isAddRemainText );
            }
                
            // The loop ends after the final redraw, and endCallback runs once it exits.
            if( remainTime.TotalSeconds <= 0 )
                break;
            
            yield return waitOneSec;
            // After each one-second wait, the remaining time measured before the wait is compared
            // with itself minus one second. A redraw happens when the day or hour differs, and,
            // under a day, when under an hour or when the minute differs. Example: 2h 15m 00s
            // minus one is 2h 14m 59s, so the minute changes and the label redraws; 2h 15m 30s
            // versus 2h 15m 29s does not.
            TimeSpan oneSec = remainTime.Subtract( new TimeSpan( 0, 0, 1 ) );
            //ui 갱신
            bFirst = remainTime.Days != oneSec.Days 
                     || remainTime.Hours != oneSec.Hours 
                     || (remainTime.Days == 0 && (remainTime.Hours == 0 || remainTime.Minutes != oneSec.Minutes));
           
        }
        
        if( endCallback != null )
            endCallback();
    }
    
    
    private void SetTimeLabel( TimeSpan remainTime, bool isShadow, bool isAddRemainText )
    {
        // Formats the span using its two largest units.
        var timeString = AcTime.GetTimeToString_AutoUseTwoUnit( remainTime, false );
        // The optional suffix goes through LocalizationDB.StringFormat with a "remaining"
        // template.
        var addTimeString = isAddRemainText ? LocalizationDB.StringFormat( "{0} 남음", timeString ) : timeString;
        
        _timeLabel.text = addTimeString;
            
        //그림자 라벨 있을 경우 셋팅도 해준다.
        if ( isShadow && _timeShadowLabel != null )
            _timeShadowLabel.text = addTimeString;
    }
    

    private void Clear_Coroutine()
    {
        if ( _timerCoroutine != null )
        {
            StopCoroutine( _timerCoroutine );
            _timerCoroutine = null;
        }
    }

    /// <summary>
    /// With isLabelClear false, the text stays but the timer still stops and the object hides.
    /// </summary>
    public void Clear( bool isLabelClear = true)
    {
        if ( isLabelClear )
        {
            _timeLabel.text = string.Empty;
            if ( _timeShadowLabel != null )
                _timeShadowLabel.text = string.Empty;   
        }

        Clear_Coroutine();

        // Deactivating also triggers OnDisable, whose Clear_Coroutine finds the handle already
        // null.
        gameObject.SetActive( false );
    }
}
