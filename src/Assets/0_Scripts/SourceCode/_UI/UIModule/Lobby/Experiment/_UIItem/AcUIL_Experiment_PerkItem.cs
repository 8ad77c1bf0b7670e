/*
 * Shows one perk preset slot in the lobby, or an empty slot that offers to buy a new preset.
 * SetData fills the name, the effect colour and four icons from the preset's perk data, and
 * switches between the "Empty" and "Info" children. Clear resets both states and forgets the
 * stored preset and product. Clicking a filled slot shows its details in the perk part and marks
 * it selected. Clicking an empty slot opens a purchase popup whose callback is Purchase; after a
 * successful request, OnPurchased reloads the part with the newest preset and opens the editor.
 */
using UnityEngine;

public class AcUIL_Experiment_PerkItem : MonoBehaviour {
    GameObject _emptyObj;
    GameObject _infoObj;
    UISprite _shadowEffectSprite;
    UILabel _nameLabel;
    UISprite _perkIconMainSprite;
    UISprite _perkIconSpecialSprite;
    UISprite[] _perkIconNormalSprites = new UISprite[2];
    GameObject _selectFrameObj;

    void Awake () {
        _emptyObj = AcGameObject.FindChild(gameObject, "Empty");
        _infoObj = AcGameObject.FindChild(gameObject, "Info");
        // Children are found by name under this object, so the prefab must contain each named
        // child.
        AcGameObject.FindComponent(gameObject, "Sprite_ShadowEffect", ref _shadowEffectSprite);
        AcGameObject.FindComponent(gameObject, "Label_Name", ref _nameLabel);
        AcGameObject.FindComponent(gameObject, "Sprite_PerkIcon_Main", ref _perkIconMainSprite);
        AcGameObject.FindComponent(gameObject, "Sprite_PerkIcon_Special", ref _perkIconSpecialSprite);
        AcGameObject.FindComponent(gameObject, "Sprite_PerkIcon_Normal_1", ref _perkIconNormalSprites[0]);
        AcGameObject.FindComponent(gameObject, "Sprite_PerkIcon_Normal_2", ref _perkIconNormalSprites[1]);

        _selectFrameObj = AcGameObject.FindChild(gameObject, "Sprite_SelectFrame");

        AcUIButton.EventClick(gameObject, gameObject.name, OnClick_Btn);
    }

    PerkApi.PerkPreset _perk;

    public void SetData(PerkApi.PerkPreset perk) {
        // Clear runs first, so a null preset leaves an empty slot with the frame hidden and no
        // leftover preset or product.
        Clear();

        if (perk == null) return;

        _perk = perk;

        _nameLabel.text = perk.GetName();
        // The main and special icons come from the preset's main perk data, and the two normal
        // icons come from its first and second normal perk data.
        _perkIconMainSprite.spriteName = perk.GetPerkData().GetPerkIconName_Main();
        _shadowEffectSprite.color = perk.GetPerkData().GetLobbyExperimentPerkItemEffectColor();
        _perkIconSpecialSprite.spriteName = perk.GetPerkData().GetPerkIconName_Speical();
        _perkIconNormalSprites[0].spriteName = perk.GetPerkData_NormalFirst().GetPerkIconName_Normal();
        _perkIconNormalSprites[1].spriteName = perk.GetPerkData_NormalSecond().GetPerkIconName_Normal();
      
        _emptyObj.SetActive(false);
        _infoObj.SetActive(true);
    }

    void Clear() {
        _emptyObj.SetActive(true);
        _infoObj.SetActive(false);
        _selectFrameObj.SetActive(false);
        _perk = null;
        _product = null;
    }

    public void Select(bool is_select) {
        _selectFrameObj.SetActive(is_select);
    }

    BlackSurvival.Model.Product _product;
    void Purchase() {
        // The price is rounded to the nearest integer before the comparison, so a price of 299.6
        // needs at least 300 gold. When gold is short, a message box is shown whose callback
        // switches to the shop's IAP part, and no request is sent.
        if (AcSingleton<AcPlayerInfo>.Instance.p_user.gold < Mathf.RoundToInt(_product.price)) {//ui에서 팝업 보여줌
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowCustomMessage(
            LocalizationDB.Dynamic("금화부족"), LocalizationDB.Dynamic("알림"), LocalizationDB.Dynamic("구매하기"), LocalizationDB.Dynamic("취소"),
            AcE_MESSAGE_BOX_TYPE.OK_CANCEL, (AcE_MESSAGE_BOX_CONFIRM_TYPE res) => {
                AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Shop, AcE_UI_PART.L_Shop_IAP);
            });
            return;
        }

        PerkApi.RequestAddNewPerk(OnPurchased);
    }

    /// <summary>
    /// The result argument is not read. After the message is confirmed, the perk part is reloaded
    /// and selects the last entry of the player's preset list (Count - 1), so that list must hold
    /// at least one preset here.
    /// </summary>
    void OnPurchased(PerkApi.PerkResult res) {
        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("상품 구매 성공"), AcE_MESSAGE_BOX_TYPE.OK,
            (AcE_MESSAGE_BOX_CONFIRM_TYPE result) => {
                AcSingleton<AcUIManager>.Instance.p_experimentUI.p_partPerk.SetData(AcSingleton<AcPlayerInfo>.Instance.p_perkPresetList, AcSingleton<AcPlayerInfo>.Instance.p_perkPresetList[AcSingleton<AcPlayerInfo>.Instance.p_perkPresetList.Count - 1]);
                // The true argument opens the editor with a new preset built from the selected
                // preset's num, userNum and name.
                AcSingleton<AcUIManager>.Instance.p_experimentUI.p_partPerk.OnClick_Btn_Edit(true);
            });
    }

    public void OnClick_Btn() {
        // A null preset means this is the empty purchase slot.
        if(_perk == null) {
            // No purchase popup opens while matchmaking is waiting.
            if (AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.IsWaiting()) return;

            // The product code is "PPE" plus the current preset count padded to three digits, so
            // two presets give "PPE002".
            _product = GameDB.product.Find("PPE" + AcUIL_ExperimentPart_Perk.p_curDataCount.ToString("000"));
            AcSingleton<AcUIPopupManager>.Instance.p_simplePurchase.SetData(new AcUIL_Simple_Purchase_Popup.PopupData() {
                message = LocalizationDB.Dynamic("SB_PERK_20"),
                purchaseMethod = _product.purchaseMethod,
                price = Mathf.RoundToInt(_product.price).ToString(),
                callback = Purchase
            });

            return;
        }

        // All slots are unselected before ShowInfo, so only this slot keeps its frame.
        AcSingleton<AcUIManager>.Instance.p_experimentUI.p_partPerk.AllUnSelectItem();
        AcSingleton<AcUIManager>.Instance.p_experimentUI.p_partPerk.ShowInfo(_perk);
        Select(true);
    }
}
