/*
 * Overrides the dictionary item's info click so that, when data is present, the preset popup
 * closes and the item is handed to the preset part as the selected item. With no data the click
 * does nothing.
 */
using UnityEngine;

public class AcUIL_Experiment_Preset_Popup_Item : AcUIL_Dictionary_ItemView_Item {
    protected override void OnClick_Btn_Info() {
        if (_data == null) return;

        AcSingleton<AcUIPopupManager>.Instance.p_preset.Close();
        AcSingleton<AcUIManager>.Instance.p_experimentUI.p_partPreset.SetData_SelectedItem(_data, null);
    }
}
