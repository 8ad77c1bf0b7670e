/*
 * Runs the victory sequence for solo and team play. GameWin and GameWin_Team fill the picture,
 * code and message labels and ask for the comment text through a socket callback. Both then call
 * PrepareEffect, which stops effects, sets the mode to PLAYEND, closes panels and ends any battle.
 * CheckIngameStatus polls once per fixed update until the game is idle or about two seconds have
 * built up, waits the caller's delay, and ShowWin opens this panel and starts the Animator.
 * OnClickEnd, guarded against repeat clicks, hands over to the result panel.
 */
using System.Collections;
using System.Collections.Generic;
using BlackSurvival.Model;
using Scenario;
using UnityEngine;

public class GameWinEffect : Ingame_Panel<GameWinEffect>
{
    /// <summary>
    /// Reset by PrepareEffect. Polling stops once it reaches MAX_WAIT_TIME, even if the game is not
    /// yet idle.
    /// </summary>
    private float waitTime = 0f;
    private const float MAX_WAIT_TIME = 2f;

    public bool EnabledButton
    {
        get
        {
            return button.gameObject.activeSelf;
        }
    }

    public Animator anim;
    public UITexture pic;

    public GameObject team;
    public List<UITexture> team_pics;

    public UILabel char_subjecCode;
    public UILabel message;
    public UILabel comment;
    public UITexture button;

    private EndGameAnimation endGameAnimation;

    protected override void _Awake()
    {
        endGameAnimation = GetComponent<EndGameAnimation>();
        team.SetActive(Ingame.inst.game.PlayMode.IsTeamMode());
    }

    /// <summary>
    /// The time argument is an extra delay, in seconds, after polling ends and before ShowWin. The
    /// comment label is filled later, by the BattleStatus callback; without a socket it gets the
    /// tutorial text.
    /// </summary>
    public void GameWin(BattleResult result, float time)
    {
        AcSingleton<AcSoundManager>.Instance.StopSkillEffect();

        endGameAnimation.SetGameMode(EndGameAnimation.GameMode.Normal);

        message.text = LocalizationDB.Dynamic("실험체가 생존에 성공하였습니다.");

        var data = Ingame.inst.player.fieldCharacter.CharData;
        pic.mainTexture = GameDB.character.GetSkinProfileTexture(Ingame.inst.player.fieldCharacter.activeCharacterSkinType);
        char_subjecCode.text = data.Code;

        if (Ingame_Socket.Instance != null)
        {
            Ingame_Socket.Instance.BattleStatus((battleStatusResult) =>
            {
                comment.text = RenderMessage(result, battleStatusResult);
            });
        }
        else
        {
            comment.text = LocalizationDB.Dynamic("튜토리얼 우승");
        }

        PrepareEffect(time);
    }

