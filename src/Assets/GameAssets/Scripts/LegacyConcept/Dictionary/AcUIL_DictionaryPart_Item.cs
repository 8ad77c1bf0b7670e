/*
 * Sets up the item dictionary page by attaching an item view component at runtime and handing it
 * hidden template objects for sub-tabs and item entries. Four top tabs in one toggle group route
 * clicks to the view's tab handlers. Awake calls Init on the view before giving it templates and
 * handlers. Opening the part selects the weapon tab and calls ExecuteGesture, and closing it
 * closes the view. Other classes reach the view through p_dicItemView.
 */
using UnityEngine;

public class AcUIL_DictionaryPart_Item : AcUIPart
{
	private AcUIL_Dictionary_ItemView _dicItemView;

	public AcUIL_Dictionary_ItemView p_dicItemView => _dicItemView;

	private void Awake()
	{
		// The view is added to this same object rather than found in the hierarchy, so
		// p_dicItemView is null until Awake has run.
		_dicItemView = base.gameObject.AddComponent<AcUIL_Dictionary_ItemView>();
		_dicItemView.Init();
		GameObject gameObject = AcGameObject.FindChild(base.gameObject, "Tab_SubTab");
		gameObject.SetActive(value: false);
		_dicItemView.SetPrefab_SubTab(gameObject, AcE_TOOGLE_GROUP.L_Dictionary_ItemSub);
		GameObject gameObject2 = AcGameObject.FindChild(base.gameObject, "SearchItem");
		// The entry template gets the search-item behaviour, then is hidden before being handed to
		// the view.
		gameObject2.AddComponent<AcUIL_DictionaryPart_SearchItem>();
		gameObject2.SetActive(value: false);
		_dicItemView.SetPrefab_Item(gameObject2);
		GameObject gameObject3 = null;
		gameObject3 = AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_Dictionary_Item, base.gameObject, "Tab_Normal", _dicItemView.OnClick_Tab_Normal);
		AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject3, "Label_Selected", "도감일반");
		AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject3, "Label_UnSelected", "도감일반");
		gameObject3 = AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_Dictionary_Item, base.gameObject, "Tab_Food", _dicItemView.OnClick_Tab_Food);
		AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject3, "Label_Selected", "음식");
		AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject3, "Label_UnSelected", "음식");
		gameObject3 = AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_Dictionary_Item, base.gameObject, "Tab_Armor", _dicItemView.OnClick_Tab_Armor);
		AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject3, "Label_Selected", "방어구");
		AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject3, "Label_UnSelected", "방어구");
		gameObject3 = AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_Dictionary_Item, base.gameObject, "Tab_Weapon", _dicItemView.OnClick_Tab_Weapon);
		AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject3, "Label_Selected", "무기");
		AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject3, "Label_UnSelected", "무기");
	}

	public override bool _OnBack()
	{
		return false;
	}

	public override void _ChangePart()
	{
		// Weapon is the tab shown on every opening, not the tab last picked.
		AcUITabButton.ActiveTabButtonUI(AcE_TOOGLE_GROUP.L_Dictionary_Item, "Tab_Weapon");
		_dicItemView.OnClick_Tab_Weapon();
		_dicItemView.ExecuteGesture();
	}

	public override void _ClosePart()
	{
		_dicItemView.Close();
	}
}
