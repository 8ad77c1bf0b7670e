/*
 * Shows one potential skill entry with a product icon, a remaining-time text and a selection
 * marker. Init must run before SetData, because it binds the click and caches the children. A
 * click passes the stored item data to the potential part's info view and selects this entry.
 */
using UnityEngine;

public class AcUIL_Experiment_PotentialItem : MonoBehaviour {
    UISprite _iconSprite;
    UILabel _descLabel;
    GameObject _selectedObj;

    public void Init() {
        AcUIButton.EventClick(this.gameObject, OnClick_Btn);
        AcGameObject.FindComponent(gameObject, "Sprite_Item", ref _iconSprite);
        AcGameObject.FindComponent(gameObject, "Label_Desc", ref _descLabel);
        _selectedObj = AcGameObject.FindChild(gameObject, "Selected");
    }

    ItemData _itemData;
    public void SetData(object data) {
        Clear();

        // Any other kind of data leaves the entry cleared.
        if (data != null && data is ItemData) {
            _itemData = data as ItemData;

            _iconSprite.spriteName = BlackSurvival.Model.AcProductConfig.GetSpriteName(BlackSurvival.Model.AcProductConfig.GetProductName(_itemData.product.productId));

            // remainTime is in milliseconds. 90,000,000 ms shows days and hours (1 day 1 hour),
            // 5,400,000 ms shows hours and minutes (1 hour 30 minutes), and zero or less shows the
            // unlimited text.
            System.TimeSpan t = System.TimeSpan.FromMilliseconds(_itemData.userPotentialSkill.remainTime);
            if (t.Days > 0) _descLabel.text = LocalizationDB.StringFormat("{0}일 {1}시간 남음", t.Days, t.Hours);
            else if (t.TotalMilliseconds > 0) _descLabel.text = LocalizationDB.StringFormat("{0}시간 {1}분 남음", t.Hours, t.Minutes);
            else _descLabel.text = LocalizationDB.Dynamic("무기한");

            // An entry whose specialty code is 6001 selects itself as soon as its data is set.
            if (_itemData.potentialSkillData.characterSpecialty == 6001) OnClick_Btn();
        }
    }

    void Clear() {
        _descLabel.text = string.Empty;
        Select(false);
    }

    public void Select(bool isSelect) {
        _selectedObj.SetActive(isSelect);
    }

    void OnClick_Btn() {
        AcSingleton<AcUIManager>.Instance.p_experimentUI.p_partPotential.ShowPotentialInfo(_itemData);
        Select(true);
    }

    public class ItemData {
        public BlackSurvival.Model.Product product;
        public PotentialSkillData potentialSkillData;
        public BlackSurvival.Model.UserPotentialSkill userPotentialSkill;
    }
}
