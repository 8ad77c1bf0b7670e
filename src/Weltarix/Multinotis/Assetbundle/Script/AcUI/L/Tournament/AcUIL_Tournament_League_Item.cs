using BlackSurvival.Model;
using UnityEngine;

/// <summary>
/// 토너먼트 예선의 리그 항목. 참가자 수와 상금을 보여준다.
/// </summary>
public class AcUIL_Tournament_League_Item : MonoBehaviour
{
    private LeagueBorder _league;
    private UILabel _participantLabel;
    private UILabel _rewardLabel;
    private GameObject _lockObj;
    private GameObject _endObj;

    private void Awake()
    {
        AcGameObject.FindComponent(gameObject, "Label_Participant", ref _participantLabel);
        AcGameObject.FindComponent(gameObject, "Label_Reward", ref _rewardLabel);
        _lockObj = AcGameObject.FindChild(gameObject, "Lock");
        _endObj = AcGameObject.FindChild(gameObject, "End");
        AcUIButton.EventClick(gameObject, OnClick, AcE_SOUND_FX_TYPE.UI_BTN);
    }

    /// <summary>
    /// 참가할 수 있는 리그를 누르면 그 리그로 모드를 고른다.
    /// </summary>
    private void OnClick()
    {
        if (_lockObj.activeSelf || _endObj.activeSelf || !AcSingleton<AcTournamentManager>.Instance.IsCanSelectMode())
            return;
        AcSingleton<AcTournamentManager>.Instance.p_selectedLeagueBorder = _league;
        AcSingleton<AcUIPopupManager>.Instance.p_tournamentSelectMode.SetData();
    }

    public void SetLeague(LeagueBorder league)
    {
        _league = league;
    }

    public LeagueBorder GetLeague()
    {
        return _league;
    }

    /// <summary>
    /// isLock 이면 내 리그보다 낮은 리그라 참가할 수 없음을 표시한다.
    /// </summary>
    public void SetData(TournamentState state, bool isLock)
    {
        _endObj.SetActive(false);
        _lockObj.SetActive(isLock);
        _participantLabel.text = state.participantCount.ToString();
        _rewardLabel.text = state.totalReward.ToString();
    }

    public void End()
    {
        _endObj.SetActive(true);
    }
}