    /// <summary>
    /// The animation mode follows the team context. A missing context gives Normal with a
    /// connection message, DRAW gives Draw, and otherwise Team mode names the winner by casting
    /// winTeamNumber to TeamNumber.
    /// </summary>
    public void GameWin_Team(WinTeamNoti result, float time)
    {
        AcSingleton<AcSoundManager>.Instance.StopSkillEffect();

        var data = Ingame.inst.player.fieldCharacter.CharData;

        pic.mainTexture = GameDB.character.GetSkinProfileTexture(Ingame.inst.player.fieldCharacter.activeCharacterSkinType);
        char_subjecCode.text = data.Code;

        if (Ingame_Socket.Instance != null)
        {
            Ingame_Socket.Instance.BattleStatus((battleStatusResult) =>
            {
                comment.text = RenderMessage_Team(result);
            });
        }

        var context = Ingame.inst.game.Casting<TeamGameContext>();

        if (context == null)
        {
            endGameAnimation.SetGameMode(EndGameAnimation.GameMode.Normal);
            message.text = LocalizationDB.Dynamic("통신이 원활하지 않습니다");
        }
        else if (context.Result == TeamGameContext.TeamResult.DRAW)
        {
            endGameAnimation.SetGameMode(EndGameAnimation.GameMode.Draw);
            message.text = LocalizationDB.Dynamic("무승부입니다");
        }
        else
        {
            endGameAnimation.SetGameMode(EndGameAnimation.GameMode.Team);
            message.text = LocalizationDB.StringFormat("{0}팀이 승리했습니다", ((TeamNumber)result.winTeamNumber).GetTeamName());
        }

        if (context != null)
        {
            var teamPlayers = context.GetTeamPlayers();
            // As in the defeat panel, the local player is dropped and extra picture slots are
            // hidden.
            teamPlayers.RemoveAll(x => x.nickName.Equals(Ingame.inst.player.GetMyNickname()));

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

        PrepareEffect(time);
    }

    /// <summary>
    /// Shared tail of both win paths. The object is activated before StartCoroutine, because Unity
    /// cannot start a coroutine on an inactive GameObject.
    /// </summary>
    private void PrepareEffect(float time)
    {
        Ingame_Panel<EffectManager>.inst.StopEffect();

        if (ScenarioManager.Instance != null)
        {
            ScenarioManager.Instance.Release();
        }

        AcLogger.Log("[WIN] GameWin");

        waitTime = 0f;
        AcSingleton<AcGameManager>.Instance.p_modeStatus = AcE_GAME_MODE.PLAYEND;
        Ingame_MainCollider.Instance.CloseAllPopupPanel();

        Ingame_Panel<Ingame_Basic>.inst.close();
        Ingame.inst.eventManager.FieldEffectForceDeactivated();
        gameObject.SetActive(true);
        
        if (Ingame.inst.game.gameStatus == GameContext.IngameStatus.Battle)
        {
            BattleManager.Instance.ForceEndBattle();
        }
        StartCoroutine(CheckIngameStatus(time));
    }

    /// <summary>
    /// Restarts itself after each fixed update while the game is not Idle and under the time cap.
    /// For example, with time 1.5, once idle it waits 1.5 seconds plus one frame and then shows the
    /// win.
    /// </summary>
    IEnumerator CheckIngameStatus(float time)
    {
        if (Ingame.inst.game.gameStatus != GameContext.IngameStatus.Idle && waitTime < MAX_WAIT_TIME)
        {
            waitTime += Time.deltaTime;

            yield return new WaitForFixedUpdate();

            StartCoroutine(CheckIngameStatus(time));
        }
        else
        {
            yield return new WaitForSeconds(time);
            yield return null;

            ShowWin();
        }
    }

    private void ShowWin()
    {
        AcLogger.Log("[WIN] ShowWin");

        Ingame_MainCollider.Instance.CloseAllPanel();
        AcSingleton<IngamePanelManager>.Instance.openPanel(Ingame_Panel<GameWinEffect>.inst);
        anim.SetBool("Start", true);
    }

    #region Button边
    /// <summary>
    /// Never reset within this class, so every click after the first is ignored.
    /// </summary>
    bool isClickedBtnEnd = false;
    public void OnClickEnd()
    {
        if(isClickedBtnEnd == true)
        {
            return;
        }
        isClickedBtnEnd = true;

        AcLogger.Log("OnClickEnd_Win");
        AcSingleton<AcSoundManager>.Instance.PlayVoice(AcE_VOICE_TYPE.CHARACTER, Ingame.inst.player.SkinType, AcE_CHARACTER_SITUATION.WIN, Ingame.inst.player.voiceName, false);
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
    /// Priority order: a null result gives the unknown key, then a hacking win, then checks on the
    /// rank-2 entries, then kill-count buckets above 6, 3 and 0. For example, 5 kills with no
    /// rank-2 match and a roll of 2 gives the 4 to 6 key ending in _02.
    /// </summary>
    private string RenderMessage(BlackSurvival.Model.BattleResult result, BlackSurvival.Model.BattleStatusResult battleStatusResult)
    {
        var randomValue = UnityEngine.Random.Range(1, 8);

        if (result == null)
        {
            return LocalizationDB.Dynamic("우승 이유를 알 수 없음");
        }

        if (result.hackingWin)
        {
            return LocalizationDB.Dynamic(string.Format("해킹 우승_{0:00}", randomValue));
        }

        // Stays null when the status is missing or lists one character or fewer, which skips the
        // trap and comeback checks.
        List<BlackSurvival.Model.FieldCharacterStatus> logList = null;

        if (battleStatusResult != null && battleStatusResult.fieldCharacterStatus != null && battleStatusResult.fieldCharacterStatus.Count > 1)
        {
            logList = battleStatusResult.fieldCharacterStatus.FindAll(x => x.rank == 2);
        }

        if (logList != null)
        {
            // A trap kill by this player on a rank-2 character wins first. Otherwise, a rank-2
            // character whose veteran grade and level are both higher than the player's gives the
            // comeback key.
            if (logList.Exists(x => x.deadReasonResult != null && x.deadReasonResult.type == BlackSurvival.Model.DeadReasonResult.Type.Trap &&
            x.deadReasonResult.killerNickName == Ingame.inst.player.GetMyNickname()))
            {
                return LocalizationDB.Dynamic(string.Format("트랩 킬 우승_{0:00}", randomValue));
            }
            else if (logList.Exists(x => (int)x.veteranGrade > Ingame.inst.player.fieldCharacter.GetVeteranGradeByWeaponType(Ingame.inst.player.GetEquipFamiliarity()) &&
                x.level > Ingame.inst.player.fieldCharacter.characterAbility.level))
            {
                return LocalizationDB.Dynamic(string.Format("역전우승_{0:00}", randomValue));
            }
        }

        if (result.playerKillCount > 6)
        {
            return LocalizationDB.Dynamic(string.Format("7~9킬 우승_{0:00}", randomValue));
        }
        else if (result.playerKillCount > 3)
        {
            return LocalizationDB.Dynamic(string.Format("4~6킬 우승_{0:00}", randomValue));
        }
        else if (result.playerKillCount > 0)
        {
            return LocalizationDB.Dynamic(string.Format("1~3킬 우승_{0:00}", randomValue));
        }
        else
        {
            return LocalizationDB.Dynamic(string.Format("0킬 우승_{0:00}", randomValue));
        }
    }

    /// <summary>
    /// The draw check uses the context's own result rather than winTeamNumber. Team 1 reads the red
    /// score and other teams read the blue score, with the same bucket edges as the defeat version.
    /// </summary>
    private string RenderMessage_Team(WinTeamNoti result)
    {
        var context = Ingame.inst.game.Casting<TeamGameContext>();
        var randomValue = UnityEngine.Random.Range(1, 8);

        if (result == null || context == null)
        {
            return LocalizationDB.Dynamic("우승 이유를 알 수 없음");
        }

        if (context.Result == TeamGameContext.TeamResult.DRAW)
        {
            return LocalizationDB.Dynamic(string.Format("무승부_{0:00}", UnityEngine.Random.Range(1, 5)));
        }

        var myScore = context.GetTeamNumber() == 1 ? result.scoreRed : result.scoreBlue;

        if (myScore > 15)
        {
            return LocalizationDB.Dynamic(string.Format("팀_16~20킬 우승_{0:00}", UnityEngine.Random.Range(1, 6)));
        }
        else if (myScore > 10)
        {
            return LocalizationDB.Dynamic(string.Format("팀_11~15킬 우승_{0:00}", UnityEngine.Random.Range(1, 6)));
        }
        else if (myScore > 5)
        {
            return LocalizationDB.Dynamic(string.Format("팀_6~10킬 우승_{0:00}", randomValue));
        }
        else if (myScore > 1)
        {
            return LocalizationDB.Dynamic(string.Format("팀_1~5킬 우승_{0:00}", randomValue));
        }
        else
        {
            return LocalizationDB.Dynamic(string.Format("팀_0킬 우승_{0:00}", UnityEngine.Random.Range(1, 6)));
        }
    }
}
