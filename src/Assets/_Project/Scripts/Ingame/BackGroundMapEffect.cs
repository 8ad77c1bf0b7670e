using DG.Tweening;
using UnityEngine;

// 인게임 지역 배경: 지역 변경, 흔들림, 탐색 확대, 금지구역 경고, 블러, 어둡게.
public class BackGroundMapEffect : MonoBehaviourInstance<BackGroundMapEffect>
{
    public enum SequenceBackground
    {
        None,
        Search,
        ChangeMap,
    }

    private const float SEARCH_SECONDS = 3f;
    private const float SEARCH_SCALE = 1.2f;
    private const float CHANGE_SECONDS = 0.5f;
    private static readonly Color DARK_COLOR = new Color(0.3f, 0.3f, 0.3f, 1f);

    private UITexture _background;
    private GameObject _restrictionAlert;
    private GameObject _blur;
    private SequenceBackground _sequence = SequenceBackground.None;

    protected override void _Awake()
    {
        _background = AcGameObject.FindComponent<UITexture>(transform, "BackGround");
        _restrictionAlert = transform.Find("RestrictionAlert").gameObject;
        _blur = transform.Find("Blur").gameObject;
    }

    public SequenceBackground GetSequence()
    {
        return _sequence;
    }

    public void Init()
    {
        _background.transform.DOKill();
        _background.transform.localScale = Vector3.one;
        _background.transform.localPosition = Vector3.zero;
        _background.transform.localRotation = Quaternion.identity;
        _sequence = SequenceBackground.None;
    }

    public void ChangeBackGround(int mapCode, bool is_animate = true)
    {
        Init();
        _background.mainTexture = AcSingleton<AcResourceManager>.Instance.LoadTexture2D(string.Format("Map_BG_{0}", mapCode));
        _background.color = Color.white;
        _restrictionAlert.SetActive(false);
        if (is_animate)
        {
            _sequence = SequenceBackground.ChangeMap;
            _background.alpha = 0f;
            TweenAlpha.Begin(_background.gameObject, CHANGE_SECONDS, 1f);
            _background.transform.DOScale(1f, CHANGE_SECONDS).OnComplete(EndSequence);
        }
    }

    private void EndSequence()
    {
        _sequence = SequenceBackground.None;
    }

    public void Search(float searchTimeScale, float lanternTimeScale)
    {
        Init();
        _sequence = SequenceBackground.Search;
        _background.transform.DOScale(SEARCH_SCALE, SEARCH_SECONDS * searchTimeScale * lanternTimeScale).OnComplete(EndSequence);
    }

    public void Interrupt()
    {
        Init();
        MoveLeftRight(true);
    }

    public void CancelSearch()
    {
        Init();
    }

    public void MoveLeftRight(bool isSmall)
    {
        _background.transform.DOPunchPosition(new Vector3(isSmall ? 10f : 30f, 0f, 0f), 0.3f);
    }

    public void MoveUpDown(bool isSmall)
    {
        _background.transform.DOPunchPosition(new Vector3(0f, isSmall ? 10f : 30f, 0f), 0.3f);
    }

    public void RotateEffect(float duration)
    {
        _background.transform.DOPunchRotation(new Vector3(0f, 0f, 5f), duration);
    }

    public void SetRestrictionAlert()
    {
        _restrictionAlert.SetActive(true);
    }

    public void SetBlurEffect(bool isOn)
    {
        _blur.SetActive(isOn);
    }

    public void SetColorDark()
    {
        _background.color = DARK_COLOR;
    }

    public void GameOver()
    {
        Init();
        SetBlurEffect(false);
        _restrictionAlert.SetActive(false);
        SetColorDark();
    }
}
