/*
 * Shows a one-time lobby prompt to a streamer, offering to register a broadcast room or renew an
 * existing one. OnEnable hides the object if the prompt was already shown or switched off;
 * otherwise it makes it transparent and calls SetBroadcastAlarm after one second.
 * SetBroadcastAlarm runs its checks, picks the wording, fades the prompt in and schedules an
 * automatic close after ten seconds. Either button, or that timeout, fades the prompt out and sets
 * broadcastAlarmOff so later lobby visits skip it.
 */
using System.Collections;
using UnityEngine;
using BlackSurvival;
using BlackSurvival.Model;

public class LobbyBroadcastAlarm : MonoBehaviour
{
    public UILabel alarmTopLabel;

    public UILabel applyLabel;
    public ArchTweenButton applyButton;
    public ArchTweenButton exitButton;

    const float ALPHA_ZERO = 0f;

    const float DEFAULT_ALARM_OPEN_DELAY = 1.0f;
    const float DEFAULT_CLOSE_DELAY = 10f;
    const float DEFAULT_FADE_IN_ALPHA = 1f;
    const float DEFAULT_FADE_OUT_ALPHA = 0f;
    const float DEFAULT_TWEEN_TIME = 1.0f;

    const string REGISTER_BUTTON_LABEL = "BSBC_QuickPopup_Btn_Register";
    const string REGISTER_TOP_GUIDE = "BSBC_QuickPopup_Guide_Register1";
    
    const string RENEWAL_BUTTON_LABEL = "BSBC_QuickPopup_Btn_Extend";
    const string RENEWAL_TOP_GUIDE = "BSBC_QuickPopup_Guide_Extend1";
    
    Coroutine closeAlarmCoroutine;
    /// <summary>
    /// Set once the prompt is dismissed or skipped. As an instance field it lasts only as long as
    /// this component, while broadcastAlarmOff on the player info persists beyond it.
    /// </summary>
    bool isShow;

    private void Awake()
    {
        applyButton.AddClickCallback(new EventDelegate(()=> { OnClickApplyButton(); }));
        exitButton.AddClickCallback(new EventDelegate(()=> { OnClickExitButton(); }));
    }

    private void OnEnable()
    {
        if (isShow || AcSingleton<AcPlayerInfo>.Instance.broadcastAlarmOff)
        {
            AcLogger.DebugBlue("[LobbyBroadcastAlarm.SetBroadcastAlarm] isShow True. Alarm Disabled");
            gameObject.SetActive(false);
            isShow = true;
            return;
        }
        GetComponent<UISprite>().alpha = ALPHA_ZERO;
        // Invoke finds the method by name, so renaming SetBroadcastAlarm breaks the delayed show.
        Invoke("SetBroadcastAlarm", DEFAULT_ALARM_OPEN_DELAY);
    }

    private void OnDisable()
    {
        // Stops a pending auto-close when the object is disabled before the prompt has been
        // dismissed.
        if (closeAlarmCoroutine != null && isShow == false)
        {
            StopCoroutine(closeAlarmCoroutine);
            AcLogger.DebugBlue("[LobbyBroadcastAlarm.SetBroadcastAlarm] Coroutine not Finish. isShow Set false");
        }
    }
    
    public void SetBroadcastAlarm()
    {
        // Non-streamers get the object turned off. The later early returns leave it active but
        // still transparent.
        if (!AcSingleton<AcBroadcastManager>.Instance.IsStreamer)
        {
            gameObject.SetActive(false);
            AcLogger.DebugBlue("[LobbyBroadcastAlarm.SetBroadcastAlarm] Not Streamer. Alarm Disabled");
            return;
        }

        if (AcSingleton<AcBroadcastManager>.Instance.p_savedMyRoom == null) {
            AcLogger.DebugRed("[LobbyBroadcastAlarm.SetBroadcastAlarm] SaveMyRoom is Null");
            return;
        }

        if(applyButton == null || exitButton == null) {
            AcLogger.LogError("[LobbyBroadcastAlarm.SetBroadcastAlarm] Button is Null");
            return;
        }

        AcLogger.DebugBlue("[LobbyBroadcastAlarm.SetBroadcastAlarm] Previous PlayMode ::: {0}", AcSingleton<AcNetworkManager>.Instance.previousPlayMode);

        // Skips when a previous play mode is recorded and the player has turned the alarm off.
        if(AcSingleton<AcNetworkManager>.Instance.previousPlayMode != PlayMode.NONE 
            && AcSingleton<AcPlayerInfo>.Instance.broadcastAlarmOff)
        {
            return;
        }

        // An existing room means a renewal prompt; otherwise it offers quick registration.
        AlarmType alarmType = AcSingleton<AcBroadcastManager>.Instance.IsExistMyRoom 
            ? AlarmType.Renewal : AlarmType.QuickRegist;

        System.DateTime startTime = AcSingleton<AcBroadcastManager>.Instance.p_savedMyRoom.startDtm;
        // A renewal prompt waits until the saved room has run for 60 minutes; for example, a room
        // started 45 minutes ago returns here. Quick registration ignores the start time.
        if ((System.DateTime.Now - startTime).TotalMinutes < 60 && alarmType == AlarmType.Renewal)
        {
            AcLogger.DebugBlue("[LobbyBroadcastAlarm.SetBroadcastAlarm] BroadcastLive Start Time is Early");
            return;
        }

        switch (alarmType)
        {
            case AlarmType.Renewal:
                applyLabel.text = LocalizationDB.Dynamic(RENEWAL_BUTTON_LABEL);
                alarmTopLabel.text = LocalizationDB.Dynamic(RENEWAL_TOP_GUIDE);
                break;
            case AlarmType.QuickRegist:
                applyLabel.text = LocalizationDB.Dynamic(REGISTER_BUTTON_LABEL);
                alarmTopLabel.text = LocalizationDB.Dynamic(REGISTER_TOP_GUIDE);
                break;
        }

        gameObject.SetActive(true);
        TweenAlpha.Begin(gameObject, DEFAULT_TWEEN_TIME, DEFAULT_FADE_IN_ALPHA, DEFAULT_FADE_OUT_ALPHA);
        closeAlarmCoroutine = StartCoroutine(DelayCloseAlram(DEFAULT_CLOSE_DELAY));
    }

    private void OnClickApplyButton()
    {
        AcLogger.DebugBlue("[LobbyBroadcastAlarm.OnClickApplyButton] Apply");
        AcSingleton<AcBroadcastManager>.Instance.CreateRoom();
        OnClickExitButton();
    }

    /// <summary>
    /// This is also the auto-close target. It fades alpha to 0 but leaves the object active, and
    /// setting broadcastAlarmOff and isShow stops later enables from showing the prompt again.
    /// </summary>
    private void OnClickExitButton()
    {
        AcLogger.DebugBlue("[LobbyBroadcastAlarm.OnClickExitButton] Exit");
        TweenAlpha.Begin(gameObject, DEFAULT_TWEEN_TIME, DEFAULT_FADE_OUT_ALPHA, DEFAULT_FADE_OUT_ALPHA);
        AcSingleton<AcPlayerInfo>.Instance.broadcastAlarmOff = true;
        isShow = true;
    }
    
    private IEnumerator DelayCloseAlram(float time)
    {
        yield return new WaitForSeconds(time);

        // The auto-close applies only if the object is still active when the delay ends.
        if (gameObject.activeSelf)
        {
            OnClickExitButton();
        }
    }
}
