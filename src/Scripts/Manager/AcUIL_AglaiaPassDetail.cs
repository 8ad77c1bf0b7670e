/// <summary>
/// 아글라이아 패스 상세 화면. 에피소드의 진행과 보상을 받아와 보여주고, 패스 정보가 바뀌면 다시 그린다.
/// </summary>
public class AcUIL_AglaiaPassDetail : AcUIScene
{
    private AcUIL_AglaiaPassCompensation _compensation;

    public override void _Awake()
    {
        AcGameObject.FindComponent(gameObject, "Compensation", ref _compensation);
        _compensation.Init();
    }

    public override void _ChangeScene(AcE_UI_PART partType)
    {
        AcSingleton<AcAglaiaPassManager>.Instance.OnRefreshScene += SetData;
        // 패스를 살 기억(재화)은 서버의 값으로 보여준다.
        UserApi.RequestModify(res =>
        {
            AcSingleton<AcPlayerInfo>.Instance.UpdateUserData(res.user);
            AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyNaviBar.GoodsListRefresh();
        });
    }

    public override void _CloseScene()
    {
        AcSingleton<AcAglaiaPassManager>.Instance.OnRefreshScene -= SetData;
    }

    // 스토리로 씬이 바뀌면 _CloseScene 없이 화면이 사라지므로, 사라질 때도 패스 정보 갱신을 그만 받는다.
    private void OnDestroy()
    {
        _CloseScene();
    }

    public void SetData(int episode, AcE_AGLAIA_PASS_STATUS status, bool isForce = true, bool isGoLastStep = true)
    {
        AcSingleton<AcAglaiaPassManager>.Instance.RequestAglaiaPassEpisode(episode, (progress, rewardList, err) =>
        {
            if (err != null)
                return;
            _compensation.SetData(progress, rewardList, status, isGoLastStep);
            // 받은 보상의 재화(응답의 userAsset)를 재화 바에 반영한다.
            AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyNaviBar.GoodsListRefresh();
        }, isForce);
    }

    /// <summary>
    /// isBackToArchive 면 뒤로 가기로 아글라이아 패스 보관함으로 돌아간다.
    /// </summary>
    public void SetData(int episode, AcE_AGLAIA_PASS_STATUS status, bool isForce, bool isGoLastStep, bool isBackToArchive)
    {
        SetData(episode, status, isForce, isGoLastStep);
        if (isBackToArchive)
            AcSingleton<AcUIManager>.Instance.SetReservationScene(AcE_UI_SCENE.L_AglaiaPass_Archive);
    }
}
