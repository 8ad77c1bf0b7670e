/*
 * Runs the tournament screen: it registers the preliminary and final parts, owns the game ready
 * settings panel, and links buttons to the rank and shop scenes. The panel and the start matching
 * button open together when a mode is chosen or the next stage starts, which also sets the play
 * mode. They close together when the scene closes or matching begins. Starting a match registers
 * boosters and supply boxes; once the potential skill change callback runs, it applies perks and
 * enters tournament matching, unless matching is already on or no socket was made.
 */
using BlackSurvival.Model;

/// <summary>
/// 토너먼트 화면. 예선/본선 파트와, 매칭 전에 퍽/잠재/부스터를 고르는 게임 준비 설정을 가진다.
/// </summary>
public class AcUIL_Tournament : AcUIScene
{
    private AcUIL_GameReadySetting _gameReadySetting;
    private UnityEngine.GameObject _startBtnObj;
    private UILabel _timeLabel;

    public AcUIL_GameReadySetting p_gameReadySetting { get { return _gameReadySetting; } }

    public override void _Awake()
    {
        FindPart<AcUIL_TournamentPart_Preliminary>(AcE_UI_PART.L_Tournament_Preliminary, "Part_Preliminary");
        FindPart<AcUIL_TournamentPart_Final>(AcE_UI_PART.L_Tournament_Final, "Part_Final");
        AcGameObject.FindComponent(gameObject, "UIL_GameReadySetting", ref _gameReadySetting);
        _gameReadySetting.Init(AcE_UI_SCENE.L_Tournament);
        AcGameObject.FindComponent(gameObject, "Label_Time", ref _timeLabel);
        _startBtnObj = AcUIButton.EventClick(gameObject, "Btn_StartMatching", OnClick_Btn_StartMatching, AcE_SOUND_FX_TYPE.UI_BTN);
        AcUIButton.EventClick(gameObject, "Btn_Rank", () => AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_TournamentRank), AcE_SOUND_FX_TYPE.UI_BTN);
        AcUIButton.EventClick(gameObject, "Btn_Shop", () => AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_TournamentShop), AcE_SOUND_FX_TYPE.UI_BTN);
        // Hidden at start, so the panel only appears after SetMode or StartMatching_Second.
        ClosedGameReadySetting();
    }

    public override void _CloseScene()
    {
        ClosedGameReadySetting();
    }

    /// <summary>
    /// 파트가 바뀔 때 참가 마감까지 남은 시간을 다시 보여준다.
    /// </summary>
    public void UpdateData()
    {
        _timeLabel.text = AcSingleton<AcTournamentManager>.Instance.GetRemainTimeToString_For_EnterDeadLine(false);
    }

    /// <summary>
    /// 모드를 고르면 게임 준비 설정을 연다.
    /// </summary>
    public void SetMode(AcE_TOURNAMENT_MODE mode)
    {
        AcSingleton<AcTournamentManager>.Instance.p_selectedMode = mode;
        OpenGameReadySetting();
    }

    /// <summary>
    /// 본선(다음 스테이지) 매칭 전에 게임 준비 설정을 연다.
    /// </summary>
    public void StartMatching_Second()
    {
        OpenGameReadySetting();
    }

    public void ClosedGameReadySetting()
    {
        _gameReadySetting.gameObject.SetActive(false);
        _startBtnObj.SetActive(false);
    }

    private void OpenGameReadySetting()
    {
        // The play mode is set every time the panel opens, before its data is refreshed.
        AcSingleton<AcPlayerInfo>.Instance.p_PlayMode = PlayMode.TOURNURMENT;
        _gameReadySetting.gameObject.SetActive(true);
        _gameReadySetting.UpdateData();
        _startBtnObj.SetActive(true);
    }

    private void OnClick_Btn_StartMatching()
    {
        _gameReadySetting.p_booster.RegisterBoosters();
        _gameReadySetting.p_supplyBox.RegisterSupplyBoxs();

        AcSingleton<AcNetworkManager>.Instance.ChangeActivatedPotentialSkill(() =>
        {
            AcSingleton<AcPlayerInfo>.Instance.ChangeActivatedPerk();
            // If matching is already running, or no socket could be made, the panel stays open.
            if (AcSingleton<AcNetworkManager>.Instance.CheckMatching())
                return;
            MatchingSocket socket = AcSingleton<AcNetworkManager>.Instance.CreateMatchingSocket();
            if (socket == null)
                return;
            // The panel closes only once a socket exists, just before entering matching with the
            // user number, league point and battle options.
            ClosedGameReadySetting();
            socket.EnterTournamentMatching(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum, AcSingleton<AcPlayerInfo>.Instance.p_user.leaguePoint, AcSingleton<AcNetworkManager>.Instance.GetBattleOption());
        });
    }
}
