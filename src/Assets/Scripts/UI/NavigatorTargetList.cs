/*
 * Drives an in-game item search panel with two pages: a dictionary that filters catalogue items by
 * category and weapon sub type into 8-slot pages, and a preset page that shows the player's saved
 * item groups. Category toggles and buttons feed ToggleCheckBox, which sets the type filters.
 * UpdateUI then rebuilds targetItemList and the page count, and UpdateSearchListPage fills the
 * slots for the current page. Every filled slot is marked with whether it can be made from owned
 * items and map drops, and whether a needed base material has no drop data. Picking a usable slot
 * passes its item code to the tree navigator, and SetItemPage goes the other way, moving filters
 * and page to a given item.
 */
using UnityEngine;
using BlackSurvival.Model;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// 네비게이션 타겟 슬롯 리스트 스크립트 <br /> 아이템 타겟에 대한 정보가 슬롯에 표시 되며<br/> 슬롯에 제작 가능 여부, 랜덤 드랍 여부가 표시 된다.
/// </summary>
public class NavigatorTargetList : MonoBehaviour {
    /// <summary>
    /// Caps the page count the pagination expects, though Awake looks up one more page icon than
    /// this (maxPageCount + 1 circles).
    /// </summary>
    private const int maxPageCount = 8;
    private const int maxItemCountPerPage = 8;
    /// <summary>
    /// The filtered dictionary list that paging indexes into; replaced by each UpdateUI call.
    /// </summary>
    private List<ItemData> targetItemList;
    /// <summary>
    /// The 8 dictionary slots built in Awake; slot i shows targetItemList[i + 8 * currentPage].
    /// </summary>
    private NaviTargetItem[] items;
    private Transform pageIconParent;
    private GameObject[] pageIcon;
    private UISprite[] pageIconSpite;
    /// <summary>
    /// Number of pages for targetItemList, at least 1: it starts at 1 and is only recomputed when
    /// the list is non-empty.
    /// </summary>
    private int maxPage;
    /// <summary>
    /// Zero-based page index, kept within 0..maxPage-1 by UpdateSearchListPage.
    /// </summary>
    private int currentPage;

    /// <summary>
    /// The four category panels (weapon, armor, food, miscellany) in the order OnClickItemType and
    /// SetItemPage index them.
    /// </summary>
    private GameObject[] itemTypes;
    /// <summary>
    /// selectedItemType and selectedSubItemType together form the dictionary filter passed to
    /// GameDB.item.FindItemsByTypes; ToggleCheckBox resets both to NONE before setting one of them.
    /// </summary>
    private ItemType selectedItemType;
    private AcE_WEAPON_TYPE selectedSubItemType;
    public GameObject pageLeft;
    public GameObject pageRight;
    public UISprite dictionaryButton;
    public UISprite presetButton;
    public UISprite dictionarySprite;
    public UISprite presetSprite;
    public UILabel emptyPreset;
    public GameObject dictionaryPage;
    public GameObject presetPage;

    public GameObject unableToUseDesc;
    /// <summary>
    /// Code of the item marked with the selected icon in both slot lists; Common.NothingValue means
    /// none.
    /// </summary>
    private int selectedItemCode = Common.NothingValue;
    /// <summary>
    /// Weapon sub type toggles keyed by the number in their child name, so SetWeaponToggle can
    /// compare a key with an (int) weapon type.
    /// </summary>
    private Dictionary<int, UIToggle> weaponToggles;
    /// <summary>
    /// Preset groups, looked up by groupNum rather than list position; stays null in tutorial or
    /// scenario play and until the list request succeeds.
    /// </summary>
    private List<NavPresetGroup> presetGroups;
    public List<GameObject> groupTabs;
    public List<UILabel> groupNames;
    private List<NaviTargetItem> presetItems;
    /// <summary>
    /// groupNum of the shown preset group, also the index of the highlighted tab.
    /// </summary>
    private int selectedGroupIndex;
    /// <summary>
    /// Sprite depths for the type buttons: the active one is drawn at 502, in front of the other at
    /// 501.
    /// </summary>
    private const int frontDepth = 502;
    private const int backDepth = 501;
    public TouchGesture.GestureSettings GestureSetting;
    private TouchGesture touch;
    /// <summary>
    /// Set for 0.2 seconds by BlockToggleStartEvent so OnClickItemSubType ignores toggle events
    /// raised while SetItemPage sets the toggles itself.
    /// </summary>
    private bool isBlockingToggleEvent = false;

