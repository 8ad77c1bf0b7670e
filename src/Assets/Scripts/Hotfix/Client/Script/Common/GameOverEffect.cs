/*
 * Runs the defeat sequence for the local player. GameLose_Active stops effects, closes popups,
 * zeroes the displayed health and ends any battle, then CheckIngameStatus polls once per fixed
 * update until the game is idle and the health and event effects are done, or until the
 * accumulated wait passes five seconds. ShowLose then plays the death sounds, opens this panel,
 * fills a default dead reason if none was set, and starts a timed chain of steps, named by
 * strings, that tweens a black shadow before starting the Animator. SetupDeadResult and
 * SetupLoseTeam fill the labels for solo and team play, and OnClickEnd hands over to the result
 * panel.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BlackSurvival.Model;
using Scenario;
using UnityEngine;

public class GameOverEffect : Ingame_Panel<GameOverEffect>
{
    /// <summary>
    /// Reused for every timed step: ExcuteNextStep clears it and points it at a new method name, so
    /// only the latest step is invoked.
    /// </summary>
    private EventDelegate nextEvent = new EventDelegate();

    private string szParamater;
    private string szType;

    /// <summary>
    /// Stored only by SetupDeadResult when it gets a non-null value; ShowLose checks it to decide
    /// whether a default Unknown reason is still needed.
    /// </summary>
    private DeadReasonResult deadReasonResult;

    public GameObject objBgShadow_Black;
    public Animator anim;

    public UITexture pic;

    public GameObject team;
    public List<UITexture> team_pics;

    public UILabel char_subjecCode;

    public UILabel deadReasonLabel;

    public UILabel message;

    public UITexture button;

    /// <summary>
    /// Uses activeSelf, so this reports the button's own flag even when a parent object is
    /// inactive.
    /// </summary>
    public bool EnabledButton
    {
        get
        {
            return button.gameObject.activeSelf;
        }
    }

    /// <summary>
    /// Guards GameLose_Active against a second run; within this class it is set back to false only
    /// in _Awake.
    /// </summary>
    public bool IsDoingEffect { get; set; }

    private EndGameAnimation endGameAnimation;

    /// <summary>
    /// Summed by CheckIngameStatus while it is waiting; once it exceeds MAX_WAIT_TIME the defeat is
    /// shown anyway and a timeout is logged.
    /// </summary>
    private float waitTime;
    private const float MAX_WAIT_TIME = 5f;

    protected override void _Awake()
    {
        endGameAnimation = GetComponent<EndGameAnimation>();

        // Whether the teammate picture block shows is decided once, when the panel wakes.
        team.SetActive(Ingame.inst.game.PlayMode.IsTeamMode());

        deadReasonResult = null;
        IsDoingEffect = false;
    }

    public void GameLose()
    {
        // In team mode this entry does nothing, so there the effect starts only through a direct
        // GameLose_Active call.
        if (Ingame.inst.game.PlayMode.IsTeamMode()) return;
        GameLose_Active();
    }

    public void GameLose_Active()
    {
        // These two steps run before the guard below, so a repeated call still stops skill sounds
        // and releases the scenario.
        AcSingleton<AcSoundManager>.Instance.StopSkillEffect();

        if (ScenarioManager.Instance != null)
        {
            ScenarioManager.Instance.Release();
        }

        if (IsDoingEffect == true)
        {
            AcLogger.LogError("[GameLose] This method was already called");
            return;
        }

        BackGroundMapEffect.inst.SetBlurEffect(true);

        IsDoingEffect = true;

        waitTime = 0f;
        AcSingleton<AcGameManager>.Instance.p_modeStatus = AcE_GAME_MODE.PLAYEND;
        Ingame_MainCollider.Instance.CloseAllPopupPanel();

        Ingame.inst.eventManager.FieldEffectForceDeactivated();

        // The object must be active before StartCoroutine below, because Unity cannot start a
        // coroutine on an inactive GameObject.
        gameObject.SetActive(true);

        if (Ingame.inst.game.gameStatus == GameContext.IngameStatus.Battle)
        {
            BattleManager.Instance.ForceEndBattle();
        }

        // The basic panel's health display is forced to zero only when the player's health is not
        // already zero.
        if (Ingame.inst.player.GetHealth() != 0)
        {
            Ingame_Panel<Ingame_Basic>.inst.SetHealth(0, Ingame.inst.player.GetMaxHealth());
        }

        AcSingleton<AcSoundManager>.Instance.EndBattle(Ingame.inst.player.currentFieldType);
                
        StartCoroutine(CheckIngameStatus());
    }

    /// <summary>
    /// Each pass either times out, shows the defeat, or adds the frame time, waits one fixed update
    /// and starts a fresh copy of itself. For example, once waitTime reaches 5.02 the next pass
    /// logs the timeout and calls ShowLose after one more fixed update.
    /// </summary>
    private IEnumerator CheckIngameStatus()
    {
        if (waitTime > MAX_WAIT_TIME)
        {
            yield return new WaitForFixedUpdate();

            AcLogger.LogError("[GameOverEffect] time out");

            ShowLose();
            yield break;
        }

        if (IsWaitingStatus() == true)
        {
            waitTime += Time.deltaTime;

            yield return new WaitForFixedUpdate();

            StartCoroutine(CheckIngameStatus());
        }
        else
        {
            ShowLose();
        }
    }

    /// <summary>
    /// Returns true while the game is not Idle, while the basic panel's health effect progress is
    /// above 0.001, or while an event effect is playing. It returns false only when all three are
    /// clear.
    /// </summary>
    private bool IsWaitingStatus()
    {
        if (Ingame.inst.game.gameStatus != GameContext.IngameStatus.Idle) return true;

        if (Ingame_Panel<Ingame_Basic>.inst != null && Ingame_Panel<Ingame_Basic>.inst.GetHealthEffectProgress() > 0.001f)
        {
            return true;
        }

        if (Ingame_Panel<EventEffect>.inst != null && Ingame_Panel<EventEffect>.inst.IsPlayingEvent())
        {
            // While an event plays, the basic panel is closed on every poll in which it is not
            // fading.
            if (Ingame_Panel<Ingame_Basic>.inst != null && Ingame_Panel<Ingame_Basic>.inst.IsFading() == false)
            {
                Ingame_Panel<Ingame_Basic>.inst.close();
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Called once, by the poll in CheckIngameStatus, after it stops waiting or times out.
    /// </summary>
    private void ShowLose()
    {
        Ingame_Panel<EffectManager>.inst.StopEffect();

        AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.DEAD);

        // Without a socket these steps are skipped: the death voice, the announcement, the scene
        // switch and the dead shout.
        if (Ingame_Socket.Instance != null)
        {
            AcSingleton<AcSoundManager>.Instance.PlayVoice(AcE_VOICE_TYPE.CHARACTER, Ingame.inst.player.SkinType, AcE_CHARACTER_SITUATION.DIE, Ingame.inst.player.voiceName, false);
            AcSingleton<AcSoundManager>.Instance.PlayIngameAnnounce(AcE_ANNOUNCE_VOICE_TYPE.alarm_someone_die, 0);
            Ingame_Socket.Instance.HackScene(false);
            // The dead message is shouted unless the result panel's status is NO_ACTION.
            if (Ingame_Panel<Ingame_Result>.inst.ResultStatus != Result_Status.NO_ACTION)
            {
                Ingame_Socket.Instance.ShoutDeadMessage();
            }
        }
        Ingame_MainCollider.Instance.CloseAllPanel();
        AcSingleton<IngamePanelManager>.Instance.openPanel(Ingame_Panel<GameOverEffect>.inst);

        // Outside the tutorial, a reason not set yet becomes an Unknown-type result. In team mode
        // SetupDeadResult returns at once, so labels set by SetupLoseTeam are kept.
        if (AcSingleton<AcTutorialManager>.Instance.isTutorial == false && deadReasonResult == null)
        {
            SetupDeadResult(new DeadReasonResult(DeadReasonResult.Type.Unknown));
        }

        StartGameLoseEffectStep();
    }

    /// <summary>
    /// After one second the first fade step is invoked by name through NextStep.
    /// </summary>
    public void StartGameLoseEffectStep()
    {
        BackGroundMapEffect.Instance.GameOver();
        NextStep("ShowFadeEffect_STEP1", 1f);        
    }

    #region GameLoseEffect
    /// <summary>
    /// Each step tweens the shadow alpha through EffectControl and names the next method as its
    /// callback, forming the chain STEP1, STEP2, STEP3. Renaming any of these methods breaks the
    /// chain, because the targets are strings.
    /// </summary>
    public void ShowFadeEffect_STEP1()
    {
        EffectControl.Play_Alpha(objBgShadow_Black, 1f, 0.4f, UITweener.Style.Once, GetComponent<GameOverEffect>(), "ShowFadeEffect_STEP2");
    }

    public void ShowFadeEffect_STEP2()
    {
        EffectControl.Play_Alpha(objBgShadow_Black, 1f, 0f, UITweener.Style.Once, GetComponent<GameOverEffect>(), "ShowFadeEffect_STEP3");
    }

    public void ShowFadeEffect_STEP3()
    {
        anim.SetBool("Start", true);
    }
    #endregion

    /// <summary>
    /// Picks the picture and code from the killer: a monster class for Monster or NoAction, an
    /// enemy skin for a killer nickname that is not the player's own, and otherwise the player's
    /// own skin. A null argument writes placeholder labels and returns without storing anything.
    /// </summary>
    public void SetupDeadResult(DeadReasonResult deadReasonResult)
    {
        if (Ingame.inst.game.PlayMode.IsTeamMode()) return;

        endGameAnimation.SetGameMode(EndGameAnimation.GameMode.Normal);

        if (deadReasonResult == null)
        {
            pic.mainTexture = null;
            char_subjecCode.text = "???";
            message.text = LocalizationDB.Dynamic("패배 이유를 알 수 없음");
            deadReasonLabel.text = LocalizationDB.Dynamic("dead_reason/player_dead/unknown");
            return;
        }

        this.deadReasonResult = deadReasonResult;

        if (deadReasonResult.type == DeadReasonResult.Type.Monster || deadReasonResult.type == DeadReasonResult.Type.NoAction)
        {
            pic.mainTexture = GameDB.monster.GetProfileTexture(deadReasonResult.killerMonsterClass);
            char_subjecCode.text = GameDB.monster.GetName(deadReasonResult.killerMonsterClass);
        }
        else if (string.IsNullOrEmpty(deadReasonResult.killerNickName) == false && Ingame.inst.player.GetMyNickname() != deadReasonResult.killerNickName)
        {
            // The enemy skin is looked up by nickname. Class data may be missing, and then the
            // code label shows "???".
            int enemySkinType = Ingame.inst.game.GetEnemySkinType(deadReasonResult.killerNickName);

            pic.mainTexture = GameDB.character.GetSkinProfileTexture(enemySkinType);

            CharacterClassData enemyData = GameDB.character.FindClassDataBySkinType(enemySkinType);
            char_subjecCode.text = enemyData == null ? "???" : enemyData.Code;
        }
        else
        {
            pic.mainTexture = GameDB.character.GetSkinProfileTexture(Ingame.inst.player.SkinType);
            char_subjecCode.text = Ingame.inst.player.fieldCharacter.CharData.Code;
        }

        // The message label changes only when the GetGameResult callback runs; until then it keeps
        // its earlier text. Without a socket, the result scenario is set and a tutorial message is
        // shown.
        if (Ingame_Socket.Instance != null)
        {
            Ingame_Socket.Instance.BattleStatus(null);

            Ingame_Socket.Instance.GetGameResult((result) =>
            {
                message.text = RenderMessage(result, deadReasonResult);
            });
        }
        else
        {
            Ingame_Panel<Ingame_Result>.inst.SetResultSenario(false, false, null);
            message.text = LocalizationDB.Dynamic("튜토리얼 패배");
        }

        var reasonMsg = deadReasonResult.GetDeadReasonString(DeadReasonResult.MsgType.PlayerDied ,string.Empty);
        AcLogger.LogTrace("GameOverEffect", "SetupDeadResult", "{0} {1}", deadReasonResult.type, reasonMsg);

        // In the tutorial, a GiveUp reason replaces the computed reason text with its own fixed
        // key.
        if (AcSingleton<AcTutorialManager>.Instance.isTutorial && deadReasonResult.type == DeadReasonResult.Type.GiveUp)
        {
            reasonMsg = LocalizationDB.Dynamic("게임을 포기했습니다!");
        }

        deadReasonLabel.text = Korean.ReplaceJosa(reasonMsg);
    }

    /// <summary>
    /// Always shows the local player's own picture and code. The message comes from the win notice
    /// passed in, and the callback's own result is ignored. The deadReasonResult argument must not
    /// be null, since it is used without a check.
    /// </summary>
    public void SetupLoseTeam(DeadReasonResult deadReasonResult, WinTeamNoti result)
    {
        endGameAnimation.SetGameMode(EndGameAnimation.GameMode.Team);

        pic.mainTexture = GameDB.character.GetSkinProfileTexture(Ingame.inst.player.SkinType);
        char_subjecCode.text = Ingame.inst.player.fieldCharacter.CharData.Code;

        if (Ingame_Socket.Instance != null)
        {
            Ingame_Socket.Instance.BattleStatus(null);

            Ingame_Socket.Instance.GetGameResult((res) =>
            {
                message.text = RenderMessage_Team(result);
            });
        }
        
        var reasonMsg = deadReasonResult.GetDeadReasonString(DeadReasonResult.MsgType.PlayerDied ,string.Empty);
        AcLogger.LogTrace("GameOverEffect", "SetupDeadResult", "{0} {1}", deadReasonResult.type, reasonMsg);
        deadReasonLabel.text = Korean.ReplaceJosa(reasonMsg);

        var context = Ingame.inst.game.Casting<TeamGameContext>();
        if (context == null) return;

        var teamPlayers = context.GetTeamPlayers();
        // Removes the local player's entry by nickname, so the picture slots are filled from the
        // remaining entries in list order.
        teamPlayers.RemoveAll(x => x.nickName.Equals(Ingame.inst.player.GetMyNickname()));

        // Slots past the remaining count are hidden and are never turned back on here. For
        // example, 3 slots with 2 remaining entries hide slot 2.
        for (int i = 0; i < team_pics.Count; i++)
        {
            if (i >= teamPlayers.Count)
            {
                team_pics[i].gameObject.SetActive(false);
                continue;
            }

            team_pics[i].mainTexture = teamPlayers[i].profileTexture;
        }
    }

    private void NextStep(string _nextMethod, float _waitTime)
    {
        StartCoroutine(ExcuteNextStep(_nextMethod, _waitTime));
    }

    /// <summary>
    /// Waits _waitTime seconds, then calls the named method on this component through the shared
    /// nextEvent.
    /// </summary>
    private IEnumerator ExcuteNextStep(string _nextMethod, float _waitTime)
    {
        yield return new WaitForSeconds(_waitTime);

        nextEvent.Clear();
        nextEvent.Set(GetComponent<GameOverEffect>(), _nextMethod);
        nextEvent.Execute();
    }

    #region Button边
    /// <summary>
    /// Hides the panel by setting its alpha to 0, plays the lose voice, swaps every panel for the
    /// result panel, then closes this one and ends the battle.
    /// </summary>
    public void OnClickEnd()
    {

        BackGroundMapEffect.Instance.SetColorDark();
        gameObject.GetComponent<UIPanel>().alpha = 0;
        AcSingleton<AcSoundManager>.Instance.PlayVoice(AcE_VOICE_TYPE.CHARACTER, Ingame.inst.player.SkinType, AcE_CHARACTER_SITUATION.LOSE, Ingame.inst.player.voiceName, false);
        AcSingleton<IngamePanelManager>.Instance.closeAll();
        AcSingleton<IngamePanelManager>.Instance.openPanel(Ingame_Panel<Ingame_Result>.inst);
        Ingame_Panel<Ingame_Result>.inst.Show();
        AcSingleton<IngamePanelManager>.Instance.closePanel(this);
        BattleManager.Instance.ForceEndBattle();
    }

    public void OnBackKey()
    {
        endGameAnimation.tvoff();
    }
    #endregion


    /// <summary>
    /// Picks a localization key in priority order: SystemShutdown, then Trap, then rank buckets
    /// above 7, 5 to 7, and all the rest. The integer Range gives a suffix from 1 to 7, so rank 6
    /// with a roll of 3 gives the 5 to 7 key ending in _03.
    /// </summary>
    private string RenderMessage(BattleResult battle, DeadReasonResult result)
    {
        var randomValue = UnityEngine.Random.Range(1, 8);

        if (result == null || battle == null)
        {
            return LocalizationDB.Dynamic("패배 이유를 알 수 없음");
        }

        var rank = battle.rank;

        if (result.type == DeadReasonResult.Type.SystemShutdown)
        {
            return LocalizationDB.Dynamic(string.Format("해킹 패배_{0:00}", randomValue));
        }
        else if (result.type == DeadReasonResult.Type.Trap)
        {
            return LocalizationDB.Dynamic(string.Format("트랩 킬 패배_{0:00}", randomValue));
        }
        else if (rank > 7)
        {
            return LocalizationDB.Dynamic(string.Format("8~10위 패배_{0:00}", randomValue));
        }
        else if (rank > 4)
        {
            return LocalizationDB.Dynamic(string.Format("5~7위 패배_{0:00}", randomValue));
        }
        else
        {
            return LocalizationDB.Dynamic(string.Format("2~4위 패배_{0:00}", randomValue));
        }
    }

    /// <summary>
    /// Rank-free team version. A winTeamNumber of 0 gives a draw key with a suffix from 1 to 4.
    /// Otherwise the player's score is the red score for team 1 and the blue score for other teams,
    /// and buckets start above 15, 10, 5 and 1. For example, a score of 12 gives the 11 to 15 key
    /// with a suffix from 1 to 4.
    /// </summary>
    private string RenderMessage_Team(WinTeamNoti result)
    {
        var randomValue = UnityEngine.Random.Range(1, 7);

        if (result == null)
        {
            return LocalizationDB.Dynamic("우승 이유를 알 수 없음");
        }

        if (result.winTeamNumber == 0)
        {
            return LocalizationDB.Dynamic(string.Format("무승부_{0:00}", UnityEngine.Random.Range(1, 5)));
        }

        // The direct cast throws when the game context is not a TeamGameContext.
        var myScore = ((TeamGameContext)Ingame.inst.game).GetTeamNumber() == 1 ? result.scoreRed : result.scoreBlue;

        if (myScore > 15)
        {
            return LocalizationDB.Dynamic(string.Format("팀_16~20킬 패배_{0:00}", UnityEngine.Random.Range(1, 6)));
        }
        else if (myScore > 10)
        {
            return LocalizationDB.Dynamic(string.Format("팀_11~15킬 패배_{0:00}", UnityEngine.Random.Range(1, 5)));
        }
        else if (myScore > 5)
        {
            return LocalizationDB.Dynamic(string.Format("팀_6~10킬 패배_{0:00}", randomValue));
        }
        else if (myScore > 1)
        {
            return LocalizationDB.Dynamic(string.Format("팀_1~5킬 패배_{0:00}", randomValue));
        }
        else
        {
            return LocalizationDB.Dynamic(string.Format("팀_0킬 패배_{0:00}", UnityEngine.Random.Range(1, 6)));
        }
    }
}
