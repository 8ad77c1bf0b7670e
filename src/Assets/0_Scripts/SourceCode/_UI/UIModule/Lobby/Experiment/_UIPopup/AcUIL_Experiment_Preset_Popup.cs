/*
 * Lets the player pick an item for a preset through a dictionary item view. _Awake adds and
 * initialises that view, binds the close button and four tabs in one toggle group to the view's
 * tab handlers, gives each tab the same normal and selected label, and passes the sub-tab and item
 * prefabs to the view. _SetData ignores its argument: it activates the weapon tab, loads that
 * tab's list, then runs the view's gesture step. Closing the popup also closes the view.
 */
using UnityEngine;
using BlackSurvival.Model;

public class AcUIL_Experiment_Preset_Popup : AcUIPopup {
    AcUIL_Dictionary_ItemView _dicItemView;

    protected override void _Awake() {
        // The view is added at runtime, and Init must run before its tab handlers are bound below.
        _dicItemView = gameObject.AddComponent<AcUIL_Dictionary_ItemView>();
        _dicItemView.Init();

        AcUIButton.EventClick(this.gameObject, "Button_Close", Close);

        GameObject tabObj = null;

        tabObj = AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_Experiment_Preset_Popup_Item, this.gameObject, "Tab_Weapon", _dicItemView.OnClick_Tab_Weapon);
        AcSingleton<AcUIManager>.Instance.SetUILabel(tabObj, "Label", "무기");
        AcSingleton<AcUIManager>.Instance.SetUILabel(tabObj, "Label_Selected", "무기");

        tabObj = AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_Experiment_Preset_Popup_Item, this.gameObject, "Tab_Armor", _dicItemView.OnClick_Tab_Armor);
        AcSingleton<AcUIManager>.Instance.SetUILabel(tabObj, "Label", "방어구");
        AcSingleton<AcUIManager>.Instance.SetUILabel(tabObj, "Label_Selected", "방어구");

        tabObj = AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_Experiment_Preset_Popup_Item, this.gameObject, "Tab_Food", _dicItemView.OnClick_Tab_Food);
        AcSingleton<AcUIManager>.Instance.SetUILabel(tabObj, "Label", "음식");
        AcSingleton<AcUIManager>.Instance.SetUILabel(tabObj, "Label_Selected", "음식");

        tabObj = AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_Experiment_Preset_Popup_Item, this.gameObject, "Tab_Nomal", _dicItemView.OnClick_Tab_Normal);
        AcSingleton<AcUIManager>.Instance.SetUILabel(tabObj, "Label", "도감일반");
        AcSingleton<AcUIManager>.Instance.SetUILabel(tabObj, "Label_Selected", "도감일반");

        _dicItemView.SetPrefab_SubTab(AcSingleton<AcResourceManager>.Instance.LoadPrefab("UIL_Experiment_Preset_Popup_DetailTab"), AcE_TOOGLE_GROUP.L_Experiment_Preset_Popup_ItemSub);
        _dicItemView.SetPrefab_Item(AcSingleton<AcResourceManager>.Instance.LoadPrefab("UIL_Experiment_Preset_Popup_Item"));
    }

    protected override void _SetData(object data) {
        // Activating the tab only changes the button state, so the handler is called directly to
        // load the matching list.
        AcUITabButton.ActiveTabButtonUI(AcE_TOOGLE_GROUP.L_Experiment_Preset_Popup_Item, "Tab_Weapon");
        _dicItemView.OnClick_Tab_Weapon();
        _dicItemView.ExecuteGesture();
    }

    protected override void _Close() {
        _dicItemView.Close();
    }

    protected override bool _OnBack() {
        return false;
    }
}
