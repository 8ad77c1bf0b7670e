/*
 * Manages the player's preset groups: up to five group tabs, each with an option panel, and eight
 * item slots. Start binds five pre-placed tab and option objects and creates the slot widgets.
 * _ChangePart then fetches the groups from the server and draws the tabs, the options and the
 * first group's items. The selection lives in _selectedGroupIndex and _selectedSlotIndex, and most
 * actions find the current group by comparing groupNum with _selectedGroupIndex. Every change goes
 * through NavPresetApi, and after a success _presetGroupList is assigned to p_presetGroups.
 */
using UnityEngine;
using System.Collections.Generic;
using BlackSurvival.Model;
using System;

public class AcUIL_ExperimentPart_Preset : AcUIPart
{
	private UITable _groupTabTable;
	private GameObject _addGroupBtnObj;

	/// <summary>
	/// Ties one tab object and its option panel to a NavPresetGroup. presetGroup stays null until
	/// UpdateGroupTabs assigns it, and UpdateOptionList relies on that null to hide the panels of
	/// unused tabs.
	/// </summary>
	class GroupTabInfo
	{
		public GameObject obj;
		public NavPresetGroup presetGroup;
		public GameObject optionObj;

		public void SetGroupName(string groupName)
		{
			// An empty name falls back to a default localized label, so the tab never shows blank.
			if (groupName.Length <= 0)
			{
				groupName = LocalizationDB.Dynamic("즐겨찾기");
			}

			// Both the selected and the unselected labels get the name, so it shows in either tab
			// state.
			AcSingleton<AcUIManager>.Instance.SetUILabel(obj, "Label_UnSelected", groupName, false);
			AcSingleton<AcUIManager>.Instance.SetUILabel(obj, "Label_Selected", groupName, false);
		}

		public void SetCallback(Action<NavPresetGroup> cb)
		{
			// The closure reads the presetGroup field when clicked, not when registered, so
			// reassigning the field changes which group the tab reports.
			AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_Experiment_Preset_Group, obj, obj.name, 
				() =>
			{
					cb(presetGroup);
			}, AcE_SOUND_FX_TYPE.UI_BTN);
		}

		public void SetEditCallback(Callback cb)
		{
			AcUIButton.EventClick(optionObj, "Btn_Edit", cb, AcE_SOUND_FX_TYPE.UI_BTN);
		}

