/*
 * Shows the name of the field the spectated player is in, a countdown to that field's restriction,
 * and a flashing siren alert while the field is about to be banned. Awake subscribes to the
 * spectator event manager. Each update event refreshes the place name and alert, but only while
 * the common UI is in DETAIL state. Each received log with a positive restrictTimeLeft resets the
 * countdown. Update counts the shared remaining-seconds field down and redraws it, and _flickering
 * reads the same field to speed up its alert cycle once fewer than 30 seconds remain.
 */
using BlackSurvival.Model;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RestrictionTimeLabel : RestrictionAlertControl {

    public UILabel placeLabel;
    public UILabel timeLabel;
    public GameObject sirenObject;
    
    /// <summary>
    /// Remaining restriction seconds, written by StartTime, counted down each frame in Update, and
    /// read by _flickering.
    /// </summary>
    private float m_fieldRestrictRemainSec;
    private float m_TimeProcessTick;

    protected override void Awake()
    {
        base.Awake();
        // OnDestroy removes both handlers; without that, the event manager would keep calling into
        // a destroyed label.
        Spectator.inst.eventManager.OnUpdate += UpdatePlaceLabel;
        Spectator.inst.eventManager.OnReceiveLog += SyncTime;
    }

    void OnEnable()
    {
        UpdatePlaceLabel();
    }

    private void OnDestroy()
    {
        // Spectator.inst can already be gone when this object is destroyed, so the unsubscribe is
        // guarded.
        if (Spectator.inst != null)
        {
            Spectator.inst.eventManager.OnUpdate -= UpdatePlaceLabel;
            Spectator.inst.eventManager.OnReceiveLog -= SyncTime;
        }
    }

    public void Default()
    {
        end();
        if (sirenObject.activeSelf)
            sirenObject.SetActive(false);
    }

    public void SetRestrictionAlert(FieldStatus fieldStatus, bool willForever)
    {
        // The alert runs only for a PreBan field while the detail panel is shown; any other status
        // or panel state stops it and hides the siren.
        if (fieldStatus == FieldStatus.PreBan && Ingame_Panel<SpectateCommonUI>.inst.State == SpectateCommonUI.CurrentPanelState.DETAIL)
        {
            begin(willForever);
            if(!sirenObject.activeSelf)
            sirenObject.SetActive(true);
        }
        else
        {
            end();
            if (sirenObject.activeSelf)
                sirenObject.SetActive(false);
        }
    }

    private void SyncTime(BlackSurvival.Model.Spectator.BattleActionSet set)
    {
        if (set == null)
            return;

        // Zero or negative values are ignored, so a log without a restriction time leaves the
        // running countdown untouched.
        if (set.restrictTimeLeft > 0)
            StartTime(set.restrictTimeLeft);
    }

    private void UpdatePlaceLabel()
    {
        // Panel state is checked first, so nothing is refreshed while the default panel is shown
        // or before the common UI exists.
        if (Ingame_Panel<SpectateCommonUI>.inst == null || Ingame_Panel<SpectateCommonUI>.inst.State != SpectateCommonUI.CurrentPanelState.DETAIL) return;
        if (Spectator.inst.context.current != null)
        {
            int fieldIdx = Spectator.inst.context.current.currentFieldType;
            var name = GameDB.fieldType.GetFieldName(fieldIdx);
            SetPlaceLabel(name);
            var mapInformation = Spectator.inst.context.MapInformation;
            var fieldInfo = mapInformation.GetFieldInformation(fieldIdx);
            // A field with no map information keeps whatever alert state it already had.
            if (fieldInfo != null)
            {
                SetRestrictionAlert(fieldInfo.fieldStatus, fieldInfo.isWillForever);
            }
        }
    }

    public void StartTime(float _LeftTime)
    {
        // Negative values are rejected; zero is accepted and stops Update from ticking, without
        // redrawing the label.
        if (_LeftTime >= 0)
            m_fieldRestrictRemainSec = _LeftTime;
    }

    public void SetPlaceLabel(string label)
    {
        placeLabel.text = label;
    }

    void ShowTime(int _LeftTime)
    {
        if (_LeftTime > 0)
        {
            // Example: 125 seconds gives 2 minutes and 5 seconds, shown as "2:05".
            int leftmin = _LeftTime / 60;
            int leftsec = _LeftTime % 60;
            timeLabel.text = string.Format("{0}:{1:00}", leftmin, leftsec);
        }
        else
        {
            timeLabel.text = "0:00";
        }
    }

    private void Update()
    {
        // Once the value reaches zero this block stops running, so the last frame clamps to zero
        // and leaves "0:00" on screen.
        if (m_fieldRestrictRemainSec > 0)
        {
            m_fieldRestrictRemainSec -= Time.deltaTime;

            if (m_fieldRestrictRemainSec < 0)
                m_fieldRestrictRemainSec = 0;

            // Rounding up keeps "0:01" visible for the final fraction of a second instead of
            // showing "0:00" early.
            ShowTime(Mathf.CeilToInt(m_fieldRestrictRemainSec));
        }
    }

    protected override IEnumerator _flickering()
    {
        var tick = 0f;
        // Starting in waitAtWhite makes each cycle begin with a pause before the background turns
        // red.
        var phase = Phase.waitAtWhite;
        originColor = bg.color;
        isPlaying = true;
        while (true)
        {
            switch (phase)
            {
                case Phase.red:
                    // The ratio climbs from 0 to 1 over durationRed; for example, with durationRed
                    // 0.5 and tick 0.25 it is 0.5.
                    var ratio = Mathf.Min(tick / durationRed, 1);
                    bg.color = Color.Lerp(originColor, targetColor, ratio);
                    label.color = Color.Lerp(new Color32(1, 1, 1, 1), Color.white, ratio);
                    if (ratio >= 1)
                    {
                        phase = Phase.waitAtRed;
                        tick = 0;
                    }
                    break;
                case Phase.original:
                    // Below 30 remaining seconds the fade back uses 30 percent of
                    // durationOriginal, so the flashing quickens.
                    ratio = Mathf.Min(tick / (durationOriginal * (m_fieldRestrictRemainSec < 30 ? 0.3f : 1)), 1);
                    bg.color = Color.Lerp(targetColor, originColor, ratio);
                    label.color = Color.Lerp(Color.white, new Color32(1, 1, 1, 0), ratio);
                    if (ratio >= 1)
                    {
                        phase = Phase.waitAtWhite;
                        tick = 0;
                    }
                    break;
                case Phase.waitAtWhite:
                    // Under 30 seconds, the pause at the original colour shrinks to 10 percent and
                    // the pause at red to 40 percent.
                    yield return new WaitForSeconds(durationWaitAtWhite * (m_fieldRestrictRemainSec < 30 ? 0.1f : 1));
                    phase = Phase.red;
                    tick = 0;
                    break;
                case Phase.waitAtRed:
                    yield return new WaitForSeconds(durationWaitAtRed * (m_fieldRestrictRemainSec < 30 ? 0.4f : 1));
                    phase = Phase.original;
                    tick = 0;
                    break;
            }
            // The loop never exits on its own and runs until the coroutine is stopped. Tick is
            // reset on each phase change, so it measures time within the current fade only.
            tick += Time.deltaTime;
            yield return new WaitForFixedUpdate();
        }
    }
}
