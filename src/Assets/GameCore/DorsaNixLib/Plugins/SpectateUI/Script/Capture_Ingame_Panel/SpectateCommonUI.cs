/*
 * Runs the spectator's shared HUD: switching between default and detail panels, the alive/total
 * count, play time, a message box and the give-up flow. OnInit closes popups, binds the popup
 * control, and toggles the panel once. It then opens, starts BGM and log processing (fading in
 * when that reports back), subscribes to spectator events, seeds the restriction countdown and
 * fills the alive count. The panel state is also read by RestrictionTimeLabel to decide whether to
 * show restriction info. Toggling is limited by a one-second cooldown counted down in Update.
 */
using BlackSurvival.Model.Spectator;
using System;
using System.Security.Policy;
using Newtonsoft.Json.Linq;
using UnityEngine;
using BlackSurvival.Model;

public class SpectateCommonUI : Ingame_Panel<SpectateCommonUI>
{
    public enum CurrentPanelState
    {
        NONE,
        DEFAULT,
        DETAIL,
    }

    [SerializeField]
    private CurrentPanelState state;
    /// <summary>
    /// RestrictionTimeLabel checks this so it refreshes only while the detail panel is shown.
    /// </summary>
    public CurrentPanelState State { get { return state; } }
    public RestrictionTimeLabel restrictionTimeLabel;
    public UILabel aliveLabel;
    public UILabel playTimeLabel;
    public UILabel toggleButtonLabel;
    public TweenAlpha messageBox;
    public UILabel messageLabel;
    public TweenAlpha fade;

    /// <summary>
    /// Seconds left before another toggle is accepted; set to 1 after each toggle.
    /// </summary>
    float _okToggleTime = 0;

    private double playTimeSeconds;

    protected override void _Awake()
    {
        SetOption(Options.Static);
        DoorAnimationManager.inst = FindObjectOfType(typeof(DoorAnimationManager)) as DoorAnimationManager;
    }

    protected override void OnInit()
    {
        AcSingleton<IngamePanelManager>.Instance.deactiveAllPopupPanel();

        PopUpControl.inst = base.transform.parent.Find("Panel_PopUp").GetComponent<PopUpControl>();
        PopUpControl.inst.InitConnectObject();

        // If state is DEFAULT, this first call switches to DETAIL; from NONE or DETAIL it takes
        // the default branch and ends in DEFAULT.
        OnClickToggle();

        open();
        AcSingleton<AcSoundManager>.Instance.PlayBgm(AcE_SOUND_BGM_TYPE.SPEC_NORMAL);

        SingletonMonoBehaviour<SpectatorLogProcess>.Instance.StartProgress(() =>
        {
            fade.PlayForward();
        });

        Spectator.inst.eventManager.OnUpdate += UpdateAll;
        Spectator.inst.eventManager.OnReceiveLog += ReceiveMessageAll;
        // Assigned rather than added, so it replaces any other time handler; _OnDestroy sets it
        // back to null.
        Spectator.inst.eventManager.OnUpdateTime = UpdateTime;        

        // The cast drops fractions, e.g. 45.8 seconds starts the countdown at 45.
        restrictionTimeLabel.StartTime(
            (int)Spectator.inst.context.MapInformation.FieldRestrictRemainSec);
        
        // Fills the count immediately instead of waiting for the first update event.
        UpdateAll();
    }
    
    protected override void _OnDestroy()
    {
        if (Spectator.inst != null)
        {
            Spectator.inst.eventManager.OnUpdate -= UpdateAll;
            Spectator.inst.eventManager.OnReceiveLog -= ReceiveMessageAll;
            Spectator.inst.eventManager.OnUpdateTime = null;
        }
    }

    private void Update()
    {
        if (_okToggleTime > 0f)
            _okToggleTime -= Time.deltaTime;
    }

    void ReceiveMessageAll(BattleActionSet set)
    {
        var type = set.battleActionType;

        // Only restriction actions reset the countdown here, using the map's remaining seconds
        // rather than a value from the action set.
        if (type == BattleActionType.RESTRICT_FIELD)
        {
            restrictionTimeLabel.StartTime(
                (int)Spectator.inst.context.MapInformation.FieldRestrictRemainSec);
        }
    }

