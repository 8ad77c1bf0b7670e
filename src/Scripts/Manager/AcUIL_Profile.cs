/*
 * Gathers a profile part and four section parts into one screen. _Awake registers the profile
 * part, then links each section back to this scene, inits it and records it. Opening the screen
 * hides the no-data notice, then shows and refreshes every section; closing it closes each
 * section. The tip button only raises onShowToolTip, passing itself as the target.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 프로필 화면. 프로필, 리그 정보, 랭크 기록, 최근 게임, 시즌 통계 항목을 함께 보여준다.
/// </summary>
public class AcUIL_Profile : AcUIScene
{
    private readonly List<AcUIL_ProfilePart> _sections = new List<AcUIL_ProfilePart>();
    private GameObject _noDataObj;
    private UILabel _noDataLabel;

    public AcUIL_ProfilePart_Profile p_partProfile { get; private set; }

    public event System.Action<GameObject> onShowToolTip;

    public override void _Awake()
    {
        p_partProfile = FindPart<AcUIL_ProfilePart_Profile>(AcE_UI_PART.L_Profile_Profile, "Part_Profile");
        // The profile part is found through FindPart and is not in _sections, so the open and
        // close steps here don't touch it.
        p_partProfile.Init(false, false);

        AddSection<AcUIL_ProfilePart_LeagueInfo>("Part_LeagueInfo");
        AddSection<AcUIL_ProfilePart_RankRecord>("Part_RankRecord");
        AddSection<AcUIL_ProfilePart_RecentGames>("Part_RecentGames");
        AddSection<AcUIL_ProfilePart_SeasonRankStatistics>("Part_SeasonRankStatistics");

        _noDataObj = AcGameObject.FindChild(gameObject, "NoData");
        AcGameObject.FindComponent(_noDataObj, "Label", ref _noDataLabel);

        GameObject tip = AcGameObject.FindChild(gameObject, "Btn_Tip");
        AcUIButton.EventClick(tip, () => { if (onShowToolTip != null) onShowToolTip(tip); }, AcE_SOUND_FX_TYPE.UI_BTN);
    }

    private void AddSection<T>(string name) where T : AcUIL_ProfilePart
    {
        T section = null;
        AcGameObject.FindComponent(gameObject, name, ref section);
        section.p_scene = this;
        section.Init(false, false);
        _sections.Add(section);
    }

    public override void _ChangeScene(AcE_UI_PART partType)
    {
        // Clears any notice left from an earlier visit before the sections refresh.
        SetNoData(false, string.Empty);
        _sections.ForEach(section =>
        {
            section.Show(true);
            section._ChangePart();
        });
    }

    public override void _CloseScene()
    {
        _sections.ForEach(section => section._ClosePart());
    }

    public void SetNoData(bool isActive, string text)
    {
        _noDataObj.SetActive(isActive);
        _noDataLabel.text = text;
    }
}
