/*
 * Drives the in-game item popup, which shows either one item in a detail frame or up to three
 * found items in separate frames, along with buttons whose actions depend on where the item came
 * from. A caller passes items through SetItems or SetItemBasic and then SetItemBtnStatus, which
 * fixes the popup type, the button labels and the title. Button clicks go through OnClickExcute to
 * an action handler. Each handler sends a deep copy of the held item to Ingame_Socket when that
 * socket exists, and otherwise changes the ScenarioPlayerContext directly. CurrentStatus moves
 * from OPENED to CALL to SUCCESS or FAILED and gates every action, so only one request runs at a
 * time. The detail view also lists up to five items this item can be combined into, with the ones
 * the player can already make moved to the front.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Popup panel for one item or several found items. It keeps the held item or items, the status of
/// the current request and the two tag slots between calls.
/// </summary>
public class Ingame_ItemPopup : Ingame_Panel<Ingame_ItemPopup>
{
    /// <summary>
    /// Request state checked by every action handler. Only SetItemPopUpStatus and InitPopupStatus
    /// change it, so a handler that sets CALL keeps other OPENED-gated actions blocked until
    /// SUCCESS or FAILED arrives.
    /// </summary>
    public ItemPopupStatus CurrentStatus;
    /// <summary>
    /// Where the shown item came from. SetItemBtnStatus uses it to choose buttons, AutoAbandon to
    /// decide whether to discard on close, and OnClickMakeItemPopup to decide whether the main
    /// collider closes.
    /// </summary>
    public enum PopupType
    {
        None,
        FindItem,
        FindMultipleItem, //Find Multiple Item
        Inventory,
        TeamInventory,
        CharacterEquipment,
    }
    private Ingame_ItemPopup.PopupType popupType;
    private UISprite Spr_Shade;
    private UITexture ItemIcon;
    private UISprite ItemSkillIcon;
    private GameObject ItemIconObj;
    private UILabel Title;
    private UILabel ItemName;
    private UILabel GetItemType;
    private Item_Properties properties;
    public Item_VeteranAlertPopup ItemGrade_properties;
    private List<ArchTweenButton> buttons;
    private List<UILabel> buttonLabels;
    private ArchTweenButton closeButton;

    /// <summary>
    /// Two flags, one per tag slot in itemPopup_Options. The option's SetTag callback writes them,
    /// and AddOption reads them to find a free slot.
    /// </summary>
    private bool[] Tags;
    public ItemPopup_Option[] itemPopup_Options;

    public FindedItemFrame[] FindedItemInfoObj;

    /// <summary>
    /// The action assigned to each of the four buttons. OnClickExcute reads it by the button's
    /// optionNumber, so it must match the labels that SetBtnStatus wrote.
    /// </summary>
    private ItemUseType[] ItemBtnType;

    private string CurrentFieldItemCode;

    private ItemData itemData;

    private GameObject ItemFrameBasic;
    private GameObject emptyMark;

    private ItempopupSkillTooptip skillTooltip;
    /// <summary>
    /// Items this item combines into, taken from GetSynthesizableItems and replaced on every
    /// SetSItemAdditionalInfo call.
    /// </summary>
    private List<ItemData> resultList; // 조합결과 아이템.
    private List<ItemData> sortedSynthesizableItems; // 정렬한 조합결과 리스트
    /// <summary>
    /// Item whose combine list is shown next. SetPreviewItemData sets it, SetItemIcon falls back to
    /// it, and SetSItemAdditionalInfo resets it to null once the list is built.
    /// </summary>
    private ItemData previewItemData;

    private UIScrollView scrollviewMakeItemList;
    private UIGrid wrapMakeItemList;

    /// <summary>
    /// Five combine-result slots assigned in the inspector. _Awake reads indexes 0 to 4 from it, so
    /// it must have at least five entries before the panel wakes.
    /// </summary>
    public GameObject[] makeItem;
    private GameObject[] makeItemFocus;
    private UITexture[] makeItemIcon;
    private UISprite[] makeItemBg;
    private UILabel[] makeItemName;
    private UILabel[] makeItemPoint;

    private const int makeitemListCount = 5;
    private const int numberOfViewable = 3;
    /// <summary>
    /// Number of filled combine slots, which is the smaller of the result count and
    /// makeItem.Length. It is passed to the visibility callback.
    /// </summary>
    private int makeItemListmaxIndex;
    /// <summary>
    /// Set by SetPreviewItemData so that the next SetItemIcon does not rebuild the combine list a
    /// second time. SetItemIcon then clears it, so it skips one rebuild only.
    /// </summary>
    private bool preApply = false;

    /// <summary>
    /// Snapshot of the one item acted on, made by DeepCopy in SetHandItemInfo. Use, drop, upload,
    /// download, mix and unequip all act on it.
    /// </summary>
    private FieldItem handOneItem;
    /// <summary>
    /// Found items in the multi-frame view. SetItems stores the caller's list reference rather than
    /// a copy, so ClearHandItem's RemoveAll also changes that list.
    /// </summary>
    private List<FieldItem> handItems;
    private Equipments Equips;
    private FieldItem EquipedItem;
    private ItemData EquipedItemData;
    private int Familiarity;
    /// <summary>
    /// Set by IsVeteranGrade for the last item it checked, and read later by CheckVeteranAlertOpen.
    /// </summary>
    private bool LowVeteran;

    public Ingame_ItemPopup.PopupType GetItemPopupType()
    {
      return this.popupType;
    }

    /// <summary>
    /// Caches the child widgets by path and creates the button and combine-slot arrays. Every later
    /// method depends on these lookups having succeeded.
    /// </summary>
    protected override void _Awake()
    {
        this.handItems = new List<FieldItem>();
        this.Tags = new bool[2];
        // A zero fade-out duration makes the panel hide at once when it closes.
        this.FADE_OUT_DURATION = 0.0f;
        this.ItemFrameBasic = this.transform.Find("ItemFrameBasic").gameObject;
        this.emptyMark = this.transform.Find("ItemFrameBasic/emptyMark").gameObject;
        this.Spr_Shade = AcGameObject.FindComponent<UISprite>(this.transform, "Spr_Shade");
        this.Spr_Shade.gameObject.SetActive(false);
        this.Title = this.transform.Find("Label_Title").GetComponent<UILabel>();
        this.ItemIconObj = this.transform.Find("ItemFrameBasic/Tx_ItemIcon").gameObject;
        this.ItemIcon = this.transform.Find("ItemFrameBasic/Tx_ItemIcon").GetComponent<UITexture>();
        this.ItemName = this.transform.Find("ItemFrameBasic/Label_Name").GetComponent<UILabel>();
        this.GetItemType = this.transform.Find("ItemFrameBasic/Label_Type").GetComponent<UILabel>();
        this.properties = AcGameObject.FindComponent<Item_Properties>(this.ItemFrameBasic.transform, "Properties");
        this.ItemGrade_properties = AcGameObject.FindComponent<Item_VeteranAlertPopup>(this.transform, "VeteranAlertPopup");
        this.ItemSkillIcon = this.transform.Find("ItemFrameBasic/Btn_SkillInfo").GetComponent<UISprite>();
        this.skillTooltip = this.transform.Find("ItemFrameBasic/Label_SkillDesc").GetComponent<ItempopupSkillTooptip>();

        this.buttons = new List<ArchTweenButton>();
        // The format "{0:00}" pads the index, so 1 to 4 become Btn_01 to Btn_04. List index 0 is
        // therefore Btn_01.
        for (int index = 1; index <= 4; index++)
            this.buttons.Add(AcGameObject.FindComponent<ArchTweenButton>(this.transform, string.Format("ItemFrameBasic/Btn_{0:00}", (object)index)));

        this.closeButton = AcGameObject.FindComponent<ArchTweenButton>(this.transform, "Btn_Close");
        this.closeButton.SetClickCallback(new EventDelegate(new EventDelegate.Callback(this.OnClickClosePopup)));

        this.buttonLabels = new List<UILabel>();
        for (int index = 1; index <= 4; index++)
            this.buttonLabels.Add(AcGameObject.FindComponent<UILabel>(this.transform, string.Format("ItemFrameBasic/Btn_{0:00}/Label", (object)index)));

        // Four entries to match the four buttons. Slots that SetBtnStatus has never set hold the
        // enum's default value.
        this.ItemBtnType = new ItemUseType[4];

        this.scrollviewMakeItemList = this.transform.Find("ItemFrameBasic/MakeItemList").GetComponent<UIScrollView>();
        this.wrapMakeItemList = AcGameObject.FindComponent<UIGrid>(this.transform, "ItemFrameBasic/MakeItemList/Container");

        this.makeItemIcon = new UITexture[5];
        this.makeItemBg = new UISprite[5];
        this.makeItemName = new UILabel[5];
        this.makeItemPoint = new UILabel[5];
        this.makeItemFocus = new GameObject[5];

        for (int index = 0; index < 5; index++)
        {
            this.makeItemIcon[index] = AcGameObject.FindComponent<UITexture>(this.makeItem[index].transform, "Icon");
            this.makeItemName[index] = AcGameObject.FindComponent<UILabel>(this.makeItem[index].transform, "Name");
            this.makeItemPoint[index] = AcGameObject.FindComponent<UILabel>(this.makeItem[index].transform, "Point");
            this.makeItemBg[index] = AcGameObject.FindComponent<UISprite>(this.makeItem[index].transform, "Background");
            this.makeItemFocus[index] = AcGameObject.FindComponent<Transform>(this.makeItem[index].transform, "Background/Focus").gameObject;
        }

        // Adds a reverse-direction play tween to the main collider object, aimed at the skill
        // tooltip, so that input on the collider can play the tooltip's tween backward.
        UIPlayTween uiPlayTween = MonoBehaviourInstance<Ingame_MainCollider>.Instance.gameObject.AddComponent<UIPlayTween>();
        uiPlayTween.tweenTarget = skillTooltip.gameObject;
        uiPlayTween.playDirection = AnimationOrTween.Direction.Reverse;
    }

    /// <summary>
    /// On close, AutoAbandon runs first while the status is still OPENED, so unclaimed found items
    /// are dumped. The combine list is then scrolled back to the top.
    /// </summary>
    protected override void OnClose()
    {
        base.OnClose();
        this.AutoAbandon();
        this.scrollviewMakeItemList.ResetPosition();
    }

    /// <summary>
    /// When the character info panel is open, the popup sets FadeOff, adds Closable and shows the
    /// shade behind it. Otherwise it only sets Closable. These are panel Options, not the
    /// ItemOption tag slots.
    /// </summary>
    protected override void OnOpen()
    {
        if (Ingame_Panel<Ingame_CharInfo>.inst != null && Ingame_Panel<Ingame_CharInfo>.inst.IsOpened())
        {
            this.SetOption(Ingame_Panel<Ingame_ItemPopup>.Options.FadeOff);
            this.AddOption(Ingame_Panel<Ingame_ItemPopup>.Options.Closable);
        }
        else
            this.SetOption(Ingame_Panel<Ingame_ItemPopup>.Options.Closable);

        // Only moves to OPENED from NONE or SUCCESS, or by force from CALL. See
        // SetItemPopUpStatus.
        this.SetItemPopUpStatus(ItemPopupStatus.OPENED);

        // Turns panel restriction back on each time the popup opens so the combine list cannot be
        // scrolled outside its panel.
        if (!this.scrollviewMakeItemList.restrictWithinPanel)
            this.scrollviewMakeItemList.restrictWithinPanel = true;

        if (Ingame_Panel<Ingame_CharInfo>.inst != null && Ingame_Panel<Ingame_CharInfo>.inst.IsOpened())
            this.Spr_Shade.gameObject.SetActive(true);

        this.scrollviewMakeItemList.ResetPosition();
    }

    /// <summary>
    /// Returns null when index is at least the button count (four), so callers must handle a
    /// missing button.
    /// </summary>
    public GameObject GetItemButton(int index)
    {
        GameObject gameObject = (GameObject)null;
        if (index < this.buttons.Count)
            gameObject = this.buttons[index].gameObject;
        return gameObject;
    }

    public GameObject GetCloseButton()
    {
        if ((UnityEngine.Object)this.closeButton != (UnityEngine.Object)null)
            return this.closeButton.gameObject;
        return (GameObject)null;
    }

    public void InitPopupStatus() { this.CurrentStatus = ItemPopupStatus.OPENED; }

    /// <summary>
    /// Small state machine. NONE is always accepted. OPENED is accepted from NONE or SUCCESS, is
    /// forced from CALL with an error log, and is otherwise only logged. CALL is accepted only from
    /// OPENED. SUCCESS is accepted only from CALL. FAILED is accepted only from CALL and turns
    /// straight back into OPENED, so a failed request lets the user try again while a successful
    /// one does not.
    /// </summary>
    public void SetItemPopUpStatus(ItemPopupStatus _NewStatus)
    {
        switch (_NewStatus)
        {
            case ItemPopupStatus.NONE:
                this.CurrentStatus = _NewStatus;
                break;
            case ItemPopupStatus.OPENED:
                if (this.CurrentStatus == ItemPopupStatus.NONE || this.CurrentStatus == ItemPopupStatus.SUCCESS)
                {
                    this.CurrentStatus = _NewStatus;
                    break;
                }
                if (this.CurrentStatus == ItemPopupStatus.CALL)
                {
                    AcLogger.LogError("[Ingame_ItemPopup.SetItemPopUpStatus] set open status : current status is call");
                    this.CurrentStatus = _NewStatus;
                }
                // Reached for every OPENED request not accepted above, including the forced CALL
                // case, so that case logs both the error and these debug lines.
                AcLogger.Debug("[ItemPopUp= STATUS]OPENED 비정상");
                AcLogger.Debug("[ItemPopUp= STATUS] {0} ---> {1}", (object)this.CurrentStatus, (object)_NewStatus);
                break;
            case ItemPopupStatus.FAILED:
                if (this.CurrentStatus == ItemPopupStatus.CALL)
                {
                    // FAILED is stored only for an instant, and the status left behind is OPENED.
                    this.CurrentStatus = _NewStatus;
                    this.CurrentStatus = ItemPopupStatus.OPENED;
                    break;
                }
                AcLogger.Debug("[ItemPopUp= STATUS]FAILED 비정상");
                AcLogger.Debug("[ItemPopUp= STATUS] {0} ---> {1}", (object)this.CurrentStatus, (object)_NewStatus);
                break;
            case ItemPopupStatus.SUCCESS:
                if (this.CurrentStatus == ItemPopupStatus.CALL)
                {
                    this.CurrentStatus = _NewStatus;
                    break;
                }
                AcLogger.Debug("[ItemPopUp= STATUS]SUCCESS 비정상");
                AcLogger.Debug("[ItemPopUp= STATUS] {0} ---> {1}", (object)this.CurrentStatus, (object)_NewStatus);
                break;
            case ItemPopupStatus.CALL:
                if (this.CurrentStatus == ItemPopupStatus.OPENED)
                {
                    this.CurrentStatus = _NewStatus;
                    break;
                }
                AcLogger.Debug("[ItemPopUp= STATUS]CALL 비정상");
                AcLogger.Debug("[ItemPopUp= STATUS] {0} ---> {1}", (object)this.CurrentStatus, (object)_NewStatus);
                break;
        }
    }

    public ItemPopupStatus GetItemPopUpStatus() { return this.CurrentStatus; }

    /// <summary>
    /// Puts the tag in the first free slot. Once both flags are true, further tags are dropped, so
    /// the order of the Tag* calls in SetItemBasic sets their priority.
    /// </summary>
    private void AddOption(ItemOption _Option)
    {
        if (!this.Tags[0])
        {
            this.SetTag(0, _Option);
        }
        else
        {
            if (this.Tags[1])
                return;
            this.SetTag(1, _Option);
        }
    }

    /// <summary>
    /// Sets both slots to NONE. The callbacks are expected to reset Tags, so the next AddOption
    /// starts from slot 0.
    /// </summary>
    private void RefreshOption()
    {
        this.SetTag(0, ItemOption.NONE);
        this.SetTag(1, ItemOption.NONE);
    }

    /// <summary>
    /// Ignores slot indexes beyond the configured option widgets. The lambda captures index, so the
    /// slot's own flag is the one updated when the option reports its state.
    /// </summary>
    private void SetTag(int index, ItemOption option)
    {
        if (index >= this.itemPopup_Options.Length)
            return;
        this.itemPopup_Options[index].SetTag(option, (Action<bool>)(flag => this.Tags[index] = flag));
    }

    /// <summary>
    /// Shows a refusal: a colored title message and a 0.5 second shake (strength 5, vibrato 10,
    /// randomness 90, fading out). It does nothing unless the panel alpha is exactly 1, so a popup
    /// that is fading or hidden gives no feedback.
    /// </summary>
    public void Vibration(string _Text)
    {
        if ((double)this.getAlpha() != 1.0)
            return;
        this.Title.text = string.Format("[DD5817FF]{0}[-]", (object)_Text);
        // This effect color stays until SetItemBtnStatus sets the normal title color and text
        // again.
        this.Title.effectColor = new Color(0.28f, 0.08f, 0.02f);
        this.transform.DOShakePosition(0.5f, 5f, 10, 90.0f, false, true);
    }

    /// <summary>
    /// The single detail frame and the three found-item frames are never shown together. Passing
    /// true shows the three frames.
    /// </summary>
    private void SetActiveFrames(bool isActiveOn)
    {
        this.ItemFrameBasic.SetActive(!isActiveOn);
        this.FindedItemInfoObj[0].gameObject.SetActive(isActiveOn);
        this.FindedItemInfoObj[1].gameObject.SetActive(isActiveOn);
        this.FindedItemInfoObj[2].gameObject.SetActive(isActiveOn);
    }
    
    /// <summary>
    /// With isOpenPopUp false and exactly one item, it shows the detail frame through SetItemBasic.
    /// In every other case with items, it fills three frames in order and clears the unused ones.
    /// For example, two items fill frames 0 and 1, and frame 2 gets null. An empty list only
    /// replaces handItems and leaves the frames unchanged.
    /// </summary>
    public void SetItems(List<FieldItem> items, bool isOpenPopUp)
    {
        this.handItems = items;
        
        if (!isOpenPopUp && items.Count == 1)
        {
            this.SetActiveFrames(false);
            this.SetItemBasic(items[0]);
            return;
        }

        if (items.Count > 0)
        {
            this.SetActiveFrames(true);

            for (int i = 0; i < 3; i++)
            {
                if (i < items.Count)
                {
                    this.FindedItemInfoObj[i].SetItemInfo(items[i]);
                    continue;
                }
                this.FindedItemInfoObj[i].SetItemInfo(null);
            }
        }
    }

    /// <summary>
    /// Tags the item when the tree navigator exists and lists it as a material.
    /// </summary>
    private void TagNavigatorMaterial(FieldItem fieldItem)
    {
      if ((UnityEngine.Object) MonoBehaviourInstance<Ingame_TreeNavigator>.inst == (UnityEngine.Object) null || !MonoBehaviourInstance<Ingame_TreeNavigator>.inst.IsMaterial(fieldItem.ItemData.code))
        return;
      this.AddOption(ItemOption.NAVI_MATERIAL);
    }

    /// <summary>
    /// For equipable items it tags one of three cases, in this order: low veteran grade, an
    /// almost-broken weapon, or an upgrade. The upgrade tag is added when nothing is equipped in
    /// that type's slot or when the new valueScore is strictly higher. For example, 12 against an
    /// equipped 10 is tagged, and 10 against 10 is not.
    /// </summary>
    private void TagEquipable(FieldItem fieldItem)
    {
      if (!fieldItem.ItemData.IsEquipable())
        return;
      if (!this.IsVeteranGrade(fieldItem.ItemData))
      {
        this.AddOption(ItemOption.LOW_VETERAN_GRADE);
      }
      else
      {
        if (fieldItem.ItemData.itemType == ItemType.WEAPON && fieldItem.weaponAlmostBroken)
        {
          this.AddOption(ItemOption.BROKEN);
        }
        else
        {
          // Compares against whatever the player has equipped in this item's type slot, so items
          // of different types are never compared.
          FieldItem equipedFieldItem = Ingame.inst.player.GetEquipedFieldItem(fieldItem.ItemData.itemType);
          if (equipedFieldItem != null && (double) fieldItem.ItemData.valueScore <= (double) equipedFieldItem.ItemData.valueScore)
            return;
          this.AddOption(ItemOption.RECOMMAND);
        }
      }
    }
    
    /// <summary>
    /// Recommends a food item when its valueScore beats the best of the other food of the same type
    /// held. Each held item is scored as valueScore × quantity ÷ initialBundleQty. For example, a
    /// held item with value 30, quantity 2 and bundle 3 scores 20, so a new item with value 25 is
    /// tagged. When no other such food is held the best score stays 0, and any positive valueScore
    /// is tagged.
    /// </summary>
    private void TagConsumable(FieldItem fieldItem)
    {
    if (!fieldItem.ItemData.IsFoodItem())
      return;
    // Excludes items with the same code so that holding more of the same food does not block its
    // own recommendation.
    List<FieldItem> list = Ingame.inst.player.inventory.GetAllItems().FindAll((Predicate<FieldItem>) (t =>
    {
      if (t.ItemData.itemType == fieldItem.ItemData.itemType)
        return t.ItemData.code != fieldItem.ItemData.code;
      return false;
    }));
    float val1 = 0.0f;
    foreach (FieldItem fieldItem1 in list)
    {
      float num = fieldItem1.ItemData.valueScore * (float) fieldItem1.quantity / (float) fieldItem1.ItemData.initialBundleQty;
      val1 = Mathf.Max(val1, num);
    }
    if ((double) fieldItem.ItemData.valueScore <= (double) val1)
      return;
    this.AddOption(ItemOption.RECOMMAND);
    }
    
    /// <summary>
    /// Fills the detail frame for one item. Properties are reset before the null checks, so a null
    /// item still leaves the property list empty. _Hand false shows the item without replacing
    /// handOneItem, so later actions still act on the earlier snapshot.
    /// </summary>
    public void SetItemBasic(FieldItem item, bool _Hand = true)
    {
        this.properties.ResetProperty();
        if (item == null)
        {
            AcLogger.LogError("[ItemPopUp.SetItemBasic] item is null");
            return;
        }

        // Stored in the field because SetItemBtnStatus later checks the veteran grade with
        // this.itemData.
        itemData = item.ItemData;
        if (itemData == null)
        {
            AcLogger.LogError("[ItemPopUp.SetItemBasic] itemData is null");
            return;
        }
        
        this.SetActiveFrames(false);
        if (_Hand)
            this.SetHandItemInfo(item);

        this.ItemName.text = item.GetFieldCompleteName();
        this.GetItemType.text = itemData.GetItemTypeName();
        this.properties.UpdateProperty(itemData.properties);

        // Evolution items report their attack bonus as growing with character level. Other items
        // report plain attack. The value is floored, so 3.7 shows as 3. Attack is always added,
        // and defence only when its floored value is not zero.
        if (item.GetItemSubType() == ItemSubType.EVOLUTION)
            this.properties.AddProperty(Mathf.FloorToInt(item.offenceAdd), ItemBaseAbility.ITEM_AP_GROWING_BY_CHR_LV);
        else
            this.properties.AddProperty(Mathf.FloorToInt(item.offenceAdd), ItemBaseAbility.ITEM_AP);

        if (Mathf.FloorToInt(item.defenceAdd) != 0)
            this.properties.AddProperty(Mathf.FloorToInt(item.defenceAdd), ItemBaseAbility.ITEM_DP);

        this.SetItemIcon(this.itemData);
        // Tags are cleared and then added in priority order: navigator material, equipable,
        // consumable, then already owned. Only the first two that apply get a slot.
        this.RefreshOption();
        this.TagNavigatorMaterial(item);
        this.TagEquipable(item);
        this.TagConsumable(item);
        // Loadable items never get the owned tag.
        if (!itemData.IsLoadableItem() && Ingame_Panel<Ingame_Basic>.inst.HaveItemAll(item.ItemData.code))
            this.AddOption(ItemOption.HAVE);
    }

    /// <summary>
    /// Sets the icon and, unless SetPreviewItemData has already built it, the combine list for the
    /// item. A null itemData hides the icon and clears its texture.
    /// </summary>
    private void SetItemIcon(ItemData itemData)
    {
        this.CheckIconObject();

        if (itemData != null)
        {
            this.ItemIcon.mainTexture = itemData.GetIconTexture();

            if (!this.preApply)
            {
                // Uses a preview item when one is set, and otherwise this item.
                if (this.previewItemData == null)
                    this.previewItemData = itemData;

                // The callback gets the number of filled combine slots and hides the scroll list
                // when it is zero. ResetPosition runs while the list is still active in both
                // branches.
                this.SetSItemAdditionalInfo(this.previewItemData, (Action<int>)(count =>
                {
                if (count > 0)
                {
                    this.scrollviewMakeItemList.gameObject.SetActive(true);
                    this.scrollviewMakeItemList.ResetPosition();
                }
                else
                {
                    this.scrollviewMakeItemList.ResetPosition();
                    this.scrollviewMakeItemList.gameObject.SetActive(false);
                }
                }));
            }

            // Cleared on every non-null call, so a preview applied earlier skips only one rebuild.
            this.preApply = false;

            if (this.ItemIcon.gameObject.activeSelf)
                return;

            this.ItemIcon.gameObject.SetActive(true);
        }
        else
        {
            if (this.ItemIcon.gameObject.activeSelf)
                this.ItemIcon.gameObject.SetActive(false);
            this.ItemIcon.mainTexture = (Texture)null;
        }
    }

    /// <summary>
    /// Builds the combine list ahead of time for a list of exactly one item and sets preApply, so
    /// the next SetItemIcon does not rebuild it. Null lists and lists of any other size are
    /// ignored.
    /// </summary>
    public void SetPreviewItemData(List<FieldItem> itemList)
    {
        if (itemList == null)
            return;

        if (itemList.Count != 1)
            return;

        this.previewItemData = itemList[0].ItemData;
        this.SetSItemAdditionalInfo(this.previewItemData, (Action<int>)(count =>
        {
            if (count > 0)
            {
                this.scrollviewMakeItemList.gameObject.SetActive(true);
                this.scrollviewMakeItemList.ResetPosition();
            }
            else
            {
                this.scrollviewMakeItemList.ResetPosition();
                this.scrollviewMakeItemList.gameObject.SetActive(false);
            }
        }));
        this.preApply = true;
    }

    /// <summary>
    /// Lays out the combine list. Results the player can make from inventory or hand materials come
    /// first, in the order of resultList, and are counted in num. The rest follow in their original
    /// order, and duplicate results are dropped. For example, with 7 results of which 2 can be
    /// made, slots 0 and 1 are highlighted with a new badge, slots 2 to 4 are grayed, two results
    /// are not shown, and the callback gets 5. When Ingame_Basic is absent, num stays 0 and every
    /// slot is grayed.
    /// </summary>
    public void SetSItemAdditionalInfo(ItemData itemData, Action<int> callback)
    {
        this.resultList = itemData.GetSynthesizableItems();
        List<ItemData> itemDataList = new List<ItemData>();
        if (0 < this.resultList.Count)
            this.emptyMark.SetActive(false);
        else
            this.emptyMark.SetActive(true);
        int num = 0;
        for (int index = 0; index < this.resultList.Count; ++index)
        {
            ItemData resultItemData = this.resultList[index];
            if ((UnityEngine.Object)Ingame_Panel<Ingame_Basic>.inst != (UnityEngine.Object)null)
            {
                if (Ingame_Panel<Ingame_Basic>.inst.HaveItemMaterialInInventory(resultItemData, true) && !itemDataList.Contains(this.resultList[index]))
                {
                    itemDataList.Add(this.resultList[index]);
                    ++num;
                }
                if (Ingame_Panel<Ingame_Basic>.inst.HaveItemMaterialInHand(resultItemData, itemData) && !itemDataList.Contains(this.resultList[index]))
                {
                    itemDataList.Add(this.resultList[index]);
                    ++num;
                }
            }
        }
        for (int index = 0; index < this.resultList.Count; ++index)
        {
            if (!itemDataList.Contains(this.resultList[index]))
                itemDataList.Add(this.resultList[index]);
        }
        // Hides and clears every slot first, so slots beyond the new list do not keep an earlier
        // item's icon.
        for (int index = 0; index < this.makeItem.Length; ++index)
        {
            this.makeItemIcon[index].mainTexture = (Texture)null;
            this.makeItem[index].SetActive(false);
        }
        for (int index = 0; index < this.makeItem.Length; ++index)
        {
            if (index < itemDataList.Count)
            {
                this.makeItem[index].SetActive(true);
                bool isActiveOn = false;
                if (index < num)
                    isActiveOn = true;
                this.makeItem[index].transform.Find("Background/Focus").gameObject.SetActive(isActiveOn);
                this.makeItemFocus[index].SetActive(isActiveOn);
                this.SetGrayScale(index, isActiveOn);
                this.makeItemIcon[index].mainTexture = itemDataList[index].GetIconTexture();
                this.makeItemPoint[index].text = itemDataList[index].GetCompletePoint();
                this.makeItemName[index].text = string.Format("[{1}]{0}", (object)itemDataList[index].GetItemName(), (object)itemDataList[index].GetGradeColor(false));
                // A highlighted slot gets a pooled new-item badge if it lacks one. A grayed slot
                // returns its badge to the pool, so badges do not build up when the list is
                // redrawn.
                ArchUIRecycle_NewIcon componentInChildren = this.makeItem[index].transform.GetComponentInChildren<ArchUIRecycle_NewIcon>();
                if (isActiveOn)
                {
                    if ((UnityEngine.Object)componentInChildren == (UnityEngine.Object)null)
                        ArchUIRecyclePool.instance.GetUI<ArchUIRecycle_NewIcon>(this.makeItem[index].transform).SetLocalPos(new Vector3(-7.5f, 18.5f, 0.0f));
                }
                else if ((UnityEngine.Object)componentInChildren != (UnityEngine.Object)null)
                    componentInChildren.Return();
            }
        }
        this.makeItemListmaxIndex = Mathf.Min(itemDataList.Count, this.makeItem.Length);
        // An empty skill name means the item has no skill, and both the skill icon and the tooltip
        // are hidden.
        if (0 < itemData.GetItemSkillName().Length)
        {
            this.ItemSkillIcon.gameObject.SetActive(true);
            this.ItemSkillIcon.spriteName = itemData.GetItemSkillIcon();
            
            this.skillTooltip.gameObject.SetActive(true);
            this.skillTooltip.UpdateLabel(
                name: itemData.GetItemSkillName(), 
                condition: itemData.GetItemSpecialtyCooltime(), 
                descAffect: itemData.GetItemSkillDescAdd(), 
                desc: itemData.GetItemSpecialtyDesc());
        }
        else
        {
            this.ItemSkillIcon.gameObject.SetActive(false);
            this.skillTooltip.gameObject.SetActive(false);
        }

        if (Ingame.inst.game.PlayMode == PlayMode.TEAM || Ingame.inst.game.PlayMode == PlayMode.TEAM_PRIVATE)
        {
            // 핵은 단체전에서 필요없음.. 준비된 쉴드를 바로 쓰러 가니까..
            if (itemData.code == 53009)
            {
                this.ItemSkillIcon.gameObject.SetActive(false);
                this.skillTooltip.gameObject.SetActive(false);
            }
        }

        // Cleared here so that a preview is used once only. The callback runs only when one was
        // given.
        this.previewItemData = (ItemData)null;
        if (callback == null)
            return;
        callback(this.makeItemListmaxIndex);
    }

    /// <summary>
    /// A highlighted slot is drawn at full color. A grayed slot is drawn grayscale at half color,
    /// with its point label at quarter color.
    /// </summary>
    public void SetGrayScale(int index, bool isActiveOn)
    {
      this.makeItemIcon[index].GrayScale(!isActiveOn);
      if (isActiveOn)
      {
        this.makeItemIcon[index].color = GlobalConfig.color_Full;
        this.makeItemBg[index].color = GlobalConfig.color_Full;
        this.makeItemName[index].color = GlobalConfig.color_Full;
        this.makeItemPoint[index].color = GlobalConfig.color_Full;
      }
      else
      {
        this.makeItemIcon[index].color = GlobalConfig.color_Half;
        this.makeItemBg[index].color = GlobalConfig.color_Half;
        this.makeItemName[index].color = GlobalConfig.color_Half;
        this.makeItemPoint[index].color = GlobalConfig.color_Quater;
      }
    }

    /// <summary>
    /// Does nothing while ItemIcon is set. Otherwise it looks for a Tx_ItemIcon directly under the
    /// panel root and reuses or adds its UITexture. When that child is missing, it creates the icon
    /// from the prefab at the configured scale and position.
    /// </summary>
    private void CheckIconObject()
    {
        if ((UnityEngine.Object) this.ItemIcon != (UnityEngine.Object) null)
            return;
    
        if ((bool) (UnityEngine.Object) this.transform.Find("Tx_ItemIcon"))
        {
            this.ItemIconObj = this.transform.Find("Tx_ItemIcon").gameObject;
            if ((UnityEngine.Object) this.ItemIconObj.GetComponent<UITexture>() != (UnityEngine.Object) null)
            {
                this.ItemIcon = this.ItemIconObj.GetComponent<UITexture>();
            }
            else
            {
                this.ItemIcon = this.ItemIconObj.AddComponent<UITexture>();
            }
        }
        else
        {
            GameObject go = UnityEngine.Object.Instantiate<GameObject>(AcSingleton<AcResourceManager>.Instance.LoadPrefab("Tx_ItemIcon"));
            go.transform.parent = this.transform;
            go.transform.localScale = GlobalConfig.InitScale;
            go.transform.localPosition = GlobalConfig.ItemLocalPos;
            go.name = "Tx_ItemIcon";
            this.ItemIcon = go.GetComponent<UITexture>();
        }
    }

    /// <summary>
    /// Stores a deep copy, so later changes to the caller's FieldItem do not reach the item that
    /// actions send.
    /// </summary>
    public void SetHandItemInfo(FieldItem _Item)
    {
      this.handOneItem = (FieldItem) _Item.DeepCopy();
    }

    private void SetHandItemsInfo(List<FieldItem> _Item)
    {
      this.handItems.Clear();
      this.handItems.AddRange((IEnumerable<FieldItem>) _Item);
    }

    /// <summary>
    /// An empty code returns the single held item if there is one. Otherwise the code is looked up
    /// in handItems. Only when that list is empty is it compared with the single item's code. It
    /// returns null when nothing matches.
    /// </summary>
    public FieldItem GetHandItem(string _ItemCode="")
    {
      if (string.IsNullOrEmpty(_ItemCode) && this.handOneItem != null)
        return this.handOneItem;
      if (this.handItems != null && this.handItems.Count > 0)
      {
        for (int index = 0; index < this.handItems.Count; ++index)
        {
          if (this.handItems[index].fieldItemCode.Equals(_ItemCode))
            return this.handItems[index];
        }
      }
      else if (this.handOneItem != null && _ItemCode == this.handOneItem.fieldItemCode)
        return this.handOneItem;
      return (FieldItem) null;
    }

    /// <summary>
    /// Returns early when handItems is empty, and in that case handOneItem is also left as it is.
    /// </summary>
    public void ClearAllHandItem()
    {
      if (this.handItems == null || this.handItems.Count <= 0)
        return;
      this.handItems.Clear();
      this.handOneItem = (FieldItem) null;
    }

    /// <summary>
    /// Also clears the detail icon through SetItemIcon(null).
    /// </summary>
    public void ClearOneHandItem()
    {
      this.handOneItem = (FieldItem) null;
      this.SetItemIcon((ItemData) null);
    }

    /// <summary>
    /// Removes every found item with this code. While items remain, the three-frame view is redrawn
    /// with them. When none remain, the frames are left as they are.
    /// </summary>
    public void ClearHandItem(string fieldItemCode)
    {
      if (string.IsNullOrEmpty(fieldItemCode))
      {
        AcLogger.LogError("[ItemPopUp.ClearHandItem] code is empty.");
      }
      else
      {
        this.handItems.RemoveAll((Predicate<FieldItem>) (x => x.fieldItemCode.Equals(fieldItemCode)));
        if (this.handItems.Count <= 0)
          return;
        this.SetItems(this.handItems, true);
      }
    }

    public bool IsEmptyHandItems()
    {
      if (this.handItems != null && this.handItems.Count > 0)
      {
        AcLogger.Debug("[ItemPopUp.IsEmptyHandItems] IsEmptyHandItems = false");
        return false;
      }
      AcLogger.Debug("[ItemPopUp.IsEmptyHandItems] IsEmptyHandItems = true");
      return true;
    }

    /// <summary>
    /// Non-weapons always pass. A weapon fails only when the player's familiarity with its weapon
    /// type is grade F. As a side effect, LowVeteran records the result for CheckVeteranAlertOpen.
    /// </summary>
    public bool IsVeteranGrade(ItemData selectItemDate)
    {
      this.LowVeteran = false;
      if (selectItemDate.itemType != ItemType.WEAPON)
        return true;
      VeteranGradedValue familiarity = (VeteranGradedValue) Ingame.inst.player.GetFamiliarity(selectItemDate.weaponType);
      if (familiarity != VeteranGradedValue.F)
        return true;
      this.LowVeteran = true;
      return false;
    }

    /// <summary>
    /// Depends on IsVeteranGrade having run for the current item, and uses handOneItem's data. When
    /// the grade is low and the user option is on, the alert popup is shown with OnClickUseItem as
    /// its confirm action. Otherwise the item is used straight away.
    /// </summary>
    public void CheckVeteranAlertOpen()
    {
        if (this.LowVeteran && AcSingleton<AcUserConfig>.Instance.GetIngameVeteranPopupOption())
        {
            this.ItemGrade_properties.SetupPopup(new System.Action(this.OnClickUseItem), this.handOneItem.ItemData);
            return;
        }
        this.OnClickUseItem();
    }

    /// <summary>
    /// Sets up the title and the four buttons for the given source. It also asks for OPENED and
    /// restores the normal title color after Vibration.
    /// </summary>
    public void SetItemBtnStatus(Ingame_ItemPopup.PopupType popupType, FieldItem selectedItem)
    {
      this.popupType = popupType;
      this.SetItemPopUpStatus(ItemPopupStatus.OPENED);
      this.Title.effectColor = new Color(0.42f, 0.21f, 0.15f);
      switch (this.popupType)
      {
        // Found items show Get and Abandon. The Mix and Upload slots are labelled but their
        // buttons are then hidden, because SetBtnStatus turns on every non-zero type.
        case Ingame_ItemPopup.PopupType.FindItem:
        case Ingame_ItemPopup.PopupType.FindMultipleItem:
          this.Title.text = string.Format(LocalizationDB.Dynamic("아이템을 발견했다"));
          this.SetBtnActive(0, true, true);
          this.SetBtnActive(1, false, true);
          this.SetBtnActive(2, true, true);
          this.SetBtnActive(3, false, true);
          this.SetBtnStatus(0, ItemUseType.Get);
          this.SetBtnStatus(1, ItemUseType.Mix);
          this.SetBtnStatus(2, ItemUseType.Abandon);
          this.SetBtnStatus(3, ItemUseType.Upload);
          break;
        case Ingame_ItemPopup.PopupType.Inventory:
          ItemData itemData = selectedItem.ItemData;
          if (selectedItem.weaponAlmostBroken)
            this.Title.text = string.Format(LocalizationDB.Dynamic("무기가 부서질지도 모르겠어..."));
          else if (this.IsVeteranGrade(this.itemData))
            this.Title.text = string.Format(LocalizationDB.Dynamic("가지고 있는 아이템을..."));
          else
            this.Title.text = string.Format(LocalizationDB.Dynamic("팝업타이틀_\"이건 써먹을 수 없어.\""));
          // Item codes that are not in AcE_Item stay NONE, so they count as not special.
          AcE_Item code = AcE_Item.NONE;
          if (Enum.IsDefined(typeof (AcE_Item), (object) (int) itemData.code))
            code =  (AcE_Item) itemData.code;
          bool _Flag = true;
          // For item types that need this check, button 0 is disabled when the item is not
          // special, or when it can only be used by water and the current field does not allow
          // fishing.
          if (itemData.itemType.IsCheckItemPopupButton())
          {
              if (!code.IsSpecialItem() || code.IsUsableWaterSide() && !Ingame.inst.player.CurrentfieldData.EnableFishing)
                  _Flag = false;
          }
          this.SetBtnActive(0, _Flag, true);
          this.SetBtnActive(1, true, true);
          this.SetBtnActive(2, true, true);
          // Button 0 becomes Equip, Install for traps, or Use. Its enabled state was set just
          // above.
          if (itemData.IsEquipable())
            this.SetBtnStatus(0, ItemUseType.Equip);
          else if (itemData.itemType == ItemType.TRAP)
            this.SetBtnStatus(0, ItemUseType.Install);
          else
            this.SetBtnStatus(0, ItemUseType.Use);
          this.SetBtnStatus(1, ItemUseType.Mix);
          if (Ingame.inst.game.PlayMode == PlayMode.TEAM || Ingame.inst.game.PlayMode == PlayMode.TEAM_PRIVATE)
          {
            // 핵은 단체전에서 필요없음.. 준비된 쉴드를 바로 쓰러 가니까..
            if (selectedItem.item == 53009)
            {
              // SetBtnActive with the default isActive keeps the button visible but disabled.
              if (Ingame.inst.player.fieldCharacter.characterClass != 8)
                this.SetBtnActive(0, false);
            }
            this.SetBtnStatus(2, ItemUseType.Drop);
            this.SetBtnStatus(3, ItemUseType.Upload);
            this.SetBtnActive(2, true);
            this.SetBtnActive(3, true);
            break;
          }
          // Outside team modes, Drop is the only extra action and the Upload slot stays hidden.
          this.SetBtnStatus(2, ItemUseType.Drop);
          this.SetBtnActive(2, true);
          this.SetBtnActive(3, false, false);
          break;
        case Ingame_ItemPopup.PopupType.CharacterEquipment:
          this.Title.text = string.Format(LocalizationDB.Dynamic("가지고 있는 아이템을..."));
          this.SetBtnActive(0, true, true);
          this.SetBtnActive(1, true, true);
          this.SetBtnActive(2, false, true);
          this.SetBtnActive(3, false, true);
          this.SetBtnStatus(0, ItemUseType.UnEquip);
          this.SetBtnStatus(1, ItemUseType.Mix);
          this.SetBtnStatus(2, ItemUseType.Abandon);
          this.SetBtnStatus(3, ItemUseType.Upload);
          break;
        // Team inventory items can only be downloaded, so buttons 1 to 3 are hidden.
        case Ingame_ItemPopup.PopupType.TeamInventory:
          if (selectedItem.weaponAlmostBroken)
            this.Title.text = string.Format(LocalizationDB.Dynamic("무기가 부서질지도 모르겠어..."));
          else
            this.Title.text = string.Format(LocalizationDB.Dynamic("가지고 있는 아이템을..."));
          this.SetBtnActive(0, true, true);
          this.SetBtnActive(1, false);
          this.SetBtnActive(2, false);
          this.SetBtnActive(3, false);
          this.SetBtnStatus(0, ItemUseType.Download);
          break;
      }
    }

    /// <summary>
    /// isActive shows or hides the button and _Flag enables or disables it. Outside the team modes,
    /// button 3 is always hidden whatever the arguments are.
    /// </summary>
    private void SetBtnActive(int _Select, bool _Flag, bool isActive = true)
    {
        if (_Select == 3 && Ingame.inst.game.PlayMode != PlayMode.TEAM && Ingame.inst.game.PlayMode != PlayMode.TEAM_PRIVATE)
        {
            this.buttons[_Select].gameObject.SetActive(false);
            return;
        }

        this.buttons[_Select].gameObject.SetActive(isActive);
        this.buttons[_Select].isEnable(_Flag);
    }
    
    #region ItemActions...
    
    /// <summary>
    /// Shares the held item with the team. It needs OPENED, a team mode, a held item and room in
    /// the team inventory. When the team inventory is full it shakes and redraws the team
    /// inventory. Otherwise it moves to CALL and uploads a deep copy.
    /// </summary>
    public void OnClickUploadItem()
    {
      AcLogger.Debug("[OnClickUploadItem] ItemPopupStatus = " + this.GetItemPopUpStatus().ToString());
      if (this.GetItemPopUpStatus() != ItemPopupStatus.OPENED)
        return;
      if (Ingame.inst.game.PlayMode != PlayMode.TEAM && Ingame.inst.game.PlayMode != PlayMode.TEAM_PRIVATE)
      {
        AcLogger.LogError("[OnClickUploadItem] PlayMode is Not Team");
      }
      else
      {
        if (this.handOneItem == null)
        {
          AcLogger.LogError("[OnClickDropItem] handItem is null");
        }
        else
        {
          TeamGameContext forCurrentView = Ingame.inst.game.Casting<TeamGameContext>();
          if (forCurrentView != null && !forCurrentView.IsAddableTeamItem(this.handOneItem.item))
          {
            this.Vibration(LocalizationDB.Dynamic("더 이상 공유할 수 없어"));
            forCurrentView.UpdateTeamInventory(forCurrentView.GetTeamInventory());
          }
          else
          {
            if ((UnityEngine.Object) Ingame_Socket.Instance != (UnityEngine.Object) null)
            {
              this.SetItemPopUpStatus(ItemPopupStatus.CALL);
              AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.ITEM_DUMP);
              Ingame_Socket.Instance.UploadTeamItem((FieldItem) this.handOneItem.DeepCopy());
            }
            else
              AcLogger.LogError("[Ingame_ItemPopup.OnClickUploadItem] Ingame_Socket.Instance is null");
          }
        }
      }
    }

    /// <summary>
    /// Moves a team item into the player's inventory. It needs OPENED, a held item and room in the
    /// inventory. The status becomes CALL before the copy is sent.
    /// </summary>
    public void OnClickDownloadItem()
    {
      AcLogger.Debug("[OnClickDownLoadItem] ItemPopupStatus = " + this.GetItemPopUpStatus().ToString());
      if (this.GetItemPopUpStatus() != ItemPopupStatus.OPENED)
      {
        AcLogger.LogError("[Ingame_ItemPopup.OnClickDownloadItem] not opended");
      }
      else
      {
        if (this.handOneItem == null)
        {
          AcLogger.LogError("[Ingame_ItemPopup.OnClickDownloadItem] handItem is null");
        }
        else
        {
          if (!Ingame.inst.player.inventory.IsAddableItem(this.handOneItem))
          {
            this.Vibration(LocalizationDB.Dynamic("인벤토리가 가득 찼어"));
          }
          else
          {
            if ((UnityEngine.Object) Ingame_Socket.Instance != (UnityEngine.Object) null)
            {
              if (this.handOneItem != null)
              {
                this.SetItemPopUpStatus(ItemPopupStatus.CALL);
                FieldItem fieldItem = (FieldItem) this.handOneItem.DeepCopy();
                Ingame_Socket.Instance.DownloadTeamItem(fieldItem);
              }
              else
                AcLogger.LogError("[Ingame_ItemPopup.OnClickDownloadItem] handItem is null");
            }
            else
              AcLogger.LogError("[Ingame_ItemPopup.OnClickDownloadItem] Ingame_Socket.Instance is null");
          }
        }
      }
    }

    /// <summary>
    /// Records the action and writes its label. The type whose numeric value is 0 hides the button.
    /// Outside team modes, slot 3 is hidden and its recorded type is not changed.
    /// </summary>
    private void SetBtnStatus(int _Select, ItemUseType _Type)
    {
        if (_Select == 3 && Ingame.inst.game.PlayMode != PlayMode.TEAM && Ingame.inst.game.PlayMode != PlayMode.TEAM_PRIVATE)
        {
            this.buttons[_Select].gameObject.SetActive(false);
        }
        else
        {
            this.ItemBtnType[_Select] = _Type;
            if ((int)_Type == 0)
            {
                this.buttons[_Select].gameObject.SetActive(false);
            }
            else
            {
                this.buttons[_Select].gameObject.SetActive(true);
                this.buttonLabels[_Select].text = _Type.GetButtonName();
            }
        }
    }
    
    /// <summary>
    /// Ignores option numbers outside 0 to 3. Install and Use both run OnClickUseItem, and Equip
    /// goes through the veteran alert check first.
    /// </summary>
    public void OnClickExcute(ButtonProperty property)
    {
      if (property.optionNumber < 0 || this.ItemBtnType.Length <= property.optionNumber)
        return;
      switch (this.ItemBtnType[property.optionNumber])
      {
        case ItemUseType.CastingToGet:
          this.OnClickCastingToGet();
          break;
        case ItemUseType.DropSupplyItem:
          this.OnCickDropSupplyItem();
          break;
        case ItemUseType.Get:
          this.OnClickGetNewItem();
          break;
        case ItemUseType.Mix:
          this.OnClickMakeItemPopup();
          break;
        case ItemUseType.Abandon:
          this.OnClickDumpItem();
          break;
        case ItemUseType.Use:
          this.OnClickUseItem();
          break;
        case ItemUseType.Drop:
          this.OnClickDropItem();
          break;
        case ItemUseType.UnEquip:
          this.OnClickUnEquipItem();
          break;
        case ItemUseType.Equip:
          this.CheckVeteranAlertOpen();
          break;
        case ItemUseType.Install:
          this.OnClickUseItem();
          break;
        case ItemUseType.Upload:
          this.OnClickUploadItem();
          break;
        case ItemUseType.Download:
          this.OnClickDownloadItem();
          break;
      }
    }

    /// <summary>
    /// Moves to CALL and then SUCCESS at once, which works only from OPENED, closes the collider
    /// and starts a 5 second casting bar. The supply item is requested only when the cast
    /// completes, using handOneItem as it is at that time.
    /// </summary>
    public void OnClickCastingToGet()
    {
        if (this.handOneItem == null)
        {
            AcLogger.LogError("[Ingame_ItemPopup.OnCickCastinToGet] handItem is null");
            return;
        }

        if (!Ingame.inst.player.inventory.IsAddableItem(this.handOneItem))
        {
            this.Vibration(LocalizationDB.Dynamic("인벤토리가 가득 찼어"));
            return;
        }

        this.SetItemPopUpStatus(ItemPopupStatus.CALL);
        this.SetItemPopUpStatus(ItemPopupStatus.SUCCESS);
        MonoBehaviourInstance<Ingame_MainCollider>.Instance.Close();
        MonoBehaviourInstance<IngameUIManager>.inst.ShowCastingUI(0, castingTime: 5f, icon: "Ingame_Skill_Icon_06002", text: "보급아이템 줍기! 두근두근..", callback: (Action)(() =>
        {
            if (this.handOneItem != null)
            {
                FieldItem fieldItem = (FieldItem) this.handOneItem.DeepCopy();
                Ingame_Socket.Instance.GetSupplyItem(fieldItem);
            }
            else
                AcLogger.LogError("[Ingame_ItemPopup.ShowCastingUI.Callback] handItem is null");
        }));
    }

    /// <summary>
    /// Leaves the supply item without any socket call. It marks SUCCESS, which takes effect only
    /// from CALL, and closes the collider.
    /// </summary>
    public void OnCickDropSupplyItem()
    {
      AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.ITEM_DUMP);
      this.SetItemPopUpStatus(ItemPopupStatus.SUCCESS);
      MonoBehaviourInstance<Ingame_MainCollider>.Instance.Close();
    }

    /// <summary>
    /// Dumps the first found item when the popup closes while still OPENED with found items held.
    /// This does not happen after a win or at play end, or when there is no socket. It moves to
    /// CALL first, so it runs only once.
    /// </summary>
    public void AutoAbandon()
    {
      AcLogger.Debug("AutoAbandon : GetItemPopUpStatus() = " + (object) this.GetItemPopUpStatus());
      if (this.GetItemPopUpStatus() != ItemPopupStatus.OPENED)
        return;
      if (AcSingleton<AcNetworkManager>.Instance.isGameWin || AcSingleton<AcGameManager>.Instance.p_modeStatus == AcE_GAME_MODE.PLAYEND)
        return;
      if ((this.popupType == Ingame_ItemPopup.PopupType.FindItem || this.popupType == Ingame_ItemPopup.PopupType.FindMultipleItem) && (UnityEngine.Object) Ingame_Socket.Instance != (UnityEngine.Object) null)
      {
        if (this.handItems != null && this.handItems.Count > 0)
        {
          AcLogger.Debug("AutoAbandon : HandItems = Call");
          this.SetItemPopUpStatus(ItemPopupStatus.CALL);
          FieldItem fieldItem = (FieldItem) this.handItems[0].DeepCopy();
          Ingame_Socket.Instance.DumpFindItem(fieldItem.fieldItemCode);
        }
        else
          AcLogger.Debug("AutoAbandon : HandItems = NULL");
      }
    }
    
    /// <summary>
    /// Returns the first focused found-item frame, or -1 when none is focused.
    /// </summary>
    public int GetFocusIndex()
    {
      for (int index = 0; index < this.FindedItemInfoObj.Length; ++index)
      {
        if (this.FindedItemInfoObj[index].IsFocused())
          return index;
      }
      return -1;
    }

    /// <summary>
    /// Returns 1 in the detail view. Otherwise it counts the active frames from the front, since
    /// SetItems fills them in order, and returns 3 when all are active.
    /// </summary>
    public int GetFindItemCount()
    {
      if (this.ItemFrameBasic.activeSelf)
        return 1;
      for (int index = 0; index < this.FindedItemInfoObj.Length; ++index)
      {
        if (!this.FindedItemInfoObj[index].IsActiveItem())
          return index;
      }
      return 3;
    }

    /// <summary>
    /// _Select is 1-based and focuses frame _Select - 1. A value of 0 or less clears the focus from
    /// all three frames.
    /// </summary>
    public void FocusControl(int _Select = 0)
    {
      AcLogger.Log("FocustControl = _Select = " + (object) _Select);
      for (int index = 0; index < 3; ++index)
      {
        if (_Select > 0 && index == _Select - 1)
          this.FindedItemInfoObj[index].SetFocus(true);
        else
          this.FindedItemInfoObj[index].SetFocus(false);
      }
    }

    public void OnClickFocusItem(ButtonProperty property)
    {
      this.FocusControl(property.optionNumber);
    }

    public void OnClickGetFocusItem(ButtonProperty property)
    {
      this.GetFocusItem(property.optionNumber);
    }

    /// <summary>
    /// nSelect is 1-based, matching FocusControl, so 1 picks handItems[0]. A full inventory shakes
    /// even when the status is not OPENED. The copy is sent only from OPENED, and the focus is
    /// cleared first.
    /// </summary>
    public void GetFocusItem(int nSelect)
    {
      AcLogger.Debug("[OnClickGetFocusItem] ItemPopupStatus = " + this.GetItemPopUpStatus().ToString());
      AcLogger.Debug("OnClickGetFocusItem = _Select = " + (object) nSelect);
      if (this.handItems == null)
      {
        AcLogger.LogError("[OnClickGetFocusItem] handItems is null");
      }
      else
      {
        AcLogger.Debug("[OnClickGetFocusItem] handItems.Count = " + (object) this.handItems.Count);
        if (this.handItems.Count <= nSelect - 1)
        {
          AcLogger.LogError("[OnClickGetFocusItem] error index");
        }
        else
        {
          FieldItem fieldItem = this.handItems[nSelect - 1];
          if (this.handItems.Count > 0 && !Ingame.inst.player.inventory.IsAddableItem(fieldItem))
            this.Vibration(LocalizationDB.Dynamic("인벤토리가 가득 찼어"));
          else if (this.GetItemPopUpStatus() == ItemPopupStatus.OPENED)
          {
            this.FocusControl(0);
            this.SetItemPopUpStatus(ItemPopupStatus.CALL);
            Ingame_Socket.Instance.GetItemInFoundItems((FieldItem) fieldItem.DeepCopy());
          }
        }
      }
    }
    
    /// <summary>
    /// Always takes the first found item. A full inventory shakes before the status is checked.
    /// </summary>
    public void OnClickGetNewItem()
    {
      AcLogger.Debug("[OnClickGetNewItem] ItemPopupStatus = " + this.GetItemPopUpStatus().ToString());
      if (this.handItems.Count <= 0)
        return;
      FieldItem fieldItem = this.handItems[0];
      if (this.handItems.Count > 0 && !Ingame.inst.player.inventory.IsAddableItem(fieldItem))
      {
        this.Vibration(LocalizationDB.Dynamic("인벤토리가 가득 찼어"));
      }
      else
      {
        if (this.GetItemPopUpStatus() != ItemPopupStatus.OPENED)
          return;
        if ((UnityEngine.Object) Ingame_Socket.Instance != (UnityEngine.Object) null)
        {
          if (this.handItems.Count > 0)
          {
            // After the request goes out, the item is removed from the found list and the popup's
            // collider closes. The result is not waited for here.
            this.SetItemPopUpStatus(ItemPopupStatus.CALL);
            Ingame_Socket.Instance.GetFindItem((FieldItem) fieldItem.DeepCopy());
            this.ClearHandItem(fieldItem.fieldItemCode);
            MonoBehaviourInstance<Ingame_MainCollider>.Instance.Close();
          }
        }
        else
        {
          this.SetItemPopUpStatus(ItemPopupStatus.CALL);
          // Without a socket this is scenario play, and holding more than 5 items counts as full.
          // FAILED goes back to OPENED through SetItemPopUpStatus, so the user can try again.
          if (Ingame.inst.player.inventory.FieldItems.Count > 5)
          {
            this.Vibration(LocalizationDB.Dynamic("인벤토리가 가득 찼어"));
            this.SetItemPopUpStatus(ItemPopupStatus.FAILED);
          }
          else
          {
            ((ScenarioPlayerContext) Ingame.inst.player).AddItem(fieldItem);
            this.SetItemPopUpStatus(ItemPopupStatus.SUCCESS);
            MonoBehaviourInstance<Ingame_MainCollider>.Instance.Close();
          }
        }
      }
    }

    /// <summary>
    /// Opens the make-item panel for the held item. For None, Inventory and CharacterEquipment
    /// sources the popup's collider closes first. For found items it stays open, so those items
    /// remain claimable.
    /// </summary>
    public void OnClickMakeItemPopup()
    {
      AcLogger.Debug("[OnClickMakeItemPopup] ItemPopupStatus = " + this.GetItemPopUpStatus().ToString());
      if (this.GetItemPopUpStatus() != ItemPopupStatus.OPENED)
        return;
      switch (this.popupType)
      {
        case Ingame_ItemPopup.PopupType.None:
        case Ingame_ItemPopup.PopupType.Inventory:
        case Ingame_ItemPopup.PopupType.CharacterEquipment:
          MonoBehaviourInstance<Ingame_MainCollider>.Instance.Close();
          break;
      }
      if (this.handOneItem == null)
      {
        AcLogger.LogError("[OnClickMakeItemPopup] handItem is null");
      }
      else
      {
        // Overwrites the itemData field with a fresh lookup by the held item's id.
        this.itemData = GameDB.item.Find(this.handOneItem.item);
        Ingame_Panel<Ingame_MakeItem>.inst.SetupAllMakeInfo(this.itemData);
        Ingame_Panel<Ingame_MakeItem>.inst.SetActiveMakeOrSearch(false);
        Ingame_Panel<Ingame_MakeItem>.inst.openPopup();
      }
    }
    
    /// <summary>
    /// Drops the held item. Code 53009 cannot be dropped while the hacking panel is open and
    /// enabled, and the collider just closes. With a socket, a copy is sent and the hand is
    /// cleared. In scenario play, the matching inventory item is removed directly and the result
    /// sets SUCCESS or FAILED.
    /// </summary>
    public void OnClickDropItem()
    {
      AcLogger.Debug("[OnClickDropItem] ItemPopupStatus = " + this.GetItemPopUpStatus().ToString());
      if (this.GetItemPopUpStatus() != ItemPopupStatus.OPENED)
        return;
      if (this.handOneItem == null)
      {
        AcLogger.LogError("[OnClickDropItem] handItem is null");
      }
      else
      {
        if (this.handOneItem.ItemData.code == 53009 && MonoBehaviourInstance<IngameUIManager>.inst.panelHacking.IsOpened() && MonoBehaviourInstance<IngameUIManager>.inst.panelHacking.isEnable)
        {
          Ingame.inst.eventManager.MakeActionLog(AllLogType.LOG, LocalizationDB.Dynamic("해킹중에는 네트워크PC를 버릴 수 없습니다."));
          MonoBehaviourInstance<Ingame_MainCollider>.Instance.Close();
        }
        else
        {
          if ((UnityEngine.Object) Ingame_Socket.Instance != (UnityEngine.Object) null)
          {
            this.SetItemPopUpStatus(ItemPopupStatus.CALL);
            AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.ITEM_DUMP);
            Ingame_Socket.Instance.DropMyItem((FieldItem) this.handOneItem.DeepCopy());
            this.ClearOneHandItem();
            MonoBehaviourInstance<Ingame_MainCollider>.Instance.Close();
          }
          else
          {
            this.SetItemPopUpStatus(ItemPopupStatus.CALL);
            FieldItem _item = Ingame.inst.player.inventory.Find(this.handOneItem.item);
            if (((ScenarioPlayerContext) Ingame.inst.player).RemoveItem(_item))
              this.SetItemPopUpStatus(ItemPopupStatus.SUCCESS);
            else
            {
              Ingame.inst.eventManager.MakeActionLog(AllLogType.LOG, LocalizationDB.Dynamic("아이템을 버릴 수 없어"));
              this.SetItemPopUpStatus(ItemPopupStatus.FAILED);
            }
            MonoBehaviourInstance<Ingame_MainCollider>.Instance.Close();
          }
        }
      }
    }

    /// <summary>
    /// Checks are made before the status becomes CALL, so a refused use only shakes and the popup
    /// stays OPENED for another try. The checks are: the silencer codes 53001 and 53012, code 53009
    /// on field 23, full health for health food, full stamina for stamina food, and a full load for
    /// ammo.
    /// </summary>
    public void OnClickUseItem()
    {
      AcLogger.Debug("[OnClickUseItem] ItemPopupStatus = " + this.GetItemPopUpStatus().ToString());
      if (this.GetItemPopUpStatus() != ItemPopupStatus.OPENED)
        return;
      if (this.handOneItem == null)
      {
        AcLogger.LogError("[Ingame_ItemPopup.OnClickUseItem] handOneItem is null");
      }
      else
      {
        if ((UnityEngine.Object) Ingame_Socket.Instance != (UnityEngine.Object) null)
        {
          if (this.handOneItem.ItemData.code == 53001 || this.handOneItem.ItemData.code == 53012)
          {
            if (!Ingame.inst.player.equipments.IsUsableSilencer())
            {
              this.Vibration(LocalizationDB.Dynamic("소음기는 총에만 장착할 수 있어."));
              return;
            }
            // Refuses when UseSilencer returns true for this code.
            if (Ingame.inst.player.equipments.UseSilencer(this.handOneItem.ItemData.code))
            {
              this.Vibration(LocalizationDB.Dynamic("이미 소음기가 부착돼있어."));
              return;
            }
          }
          if (this.handOneItem.ItemData.code == 53009)
          {
            if (Ingame.inst.player.CurrentfieldData.code == 23)
            {
              this.Vibration(LocalizationDB.Dynamic("지금 그 아이템은 사용할 수 없어"));
              return;
            }
          }
          switch (this.handOneItem.ItemData.itemType)
          {
            case ItemType.HEALTH_FOOD:
              if (Ingame.inst.player.ability.health >= Ingame.inst.player.ability.maxHealth)
              {
                this.Vibration(LocalizationDB.Dynamic("배불러서 더 먹을수 없어"));
                return;
              }
              break;
            case ItemType.STAMINA_FOOD:
              if (Ingame.inst.player.ability.stamina >= Ingame.inst.player.ability.maxStamina)
              {
                this.Vibration(LocalizationDB.Dynamic("목마르지 않아"));
                return;
              }
              break;
            case ItemType.AMMO:
              if (Ingame.inst.player.equipments != null && Ingame.inst.player.equipments.LoadableProjectileQuantity() <= Ingame.inst.player.equipments.GetProjectileQuantity())
              {
                this.Vibration(LocalizationDB.Dynamic("장전할 수 없어"));
                return;
              }
              break;
          }
          this.SetItemPopUpStatus(ItemPopupStatus.CALL);
          // Sends the item data and field code, not a deep copy, and does not close the collider.
          Ingame_Socket.Instance.UseMyItem(this.handOneItem.ItemData, this.handOneItem.fieldItemCode);
        }
        else
        {
          // Scenario play applies the item at once. In the tutorial, the item's active point is
          // passed twice to ResultUseItem.
          this.SetItemPopUpStatus(ItemPopupStatus.CALL);
          if (((ScenarioPlayerContext) Ingame.inst.player).UseItem(this.handOneItem))
          {
            this.SetItemPopUpStatus(ItemPopupStatus.SUCCESS);
            MonoBehaviourInstance<Ingame_MainCollider>.Instance.Close();
            if (AcSingleton<AcTutorialManager>.Instance.isTutorial)
              Ingame_Panel<Ingame_Basic>.inst.ResultUseItem(this.handOneItem.ItemData, this.handOneItem.ItemData.GetActivePoint(), this.handOneItem.ItemData.GetActivePoint());
          }
          else
            this.SetItemPopUpStatus(ItemPopupStatus.FAILED);
        }
      }
    }

    /// <summary>
    /// Not gated on status. It checks for inventory room with IsAvailable, then unequips by field
    /// code through the socket when there is one and the code is set, or by item type in scenario
    /// play. It then closes both this popup's collider and the character info panel.
    /// </summary>
    public void OnClickUnEquipItem()
    {
      if (this.handOneItem == null)
        return;
      if (!Ingame.inst.player.inventory.IsAvailable(this.handOneItem))
      {
        this.Vibration(LocalizationDB.Dynamic("인벤토리가 가득 찼어"));
      }
      else
      {
        string fieldItemCode = this.handOneItem.fieldItemCode;
        if ((UnityEngine.Object) Ingame_Socket.Instance != (UnityEngine.Object) null && !string.IsNullOrEmpty(fieldItemCode))
          Ingame_Socket.Instance.UnEquipMyItem(fieldItemCode);
        else
          ((ScenarioPlayerContext) Ingame.inst.player).UnEquipItem(this.handOneItem.ItemData.itemType);
        MonoBehaviourInstance<Ingame_MainCollider>.instance.Close();
        Ingame_Panel<Ingame_CharInfo>.inst.close();
      }
    }
    
    /// <summary>
    /// Only closes the collider when OPENED, and makes no socket call here.
    /// </summary>
    public void OnClickDumpItem()
    {
      AcLogger.Debug("[OnClickDumpItem] ItemPopupStatus = " + this.GetItemPopUpStatus().ToString());
      if (this.GetItemPopUpStatus() != ItemPopupStatus.OPENED)
        return;
      MonoBehaviourInstance<Ingame_MainCollider>.Instance.Close();
    }
    
    /// <summary>
    /// When the character info panel is open, the fade-out runs and its finish handler is called at
    /// once, and the shade is hidden, so the popup closes without waiting for the fade. Otherwise
    /// it uses the normal close.
    /// </summary>
    public void OnClickClosePopup()
    {
        if (Ingame_Panel<Ingame_CharInfo>.inst != null && Ingame_Panel<Ingame_CharInfo>.inst.IsOpened())
        {
            FadeOut();
            onfinishedFadeOut();
            this.Spr_Shade.gameObject.SetActive(false);
        }
        else
        {
            this.close();
        }
    }

    #endregion
}