    void UpdateTime(DateTime date)
    {
        // Only minutes and seconds are shown, so 0:03:07 reads "03 : 07 " and hours are dropped.
        playTimeLabel.text = date.ToString("mm : ss ");
    }

    void UpdateAll()
    {
        // A null player list counts as zero players; e.g. 7 alive of 12 gives "7/12".
        var allCount = Spectator.inst.context.AllPlayer.playerList != null ? Spectator.inst.context.AllPlayer.playerList.Count : 0;
        var aliveCount = Spectator.inst.context.GetAliveCount();
        var text = string.Format("{0}/{1}", aliveCount, allCount);
        aliveLabel.text = text;
    }

    public void OnClickAlive()
    {
        if (Ingame_Panel<Ingame_AliveList>.inst != null)
            Ingame_Panel<Ingame_AliveList>.inst.openPopup();
    }

    public void OnClickChat()
    {

    }

    public void OnClickToggle()
    {
        if (_okToggleTime > 0f)
            return;

        // Returning here skips the state change and the cooldown, so a later press can retry.
        if (SpectatorDetailPanel.inst == null || SpectatorDefaultPanel.inst == null)
        {
            AcLogger.LogError("[SpectateCommonUI.OnClickToggle] SpectatorDetailPanel.inst or SpectatorDefaultPanel.inst is null");
            return;
        }

        // NONE falls into the default branch along with DETAIL.
        switch (state)
        {
            case CurrentPanelState.DEFAULT:
                state = CurrentPanelState.DETAIL;

                if (Spectator.inst.context.current != null)
                {
                    int fieldIdx = Spectator.inst.context.current.currentFieldType;
                    var name = GameDB.fieldType.GetFieldName(fieldIdx);
                    restrictionTimeLabel.SetPlaceLabel(name);
                }

                toggleButtonLabel.text = LocalizationDB.Dynamic("SB_OM_009");
                SpectatorDefaultPanel.inst.close();
                SpectatorDetailPanel.inst.open();
                break;
            default:
                SpectatorDetailPanel.inst.center.AniReset();
                restrictionTimeLabel.SetPlaceLabel(LocalizationDB.Dynamic("SB_OM_010"));
                toggleButtonLabel.text = LocalizationDB.Dynamic("SB_OM_004");
                SpectatorDefaultPanel.inst.open();
                SpectatorDetailPanel.inst.close();
                state = CurrentPanelState.DEFAULT;

                // Switching back to the default panel also stops the restriction alert and hides
                // the siren.
                restrictionTimeLabel.Default();
                break;
        }

        MonoBehaviourInstance<Spectator_Background>.inst.UpdateBackground();

        _okToggleTime = 1f;
    }    

    public void ShowMessageBox(string message)
    {
        messageLabel.text = message;
        // Resetting first makes a new message replay its tween from the start, even if an earlier
        // one is still fading.
        messageBox.ResetToBeginning();
        messageBox.PlayForward();
    }

    public void OnClickGiveUp()
    {
        if (PopUpControl.inst == null) return;

        // Back-key status is QUIT while the confirm popup is open; the cancel callback sets it
        // back to NONE.
        AcSingleton<AcPlayerInfo>.Instance.BackKeyStatusInScence = BackKeyStatus.QUIT;

        PopUpControl.inst.CustomSimplePopup(
        ButtonCountType.TWO,
           PopupTitleType.DEFAULT,
        LocalizationDB.Dynamic("이 실험은 실패야..."),
        LocalizationDB.Dynamic("게임을 종료하시겠습니까?"),
        "예",
        "아니오",
            new EventDelegate.Callback(() => {
                // On confirm, the exit is sent with an Observer dead reason, and the room is left
                // only in that call's callback.
                Ingame_Socket.Instance.ExitObserver(new DeadReasonResult(DeadReasonResult.Type.Observer), () => { ExitRoom(); });
            }),
               new EventDelegate.Callback(() => {
                   AcSingleton<AcPlayerInfo>.Instance.BackKeyStatusInScence = BackKeyStatus.NONE;
               }));
        AcLogger.Debug("[OnClickGiveUp]");
    }

    void ExitRoom()
    {
        // The Spectator instance is destroyed before leaving the room.
        if (Spectator.inst != null)
            Spectator.inst.Destroy();

        Ingame_Socket.Instance.LeftRoom(false);
    }
}