		public void SetDeleteCallback(Action<NavPresetGroup> cb)
		{
			AcUIButton.EventClick(optionObj, "Btn_Delete", 
				() =>
				{
					cb(presetGroup);
				}, AcE_SOUND_FX_TYPE.UI_BTN);
		}
	}

	private List<GroupTabInfo> _groupTabInfoList = new List<GroupTabInfo>();

	private UIGrid _groupOptionGrid;

	private UIGrid _itemGrid;
	private List<AcUIL_Experiment_Preset_Item> _itemList = new List<AcUIL_Experiment_Preset_Item>();

	/// <summary>
	/// Limits how many groups can exist: the add-group button hides once the list reaches this
	/// count, and Start binds this many tab objects with a literal 5.
	/// </summary>
	private const int MAX_GROUP_COUNT = 5;
	private List<NavPresetGroup> _presetGroupList = new List<NavPresetGroup>();

	/// <summary>
	/// A tab click sets this to the group's position in _presetGroupList, while the lookups
	/// elsewhere compare it with groupNum, so the group at index i must have groupNum i.
	/// </summary>
	private int _selectedGroupIndex = 0;
	/// <summary>
	/// An index into _itemList set by SelectItem; SetData_SelectedItem writes to this slot.
	/// </summary>
	private int _selectedSlotIndex = 0;

	void Awake()
	{
		AcGameObject.FindComponent<UITable>(gameObject, "Table_Tab", ref _groupTabTable);
		_addGroupBtnObj = AcUIButton.EventClick(_groupTabTable.gameObject, "Btn_AddGroup", OnClick_Btn_PurchaseGroup);
		AcGameObject.FindComponent<UIGrid>(gameObject, "Grid_Options", ref _groupOptionGrid);
		AcGameObject.FindComponent<UIGrid>(gameObject, "Grid_Item", ref _itemGrid);
		AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_Info", "즐겨찾기설명내용");
	}

	void Start()
	{
		// Tabs are found by names with a two-digit suffix, e.g. i = 3 gives UIL_SmallTab_03. Only
		// the first tab and option panel start visible.
		for (int i = 1; i <= 5; ++i)
		{
			var newGroup = new GroupTabInfo();
			newGroup.obj = AcGameObject.FindChild(_groupTabTable.gameObject, "UIL_SmallTab_" + i.ToString("00"));
			newGroup.optionObj = AcGameObject.FindChild(_groupOptionGrid.gameObject, "UIL_Experiment_Preset_Group_Option_" + i.ToString("00"));
			_groupTabInfoList.Add(newGroup);
			if (i > 1)
			{
				newGroup.obj.SetActive(false);
				newGroup.optionObj.SetActive(false);
			}
		}

		// Eight slots; a preset's slotNum indexes straight into _itemList, so slot numbers must
		// stay within 0..7.
		int max = 8;
		for (int i = 0; i < max; ++i)
		{
			_itemList.Add(AcSingleton<AcUIManager>.Instance.CreateUI<AcUIL_Experiment_Preset_Item>(_itemGrid.transform, "UIL_Experiment_Preset_Item"));
		}
	}

	public override void _ChangePart()
	{
		RequestPresetGroups(() => 
			{
				// Nothing is drawn when there are no groups, since the steps below index
				// _presetGroupList[0].
				if (_presetGroupList.Count == 0)
				{
					//로딩에러
					return;
				}

				UpdateGroupTabs();
				UpdateOptionList();
				// The first group is drawn; _ClosePart resets _selectedGroupIndex to 0, so the tab
				// highlight and the items match when the part reopens.
				UpdateItemList(_presetGroupList[0].presets);
			});
	}

	public override void _ClosePart()
	{
		_selectedGroupIndex = 0;
		_selectedSlotIndex = 0;
	}

	public override bool _OnBack()
	{
		return false;
	}

	private void RequestPresetGroups(System.Action callback = null)
	{
		NavPresetApi.RequestList(res=>
			{
				// The whole list is replaced by the server's list, so group objects held from the
				// previous list are no longer in _presetGroupList.
				_presetGroupList = res.navPresetGroups;
				AcSingleton<AcPlayerInfo>.Instance.p_presetGroups = _presetGroupList;
				if(callback != null)
					callback();
			});
	}

	private void UpdateGroupTabs()
	{
		for (int idx = 0; idx < _presetGroupList.Count; idx++)
		{
			_groupTabInfoList[idx].obj.SetActive(true);
			_groupTabInfoList[idx].presetGroup = _presetGroupList[idx];
			_groupTabInfoList[idx].SetGroupName(_presetGroupList[idx].groupName);
			_groupTabInfoList[idx].SetCallback(OnClick_Tab_Group);
			_groupTabInfoList[idx].SetEditCallback(OnClick_Btn_GroupOption_Edit);
			_groupTabInfoList[idx].SetDeleteCallback(OnClick_Btn_GroupOption_Delete);
			// Each tab is moved to the front in turn, so after the loop the last group's tab comes
			// first; the add button is then moved in front of them all.
			_groupTabInfoList[idx].obj.transform.SetAsFirstSibling();
		}

		_addGroupBtnObj.transform.SetAsFirstSibling();
		// With 4 groups the button shows; with 5 it hides.
		_addGroupBtnObj.SetActive(_presetGroupList.Count < MAX_GROUP_COUNT);
		_groupTabTable.Reposition();

		// Highlights the tab whose name matches the selection, e.g. index 0 gives UIL_SmallTab_01.
		AcUITabButton.ActiveTabButtonUI(AcE_TOOGLE_GROUP.L_Experiment_Preset_Group, "UIL_SmallTab_" + (_selectedGroupIndex + 1).ToString("00"));
	}

	private void UpdateOptionList()
	{
		_groupTabInfoList.ForEach(x =>
			{
				if (x.presetGroup == null)
				{
					x.optionObj.SetActive(false);
					return;
				}

				// Only the option panel of the group whose groupNum equals the selected index is
				// shown.
				x.optionObj.SetActive(x.presetGroup.groupNum == _selectedGroupIndex);
			});
	}

	/// <summary>
	/// Empties every slot of the selected group on the server, then clears the local presets and
	/// redraws the slots.
	/// </summary>
	private void RequestPresertGroupReset()
	{
		var presetGroup = _presetGroupList.Find(x => x.groupNum == _selectedGroupIndex);
		if (presetGroup != null)
		{
			NavPresetApi.RequestResetGroup(presetGroup, res =>
				{
					presetGroup.presets.Clear();
					UpdateItemList(presetGroup.presets);
					AcSingleton<AcPlayerInfo>.Instance.p_presetGroups = _presetGroupList;
				});
		}
	}

	private void UpdateItemList(List<NavPreset> presets, bool isDeleteItem = false)
	{
		if (presets == null)
		{
			return;
		}

		// Every slot is cleared first, so slots without a preset show empty.
		_itemList.ForEach(x =>
			{
				x.SetData(null);
			});
		for (int idx = 0; idx < presets.Count; ++idx)
		{
			// An item code of 0 marks an empty slot. A nonzero code missing from GameDB.item stops
			// the redraw and, after the message box, resets the whole group on the server.
			// isDeleteItem skips this check, so a redraw after a deletion cannot start a reset.
			ItemData itemData = presets[idx].item == 0 ? null : GameDB.item.Find(presets[idx].item);
			if (itemData == null && presets[idx].item != 0 && !isDeleteItem)
			{
				AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("아이템이 존재하지 않아 즐겨찾기 페이지를 초기화합니다.", "알림", AcE_MESSAGE_BOX_TYPE.ERROR_OK,
					type =>
					{
						RequestPresertGroupReset();
					});
				return;
			}

			_itemList[presets[idx].slotNum].SetData(GameDB.item.Find(presets[idx].item));
		}
	}

	public void SelectItem(AcUIL_Experiment_Preset_Item item)
	{
		// IndexOf gives -1 for a widget that is not in _itemList.
		_selectedSlotIndex = _itemList.IndexOf(item);
	}

	public void DeleteItem(AcUIL_Experiment_Preset_Item item)
	{
		var itemIndex = _itemList.IndexOf(item);
		var presetGroup = _presetGroupList.Find(x => x.groupNum == _selectedGroupIndex);
		var preset = presetGroup.presets.Find(x => x.slotNum == itemIndex);
		if (preset != null)
		{
			// The item is zeroed on the local preset before the request, so the request carries
			// the empty value.
			preset.item = 0;
			NavPresetApi.RequestChangePresetItem(preset, res =>
					{
						//내부 프리셋 그룹의 아이템을 변경하지 않고 서버에서 받아오기
						RequestPresetGroups(() =>
							{
								UpdateItemList(presetGroup.presets, true);
							});
					});
		}
	}

	public void SetData_SelectedItem(ItemData itemData, Action callback = null)
	{
		// A new preset is built when the selected slot has none yet; an existing preset is edited
		// in place, so the local group already holds the new item.
		NavPreset preset = new NavPreset();
		var presetGroup = _presetGroupList.Find(x => x.groupNum == _selectedGroupIndex);
		if (presetGroup.presets != null && presetGroup.presets.Exists(x => x.slotNum == _selectedSlotIndex))
		{
			preset = presetGroup.presets.Find(x => x.slotNum == _selectedSlotIndex);
		}
		else
		{
			preset.presetId = 0;	//null일 수도 있으니 일단 0으로 셋팅
			preset.slotNum = _selectedSlotIndex;
			preset.groupId = presetGroup.groupId;
		}

		preset.item = itemData.code;

		NavPresetApi.RequestChangePresetItem(preset, res =>
			{
				// The group is looked up again inside the response, and the preset is added only
				// when the slot still has none; this avoids a duplicate when an existing preset
				// was edited.
				var presetGroup2 = _presetGroupList.Find(x => x.groupNum == _selectedGroupIndex);
				if (presetGroup2.presets.Find(x => x.slotNum == _selectedSlotIndex) == null)
				{
					presetGroup2.presets.Add(preset);
				}
				_itemList[_selectedSlotIndex].SetData(itemData);

				if (callback != null)
					callback();
			});
	}

	private void PurchaseGroup(string groupName)
	{
		// On success, the new group is appended, the tabs are rebuilt so it appears, and the
		// navigation bar's goods are refreshed after the purchase.
		NavPresetApi.RequestAddGroup(groupName, res =>
			{
				_presetGroupList.Add(res.navPresetGroup);

				AcSingleton<AcPlayerInfo>.Instance.p_presetGroups = _presetGroupList;

				UpdateGroupTabs();

				AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("상품 구매 성공");
				AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyNaviBar.GoodsListRefresh();
			});
	}

	private void FailPurchaseGroup(AcE_MESSAGE_BOX_CONFIRM_TYPE type)
	{
		// Confirming the error dialog reopens the purchase prompt; any other result ends the flow.
		if (type == AcE_MESSAGE_BOX_CONFIRM_TYPE.ERROR_OK)
		{
			OnClick_Btn_PurchaseGroup();
		}
	}

	private void OnClick_Btn_PurchaseGroup()
	{
		if (AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.IsWaiting(true))
		{
			return;
		}

		// The product code depends on the current group count, so each further group is its own
		// product; with 2 groups the code is NPE002.
		var code = string.Format("NPE00{0}", _presetGroupList.Count);
		var product = GameDB.product.Find(code);
		if (product == null)
		{
			AcLogger.LogError("[OnClick_Btn_PurchaseGroup] product is null <product id : {0}>", code);
			return;
		}

		AcSingleton<AcUIManager>.Instance.p_messageBox_input_purchase.ShowMessage(new AcMessageBoxInfo_Input_Purchase
			{
				message = LocalizationDB.Dynamic("즐겨찾기 제목을 입력해주세요."),
				textOK = product.price.ToString(),
				type = AcE_MESSAGE_BOX_TYPE.OK,
				handler = FailPurchaseGroup,
				keyboardType = UIInput.KeyboardType.Default,
				onChangeCallback = PurchaseGroup,
				purchaseMethod = PurchaseMethod.GOLD,
				price = (int)product.price
			});
	}

	private void OnClick_Tab_Group(NavPresetGroup presetGroup)
	{
		if (presetGroup == null)
		{
			return;
		}

		// The selection becomes the group's position in the list, not its groupNum.
		_selectedGroupIndex = _presetGroupList.IndexOf(presetGroup);

		UpdateOptionList();
		UpdateItemList(presetGroup.presets);
	}

	private void EditGroupName(string groupName)
	{
		var presetGroup = _presetGroupList.Find(x => x.groupNum == _selectedGroupIndex);
		if (presetGroup == null)
		{
			return;
		}
		// The name is changed on the local object before the request is sent.
		presetGroup.groupName = groupName;

		NavPresetApi.RequestChangeGroupName(presetGroup, res =>
			{
				AcSingleton<AcPlayerInfo>.Instance.p_presetGroups = _presetGroupList;
				UpdateGroupTabs();
				AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("즐겨찾기 이름이 변경되었습니다.");
			});
	}

	private void FailEditGroupName(AcE_MESSAGE_BOX_CONFIRM_TYPE type)
	{
		if (type == AcE_MESSAGE_BOX_CONFIRM_TYPE.ERROR_OK)
		{
			OnClick_Btn_GroupOption_Edit();
		}
	}

	private void OnClick_Btn_GroupOption_Edit()
	{
		// Unlike the purchase and delete paths, this one passes false to IsWaiting and shows the
		// blocking popup itself.
		if (AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.IsWaiting(false))
		{
			AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.ShowBlockingPopUp(null);
			return;
		}

		AcSingleton<AcUIManager>.Instance.p_messageBox_input.ShowMessage(new AcMessageBoxInfo_Input
			{
				message = LocalizationDB.Dynamic("즐겨찾기 제목을 입력해주세요."),
				textOK = "확인",
				type = AcE_MESSAGE_BOX_TYPE.OK,
				handler = FailEditGroupName,
				keyboardType = UIInput.KeyboardType.Default,
				onChangeCallback = EditGroupName,
			});
	}

	private void OnClick_Btn_GroupOption_Delete(NavPresetGroup presetGroup)
	{
		if (AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.IsWaiting(true))
		{
			return;
		}

		// Only an OK answer resets anything, and the reset acts on the group at
		// _selectedGroupIndex through RequestPresertGroupReset.
		AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("즐겨찾기에 등록된 아이템을 모두 비우시겠습니까?", AcE_MESSAGE_BOX_TYPE.OK_CANCEL,
			type =>
			{
				if (type == AcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
				{
					RequestPresertGroupReset();
				}
			});
	}
}
