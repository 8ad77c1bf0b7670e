/*
 * Runs a timed progress bar for a hacking action. StartProgress opens the panel, resets all
 * per-run state, stores the duration, warning threshold, chat message, field type and completion
 * callback, then sets isEnable so Update starts adding Time.deltaTime each frame. When the elapsed
 * time passes warningTime, Update switches the bar and label to warning colours with a pulsing
 * frame and sends the chat message once. When it passes duration, the bar is filled, the callback
 * runs once and is cleared, and the panel closes. CancelHacking stops the timer, discards the
 * callback without calling it, closes the panel and can write an action log.
 */
using System;
using UnityEngine;

public class PanelHacking : Ingame_Panel<PanelHacking>
{
    public UIProgressBar progressBar;
    public UILabel labelCount;
    public GameObject barWarningFrame;

    /// <summary>
    /// Label and bar fill colour outside the warning state; SetWarning(false) restores it at each
    /// StartProgress.
    /// </summary>
    private Color32 color_Normal = new Color32(0, 194, 112, 255);
    private Color32 color_Warning = new Color32(245, 0, 0, 255);

    /// <summary>
    /// Cleared after it runs or on cancel, so it fires at most once per StartProgress.
    /// </summary>
    private Action endCallback = null;
    private float warningTime;
    private float duration;
    /// <summary>
    /// Elapsed seconds since StartProgress, compared against warningTime and duration every frame.
    /// </summary>
    private float progressValue = 0;
    public bool isEnable = false;
    /// <summary>
    /// Makes the warning visuals and the chat message happen once per run, even though elapsed time
    /// stays above warningTime on later frames.
    /// </summary>
    private bool isSentWarningMessage = false;
    private string warningMassage;

    private int currentFieldType;

    protected override void _Awake()
    {
        // 시작할 때 패널을 비활성화
        gameObject.SetActive(false);
    }

    void Update()
    {
        // 진행중일 때만 진행 처리
        // 진행도 체크 해서 진행도 초과하면 완료 Callback 실행
        if (isEnable)
        {
            // Time.deltaTime is scaled time, so the countdown follows Time.timeScale.
            progressValue += Time.deltaTime;

            // The warning check comes before the completion check, so a frame that crosses both
            // thresholds still sends the warning before the callback runs.
            if (!isSentWarningMessage && progressValue > warningTime)
            {
                isSentWarningMessage = true;
                SetWarning(true);
                SendWarningMessage();
            }

            if (progressValue > duration)
            {
                // Clamping to duration makes the label show 0 remaining seconds instead of a
                // negative value.
                progressValue = duration;
                isEnable = false;
                SetProgressBar(1);
                SetProgressLabel(duration);

                if (endCallback != null)
                {
                    endCallback();
                    endCallback = null;
                }

                close();
            }
            else
            {
                // Example: duration 10 and progressValue 2.4 give a bar of 0.24 and a label of 7.6
                // remaining, shown as 8 with no decimals.
                SetProgressBar(progressValue / duration);
                SetProgressLabel(progressValue);
            }
        }
    }

    private void SendWarningMessage() {
        // Uses the message and field type stored by StartProgress, sent on the Hacking chat type.
        Ingame_Socket.Instance.SendChatMessage(warningMassage, BlackSurvival.Model.ChatType.Hacking, currentFieldType);
    }

    /// <summary>
    /// 해킹을 취소
    /// </summary>
    public void CancelHacking(bool isShowActionLog)
    {
        // 작업중이지 않을 때에는 작동 X
        if (isEnable == false)
        {
            AcLogger.Log("you're not hacking");
            return;
        }

        isEnable = false;
        progressValue = 0;
        SetProgressBar(0);

        // The callback is dropped without being invoked, so a cancelled hack never runs the
        // completion action.
        if (endCallback != null)
        {
            endCallback = null;
        }

        close();

        if (isShowActionLog)
        {
            Ingame.inst.eventManager.MakeActionLog(AllLogType.LOG, LocalizationDB.Dynamic("해킹을 중단하였습니다."), "");
        }
    }

    private void SetProgressBar(float value)
    {
        // Keeps the bar within 0 to 1 whatever ratio the caller passes.
        value = Mathf.Clamp(value, 0f, 1f);
        progressBar.value = value;
    }

    private void SetProgressLabel(float progressValue)
    {
        // Shows remaining seconds (duration minus elapsed), not elapsed time, rounded to a whole
        // number.
        labelCount.text = LocalizationDB.StringFormat("{0:N0}초", duration - progressValue);
    }

    /// <summary>
    /// 해킹 중일 때 남은 시간이 유지시간보다 많으면 경고
    /// </summary>
    /// <param name="isWarrningState"></param>
    private void SetWarning (bool isWarrningState)
    {
        if(isWarrningState)
        {
            // The tween is re-enabled, started toward alpha 1 over 0.3 seconds, then set to
            // PingPong so the frame keeps pulsing.
            barWarningFrame.GetComponent<TweenAlpha>().enabled = true;

            TweenAlpha.Begin(barWarningFrame, 0.3f, 1);
            barWarningFrame.GetComponent<TweenAlpha>().style = UITweener.Style.PingPong;

            labelCount.color = color_Warning;
            progressBar.foregroundWidget.color = color_Warning;
        }
        else
        {
            // Turning the tween off and forcing alpha to 0 hides the frame instead of leaving it
            // frozen mid-pulse.
            barWarningFrame.GetComponent<TweenAlpha>().enabled = false;
            barWarningFrame.GetComponent<UISprite>().alpha = 0;

            labelCount.color = color_Normal;
            progressBar.foregroundWidget.color = color_Normal;
        }
    }

    /// <summary>
    /// 해킹 시작 함수
    /// 해킹하는 곳에서 불러온다
    /// </summary>
    /// <param name="castingTime">소요 시간</param>
    /// <param name="warningTime">유지 시간</param>
    /// <param name="isNight">밤 상태 인지 확인</param>
    /// <param name="warningMsg">유지 시간 지날시 전송하는 서버 메시지</param>
    /// <param name="currentFieldType">현재 필드 타입(지역, 도심, 산업)</param>
    /// <param name="endCallback">해킹이 끝나고 작동할 함수를 넣어줌</param>
    public void StartProgress(float castingTime, float warningTime, bool isNight , string warningMsg, int currentFieldType, Action endCallback)
    {
        open();
        // Clears warning visuals left over from a previous run that reached the warning state.
        SetWarning(false);

        // _Awake deactivates the object, and Update only runs while it is active.
        gameObject.SetActive(true);
        this.duration = castingTime;
        this.warningTime = warningTime;
        this.progressValue = 0;
        this.isSentWarningMessage = false;
        this.warningMassage = warningMsg;
        this.currentFieldType = currentFieldType;

        this.endCallback = endCallback; 
        // Calling this while a run is active restarts from zero and replaces the old callback
        // without calling it.
        this.isEnable = true;
    }
}
