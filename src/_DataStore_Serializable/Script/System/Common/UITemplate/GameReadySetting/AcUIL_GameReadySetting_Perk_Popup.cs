/*
 * Popup that lists perk presets. _Awake sets the title and gives the scroll view its row prefab,
 * and _SetData fills the view with one AcUIL_GameReadySetting_Perk_Item per preset.
 */
using System.Collections.Generic;
using static PerkApi;

public class AcUIL_GameReadySetting_Perk_Popup : AcUIPopup
{
    #region Object Define
    AcUIScrollView _scrollView;
    #endregion

    #region Override
    protected override void _Awake()
    {
        AcSingleton<AcUIManager>.Instance.SetUILabel(this.gameObject, "Label_Title", "SB_PERK_25"); // 퍽 선택

        AcGameObject.FindComponent(this.gameObject, "ScrollView", out _scrollView);
        _scrollView.SetPrefab(AcSingleton<AcResourceManager>.Instance.LoadPrefab("UIL_GameReadySetting_Perk_Item"));
    }

    protected override void _SetData(object data)
    {
        // Data that is not a List<PerkPreset> leaves the scroll view's current rows as they are.
        if (data != null && data is List<PerkPreset>)
            _scrollView.SetData<PerkPreset>(data as List<PerkPreset>);
    }

    protected override void _Close()
    {

    }

    protected override bool _OnBack()
    {
        return false;
    }
    #endregion
}
