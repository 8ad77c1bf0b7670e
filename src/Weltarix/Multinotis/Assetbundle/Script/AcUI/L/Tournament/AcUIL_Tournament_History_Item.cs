/*
 * One row of the tournament final's round record. _Init finds the labels and wires the challenge
 * button, SetData fills the row from an ItemInfo, and the button starts the next round's matching
 * through the tournament UI.
 */
using UnityEngine;

/// <summary>
/// 토너먼트 본선의 라운드별 기록 항목. 도전 항목이면 다음 라운드 매칭을 시작할 수 있다.
/// </summary>
public class AcUIL_Tournament_History_Item : AcUIScrollViewItem
{
    public class ItemInfo
    {
        public bool isFinalStage;
        public long rank;
        public bool isChallenge;
    }

    private UILabel _stageLabel;
    private UILabel _rankLabel;
    private GameObject _challengeBtnObj;

    protected override void _Init()
    {
        AcGameObject.FindComponent(gameObject, "Label_Stage", ref _stageLabel);
        AcGameObject.FindComponent(gameObject, "Label_Rank", ref _rankLabel);
        _challengeBtnObj = AcUIButton.EventClick(gameObject, "Btn_Challenge", OnClick_Btn_Challenge, AcE_SOUND_FX_TYPE.UI_BTN);
    }

    public override void SetData(object data)
    {
        // data must be an ItemInfo; any other object throws on the cast.
        ItemInfo info = (ItemInfo)data;
        _challengeBtnObj.SetActive(info.isChallenge);
        _stageLabel.text = LocalizationDB.Dynamic(info.isFinalStage ? "본선" : "예선");
        // A challenge row shows the button and leaves the rank empty.
        _rankLabel.text = info.isChallenge ? string.Empty : info.rank.ToString();
    }

    private void OnClick_Btn_Challenge()
    {
        AcSingleton<AcUIManager>.Instance.p_tournament.StartMatching_Second();
    }
}
