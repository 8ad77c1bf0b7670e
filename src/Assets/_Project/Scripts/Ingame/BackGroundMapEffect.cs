using DG.Tweening;
using UnityEngine;

/// <summary>
/// 게임 화면의 지역 배경. 지역 그림을 바꾸고 (그 지역의 금지 구역 경고와 함께), 탐색(다가가며 살피기), 흔들림, 회전 연출과 금지 구역 경고를 보여준다.
/// 탐색 연출 중에는 새 탐색을 막도록 진행 상태(SequenceBackground)를 알려준다.
/// </summary>
public class BackGroundMapEffect : MonoBehaviourInstance<BackGroundMapEffect>
{
    public enum SequenceBackground
    {
        None,
        Search
    }

    private const float SEARCH_TIME = 0.7f;
    private const float SEARCH_ZOOM = 1.1f;
    private const float SHAKE_TIME = 0.3f;
    private const float SHAKE_DISTANCE = 20f;
    private static readonly Color BLUR_COLOR = new Color(0.7f, 0.7f, 0.7f, 1f);

    private SequenceBackground _sequence;
    private UITexture _background;
    private Animator _animator;

    protected override void _Awake()
    {
        AcGameObject.FindComponent(gameObject, "Background", ref _background);
        _animator = GetComponent<Animator>();
    }

    public SequenceBackground GetSequence()
    {
        return _sequence;
    }

    public void Init()
    {
        transform.DOKill();
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;
        transform.localEulerAngles = Vector3.zero;
        _sequence = SequenceBackground.None;
    }

    public void ChangeBackGround(int fieldType, bool is_animate = true)
    {
        FieldTypeData data = GameDB.fieldType.Find(fieldType);
        if (data != null)
            _background.mainTexture = data.Background;
        if (is_animate && _animator != null)
            _animator.Play("FadeIO");
        if (Ingame.inst != null && Ingame_Panel<EffectManager>.inst != null)
            SetRestrictionAlert();
    }

    /// <summary>
    /// 탐색 시간 배율만큼 배경으로 다가갔다가 돌아온다. 랜턴 배율은 랜턴 효과가 쓴다.
    /// </summary>
    public void Search(float searchTimeScale, float lanternTimeScale)
    {
        Init();
        _sequence = SequenceBackground.Search;
        float time = SEARCH_TIME * searchTimeScale;
        transform.DOScale(SEARCH_ZOOM, time).OnComplete(() => transform.DOScale(1f, time).OnComplete(() => { Init(); MonoBehaviourInstance<SearchManager>.inst.End(); }));
    }

    public void Interrupt()
    {
        Init();
    }

    public void CancelSearch()
    {
        Init();
    }

    public void MoveLeftRight(bool isLeft)
    {
        transform.DOPunchPosition(new Vector3(isLeft ? -SHAKE_DISTANCE : SHAKE_DISTANCE, 0, 0), SHAKE_TIME);
    }

    public void MoveUpDown(bool isUp)
    {
        transform.DOPunchPosition(new Vector3(0, isUp ? SHAKE_DISTANCE : -SHAKE_DISTANCE, 0), SHAKE_TIME);
    }

    public void RotateEffect(float angle)
    {
        transform.DOPunchRotation(new Vector3(0, 0, angle), SHAKE_TIME);
    }

    /// <summary>
    /// 전투 중에는 배경을 흐리게 가라앉힌다.
    /// </summary>
    public void SetBlurEffect(bool isOn)
    {
        _background.color = isOn ? BLUR_COLOR : Color.white;
    }

    public void SetColorDark()
    {
        _background.color = Color.gray;
    }

    /// <summary>
    /// 패배하면 연출을 멈추고 배경을 어둡게 한다.
    /// </summary>
    public void GameOver()
    {
        Init();
        SetColorDark();
    }

    /// <summary>
    /// 지금 있는 지역이 금지 구역 경고 지역이면 경고를 켠다.
    /// </summary>
    public void SetRestrictionAlert()
    {
        Ingame_Panel<EffectManager>.inst.SetRestrictionAlert(Ingame.inst.player.IsInWarningField(), Ingame.inst.player.IsReservedForeverRestriction());
    }
}