    /// <summary>
    /// Resolves every slot, page icon, category panel and weapon toggle by child path, so the
    /// prefab must contain these exact names or Find returns null and the chained calls throw.
    /// </summary>
    void Awake()
    {
        items = new NaviTargetItem[maxItemCountPerPage];
        targetItemList = new List<ItemData>();
        presetItems = new List<NaviTargetItem>();
        string name;

        for (int i = 0; i < items.Length; i++)
        {
            // Slot names are 1-based and two-digit, e.g. i = 0 gives "SearchItem_01".
            name = string.Format("Dictionary/items/list/grid/SearchItem_{0:00}", i + 1);
            items[i] = new NaviTargetItem(transform.Find(name));
            name = string.Format("Preset/list/grid/SearchItem_{0:00}", i + 1);
            presetItems.Add(new NaviTargetItem(transform.Find(name)));
        }

        pageIconParent = transform.Find("Dictionary/items/list/pages");

        pageIcon = new GameObject[maxPageCount + 1];

        for (int i = 0; i < pageIcon.Length; i++)
        {
            name = string.Format("Dictionary/items/list/pages/Circle_{0:00}", i + 1);
            pageIcon[i] = transform.Find(name).gameObject;
        }

        pageIconSpite = new UISprite[pageIcon.Length];

        for (int i = 0; i < pageIcon.Length; i++)
        {
            pageIconSpite[i] = pageIcon[i].GetComponent<UISprite>();
        }

        maxPage = 1;
        currentPage = 0;

        itemTypes = new GameObject[4];
        itemTypes[0] = transform.Find("Dictionary/items/check_itemSubType/check_weapon").gameObject;
        itemTypes[1] = transform.Find("Dictionary/items/check_itemSubType/check_armor").gameObject;
        itemTypes[2] = transform.Find("Dictionary/items/check_itemSubType/check_food").gameObject;
        itemTypes[3] = transform.Find("Dictionary/items/check_itemSubType/check_miscellany").gameObject;

        weaponToggles = new Dictionary<int, UIToggle>();
        weaponToggles.Add(1, itemTypes[0].transform.Find("Check_Weapon_1/Collider").gameObject.GetComponent<UIToggle>());
        weaponToggles.Add(6, itemTypes[0].transform.Find("Check_Weapon_6/Collider").gameObject.GetComponent<UIToggle>());
        weaponToggles.Add(4, itemTypes[0].transform.Find("Check_Weapon_4/Collider").gameObject.GetComponent<UIToggle>());
        weaponToggles.Add(8, itemTypes[0].transform.Find("Check_Weapon_8/Collider").gameObject.GetComponent<UIToggle>());
        weaponToggles.Add(5, itemTypes[0].transform.Find("Check_Weapon_5/Collider").gameObject.GetComponent<UIToggle>());
        weaponToggles.Add(2, itemTypes[0].transform.Find("Check_Weapon_2/Collider").gameObject.GetComponent<UIToggle>());
        weaponToggles.Add(7, itemTypes[0].transform.Find("Check_Weapon_7/Collider").gameObject.GetComponent<UIToggle>());
        weaponToggles.Add(12, itemTypes[0].transform.Find("Check_Weapon_12/Collider").gameObject.GetComponent<UIToggle>());

        // Tutorial and scenario play only offer the dictionary; presetGroups is left null there,
        // which makes SetTypeButton skip the preset refresh.
        if (AcSingleton<AcTutorialManager>.Instance.isTutorial || Ingame.inst.game.PlayMode == PlayMode.SCENARIO)
        {
            presetButton.gameObject.SetActive(false);
            presetPage.SetActive(false);

            dictionaryButton.gameObject.SetActive(true);
            dictionaryButton.GrayScale(false);
            dictionaryPage.SetActive(true);
        }
        else
        {
            presetButton.GrayScale(false);
            presetPage.SetActive(true);

            dictionaryButton.GrayScale(true);
            dictionaryPage.SetActive(false);

            // Uses the cached groups if the player info already has them; otherwise requests them
            // and runs InitPreset from the callback. On error it only logs, so the preset page
            // stays as built.
            presetGroups = AcSingleton<AcPlayerInfo>.Instance.p_presetGroups;
            if (presetGroups == null)
            {
                RequestDelegate.request(NavPresetApi.list(), delegate (RequestDelegateError err, NavPresetApi.listResult res)
                {
                    if (err != null)
                    {
                        AcLogger.LogError(err.message);
                        return;
                    }

                    presetGroups = res.navPresetGroups;
                    InitPreset();
                });
            }
            else
            {
                InitPreset();
            }
        }

        // The note about items that can't be used is shown only on the SEOUL map.
        if (Ingame.inst.game.GetMapType == MapType.SEOUL)
        {
            unableToUseDesc.SetActive(true);
        }
        else
        {
            unableToUseDesc.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the first group (groupNum 0) after presets load. It falls back to the dictionary page
    /// when there are no groups or the first group has no presets. If no group has groupNum 0 it
    /// logs and leaves the tabs untouched.
    /// </summary>
    private void InitPreset()
    {
        selectedGroupIndex = 0;
        if (presetGroups == null)
        {
            SetTypeButton("dictionary");
            return;
        }

        List<NavPreset> presets = GetGroupPresets(selectedGroupIndex);
        if (presets == null)
        {
            AcLogger.LogError("[NavigatorTargetList.InitPreset] presets is null");
            return;
        }

        UpdateItemList(presetItems, presets);
        UpdateGroupList(groupTabs, presetGroups);

        if (presets.Count == 0)
        {
            SetTypeButton("dictionary");
        }
    }

    /// <summary>
    /// Fills preset slots by slot number: slot i shows the preset whose slotNum equals i, so
    /// presets may be sparse or unordered. Empty slots are cleared but kept at alpha 1, so they
    /// stay visible as blank boxes, unlike empty dictionary slots.
    /// </summary>
    private void UpdateItemList(List<NaviTargetItem> itemList, List<NavPreset> presets)
    {
        if (itemList == null)
        {
            AcLogger.LogError("[NavigatorTargetList.UpdateItemList] itemList is null");
            return;
        }

        if (presets == null)
        {
            AcLogger.LogError("[NavigatorTargetList.UpdateItemList] presets is null");
            return;
        }

        // With no presets at all, the empty label is shown and every slot object is hidden instead
        // of being filled.
        bool isEmpty = presets.Count == 0 ? true : false;
        emptyPreset.enabled = isEmpty;
        foreach (NaviTargetItem item in itemList) {
            item.Parent.SetActive(!isEmpty);
        }

        for (int i = 0; i < itemList.Count; i++)
        {
            if (presets.Exists(x => x.slotNum == i))
            {
                int itemCode = presets.Find(x => x.slotNum == i).item;
                // A preset holding Common.NothingValue, or a code GameDB can't resolve, is treated
                // like an empty slot.
                ItemData item = itemCode == Common.NothingValue ? null : GameDB.item.Find(itemCode);
                if (item != null)
                {
                    bool isSelected = selectedItemCode == itemCode;
                    // Owned items and the material tree are rebuilt for every filled slot, so a
                    // refresh reflects the current inventory and equipment.
                    List<FieldItem> haveItems = GetHaveItems(); // 가지고 있는 목록
                    List<NavigatorMaterialData> materials = item.GetTotalMaterials(0, Ingame.inst.game.GetMapType); // 필요한 재료들
                    itemList[i].SetupInfo(item, isSelected, IsMakeable(item, materials, haveItems), IsRandomDrop(materials));
                    // Runs after SetupInfo. On slots that have an unableToUse child it shows that
                    // marker for items unusable on this map and hides the random-drop and
                    // not-makeable markers that SetupInfo just set.
                    itemList[i].SetActiveRandomIcon(!CheckUsableItem(Ingame.inst.game.GetMapType, itemCode));
                }
                else
                {
                    itemList[i].SetupInfo(null, false, false, false);
                    itemList[i].SetWidgetAlpha(1);
                }
            }
            else
            {
                itemList[i].SetupInfo(null, false, false, false);
                itemList[i].SetWidgetAlpha(1);
            }
        }
    }

    /// <summary>
    /// A tab is shown only when its index is below the number of groups, and every tab except
    /// selectedGroupIndex is grayed. Its label comes from the group whose groupNum equals the tab
    /// index; a blank name falls back to a localized default.
    /// </summary>
    private void UpdateGroupList(List<GameObject> groupTabs, List<NavPresetGroup> presetGroups)
    {
        if (groupTabs == null)
        {
            AcLogger.LogError("[NavigatorTargetList.UpdateGroupList] groupTabs is null");
            return;
        }

        if (presetGroups == null)
        {
            AcLogger.LogError("[NavigatorTargetList.UpdateGroupList] presetGroups is null");
            return;
        }

        for (int i = 0; i < groupTabs.Count; i++)
        {
            bool isExist = (i < presetGroups.Count) ? true : false;
            groupTabs[i].SetActive(isExist);
            
            // The value is true for tabs that are not selected, which is what GrayScale expects.
            bool isSelected = (i == selectedGroupIndex) ? false : true;
            groupTabs[i].GetComponent<UISprite>().GrayScale(isSelected);

            if (presetGroups.Exists(x => x.groupNum == i))
            {
                string text = presetGroups.Find(x => x.groupNum == i).groupName;
                groupNames[i].text = text.Length <= 0 ? LocalizationDB.Dynamic("즐겨찾기") : (groupNames[i].text = text);
            }
        }
    }

    /// <summary>
    /// The button's optionNumber is taken as a groupNum. An unknown number logs and returns, but
    /// selectedGroupIndex has already changed.
    /// </summary>
    public void OnClickGroupTab(ButtonProperty property)
    {
        selectedGroupIndex = property.optionNumber;
        List<NavPreset> presets = GetGroupPresets(selectedGroupIndex);
        if (presets == null)
        {
            AcLogger.LogError("[NavigatorTargetList.OnClickGroupTab] presets is null");
            return;
        }

        UpdateItemList(presetItems, presets);
        UpdateGroupList(groupTabs, presetGroups);
    }

    /// <summary>
    /// Each time the panel opens, the weapon filter is reset to the equipped weapon's category and
    /// the dictionary is rebuilt with it. Horizontal swipes are bound to page changes, and the back
    /// key is set to close the panel.
    /// </summary>
    void OnEnable()
    {
        AcSingleton<AcPlayerInfo>.Instance.BackKeyStatusInScence = BackKeyStatus.CLOSE;

        // Reuses an existing TouchGesture component, or adds one on the first enable.
        if (touch == null)
        {
            if (GetComponent<TouchGesture>() != null)
                touch = gameObject.GetComponent<TouchGesture>();
            else
                touch = gameObject.AddComponent<TouchGesture>();
        }

        selectedSubItemType = Ingame.inst.player.GetEquipedWeaponCategory();
        SetWeaponToggle((int)selectedSubItemType);

        UpdateIconState();

        GestureSetting.maxSwipeTime = 3;
        // The first callback moves to the next page and the second to the previous one; both clamp
        // at the ends.
        StartCoroutine(touch.CheckHorizontalSwipes(() => SearchNextPage(), () => SearchBeforePage()));
    }

    void OnDisable()
    {
        // Stops by string name, which only works because SetItemPage starts it by name. Clearing
        // the flag keeps toggles from staying blocked on the next open.
        StopCoroutine("BlockToggleStartEvent"); // OnEnable -> OnDisable 개체 토글 처리되면서 실행될수 있어서 중간에 코루틴을 종료함.
        isBlockingToggleEvent = false;

        AcSingleton<AcPlayerInfo>.Instance.BackKeyStatusInScence = BackKeyStatus.NONE;
    }

    public void OnClickTypeButton(ButtonProperty property)
    {
        SetTypeButton(property.optionText);
    }

    /// <summary>
    /// Only "preset" selects the preset page; any other text selects the dictionary. The active
    /// button is brought to the front depth at full scale, the other is drawn behind at 90% height
    /// and grayed.
    /// </summary>
    private void SetTypeButton(string property)
    {
        bool isPresetType = property == "preset" ? true : false;

        if (isPresetType)
        {
            presetSprite.depth = frontDepth;
            dictionarySprite.depth = backDepth;
            presetButton.transform.localScale = Vector3.one;
            dictionaryButton.transform.localScale = new Vector3(1f, 0.9f, 1f);
        }
        else
        {
            presetSprite.depth = backDepth;
            dictionarySprite.depth = frontDepth;
            presetButton.transform.localScale = new Vector3(1f, 0.9f, 1f);
            dictionaryButton.transform.localScale = Vector3.one;
        }

        presetButton.GrayScale(!isPresetType);
        presetPage.SetActive(isPresetType);

        dictionaryButton.GrayScale(isPresetType);
        dictionaryPage.SetActive(!isPresetType);

        // Refreshes the preset slots only once groups exist, so selection markers match
        // selectedItemCode when switching back.
        if (presetGroups != null)
        {
            List<NavPreset> presets = GetGroupPresets(selectedGroupIndex);
            if (presets == null)
            {
                AcLogger.LogError("[NavigatorTargetList.OnClickTypeButton] presets is null");
                return;
            }

            UpdateItemList(presetItems, presets);
        }
    }

    /// <summary>
    /// Turns on only the toggle whose key matches weaponType and turns off the rest, passing true
    /// as the second argument of Set each time. A type with no key leaves every toggle off.
    /// </summary>
    private void SetWeaponToggle(int weaponType)
    {
        foreach (var toggle in weaponToggles)
        {
            if (toggle.Key == weaponType)
            {
                toggle.Value.Set(true, true);
            }
            else
            {
                toggle.Value.Set(false, true);
            }
        }
    }

    public void UpdateIconState()
    {
        UpdateUI(GetItemList());
    }

    /// <summary>
    /// Builds the list in a fixed order: bullets first when the sub type is GUN, arrows first for
    /// BOW, then the typed items for the current map. Page and slot numbers depend on this order.
    /// </summary>
    private List<ItemData> GetItemList() {
        List<ItemData> itemList = new List<ItemData>();
        if (selectedSubItemType == AcE_WEAPON_TYPE.GUN) {
            itemList.AddRange(GameDB.item.FindLoadableItem(LoadableType.BULLET));
        }
        if (selectedSubItemType == AcE_WEAPON_TYPE.BOW) {
            itemList.AddRange(GameDB.item.FindLoadableItem(LoadableType.ARROW));
        }

        itemList.AddRange(GameDB.item.FindItemsByTypes(Ingame.inst.game.GetMapType, selectedItemType, selectedSubItemType));
        return itemList;
    }

    public void SetSelectedItem(int itemCode)
    {
        selectedItemCode = itemCode;
    }

    /// <summary>
    /// 리소스만 메모리에서 지워야 하는 경우 호출
    /// </summary>
    private void OnClearTextureRf()
    {
        if (items.Length > 0)
        {
            for (int i = 0; i < items.Length; ++i)
            {
                items[i].ClearItem();
            }
        }
    }

    // 타입 버튼 클릭시
    public void ToggleCheckBox(string _Name)
    {
        string[] split = _Name.Split('_');

        int intFind = 0;
        int.TryParse(split[2], out intFind);

        selectedItemType = ItemType.NONE;
        selectedSubItemType = AcE_WEAPON_TYPE.NONE;
        currentPage = 0;

        switch (split[1])
        {
            case "Weapon":
                // Weapon number 12 is the trap toggle, so it sets the item type instead of a
                // weapon sub type; e.g. "Check_Weapon_12" yields ItemType.TRAP with sub type NONE.
                if (intFind == 12)
                    selectedItemType = ItemType.TRAP;
                else
                    selectedSubItemType = (AcE_WEAPON_TYPE)intFind;
                break;
            case "Armor":
                selectedItemType = (ItemType)intFind;
                break;
            case "Food":
                selectedItemType = (ItemType)intFind;
                break;
            case "Miscellany":
                selectedItemType = (ItemType)intFind;
                break;
        }

        UpdateUI(GetItemList());
    }

    /// <summary>
    /// Stores the list, derives the page count and page icons, then shows the current page. An
    /// empty list keeps the previous maxPage and icons, and every slot is cleared because
    /// targetItemList is empty.
    /// </summary>
    private void UpdateUI(List<ItemData> items)
    {
        targetItemList = items;

        if (items.Count > 0)
        {
            // Ceiling division: 17 items give 17 / 8 = 2, and the remainder 1 makes it 3 pages; 16
            // items give exactly 2.
            maxPage = items.Count / maxItemCountPerPage;
            if (items.Count % maxItemCountPerPage != 0)
                maxPage++;

            for (int i = 0; i < pageIcon.Length; i++)
            {
                if (maxPage <= i)
                {
                    pageIcon[i].SetActive(false);
                }
                else
                {
                    pageIcon[i].SetActive(true);
                }
            }

            UpdateSearchListPage(currentPage, maxPage);
            // Re-lays out only the visible circles, then pins the row to a fixed position.
            pageIconParent.GetComponent<UIGrid>().Reposition();
            pageIconParent.localPosition = new Vector2(554.0f, -270.6f);
        }
        else
        {
            UpdateSearchListPage(currentPage, maxPage);
        }
    }

    public void SearchNextPage()
    {
        UpdateSearchListPage(currentPage + 1, maxPage);
    }

    public void SearchBeforePage()
    {
        UpdateSearchListPage(currentPage - 1, maxPage);
    }

    /// <summary>
    /// Clamps the low end first, then the high end, so page ends within 0..maxPage-1 (maxPage is
    /// never below 1). E.g. a next-page swipe on page 2 of 3 asks for 3 and stays at 2. Then it
    /// updates arrows and page icons, and fills the 8 slots from targetItemList.
    /// </summary>
    private void UpdateSearchListPage(int page, int maxPage)
    {
        if (page < 0)
            page = 0;

        if (maxPage <= page)
            page = maxPage - 1;

        SetActiveArrow(page, maxPage);

        currentPage = page;

        for (int i = 0; i < pageIconSpite.Length; i++)
        {
            // The current page's circle uses the larger 18x18 sprite; the others use 16x16.
            if (i == currentPage)
            {
                pageIconSpite[i].spriteName = "Ingame_Create_Search_Icon_Page_02";
                pageIconSpite[i].SetDimensions(18, 18);
            }
            else
            {
                pageIconSpite[i].spriteName = "Ingame_Create_Search_Box";
                pageIconSpite[i].SetDimensions(16, 16);
            }
        }

        for (int i = 0; i < maxItemCountPerPage; i++)
        {
            // The global index is slot + 8 * page; e.g. page 2, slot 3 reads entry 19.
            if (i + maxItemCountPerPage * currentPage < targetItemList.Count)
            {
                ItemData item = targetItemList[i + maxItemCountPerPage * currentPage];
                bool isSelected = selectedItemCode == item.code;
                List<FieldItem> haveItems = GetHaveItems(); // 가지고 있는 목록
                List<NavigatorMaterialData> materials = item.GetTotalMaterials(0, Ingame.inst.game.GetMapType); // 필요한 재료들
                items[i].SetupInfo(item, isSelected, IsMakeable(item, materials, haveItems), IsRandomDrop(materials));
            }
            else
                items[i].SetupInfo(null, false, true, true);
        }
    }

    /// <summary>
    /// Combines equipped items and inventory; IsMakeable only checks item codes, not counts.
    /// </summary>
    private List<FieldItem> GetHaveItems()
    {
        List<FieldItem> haveItems = new List<FieldItem>();
        haveItems.AddRange(Ingame.inst.player.equipments.GetAllItems());
        haveItems.AddRange(Ingame.inst.player.inventory.FieldItems);

        return haveItems;
    }

    // 인벤토리 & 장비칸에 해당 아이템이 (갯수 상관없이) 있는 경우 제작가능한 여부 확인
    private bool IsMakeable(ItemData item, List<NavigatorMaterialData> materials, List<FieldItem> haveItems)
    {
        if (item.mapType != MapType.ALL && item.mapType != Ingame.inst.game.GetMapType)
        {
            return false;
        }

        if (!item.IsExsitMaterial(Ingame.inst.game.GetMapType)) // 재료가 없는 경우 아이템 드랍 가능여부로만 판단한다.
        {
            List<NavigatorMaterialData> me = new List<NavigatorMaterialData>();
            me.Add(new NavigatorMaterialData
            {
                isLeft = false,
                item = item,
                targetItem = item,
                TreeGrade = 0
            });
            return IsDropable(me);
        }
        else
        {
            // 이미 가지고 있는 목록 빼기
            List<NavigatorMaterialData> leftMaterials = new List<NavigatorMaterialData>();
            for (int i = 0; i < materials.Count; i++)
            {
                if (haveItems.Exists(x => x.ItemData.code == materials[i].item.code) == false // 가지고 있지 않은 경우
                    && materials[i].item.IsExsitMaterial(Ingame.inst.game.GetMapType) == false) // 더 이상 재료가 없는 기초 재료인 경우
                {
                    leftMaterials.Add(materials[i]);
                }            
            }

            // 빌드 & 드랍이 가능한지 체크
            return IsDropable(leftMaterials);
        }
    }

    // 재료들을 맵에서 만들거나 주울수 있는지 여부
    private bool IsDropable(List<NavigatorMaterialData> items)
    {
        for (int i = 0; i < items.Count; i++)
        {
            Dictionary<int, FieldStatus> haveFields = Ingame.inst.game.GetPlacedFields(Ingame.inst.game.GetMapType, items[i].item); // 해당 맵에서 만들 수 있는 재료?
            if (haveFields != null)
            {
                int banCount = 0;
                foreach (KeyValuePair<int, FieldStatus> field in haveFields)
                {
                    if (field.Value == FieldStatus.Ban)
                    {
                        if (Ingame.inst.game.IsForeverRestriction(field.Key))
                        {
                            banCount++;
                        }
                    }
                }

                // 재료를 아예 만들수 없는 타입인 경우 (레벨 제작 불가) 또는 오브젝트로 재생성 불가인 경우 체크
                if (banCount == haveFields.Count)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// 랜덤으로 드랍되는 재료가 하나라도 있으면 true
    /// </summary>
    /// <returns></returns>
    private bool IsRandomDrop(List<NavigatorMaterialData> materials)
    {
        for (int i = 0; i < materials.Count; i++)
        {
            var material = materials[i];
            var item = material.item;
            if (!item.IsExsitMaterial(Ingame.inst.game.GetMapType)) // 레시피가 없는 경우에만 판단
            {
                var eachItem = GameDB.fieldType.FindPlacedItemData(Ingame.inst.game.GetMapType, item.code);
                if (eachItem == null || eachItem.entries == null || eachItem.entries.Count <= 0)
                {
                    // 드랍률 정보가 없는 재료는 다른곳에서 드랍되지 않고, 버릴 수 없는 아이템일 것으로 간주
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 네비게이션 검색에서 페이지 표시시 왼쪽, 오른쪽 표시를 결정 활성화한다.
    /// </summary>
    /// <param name="page"></param>
    /// <param name="maxPage"></param>
    private void SetActiveArrow(int page, int maxPage)
    {
        if (page == 0)
        {
            pageLeft.SetActive(false);
        }
        else
        {
            pageLeft.SetActive(true);
        }

        if (page == maxPage - 1)
        {
            pageRight.SetActive(false);
        }
        else
        {
            pageRight.SetActive(true);
        }
    }

    /// <summary>
    /// optionNumber is the slot index within the current page. Only filled slots whose item is
    /// usable on this map are passed to the tree navigator; empty slots log a warning, and unusable
    /// items are ignored silently.
    /// </summary>
    public void OnClickSearchItem(ButtonProperty property)
    {
        int index = property.optionNumber;
        if (!(items == null || index >= items.Length))
        {
            if (items[index].GetItem() != null && MonoBehaviourInstance<Ingame_TreeNavigator>.inst != null)
            {
                ItemData item = items[index].GetItem();
                if (!CheckUsableItem(Ingame.inst.game.GetMapType, item.code))
                {
                    return;
                }

                MonoBehaviourInstance<Ingame_TreeNavigator>.inst.OnClickTarget(item.code);
            }
            else
            {
                AcLogger.LogWarning("[NavigatorTargetList] GetItem() is null");
            }
        }
        else
        {
            AcLogger.LogError("[NavigatorTargetList] over index  = {0}", index);
        }
    }

    /// <summary>
    /// Looks up the preset by slotNum within the current group. A usable item becomes the selected
    /// item, is sent to the navigator, and the preset slots are redrawn so the selection marker
    /// moves.
    /// </summary>
    public void OnClickPresetItem(ButtonProperty property)
    {
        List<NavPreset> presets = GetGroupPresets(selectedGroupIndex);
        if (presets == null)
        {
            return;
        }

        if (MonoBehaviourInstance<Ingame_TreeNavigator>.inst != null)
        {
            NavPreset preset = presets.Find(x => x.slotNum == property.optionNumber);
            if (preset == null)
            {
                return;
            }

            if (!CheckUsableItem(Ingame.inst.game.GetMapType, preset.item))
            {
                return;
            }

            SetSelectedItem(preset.item);
            MonoBehaviourInstance<Ingame_TreeNavigator>.inst.OnClickTarget(preset.item);
            UpdateItemList(presetItems, presets);
        }
    }

    /// <summary>
    /// Returns the presets of the group with this groupNum, or null when no group matches; expects
    /// presetGroups to be loaded.
    /// </summary>
    private List<NavPreset> GetGroupPresets(int groupNum)
    {
        NavPresetGroup group = presetGroups.Find(x => x.groupNum == groupNum);
        return group != null ? group.presets : null;
    }

    /// <summary>
    /// Only LUMIA and SEOUL restrict items: on each, items tied to the other map and unknown codes
    /// are unusable. On every other map any code, even an unknown one, counts as usable.
    /// </summary>
    private bool CheckUsableItem(MapType mapType, int itemCode)
    {
        bool isUsable = true;
        ItemData item = GameDB.item.Find(itemCode);
        switch (mapType)
        {
            case MapType.LUMIA:
                // 루미아에서 서울에서만 만들어지는 아이템 차단
                isUsable = item != null && item.mapType != MapType.SEOUL;
                break;
            case MapType.SEOUL:
                // 서울에서 루미아에서만 만들어지는 아이템 차단
                isUsable = item != null && item.mapType != MapType.LUMIA;
                break;
        }
        return isUsable;
    }

    /// <summary>
    /// When a FadeControl is present, clicks during a fade are ignored and the panel fades out;
    /// otherwise it is deactivated directly, which runs OnDisable.
    /// </summary>
    public void OnClckClose()
    {
        if (gameObject.GetComponent<FadeControl>())
        {
            if (gameObject.GetComponent<FadeControl>().isFading)
            {
                return;
            }
            else
            {
                gameObject.GetComponent<FadeControl>().FadeOut();
            }
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    #region 타입 선택부분 버튼 신규형
    /// <summary>
    /// 무기, 방어구, 음식, 잡화
    /// </summary>
    /// <param name="property"></param>
    public void OnClickItemType(ButtonProperty property)
    {
        // optionNumber is 1-based, e.g. 2 selects the armor panel at index 1.
        int index = property.optionNumber - 1;

        GameObject go = itemTypes[index];

        foreach (GameObject item in itemTypes)
        {
            if (item == go)
            {
                item.SetActive(true);
            }
            else
            {
                item.SetActive(false);
            }
        }

        // Reapplies the filter of each child whose Collider toggle is on; if several are on, the
        // last one processed sets the final filter.
        for (int i = 0; i < go.transform.childCount; ++i)
        {
            Transform item = go.transform.GetChild(i).transform;

            UIToggle toggle = AcGameObject.FindComponent<UIToggle>(item, "Collider");
            if (toggle != null && toggle.value == true)
            {
                ToggleCheckBox(item.name);
            }
        }
    }

    /// <summary>
    /// 단검, 활, 총 ...
    /// </summary>
    /// <param name="_Selected"></param>
    /// <param name="_Flag"></param>
    public void OnClickItemSubType(GameObject _Selected, bool _Flag)
    {
        if (isBlockingToggleEvent)
            return;

        if (!_Flag)
            return;

        ToggleCheckBox(_Selected.transform.name);
    }
    #endregion

    /// <summary>
    /// 아이템 코드를 통해 해당 페이지를 찾아 이동하는 함수
    /// </summary>
    /// <param name="itemCode"></param>
    /// <returns></returns>
    public int SetItemPage(int itemCode)
    {
        ItemData item = GameDB.item.Find(itemCode);

        string objectName = item.itemType.GetNavigatorObejctName(item.weaponType);

        // Sets the filter immediately, so targetItemList and maxPage are ready before the toggles
        // are synced below.
        ToggleCheckBox(objectName);

        int itemCategoryIndex = item.itemType.GetNavigatorCategoryIndex();

        GameObject itemCategory = itemTypes[itemCategoryIndex];

        foreach (GameObject go in itemTypes)
        {
            if (go == itemCategory)
            {
                go.SetActive(true);
            }
            else
            {
                go.SetActive(false);
            }
        }

        // Started before the toggles are set, so events they raise within 0.2 seconds are dropped
        // by OnClickItemSubType; the matching filter is then applied directly below instead.
        StartCoroutine("BlockToggleStartEvent");
        for (int i = 0; i < itemCategory.transform.childCount; ++i)
        {
            Transform subcategoryItem = itemCategory.transform.GetChild(i).transform;

            UIToggle toggle = AcGameObject.FindComponent<UIToggle>(subcategoryItem, "Collider");
            if (toggle != null)
            {
                if (subcategoryItem.name.Equals(objectName))
                {
                    toggle.Set(true, true);
                    ToggleCheckBox(subcategoryItem.name);
                }
                else
                {
                    toggle.Set(false, true);
                }
            }
        }

        int index = targetItemList.FindIndex(x => x.code == itemCode);
        int page = index / maxItemCountPerPage;
        int subIndex = index % maxItemCountPerPage;

        UpdateSearchListPage(page, maxPage);

        return subIndex;
    }

    /// <summary>
    /// Holds the block for 0.2 seconds of scaled game time, so the window is longer when the time
    /// scale is below 1.
    /// </summary>
    private IEnumerator BlockToggleStartEvent()
    {
        isBlockingToggleEvent = true;

        yield return new WaitForSeconds(0.2f);

        isBlockingToggleEvent = false;
    }

    /// <summary>
    /// Wraps one slot object and its child widgets. Tx_Icon, Label_Name, Label_Point, selected,
    /// nonMakeable and randomDrop must exist; unableToUse is optional and only used where present.
    /// </summary>
    private class NaviTargetItem
    {
        public GameObject Parent;
        private UIWidget ParentWidget;
        private UITexture Icon;
        private UILabel Name;
        private UILabel Point;
        private ItemData CompItem;
        private GameObject selectedItemIcon; // 제작 가능하고 선택이 된 경우
        private GameObject nonMakeableIcon; // 제작 불가능한 경우 (아직 가지지 않은 아이템의 경우)
        private GameObject randomIcon; // 현재 남아있는 아이템이 어떤 곳에서 드랍되는지 알수 없는 경우
        private GameObject unableToUseIcon; // 각 맵에서 사용할 수 없는 아이템

        public NaviTargetItem(Transform _Target)
        {
            Parent = _Target.gameObject;
            ParentWidget = Parent.GetComponent<UIWidget>();
            Icon = _Target.Find("Tx_Icon").GetComponent<UITexture>();
            Name = _Target.Find("Label_Name").GetComponent<UILabel>();
            Point = _Target.Find("Label_Point").GetComponent<UILabel>();

            CompItem = null;

            Name.text = "";
            Point.text = "";

            Icon.mainTexture = null;

            selectedItemIcon = _Target.Find("selected").gameObject;
            selectedItemIcon.SetActive(false);

            nonMakeableIcon = _Target.Find("nonMakeable").gameObject;
            nonMakeableIcon.SetActive(false);

            randomIcon = _Target.Find("randomDrop").gameObject;
            randomIcon.SetActive(false);

            Transform unableToUseIconTransform = _Target.Find("unableToUse");
            if (unableToUseIconTransform != null)
            {
                unableToUseIcon = unableToUseIconTransform.gameObject;
                unableToUseIcon.SetActive(false);
            }
        }

        /// <summary>
        /// 아이템 필드 타겟 슬롯에 정보 표시
        /// </summary>
        /// <param name="_Item">아이템 데이터 정보</param>
        /// <param name="isSelected"></param>
        /// <param name="isMakeable">아이템 제작 가능여부</param>
        /// <param name="isRandomDrop">난수형 드랍</param>
        public void SetupInfo(ItemData _Item, bool isSelected, bool isMakeable, bool isRandomDrop)
        {
            if (_Item == null)
            {
                ParentWidget.alpha = 0;
                ClearItem();
                return;
            }
            ParentWidget.alpha = 1;

            CompItem = _Item;
            SetItemIcon(_Item);

            Name.text = string.Format("[{1}]{0}", _Item.GetItemName(), _Item.GetGradeColor(false));
            Point.text = _Item.GetCompletePoint();

            selectedItemIcon.SetActive(isSelected);
            nonMakeableIcon.SetActive(!isMakeable);
            randomIcon.SetActive(isRandomDrop);
        }

        /// <summary>
        /// 나비게이션 배치한 아이템을 사용할 수 있는지 확인
        /// </summary>
        /// <param name="value"></param>
        public void SetActiveRandomIcon(bool value)
        {
            if(unableToUseIcon == null)
            {
                return;
            }

            unableToUseIcon.SetActive(value);
            randomIcon.SetActive(false);
            nonMakeableIcon.SetActive(false);
        }

        public void SetWidgetAlpha(int alpha)
        {
            ParentWidget.alpha = alpha;
        }

        /// <summary>
        /// 네비게이션 슬롯 이름 변경
        /// </summary>
        /// <param name="_Number">표시줄 언어 순서 번호</param>
        public void SetupName(int _Number)
        {
            Parent.name = string.Format("SearchItem_{0}", _Number);
        }

        /// <summary>
        /// 네비게이션 슬롯에 할당된 아이템 데이터 얻기
        /// </summary>
        /// <returns>아이템 데이터</returns>
        public ItemData GetItem()
        {
            return CompItem;
        }

        /// <summary>
        /// 네비게이션 슬롯 아이템 변환
        /// </summary>
        public void ClearItem()
        {
            CompItem = null;
            Name.text = "";
            Point.text = "";
            SetItemIcon(null);
            selectedItemIcon.SetActive(false);
            nonMakeableIcon.SetActive(false);
            randomIcon.SetActive(false);
        }

        /// <summary>
        /// 아이템 이미지 표시
        /// </summary>
        /// <param name="itemData">아이템 데이터</param>
        private void SetItemIcon(ItemData itemData)
        {
            if (itemData != null)
            {                
                Icon.mainTexture = itemData.GetIconTexture();
            }
            else
            {
                disposeRf();
            }
        }

        /// <summary>
        /// 스톤권으로 인해 리소스만 삭제 해야하는 경우
        /// </summary>
        public void disposeRf()
        {
            if(Icon.material != null)
            {
                // dipose 대신 UI 아이템 문제로 변경됨
                Icon.material.mainTexture = null;
            }
            Icon.mainTexture = null;
        }

    }
}
