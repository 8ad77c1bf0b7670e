/*
 * Shows the item dictionary as a paged grid. A top-level tab call picks a range of the search-type
 * enum, and SetSubTabUI builds one sub-tab per value in that range. A sub-tab click maps its value
 * to an item or weapon type, queries the item table and splits the result into pages of eight.
 * SetSearchUI fills the pooled item slots for one page and highlights the matching dot, while the
 * arrow buttons and the swipe gesture step the page. Tabs, slots and dots are pooled and only
 * grow, with surplus entries hidden, and Init and both SetPrefab calls must run before any tab is
 * opened.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using BlackSurvival.Model;

public class AcUIL_Dictionary_ItemView : MonoBehaviour {
	#region Variables
	/// <summary>
	/// Each category is followed by a Count marker that ends its range: BLADE is 1 and WeaponCount
	/// is 9, so the weapon range has 9 - 1 = 8 sub-tabs; armor runs 10 to 15 (5), food 16 to 18 (2)
	/// and miscellany 19 to 22 (3). A new value must go before its group's marker or it falls into
	/// the next group.
	/// </summary>
	public enum AcE_SEARCH_TYPE
	{
		None = 0,

		BLADE, STAB, BLUNT, THROW, GUN, BOW, PUNCH, TRAP,
		WeaponCount,

		HEAD, CHEST, ARM, LEG, TRINKET,		
		ArmorCount,

		HEALTH, STAMINA,
		FoodCount,

		ENHANCEMENT, SPECIAL, MATERIAL,
		MiscellanyCount
	}

	/// <summary>
	/// Item slots per page; also the size of the slot pool and the divisor for the page count.
	/// </summary>
	private const int SEARCH_MAX_COUNT = 8;


	// Unity
	private GameObject _goOrgSubTab;
	private AcE_TOOGLE_GROUP _subTabToggleGroup;
	private UIGrid _gridSubTab;
	private List<AcUITabButton> _listSubTab = new List<AcUITabButton>();

	private GameObject _goOrgSearchItem;
	private UIGrid _gridSearchItem;
	private List<AcUIL_Dictionary_ItemView_Item> _listSearchItem = new List<AcUIL_Dictionary_ItemView_Item>();
	private List<ItemData> _listSearchData = new List<ItemData>();

	private UIGrid _gridDot;
	private List<AcUI_Dot> _listDot = new List<AcUI_Dot>();

	// Local Value
	private int _curPage;
	/// <summary>
	/// _curPage is 1-based; _maxPage is the page count of the current search, set in
	/// OnClick_SubTab.
	/// </summary>
	private int _maxPage;

	private TouchGesture _gesture;
	#endregion

	#region Common Methods
	/// <summary>
	/// Caches the three grids and the gesture component found under this object and wires the arrow
	/// buttons to the page handlers.
	/// </summary>
	public void Init() {
		AcGameObject.FindComponent(gameObject, "Grid_SubTab", ref _gridSubTab);
		AcGameObject.FindComponent(gameObject, "Grid_SearchItem", ref _gridSearchItem);
		AcGameObject.FindComponent(gameObject, "Grid_Dot", ref _gridDot);

		AcGameObject.FindComponent(gameObject, ref _gesture);

		AcUIButton.EventClick(gameObject, "Btn_LeftCursor", OnClick_Btn_PageLeft, AcE_SOUND_FX_TYPE.UI_BTN);
		AcUIButton.EventClick(gameObject, "Btn_RightCursor", OnClick_Btn_PageRigth, AcE_SOUND_FX_TYPE.UI_BTN);
	}

	/// <summary>
	/// Runs the swipe check as a coroutine on this object; the first callback steps to the next
	/// page and the second to the previous one. Close stops it along with any other coroutine.
	/// </summary>
	public void ExecuteGesture() {
		StartCoroutine(_gesture.CheckHorizontalSwipes(
		() => {
			OnClick_Btn_PageRigth();
		},
		() => {
			OnClick_Btn_PageLeft();
		}
		)
		);
	}

	public void Close() {
		StopAllCoroutines();
	}

	/// <summary>
	/// Template and toggle group used by SetSubTabUI; both must be set before the first tab is
	/// opened.
	/// </summary>
	public void SetPrefab_SubTab(GameObject obj, AcE_TOOGLE_GROUP toggleGroup) {
		_goOrgSubTab = obj;
		_subTabToggleGroup = toggleGroup;
	}

	public void SetPrefab_Item(GameObject obj) {
		_goOrgSearchItem = obj;
	}

	/// <summary>
	/// Shows one sub-tab per enum value from startType up to, but not including, countType; e.g.
	/// HEAD to ArmorCount gives 15 - 10 = 5 tabs.
	/// </summary>
	public void SetSubTabUI(AcE_SEARCH_TYPE startType, AcE_SEARCH_TYPE countType) {
		int totalCount = (int)countType - (int)startType;

		// Grows the pool only by the shortfall; existing tabs are reused and extras are hidden
		// below.
		if (totalCount > _listSubTab.Count) {
			int createCount = totalCount - _listSubTab.Count;
			for (int i = 0; i < createCount; i++) {
				var obj = GameObject.Instantiate(_goOrgSubTab);
				obj.SetParent(_gridSubTab.transform, AcUIUtill.AcE_InitializeType.ZeroPositionStays);
				obj.name = "SubTab_" + _listSubTab.Count;
				obj.SetActive(true);

				_listSubTab.Add(obj.GetComponent<AcUITabButton>());
			}
		}

		// Clears the group's earlier registrations before the reused tabs get new click handlers.
		AcUITabButton.ClearTab(_subTabToggleGroup);
		int j = 0;
		for (int i = (int)startType; i < (int)countType; i++, j++)
		{
			// Copied into a per-iteration local so each lambda keeps its own value; capturing i
			// would give every tab the loop's final value.
			var type = (AcE_SEARCH_TYPE)i;
			_listSubTab[j].EventClick(_subTabToggleGroup, () => OnClick_SubTab(type), AcE_SOUND_FX_TYPE.UI_BTN);
			_listSubTab[j].gameObject.SetActive(true);

			// Sets the tab caption from a fixed text per type; None and the Count markers fall to
			// default and leave the label as it was.
			switch (type)
			{
				case AcE_SEARCH_TYPE.BLADE:
					AcSingleton<AcUIManager>.Instance.SetUILabel(_listSubTab[j].gameObject, "Label", "베기");
					break;
				case AcE_SEARCH_TYPE.STAB:
					AcSingleton<AcUIManager>.Instance.SetUILabel(_listSubTab[j].gameObject, "Label", "찌르기");
					break;
				case AcE_SEARCH_TYPE.BLUNT:
					AcSingleton<AcUIManager>.Instance.SetUILabel(_listSubTab[j].gameObject, "Label", "둔기");
					break;
				case AcE_SEARCH_TYPE.THROW:
					AcSingleton<AcUIManager>.Instance.SetUILabel(_listSubTab[j].gameObject, "Label", "던지기");
					break;
				case AcE_SEARCH_TYPE.GUN:
					AcSingleton<AcUIManager>.Instance.SetUILabel(_listSubTab[j].gameObject, "Label", "총");
					break;
				case AcE_SEARCH_TYPE.BOW:
					AcSingleton<AcUIManager>.Instance.SetUILabel(_listSubTab[j].gameObject, "Label", "활");
					break;
				case AcE_SEARCH_TYPE.PUNCH:
					AcSingleton<AcUIManager>.Instance.SetUILabel(_listSubTab[j].gameObject, "Label", "권법");
					break;
				case AcE_SEARCH_TYPE.TRAP:
					AcSingleton<AcUIManager>.Instance.SetUILabel(_listSubTab[j].gameObject, "Label", "트랩");
					break;
				case AcE_SEARCH_TYPE.HEAD:
					AcSingleton<AcUIManager>.Instance.SetUILabel(_listSubTab[j].gameObject, "Label", "머리");
					break;
				case AcE_SEARCH_TYPE.CHEST:
					AcSingleton<AcUIManager>.Instance.SetUILabel(_listSubTab[j].gameObject, "Label", "옷");
					break;
				case AcE_SEARCH_TYPE.ARM:
					AcSingleton<AcUIManager>.Instance.SetUILabel(_listSubTab[j].gameObject, "Label", "팔");
					break;
				case AcE_SEARCH_TYPE.LEG:
					AcSingleton<AcUIManager>.Instance.SetUILabel(_listSubTab[j].gameObject, "Label", "다리");
					break;
				case AcE_SEARCH_TYPE.TRINKET:
					AcSingleton<AcUIManager>.Instance.SetUILabel(_listSubTab[j].gameObject, "Label", "장식");
					break;
				case AcE_SEARCH_TYPE.HEALTH:
					AcSingleton<AcUIManager>.Instance.SetUILabel(_listSubTab[j].gameObject, "Label", "체력");
					break;
				case AcE_SEARCH_TYPE.STAMINA:
					AcSingleton<AcUIManager>.Instance.SetUILabel(_listSubTab[j].gameObject, "Label", "스태미너");
					break;
				case AcE_SEARCH_TYPE.ENHANCEMENT:
					AcSingleton<AcUIManager>.Instance.SetUILabel(_listSubTab[j].gameObject, "Label", "강화");
					break;
				case AcE_SEARCH_TYPE.SPECIAL:
					AcSingleton<AcUIManager>.Instance.SetUILabel(_listSubTab[j].gameObject, "Label", "특수");
					break;
				case AcE_SEARCH_TYPE.MATERIAL:
					AcSingleton<AcUIManager>.Instance.SetUILabel(_listSubTab[j].gameObject, "Label", "재료");
					break;
				default:
					break;
			}
		}

		// j now equals the number of tabs shown, so every pooled tab past it is hidden.
		for (int i = j; i < _listSubTab.Count; i++)
		{
			_listSubTab[i].gameObject.SetActive(false);
		}
		
		// Finds the first tab of the range by name and calls its OnClick, so a tab switch starts
		// on its first sub-tab; this indexes the pool at 0, so it must not be empty.
		var tab = AcUITabButton.ActiveTabButtonUI(_subTabToggleGroup, _listSubTab[0].gameObject.name);
		if (tab != null)
		{
			tab.OnClick();
		}
		_gridSubTab.Reposition();
	}

	/// <summary>
	/// Maps a sub-tab to a query: weapon classes set only wType, the other types set only iType,
	/// and the unused one stays NONE.
	/// </summary>
	private void OnClick_SubTab(AcE_SEARCH_TYPE type) {
		ItemType iType = ItemType.NONE;
		AcE_WEAPON_TYPE wType = AcE_WEAPON_TYPE.NONE;

		switch (type)
		{
			case AcE_SEARCH_TYPE.BLADE:		wType = AcE_WEAPON_TYPE.BLADE;			break;
			case AcE_SEARCH_TYPE.STAB:		wType = AcE_WEAPON_TYPE.STAB;			break;
			case AcE_SEARCH_TYPE.BLUNT:		wType = AcE_WEAPON_TYPE.BLUNT;			break;
			case AcE_SEARCH_TYPE.THROW:		wType = AcE_WEAPON_TYPE.THROW;			break;
			case AcE_SEARCH_TYPE.GUN:		wType = AcE_WEAPON_TYPE.GUN;			break;
			case AcE_SEARCH_TYPE.BOW:		wType = AcE_WEAPON_TYPE.BOW;			break;
			case AcE_SEARCH_TYPE.PUNCH:		wType = AcE_WEAPON_TYPE.PUNCH;			break;
			case AcE_SEARCH_TYPE.TRAP:		iType = ItemType.TRAP;					break;

			case AcE_SEARCH_TYPE.HEAD:		iType = ItemType.HEAD_PROTECTOR;		break;
			case AcE_SEARCH_TYPE.CHEST:		iType = ItemType.CHEST_PROTECTOR;		break;
			case AcE_SEARCH_TYPE.ARM:		iType = ItemType.ARM_PROTECTOR;			break;
			case AcE_SEARCH_TYPE.LEG:		iType = ItemType.LEG_PROTECTOR;			break;
			case AcE_SEARCH_TYPE.TRINKET:	iType = ItemType.TRINKET;				break;

			case AcE_SEARCH_TYPE.HEALTH:	iType = ItemType.HEALTH_FOOD;			break;
			case AcE_SEARCH_TYPE.STAMINA:	iType = ItemType.STAMINA_FOOD;			break;

			case AcE_SEARCH_TYPE.ENHANCEMENT:iType = ItemType.ENHANCEMENT;			break;
			case AcE_SEARCH_TYPE.SPECIAL:	iType = ItemType.SPECIAL;				break;
			case AcE_SEARCH_TYPE.MATERIAL:	iType = ItemType.MATERIAL;				break;
		}
		_listSearchData.Clear();
		// The query result replaces the list, and the same list is handed to each slot in
		// SetSearchUI.
		_listSearchData = GameDB.item.FindItemsByTypes(MapType.LUMIA, iType, wType);

		// With no matches every slot and dot is hidden, and the page fields keep their earlier
		// values.
		if (_listSearchData.Count <= 0) {
			_listSearchItem.ForEach((AcUIL_Dictionary_ItemView_Item item) => {
				item.gameObject.SetActive(false);
			});
			_listDot.ForEach((AcUI_Dot item) => {
				item.gameObject.SetActive(false);
			});
			return;
		}

		// The slot pool is filled on first use; the slots are then reused for every page.
		if (SEARCH_MAX_COUNT > _listSearchItem.Count) {
			for (int i = 0; i < SEARCH_MAX_COUNT; i++) {
				var obj = GameObject.Instantiate(_goOrgSearchItem);
				obj.SetParent(_gridSearchItem.transform, AcUIUtill.AcE_InitializeType.ZeroPositionStays);
				obj.name = "SearchItem_" + _listSearchItem.Count;
				obj.SetActive(true);

				AcUIL_Dictionary_ItemView_Item item = obj.GetComponent<AcUIL_Dictionary_ItemView_Item>();
				item.Init();
				_listSearchItem.Add(item);
			}

			_gridSearchItem.Reposition();
		}

		// Float division so a partial page counts: 19 items give ceil(19 / 8.0) = 3 pages.
		_maxPage = Mathf.CeilToInt(_listSearchData.Count / (float)SEARCH_MAX_COUNT);
		if (_maxPage > _listDot.Count) {
			int createCount = _maxPage - _listDot.Count;
			for (int i = 0; i < createCount; i++) {
				AcUI_Dot dot = AcSingleton<AcUIManager>.Instance.CreateUI<AcUI_Dot>(_gridDot.gameObject.transform, "UI_Dot", true);
				// Dots are named 1, 2, 3 after their page number.
				dot.gameObject.name = (_listDot.Count + 1).ToString();
				_listDot.Add(dot);
			}
		}

		for (int i = 0; i < _listDot.Count; i++) {
			// Only the first _maxPage dots stay visible.
			_listDot[i].gameObject.SetActive(_maxPage > i);
		}
		_gridDot.Reposition();

		SetSearchUI(1);
	}

	/// <summary>
	/// Shows the given 1-based page; out-of-range pages are ignored and leave the current page
	/// unchanged.
	/// </summary>
	private void SetSearchUI(int page) {
		if ((page <= 0) || (page > _maxPage)) {
			return;
		}
		_curPage = page;

		var showSearchDatas = new List<ItemData>();
		// Takes items (page - 1) * 8 up to page * 8 - 1; on page 3 of 19 items that is 16 to 18,
		// so only three slots are filled.
		for (int i = (_curPage - 1) * SEARCH_MAX_COUNT; i < _curPage * SEARCH_MAX_COUNT; i++) {
			if (i >= _listSearchData.Count) {
				break;
			}
			showSearchDatas.Add(_listSearchData[i]);
		}

		for (int i = 0; i < _listSearchItem.Count; i++) {
			var guide = _listSearchItem[i];
			// Slots beyond this page's items are hidden.
			if (i >= showSearchDatas.Count) {
				guide.gameObject.SetActive(false);
				continue;
			}

			guide.gameObject.SetActive(true);
			guide.SetData(_listSearchData, showSearchDatas[i]);
		}

		// 점 활성화
		for (int i = 0; i < _listDot.Count; i++) {
			// Only visible dots are updated; the one at index _curPage - 1 is marked selected.
			if (_listDot[i].gameObject.activeSelf) {
				_listDot[i].Select((i + 1) == _curPage);
			}
		}
	}

	/// <summary>
	/// Each top-level tab passes its group's first value and Count marker as the range.
	/// </summary>
	public void OnClick_Tab_Normal() {
		SetSubTabUI(AcE_SEARCH_TYPE.ENHANCEMENT, AcE_SEARCH_TYPE.MiscellanyCount);
	}

	public void OnClick_Tab_Food() {
		SetSubTabUI(AcE_SEARCH_TYPE.HEALTH, AcE_SEARCH_TYPE.FoodCount);
	}

	public void OnClick_Tab_Armor() {
		SetSubTabUI(AcE_SEARCH_TYPE.HEAD, AcE_SEARCH_TYPE.ArmorCount);
	}

	public void OnClick_Tab_Weapon() {
		SetSubTabUI(AcE_SEARCH_TYPE.BLADE, AcE_SEARCH_TYPE.WeaponCount);
	}

	/// <summary>
	/// Stops at page 1; SetSearchUI also rejects out-of-range pages.
	/// </summary>
	public void OnClick_Btn_PageLeft() {
		int page = _curPage - 1;
		if (page <= 0) {
			return;
		}
		SetSearchUI(page);
	}

	/// <summary>
	/// Stops at the last page.
	/// </summary>
	public void OnClick_Btn_PageRigth() {
		int page = _curPage + 1;
		if (_maxPage < page) {
			return;
		}
		SetSearchUI(page);
	}
	#endregion
}
