/*
 * Shows one preset slot in one of two states: a filled item with delete and detail buttons, or an
 * add button when empty. Awake binds the buttons, caches the texture and labels under the detail
 * button, and starts the slot empty. The add button shares the detail handler. Both handlers
 * ignore clicks while matchmaking is waiting, then pass this slot to the preset part; the detail
 * path also opens the preset popup.
 */
using UnityEngine;

public class AcUIL_Experiment_Preset_Item : MonoBehaviour {
    GameObject _deleteBtnObj;
    GameObject _detailBtnObj;
    UITexture _itemTexture;
    UILabel _itemNameLabel;
    UILabel _itemDescLabel;
    GameObject _addBtnObj;

    void Awake() {
        _deleteBtnObj = AcUIButton.EventClick(this.gameObject, "Btn_Close", OnClick_Btn_Delete);
        _detailBtnObj = AcUIButton.EventClick(this.gameObject, "Btn_Detail", OnClick_Btn_Detail);
        AcGameObject.FindComponent(_detailBtnObj, "Texture_Item", ref _itemTexture);
        AcGameObject.FindComponent(_detailBtnObj, "Label_Name", ref _itemNameLabel);
        AcGameObject.FindComponent(_detailBtnObj, "Label_Desc", ref _itemDescLabel);
        _addBtnObj = AcUIButton.EventClick(this.gameObject, "Btn_Add", OnClick_Btn_Detail);

        Clear();
    }

    public void SetData(ItemData itemData) {
        // A null item, or a code of zero or less, counts as empty.
        if (itemData != null && itemData.code > 0) {
            _deleteBtnObj.SetActive(true);
            _detailBtnObj.SetActive(true);
            _addBtnObj.SetActive(false);
            _itemTexture.mainTexture = itemData.GetIconTexture();
            // The grade colour goes in brackets before the name as an NGUI colour tag, so colour
            // "ff0000" and name "Axe" give "[ff0000]Axe".
            _itemNameLabel.text = string.Format("[{1}]{0}", itemData.GetDicItemName(), itemData.GetGradeColor(false));
            _itemDescLabel.text = itemData.GetCompletePoint();
        } else {
            Clear();
        }
    }

    void Clear() {
        _deleteBtnObj.SetActive(false);
        _detailBtnObj.SetActive(false);
        _addBtnObj.SetActive(true);
    }

    void OnClick_Btn_Delete() {
        if (AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.IsWaiting()) return;
        AcSingleton<AcUIManager>.Instance.p_experimentUI.p_partPreset.DeleteItem(this);
    }

    void OnClick_Btn_Detail() {
        if (AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.IsWaiting()) return;
        AcSingleton<AcUIManager>.Instance.p_experimentUI.p_partPreset.SelectItem(this);
        // The popup ignores its argument and always opens on the weapon tab.
        AcSingleton<AcUIPopupManager>.Instance.p_preset.SetData(null);
    }
}
