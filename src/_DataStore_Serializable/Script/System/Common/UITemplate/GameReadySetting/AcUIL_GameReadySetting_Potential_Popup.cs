/*
 * Popup for picking a potential skill. It shows the selected skill's description and a sorted list
 * of the player's potential skills that fit the current play mode. After a click, the rows call
 * UpdateData to keep the text and markers in step.
 */
using System.Collections.Generic;
using EnumDefinition;
using BlackSurvival.Model;

public class AcUIL_GameReadySetting_Potential_Popup : AcUIPopup
{
    #region Object Define
    UILabel _descLabel;
    AcUIScrollView _scrollView;
    #endregion

    #region Override
    protected override void _Awake()
    {
        AcSingleton<AcUIManager>.Instance.SetUILabel(this.gameObject, "Label_Title", "잠재력 선택"); // 잠재력 선택
        AcGameObject.FindComponent(this.gameObject, "Label_Desc", out _descLabel);
        AcGameObject.FindComponent(this.gameObject, "ScrollView", out _scrollView);
        _scrollView.SetPrefab(AcSingleton<AcResourceManager>.Instance.LoadPrefab("UIL_GameReadySetting_Potential_Item"));
    }

    protected override void _SetData(object data)
    {
        // The data argument is ignored, and the list is rebuilt from AcPlayerInfo each time.
        UpdateData();

        List<UserPotentialSkill> data_list = new List<UserPotentialSkill>();
        AcSingleton<AcPlayerInfo>.Instance.p_potentialList.ForEach(x =>
        {
            // Skills not tied to MODE_BATTLE are always kept. MODE_BATTLE skills are kept only
            // when IsTeamMode is true.
            if (x.getBattleMode != (int)GameModeType.MODE_BATTLE || (x.getBattleMode == (int)GameModeType.MODE_BATTLE && AcSingleton<AcPlayerInfo>.Instance.p_PlayMode.IsTeamMode()))
                data_list.Add(x);
        });
        // Sorts by ascending id, for example ids 12, 3, 7 become 3, 7, 12.
        data_list.Sort((x, y) => x.skillId.CompareTo(y.skillId));

        _scrollView.SetData<UserPotentialSkill>(data_list);
    }

    protected override void _Close()
    {

    }

    protected override bool _OnBack()
    {
        return false;
    }
    #endregion

    public void UpdateData()
    {
        SkillData skillData = GameDB.skill.Find(AcSingleton<AcPlayerInfo>.Instance.p_selectPotentialSkillId);
        // The text is the description, then a line break, then the skill's condition text.
        _descLabel.text = skillData.GetDesc() + string.Format("\n{0}", skillData.GetDescCondition());
        var itemList = _scrollView.GetItemList<AcUIL_GameReadySetting_Potential_Item>();
        if (itemList != null && itemList.Count > 0)
            itemList.ForEach(x => x.CheckingActivated());
    }
}
