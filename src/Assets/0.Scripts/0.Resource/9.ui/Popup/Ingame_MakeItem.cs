/*
 * Runs an in-game crafting panel with two views: a search grid that lists items by category in
 * pages of twelve, and a make view that shows one item's details, a three-level material tree, the
 * items it can be combined into and where it can be found. Category toggles feed ToggleCheckBox,
 * which queries GameDB and passes the result through UpdateUI to UpdateSearchListPage. Picking a
 * result calls OnOpenItemTree, which runs SetupAllMakeInfo and switches to the make view. Clicks
 * inside the make view re-run the same setup methods for the new item, and EnqueueItem first
 * pushes the current item on SelectedList so OnClickBeforeItem can step back. _Awake must run
 * before anything else, because every method reads the child objects it caches by hierarchy path.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using BlackSurvival.Model;

/// <summary>
/// Reached from elsewhere as Ingame_Panel&lt;Ingame_MakeItem&gt;.inst, which is how the offline
/// path of OnClickMakeSelectItem closes the panel.
/// </summary>
public class Ingame_MakeItem : Ingame_Panel<Ingame_MakeItem>
{
    /// <summary>
    /// Enabled by SetupMainItem only when Ingame_Basic reports that the materials for the shown
    /// item are all in the inventory.
    /// </summary>
    ArchTweenButton makeButton;

    Transform ThisTransform;
    GameObject MakeParentObject;
    GameObject SearchParentObject;
    /// <summary>
    /// _Awake sets both fade durations to 0.01 seconds. SearchNextPage and SearchBeforePage only
    /// act while SearchParentTween.value is exactly 1.
    /// </summary>
    TweenAlpha MakeParentTween;
    TweenAlpha SearchParentTween;
    UILabel TitleLabel;

    /// <summary>
    /// One cell of the twelve-slot search grid. The struct lives in the SearchObjects array, and
    /// calls made through SearchObjects[i] change that array element in place. Its UI fields are
    /// references to scene components, so label and texture changes reach the scene even when a
    /// copy is changed, but currentItem is kept only in the struct storage that was called.
    /// </summary>
    private struct SearchItemInfo
    {
        GameObject Parent;
        UITexture Icon;
        UILabel Name;
        UILabel Point;
        ItemData currentItem;

        /// <summary>
        /// Needs children named Tx_Icon, Label_Name and Label_Point under the target. If one is
        /// missing, Find returns null and GetComponent throws a NullReferenceException.
        /// </summary>
        public SearchItemInfo(Transform _Target)
        {
            Parent = _Target.gameObject;
            Icon = _Target.Find("Tx_Icon").GetComponent<UITexture>();
            Name = _Target.Find("Label_Name").GetComponent<UILabel>();
            Point = _Target.Find("Label_Point").GetComponent<UILabel>();
            currentItem = null;

            Name.text = "";
            Point.text = "";
            Icon.mainTexture = null;
        }

        public void SetupInfo(ItemData itemData)
        {
            // A null item hides the whole cell. UpdateSearchListPage relies on this for slots past
            // the end of the results on the last page.
            if (itemData == null)
            {
                Parent.SetActive(false);
                ClearItem();
                return;
            }

            Parent.SetActive(true);

            currentItem = itemData;
            SetItemIcon(currentItem);
            // Argument 1, the grade color, goes first in square brackets, which NGUI labels read
            // as a color tag. Argument 0 is the dictionary name passed through
            // StringUtil.GetAddedFirstNewLine with 14.
            Name.text = string.Format("[{1}]{0}", StringUtil.GetAddedFirstNewLine(itemData.GetDicItemName(), 14), itemData.GetGradeColor(false));
            Point.text = itemData.GetCompletePoint();
        }
        public ItemData GetItemData()
        {
            return currentItem;
        }
        public void ClearItem()
        {
            currentItem = null;
            Name.text = "";
            Point.text = "";
            SetItemIcon(null);
        }

        void SetItemIcon(ItemData itemData)
        {
            if (itemData != null)
                Icon.mainTexture = itemData.GetIconTexture();
            else
                disposeRf();
        }
        /// <summary>
        /// Clears the texture from the widget's material as well, when there is one, and not only
        /// from the widget itself.
        /// </summary>
        public void disposeRf()
        {
            if (Icon.material != null)
                Icon.material.mainTexture = null;
            Icon.mainTexture = null;
        }
    }
    /// <summary>
    /// Twelve grid cells, built by _Awake from SearchItem_01 to SearchItem_12. SearchResult holds
    /// the full unpaged query result, and the cells show one twelve-item window of it.
    /// </summary>
    SearchItemInfo[] SearchObjects;
    List<ItemData> SearchResult;
    /// <summary>
    /// Number of pages, computed as the item count divided by 12 and rounded up, so it is 0 when a
    /// search finds nothing. SearchCurPage is the page index and starts at 0.
    /// </summary>
    int SearchMaxPage;
    int SearchCurPage;
    UIGrid PageCircleGrid;
    /// <summary>
    /// Six page-indicator dots. UpdateUI shows one dot per page, and UpdateSearchListPage gives the
    /// current page's dot the other sprite.
    /// </summary>
    GameObject[] Circle;
    UISprite[] CircleObject;

    /// <summary>
    /// One cell of the list of items that the shown item can be combined into. SetupInfo dims items
    /// whose materials are not all in the inventory. It adds a pooled new-icon marker to items that
    /// can be made and returns that marker for items that can't.
    /// </summary>
    private struct HighRankInfo {
        GameObject Parent;
        UISprite ItemBG;
        UITexture Icon;
        UILabel Name;
        UILabel Point;
        UISprite focus;

        ItemData currentItem;

        /// <summary>
        /// The Transform overload gets the background through Find(".") and looks for focus
        /// directly under the target. The GameObject overload, which is the one _Awake uses, looks
        /// under Spr_BG and Spr_BG/focus.
        /// </summary>
        public HighRankInfo(Transform _Target)
        {
            Parent = _Target.gameObject;
            Icon = _Target.Find("Tx_Icon").GetComponent<UITexture>();
            Name = _Target.Find("Label_Name").GetComponent<UILabel>();
            Point = _Target.Find("Label_Point").GetComponent<UILabel>();
            ItemBG = _Target.Find(".").GetComponent<UISprite>();
            focus = _Target.transform.Find("focus").GetComponent<UISprite>();

            Name.text = "";
            Point.text = "";
            Icon.mainTexture = null;
            currentItem = null;
        }

        public HighRankInfo(GameObject _Target)
        {
            Parent = _Target;
            Icon = _Target.transform.Find("Tx_Icon").GetComponent<UITexture>();
            Name = _Target.transform.Find("Label_Name").GetComponent<UILabel>();
            Point = _Target.transform.Find("Label_Point").GetComponent<UILabel>();
            ItemBG = _Target.transform.Find("Spr_BG").GetComponent<UISprite>();
            focus = _Target.transform.Find("Spr_BG/focus").GetComponent<UISprite>();

            Name.text = "";
            Point.text = "";
            Icon.mainTexture = null;
            currentItem = null;
        }

        public void ClearItem()
        {
            Name.text = "";
            Point.text = "";
            SetItemIcon(null);
            currentItem = null;
        }

        /// <summary>
        /// Unlike SearchItemInfo, a null item clears the cell but leaves it active.
        /// ShowHighRankList deactivates unused cells itself.
        /// </summary>
        public void SetupInfo(ItemData itemData)
        {
            if(itemData == null)
            {
                ClearItem();
                return;
            }
            currentItem = itemData;
            Point.text = currentItem.GetCompletePoint();
            SetItemIcon(currentItem);

            // The marker is looked up among the children first, so repeated setups add at most one
            // marker and an item that can no longer be made gives its marker back to the pool.
            ArchUIRecycle_NewIcon isNew = Parent.transform.GetComponentInChildren<ArchUIRecycle_NewIcon>();
            // When no Ingame_Basic panel exists, the else branch runs, so every item is shown
            // dimmed.
            if (Ingame_Panel<Ingame_Basic>.inst != null && Ingame_Panel<Ingame_Basic>.inst.HaveItemMaterialInInventory(currentItem, true) == true)
            {
                SetGray(false);
                Icon.color = GlobalConfig.color_Full;
                ItemBG.color = GlobalConfig.color_Full;
                Point.color = GlobalConfig.color_Full;
                Name.text = string.Format("[{1}]{0}", StringUtil.GetAddedFirstNewLine(currentItem.GetDicItemName(), 14), currentItem.GetGradeColor(false));
                if (isNew == null)
                    ArchUIRecyclePool.instance.GetUI<ArchUIRecycle_NewIcon>(Parent.transform).SetLocalPos(new Vector3(-7.5f, 18.5f));

            }
            else
            {
                // Dimmed state: grayscale icon, focus hidden, half-strength icon and background,
                // quarter-strength point label, and the name colored with the dimmed grade color.
                SetGray(true);
                Icon.color = GlobalConfig.color_Half;
                ItemBG.color = GlobalConfig.color_Half;
                Point.color = GlobalConfig.color_Quater;
                Name.text = string.Format("[{1}]{0}", StringUtil.GetAddedFirstNewLine(currentItem.GetDicItemName(), 14), currentItem.GetGradeColor(true));
                if (isNew != null)
                    isNew.Return();
            }

        }
        /// <summary>
        /// Renames the scene object to HighRankItem_ followed by the given index. ShowHighRankList
        /// passes the cell index and HighRankContents passes the data index.
        /// </summary>
        public void SetupName(int _Number)
        {
            Parent.name = string.Format("HighRankItem_{0}", _Number);
        }
        /// <summary>
        /// The focus sprite is visible only while the cell is not gray.
        /// </summary>
        public void SetGray(bool _flag)
        {
            focus.gameObject.SetActive(!_flag);
            Icon.GrayScale(_flag);
        }

        void SetItemIcon(ItemData itemData)
        {
            if (itemData != null)
                Icon.mainTexture = itemData.GetIconTexture();
            else
                disposeRf();
        }
        public void disposeRf()
        {
            if (Icon.material != null)
                Icon.material.mainTexture = null;
            Icon.mainTexture = null;
        }
    }
    /// <summary>
    /// Matches the six cells in HighRankItems and HighRankInfoList. ShowHighRankList fills at most
    /// this many cells directly.
    /// </summary>
    private int MAX_COUNT = 6;
    HighRankInfo[] HighRankInfoList;
    GameObject HighRankObject;
    /// <summary>
    /// Recycles the six cells across the whole list. ShowHighRankList sets maxIndex and the
    /// onInitializeItem callback, and SetupHighRankList resets minIndex.
    /// </summary>
    UIWrapContent HighRankContent;
    UIPanel HighRankPanel;

    /// <summary>
    /// Four toggle groups in category order (weapon, armor, food, miscellany). setToggleBox
    /// addresses them with a 1-based category number minus one.
    /// </summary>
    GameObject[] ItemTypes;
    /// <summary>
    /// Two place buttons, each with a place label and a count label. SetupDropInfo fills them from
    /// the first two placement entries.
    /// </summary>
    GameObject[] DropBtn;
    UILabel[] lbDropPlace;
    UILabel[] lbDropCount;

    UILabel CurrentItemName;
    UILabel CurrentItemPoint;

    UILabel CurrentItemDescLabel;
    GameObject CurrentItemDesc;

    UILabel CurrentItemCompare;

    UILabel CurrentItemAbilityLabel;
    GameObject CurrentItemAbility;
    GameObject CurrentItemAbilityIcon;
    UISprite CurrentItemAbilitySprite;

    GameObject TitleItem;
    GameObject IniditlizeItem;

    UILabel DropTitleLabel;
    UILabel DropDetailLabel;
    UILabel HighRankLabel;

    UITexture CurrentItemIcon;

    /// <summary>
    /// Tree cells: one top item, two middle items that are its materials, and four bottom items.
    /// Bottom cells 0 and 1 hold the materials of middle 0, and cells 2 and 3 hold those of middle
    /// 1.
    /// </summary>
    ItemSetObj TopItemSet;
    ItemSetObj[] MiddleItemSet;
    ItemSetObj[] BottomItemSet;

    UILabel loadingCapacity;

    Transform DropDetailTransform;
    GameObject NoMakeLabel;
    GameObject NoHighRankLabel;

    /// <summary>
    /// Connector groups: LineTop joins the top item to both middles, LineLeft joins middle 0 to
    /// bottoms 0 and 1, and LineRight joins middle 1 to bottoms 2 and 3. SetupTree gives each
    /// sprite the on color or the off color depending on what the player owns.
    /// </summary>
    GameObject LineTop;
    GameObject LineLeft;
    GameObject LineRight;
    UISprite LineL_Top;
    UISprite LineL_LeftMid;
    UISprite LineL_LeftBot;
    UISprite LineL_RightMid;
    UISprite LineL_RightBot;
    UISprite LineR_Top;
    UISprite LineR_LeftMid;
    UISprite LineR_LeftBot;
    UISprite LineR_RightMid;
    UISprite LineR_RightBot;
    UISprite LineT_Top;
    UISprite LineT_Left;
    UISprite LineT_Right;
    /// <summary>
    /// One marker per bottom cell, shown when that bottom item itself passes IsHighRankItem. The
    /// tree only has room for three levels.
    /// </summary>
    GameObject[] BotMore;

    /// <summary>
    /// data
    /// </summary>
    ItemData CurrentItem;
    List<SearchItemInfo> SearchList;
    /// <summary>
    /// page control
    /// </summary>
    int FirstMap, SecondMap;

    /// <summary>
    /// Top - Back Button
    /// </summary>
    UISprite ReturnBtn;
    /// <summary>
    /// Enabled only while SelectedList has entries. EnqueueItem turns it on at the first push and
    /// DequeueItem turns it off when popping the last entry, and OnOpen disables it again.
    /// </summary>
    BoxCollider2D returnBtnCol;
    /// <summary>
    /// History of items the make view has shown. EnqueueItem pushes and DequeueItem pops, so
    /// OnClickBeforeItem returns the most recently left item first.
    /// </summary>
    Stack<ItemData> SelectedList;

    /// <summary>
    /// Scratch arrays for SetupTree. TreeBot is reused for both middle items, so the ci copies keep
    /// all four bottom items apart: ciTreeBot[0..1] belong to middle 0 and ciTreeBot[2..3] to
    /// middle 1.
    /// </summary>
    ItemData TreeTop;
    ItemData[] TreeMid, TreeBot;
    ItemData ciTreeTop,ciTempItem;
    ItemData[] ciTreeMid, ciTreeBot;
    string[] SplitName;

    /// <summary>
    /// The last item picked through OnClickLowItem or UpdateHighRankItem, together with the 1-based
    /// bottom cell number from OnClickLowItem.
    /// </summary>
    ItemData UiSelectItem;
    int UiSelectNum;
    GameObject[] HighRankItems;
    /// <summary>
    /// Reused by every SetupDropInfo call, which sets Length to 0 before building new text.
    /// </summary>
    System.Text.StringBuilder strDropInfoBuilder = new System.Text.StringBuilder();
    SupplyBoxType spBox;
    UIScrollView scrollhighRank;

    UISprite[] searchParent_Btns;
    UISprite spriteBtnTarget;
    UILabel labelTarget;
    Item_Properties properties;
    public GameObject requestButton;
    BlackSurvival.Model.ItemType SelectType;
    BlackSurvival.Model.AcE_WEAPON_TYPE SelectWpType;
    /// <summary>
    /// Settings for swipe detection. OnOpen sets maxSwipeTime to 3 seconds on every open.
    /// </summary>
    public TouchGesture.GestureSettings GestureSetting;
    TouchGesture touch;

    /// <summary>
    /// Caches every child the panel uses by fixed hierarchy path, so a renamed or moved child makes
    /// this method throw. The arrays built here set the fixed sizes that the rest of the class
    /// relies on: 2 middle and 4 bottom tree slots, 6 high-rank cells, 12 search cells, 6 page dots
    /// and 4 categories.
    /// </summary>
    protected override void _Awake()
    {
        SetOption(Options.Closable);

        ThisTransform = transform;

        TreeMid = new ItemData[2];
        TreeBot = new ItemData[4];

        ciTreeMid = new ItemData[2];
        ciTreeBot = new ItemData[4];

        TitleLabel = ThisTransform.Find("TitleLabel").GetComponent<UILabel>();
        MakeParentObject = ThisTransform.Find("MakeParent").gameObject;
        HighRankObject = ThisTransform.Find("MakeParent/HighRank").gameObject;
        scrollhighRank = ThisTransform.Find("MakeParent/HighRank").GetComponent<UIScrollView>();
        SearchParentObject = ThisTransform.Find("SearchParent").gameObject;
        MakeParentTween = MakeParentObject.GetComponent<TweenAlpha>();
        SearchParentTween = SearchParentObject.GetComponent<TweenAlpha>();

        searchParent_Btns = new UISprite[4];
        // Finds the category buttons BigType_01 to BigType_04, which SetButtonGray colors or greys
        // by 0-based index.
        for (int i = 0; i < 4; ++i)
        {
            searchParent_Btns[i] = SearchParentObject.transform.Find(string.Format("BigType_0{0}", i + 1)).GetComponent<UISprite>();
        }
        SelectedList = new Stack<ItemData>(); 

        ReturnBtn = ThisTransform.Find("MakeParent/Return").GetComponent<UISprite>();
        returnBtnCol = ReturnBtn.GetComponent<BoxCollider2D>();

        CurrentItemName = ThisTransform.Find("MakeParent/CurrentItem/Name/Label_Name").GetComponent<UILabel>();
        CurrentItemPoint = ThisTransform.Find("MakeParent/CurrentItem/Name/Label_Point").GetComponent<UILabel>();
        CurrentItemCompare = ThisTransform.Find("MakeParent/CurrentItem/Name/Label_Compare").GetComponent<UILabel>();

        CurrentItemDesc = ThisTransform.Find("MakeParent/CurrentItem/ItemDesc").gameObject;
        CurrentItemDescLabel = ThisTransform.Find("MakeParent/CurrentItem/ItemDesc/Label_Item").GetComponent<UILabel>();

        CurrentItemAbilityIcon = ThisTransform.Find("MakeParent/CurrentItem/AbilityIcon").gameObject;
        CurrentItemAbilitySprite = ThisTransform.Find("MakeParent/CurrentItem/AbilityIcon").GetComponent<UISprite>();
        CurrentItemAbility = ThisTransform.Find("MakeParent/CurrentItem/AbilityDesc").gameObject;
        CurrentItemAbilityLabel = ThisTransform.Find("MakeParent/CurrentItem/AbilityDesc/Label_Ability").GetComponent<UILabel>();

        CurrentItemIcon = ThisTransform.Find("MakeParent/CurrentItem/ItemSet/Tx_Icon").GetComponent<UITexture>();
        makeButton = AcGameObject.FindComponent<ArchTweenButton>(ThisTransform, "MakeParent/CurrentItem/Btn_Make");
        properties = AcGameObject.FindComponent<Item_Properties>(this.MakeParentObject.transform, "CurrentItem/Properties");

        HighRankLabel = ThisTransform.Find("MakeParent/HighRank_Label").GetComponent<UILabel>();

        DropTitleLabel = ThisTransform.Find("MakeParent/DropInfo/Label_Drop").GetComponent<UILabel>();
        DropDetailLabel = ThisTransform.Find("MakeParent/DropInfo/Label_Detail").GetComponent<UILabel>();

        DropDetailTransform = ThisTransform.Find("MakeParent/DropInfo/Label_Detail");

        DropBtn = new GameObject[2];
        DropBtn[0] = ThisTransform.Find("MakeParent/DropInfo/Place_1").gameObject;
        DropBtn[1] = ThisTransform.Find("MakeParent/DropInfo/Place_2").gameObject;

        lbDropPlace = new UILabel[2];
        lbDropPlace[0] = ThisTransform.Find("MakeParent/DropInfo/Place_1/Label_Place").GetComponent<UILabel>();
        lbDropPlace[1] = ThisTransform.Find("MakeParent/DropInfo/Place_2/Label_Place").GetComponent<UILabel>();

        lbDropCount = new UILabel[2];
        lbDropCount[0] = ThisTransform.Find("MakeParent/DropInfo/Place_1/Label_Count").GetComponent<UILabel>();
        lbDropCount[1] = ThisTransform.Find("MakeParent/DropInfo/Place_2/Label_Count").GetComponent<UILabel>();
        /// <summary>
        /// Make Tree
        /// </summary>
        TopItemSet = new ItemSetObj(ThisTransform.Find("MakeParent/MakeTree/Top_ItemSet"));

        MiddleItemSet = new ItemSetObj[2];
        MiddleItemSet[0] = new ItemSetObj(ThisTransform.Find("MakeParent/MakeTree/Middle_ItemSet_1"));
        MiddleItemSet[1] = new ItemSetObj(ThisTransform.Find("MakeParent/MakeTree/Middle_ItemSet_2"));

        BottomItemSet = new ItemSetObj[4];
        BottomItemSet[0] = new ItemSetObj(ThisTransform.Find("MakeParent/MakeTree/Bottom_ItemSet_1"));
        BottomItemSet[1] = new ItemSetObj(ThisTransform.Find("MakeParent/MakeTree/Bottom_ItemSet_2"));
        BottomItemSet[2] = new ItemSetObj(ThisTransform.Find("MakeParent/MakeTree/Bottom_ItemSet_3"));
        BottomItemSet[3] = new ItemSetObj(ThisTransform.Find("MakeParent/MakeTree/Bottom_ItemSet_4"));

        LineTop = ThisTransform.Find("MakeParent/MakeTree/LineSet/Top").gameObject;
        LineLeft = ThisTransform.Find("MakeParent/MakeTree/LineSet/Left").gameObject;
        LineRight = ThisTransform.Find("MakeParent/MakeTree/LineSet/Right").gameObject;

        LineL_Top = LineLeft.transform.Find("Line_Top").GetComponent<UISprite>();
        LineL_LeftMid = LineLeft.transform.Find("Line_LeftMid").GetComponent<UISprite>();
        LineL_LeftBot = LineLeft.transform.Find("Line_LeftBot").GetComponent<UISprite>();
        LineL_RightMid = LineLeft.transform.Find("Line_RightMid").GetComponent<UISprite>();
        LineL_RightBot = LineLeft.transform.Find("Line_RightBot").GetComponent<UISprite>();

        LineR_Top = LineRight.transform.Find("Line_Top").GetComponent<UISprite>();
        LineR_LeftMid = LineRight.transform.Find("Line_LeftMid").GetComponent<UISprite>();
        LineR_LeftBot = LineRight.transform.Find("Line_LeftBot").GetComponent<UISprite>();
        LineR_RightMid = LineRight.transform.Find("Line_RightMid").GetComponent<UISprite>();
        LineR_RightBot = LineRight.transform.Find("Line_RightBot").GetComponent<UISprite>();

        LineT_Top = LineTop.transform.Find("Line_Top").GetComponent<UISprite>();
        LineT_Left = LineTop.transform.Find("Line_Left").GetComponent<UISprite>();
        LineT_Right = LineTop.transform.Find("Line_Right").GetComponent<UISprite>();

        NoMakeLabel = ThisTransform.Find("MakeParent/MakeTree/Label_NoMake").gameObject;

        NoHighRankLabel = ThisTransform.Find("MakeParent/Label_NoHighRank").gameObject;

        BotMore = new GameObject[4];
        BotMore[0] = ThisTransform.Find("MakeParent/MakeTree/More/More_01").gameObject;
        BotMore[1] = ThisTransform.Find("MakeParent/MakeTree/More/More_02").gameObject;
        BotMore[2] = ThisTransform.Find("MakeParent/MakeTree/More/More_03").gameObject;
        BotMore[3] = ThisTransform.Find("MakeParent/MakeTree/More/More_04").gameObject;
        /// <summary>
        /// High Rank Item
        /// </summary>
        HighRankItems = new GameObject[6];
        HighRankItems[0] = ThisTransform.Find("MakeParent/HighRank/Grid/HighRankItem_1").gameObject;
        HighRankItems[1] = ThisTransform.Find("MakeParent/HighRank/Grid/HighRankItem_2").gameObject;
        HighRankItems[2] = ThisTransform.Find("MakeParent/HighRank/Grid/HighRankItem_3").gameObject;
        HighRankItems[3] = ThisTransform.Find("MakeParent/HighRank/Grid/HighRankItem_4").gameObject;
        HighRankItems[4] = ThisTransform.Find("MakeParent/HighRank/Grid/HighRankItem_5").gameObject;
        HighRankItems[5] = ThisTransform.Find("MakeParent/HighRank/Grid/HighRankItem_6").gameObject;

        SearchResult = new List<ItemData>();
        SearchObjects = new SearchItemInfo[12];
        string _Target = "";
        PageCircleGrid = ThisTransform.Find("SearchParent/SearchList/Grid").GetComponent<UIGrid>();

        for (int i = 0; i < SearchObjects.Length; ++i)
        {
            // The {0:00} format pads the index, so i = 0 gives SearchItem_01 and i = 11 gives
            // SearchItem_12.
            _Target = string.Format("SearchParent/SearchList/Grid/SearchItem_{0:00}", i + 1);
            SearchObjects[i] = new SearchItemInfo(ThisTransform.Find(_Target));
        }

        Circle = new GameObject[6];
        for (int i = 0; i < Circle.Length; ++i)
            Circle[i] = ThisTransform.Find(string.Format("SearchParent/SearchList/Pages/Circle_{0:00}", i + 1)).gameObject;

        CircleObject = new UISprite[6];
        for (int i = 0; i < Circle.Length; ++i)
            CircleObject[i] = Circle[i].GetComponent<UISprite>();

        // Starting paging state before any search has run. UpdateUI replaces both values.
        SearchMaxPage = 1;
        SearchCurPage = 0;


        HighRankPanel = ThisTransform.Find("MakeParent/HighRank").GetComponent<UIPanel>();
        HighRankContent = ThisTransform.Find("MakeParent/HighRank/Grid").GetComponent<UIWrapContent>();

        HighRankInfoList = new HighRankInfo[6];
        HighRankInfoList[0] = new HighRankInfo(HighRankItems[0]);
        HighRankInfoList[1] = new HighRankInfo(HighRankItems[1]);
        HighRankInfoList[2] = new HighRankInfo(HighRankItems[2]);
        HighRankInfoList[3] = new HighRankInfo(HighRankItems[3]);
        HighRankInfoList[4] = new HighRankInfo(HighRankItems[4]);
        HighRankInfoList[5] = new HighRankInfo(HighRankItems[5]);

        SearchList = new List<SearchItemInfo>();

        ItemTypes = new GameObject[4];
        ItemTypes[0] = ThisTransform.Find("SearchParent/Check_Weapon").gameObject;
        ItemTypes[1] = ThisTransform.Find("SearchParent/Check_Armor").gameObject;
        ItemTypes[2] = ThisTransform.Find("SearchParent/Check_Food").gameObject;
        ItemTypes[3] = ThisTransform.Find("SearchParent/Check_Miscellany").gameObject;
        // Starts with the first category button in color and the other three greyed.
        SetButtonGray( 0);

        spriteBtnTarget = ThisTransform.Find("MakeParent/CurrentItem/Btn_Target").GetComponent<UISprite>();
        labelTarget = ThisTransform.Find("MakeParent/CurrentItem/Btn_Target/Label_Target").GetComponent<UILabel>();

        loadingCapacity = base.transform.Find("MakeParent/CurrentItem/loadingCapacity").GetComponent<UILabel>();

        // The team item request button starts hidden. Nothing else in this class shows it.
        requestButton.SetActive(false);

        // With 0.01-second fades, switching views is nearly instant. Paging only waits for
        // SearchParentTween to reach a value of 1.
        SearchParentTween.duration = 0.01f;
        MakeParentTween.duration = 0.01f;

    }
    /// <summary>
    /// Empties the history so a reopened panel starts with nothing to step back to. OnOpen greys
    /// and disables the back button again to match.
    /// </summary>
    protected override void OnClose()
    {
        base.OnClose();
        OnClearSelectedList();
    }

    #region Free Field Item
    public void FreeFieldItem() {
    }
    #endregion

    public ItemData GetCurrentItem(){
        return CurrentItem;
    }

    /// <summary>
    /// optionNumber is a 1-based category from 1 to 4. For example, option 2 makes setToggleBox
    /// show ItemTypes[1] (Check_Armor) and re-run its checked toggle, and SetButtonGray(1) colors
    /// only searchParent_Btns[1].
    /// </summary>
    public void SetupItemDetailType(ButtonProperty property)
    {
        int option = property.optionNumber;
        AcLogger.Log("[SetupItemDetailType] " + option);
        setToggleBox( option, false);
        SetButtonGray(option - 1);
    }

    /// <summary>
    /// select is 0-based. The chosen button is drawn in color and the other three are greyed, and a
    /// value outside 0 to 3 greys all four.
    /// </summary>
    void SetButtonGray(int select)
    {
        for (int i = 0; i < 4; i++)
        {
            if (i == select)
            {
                searchParent_Btns[i].GrayScale(false);
            }
            else
            {
                searchParent_Btns[i].GrayScale(true);
            }
        }
    }

    /// <summary>
    /// Shows only the group at selectedItemIdex minus one and hides the other three. With
    /// initToggle true, the first child toggle is turned on and the others off. With false, each
    /// child's current value is sent to ToggleCheckBox, which ignores false values, so only checked
    /// toggles start a search.
    /// </summary>
    void setToggleBox( int selectedItemIdex, bool initToggle)
    {
        for (int i = 0; i < 4; i++) // 도구, 방어구, 음식, 기타 토글버튼 
        {
            if (i == selectedItemIdex - 1)
            {
                ItemTypes[i].SetActive(true);
                for (int j = 0; j < ItemTypes[i].transform.childCount; j++) // 토글 그룹 (무기종류, 방어구종류,음식종류,기타종류)
                {
                    if (initToggle)
                    { 
                        if (j == 0)
                        {
                                ItemTypes[i].transform.GetChild(j).gameObject.GetComponentInChildren<UIToggle>().Set(true, true);
                        }
                        else
                        {
                            ItemTypes[i].transform.GetChild(j).gameObject.GetComponentInChildren<UIToggle>().Set(false, true);
                        }
                    }
                    else
                    {
                        // The name of the toggle's parent object is what ToggleCheckBox parses, so
                        // those parents must be named in the underscore pattern it expects.
                        ToggleCheckBox(ItemTypes[i].transform.GetChild(j).gameObject.GetComponentInChildren<UIToggle>().transform.parent.name, ItemTypes[i].transform.GetChild(j).gameObject.GetComponentInChildren<UIToggle>().value);
                    }
                }
            }
            else
            {
                ItemTypes[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Takes the name of the clicked object itself, unlike setToggleBox, which takes the name of
    /// the toggle's parent.
    /// </summary>
    public void SetCheckBox(GameObject _Selected, bool _Flag)
    {
        ToggleCheckBox(_Selected.transform.name, _Flag);

    }


    /// <summary>
    /// The name is split on underscores: part 1 is the category and part 2 the number. A name with
    /// fewer than three parts throws here. A number that does not parse leaves _Select at 0, since
    /// TryParse writes 0 on failure. Events with _Value false are ignored, so unchecking a toggle
    /// never starts a search.
    /// </summary>
    public void ToggleCheckBox(string _Name, bool _Value)
    {
        if (_Value == false)
            return;

        string[] _Strings = _Name.Split('_');
        int _Select = 0;
        int.TryParse(_Strings[2], out _Select);
        // Both filters are reset first, so only one is set afterward: weapons set only
        // SelectWpType, and the other categories set only SelectType. An unknown category leaves
        // both at NONE.
        SelectType = BlackSurvival.Model.ItemType.NONE;
        SelectWpType = BlackSurvival.Model.AcE_WEAPON_TYPE.NONE;


        switch (_Strings[1])
        {
            case "Weapon":
                // Under Weapon, number 12 selects the TRAP item type instead of a weapon type. For
                // example, a name ending in _Weapon_12 searches by item type with no weapon
                // filter.
                if (_Select == 12)
                {
                    SelectType = BlackSurvival.Model.ItemType.TRAP;
                    break;
                }
                SelectWpType = (BlackSurvival.Model.AcE_WEAPON_TYPE)_Select;
                break;
            case "Armor":
                SelectType = (BlackSurvival.Model.ItemType)_Select;
                break;
            case "Food":
                SelectType = (BlackSurvival.Model.ItemType)_Select;
                break;
            case "Miscellany":
                SelectType = (BlackSurvival.Model.ItemType)_Select;
                break;
        }

        // The previous result list is emptied before the field is pointed at the new query result.
        SearchResult.Clear();

        // Queries by the current map type and the two filters. UpdateUI then pages the result from
        // page 0.
        SearchResult = GameDB.item.FindItemsByTypes( Ingame.inst.game.GetMapType, SelectType, SelectWpType);

        UpdateUI(SearchResult);
    }

    /// <summary>
    /// Page count is count / 12, plus 1 when there is a remainder. For example, 25 items give 2 + 1
    /// = 3 pages: dots 0 to 2 are shown and dots 3 to 5 hidden. 0 items give 0 pages and hide every
    /// dot.
    /// </summary>
    void UpdateUI(List<ItemData> _Items)
    {
        SearchMaxPage = _Items.Count / 12;
        if (_Items.Count % 12 != 0)
            SearchMaxPage++;
        for (int i = 0; i < Circle.Length; ++i)
        {
            if (SearchMaxPage <= i)
                Circle[i].SetActive(false);
            else
                Circle[i].SetActive(true);
        }
        // Re-lays out the dot grid so the dots that are still visible stay together after some
        // were turned off.
        PageCircleGrid.Reposition();
        SearchCurPage = 0;

        UpdateSearchListPage(0);
    }

    /// <summary>
    /// Called by the right-swipe handler that OnOpen installs. It does nothing until the search
    /// view's fade value is exactly 1.
    /// </summary>
    public void SearchNextPage()
    {
		if (SearchParentTween.value != 1)
			return;

        UpdateSearchListPage(SearchCurPage + 1);
    }

    /// <summary>
    /// Called by the left-swipe handler. UpdateSearchListPage clamps the page, so swiping past the
    /// first page stays on page 0.
    /// </summary>
    public void SearchBeforePage()
    {
		if (SearchParentTween.value != 1)
			return;

        UpdateSearchListPage(SearchCurPage - 1);
    }

    /// <summary>
    /// Clamps the page to the range 0 to SearchMaxPage - 1. With an empty result, SearchMaxPage is
    /// 0, so the page becomes -1: no dot is highlighted, the _Page &gt;= 0 check fails for every
    /// slot, and all twelve cells are hidden.
    /// </summary>
    private void UpdateSearchListPage(int _Page)
    {
        if (_Page < 0)
            _Page = 0;
        if (SearchMaxPage <= _Page)
            _Page = SearchMaxPage - 1;

        SearchCurPage = _Page;

        for(int i = 0; i < CircleObject.Length; ++i)
        {
            // Only the dot at the current page index gets the _02 sprite, and all others get _01.
            if (i == SearchCurPage)
                CircleObject[i].spriteName = "Ingame_Create_Search_Icon_Page_02";
            else
                CircleObject[i].spriteName = "Ingame_Create_Search_Icon_Page_01";
        }

        for(int i = 0; i < 12; ++i)
        {
            // Slot i on page p shows result i + 12 × p. For example, page 1, slot 0 shows
            // SearchResult[12]. Slots past the end get null, which hides them.
            if (_Page >= 0 && i + 12 * _Page < SearchResult.Count)
            {
                SearchObjects[i].SetupInfo(SearchResult[i + 12 * _Page]);
            }
            else
            {
                SearchObjects[i].SetupInfo(null);
            }
        }
    }

    /// <summary>
    /// Creates the swipe detector once, on a new root scene object that is not parented under the
    /// panel, and reuses it on later opens. Every open starts a new CheckHorizontalSwipes coroutine
    /// on this panel with next-page and previous-page callbacks.
    /// </summary>
    protected override void OnOpen()
    {
        GestureSetting.maxSwipeTime = 3.0f;
        if (this.touch== null )
        {
            GameObject touchGo = new GameObject("TouchGesture");
            this.touch = touchGo.AddComponent<TouchGesture>();
        }
        // The back button starts grey and unclickable on every open. The first EnqueueItem turns
        // it on.
        ReturnBtn.GrayScale(true);
        returnBtnCol.enabled = false;

        StartCoroutine(this.touch.CheckHorizontalSwipes(() =>  // when swipe right
        {
            SearchNextPage();
        }, 
        () =>  // when swipe left
        {
            SearchBeforePage();
        }));


    }

    #region Make ItemType

    /// <summary>
    /// With true, the search results are refreshed for the current category and both fades play in
    /// reverse. With false, both fades play forward, SearchList is cleared and the title is reset
    /// to a localized default line.
    /// </summary>
    public void SetActiveMakeOrSearch(bool isSearchPanel)
    {
        if (isSearchPanel)
        {
            SetSelectedCategory();
            MakeParentTween.PlayReverse();
            SearchParentTween.PlayReverse();
        }
        else
        {
            MakeParentTween.PlayForward();
            SearchParentTween.PlayForward();
            OnClearSearchItemListTexture();
            SetTitleText(LocalizationDB.Dynamic("뭔가 만들어 볼 수 있을 것 같은데..."));
        }
    }

    /// <summary>
    /// When no category was chosen yet, the search defaults to the BLADE weapon type and shows the
    /// weapon toggle group. Otherwise it repeats the last filter that ToggleCheckBox set.
    /// </summary>
    void SetSelectedCategory()
    {
        if (SelectType == BlackSurvival.Model.ItemType.NONE && SelectWpType == BlackSurvival.Model.AcE_WEAPON_TYPE.NONE)
        {
            SelectWpType = BlackSurvival.Model.AcE_WEAPON_TYPE.BLADE;
            ItemTypes[0].SetActive(true);
        }

        SearchResult = GameDB.item.FindItemsByTypes( Ingame.inst.game.GetMapType, SelectType, SelectWpType);

        UpdateUI(SearchResult);
    }
    #endregion

    /// <summary>
    /// Rebuilds the whole make view for one item. SetupMainItem comes first because it sets
    /// CurrentItem, which later clicks push onto the history. OnClickTreeItem calls the other three
    /// steps without SetupTree, so the tree stays in place.
    /// </summary>
    public void SetupAllMakeInfo(ItemData itemData)
    {
        SetupMainItem(itemData);
        SetupTree(itemData);
        SetupHighRankList(itemData);
        SetupDropInfo(itemData);
    }

    /// <summary>
    /// Builds at most three levels. The top is the item itself. If it passes IsHighRankItem, its
    /// two materials become the middles, and each middle that also passes gets its own two
    /// materials as bottoms. itemData must not be null, since its code is read without a check.
    /// </summary>
    public void SetupTree(ItemData itemData)
    {
        ciTempItem = itemData;

        TopItemSet.ClearItem();

        for (int i = 0; i < MiddleItemSet.Length; ++i)
            MiddleItemSet[i].ClearItem();
        for (int i = 0; i < BottomItemSet.Length; ++i)
            BottomItemSet[i].ClearItem();

        // The make view is hidden while cells and lines are rewritten and shown again at the end
        // of this method.
        MakeParentObject.SetActive(false);

        TopItemSet.SetupInfo(itemData);

        // The top cell's have-marker comes from the player's own inventory, while middle and
        // bottom cells ask Ingame_Basic.HaveItemAll.
        if (Ingame.inst.player.inventory.HaveItem(itemData.code))
            TopItemSet.SetActiveHave(true);
        else
            TopItemSet.SetActiveHave(false);

        TreeFocus(1);

        MapType mapType =  Ingame.inst.game.GetMapType;

        // An item that fails IsHighRankItem goes to the final else branch, which hides everything
        // below the top and shows NoMakeLabel.
        if (itemData.IsHighRankItem(mapType))
        {
            NoMakeLabel.SetActive(false);

            TreeMid[0] = itemData.GetMaterialData1(mapType);
            TreeMid[1] = itemData.GetMaterialData2(mapType);

            // The top cell is dimmed unless Ingame_Basic reports its materials are in the
            // inventory. SetGray must come after SetupInfo, because SetupInfo rewrites the name in
            // the normal grade color.
            if (Ingame_Panel<Ingame_Basic>.inst.HaveItemMaterialInInventory(itemData, true))
                TopItemSet.SetGray(false);
            else
                TopItemSet.SetGray(true);

            ciTreeMid[0] = TreeMid[0];
            ciTreeMid[1] = TreeMid[1];

            MiddleItemSet[0].SetupInfo(ciTreeMid[0]);
            MiddleItemSet[1].SetupInfo(ciTreeMid[1]);

            // 가운데 왼쪽 버튼 셋업
            if (Ingame_Panel<Ingame_Basic>.inst.HaveItemAll(TreeMid[0].code))
            {
                LineT_Left.color = GlobalConfig.color32_MakeLineOn;
                MiddleItemSet[0].SetActiveHave(true);
            }
            else
            {
                LineT_Left.color = GlobalConfig.color32_MakeLineOff;
                MiddleItemSet[0].SetActiveHave(false);
            }

            // 가운데 오른쪽 버튼 셋업
            if (Ingame_Panel<Ingame_Basic>.inst.HaveItemAll(TreeMid[1].code))
            {
                LineT_Right.color = GlobalConfig.color32_MakeLineOn;
                MiddleItemSet[1].SetActiveHave(true);
            }
            else
            {
                LineT_Right.color = GlobalConfig.color32_MakeLineOff;
                MiddleItemSet[1].SetActiveHave(false);
            }

            // 가운데 라인 셋업
            if (MiddleItemSet[0].GetActiveHave() && MiddleItemSet[1].GetActiveHave())
            {
                LineT_Top.color = GlobalConfig.color32_MakeLineOn;
            }
            else
            {
                LineT_Top.color = GlobalConfig.color32_MakeLineOff;
            }

            MiddleItemSet[0].SetActive(true);
            MiddleItemSet[1].SetActive(true);
            LineTop.SetActive(true);

            // 세번쨰 단
            if (ciTreeMid[0].IsHighRankItem(mapType))
            {
                // TreeBot is scratch space that the right half overwrites later, so the values are
                // copied into ciTreeBot[0] and ciTreeBot[1] before that happens.
                TreeBot[0] = ciTreeMid[0].GetMaterialData1(Ingame.inst.game.GetMapType);
                TreeBot[1] = ciTreeMid[0].GetMaterialData2(Ingame.inst.game.GetMapType);

                if (Ingame_Panel<Ingame_Basic>.inst.HaveItemMaterialInInventory(ciTreeMid[0], true))
                    MiddleItemSet[0].SetGray(false);
                else
                    MiddleItemSet[0].SetGray(true);

                ciTreeBot[0] = TreeBot[0];
                ciTreeBot[1] = TreeBot[1];

                BottomItemSet[0].SetupInfo(ciTreeBot[0]);
                BottomItemSet[1].SetupInfo(ciTreeBot[1]);

                // 왼쪽중간 왼쪽LowRank set
                if (Ingame_Panel<Ingame_Basic>.inst.HaveItemAll(TreeBot[0].code))
                {
                    LineL_LeftMid.color = GlobalConfig.color32_MakeLineOn;
                    LineL_LeftBot.color = GlobalConfig.color32_MakeLineOn;
                    BottomItemSet[0].SetActiveHave(true);
                }
                else
                {
                    LineL_LeftMid.color = GlobalConfig.color32_MakeLineOff;
                    LineL_LeftBot.color = GlobalConfig.color32_MakeLineOff;
                    BottomItemSet[0].SetActiveHave(false);
                }

                // 왼쪽중간 오른쪽LowRank set
                if (Ingame_Panel<Ingame_Basic>.inst.HaveItemAll(TreeBot[1].code))
                {
                    LineL_RightMid.color = GlobalConfig.color32_MakeLineOn;
                    LineL_RightBot.color = GlobalConfig.color32_MakeLineOn;
                    BottomItemSet[1].SetActiveHave(true);
                }
                else
                {
                    LineL_RightMid.color = GlobalConfig.color32_MakeLineOff;
                    LineL_RightBot.color = GlobalConfig.color32_MakeLineOff;
                    BottomItemSet[1].SetActiveHave(false);
                }

                if (BottomItemSet[0].GetActiveHave() && BottomItemSet[1].GetActiveHave())
                {
                    LineL_Top.color = GlobalConfig.color32_MakeLineOn;
                }
                else
                {
                    LineL_Top.color = GlobalConfig.color32_MakeLineOff;
                }

                // Each bottom cell is dimmed by its own materials, separately from whether the
                // player owns the bottom item itself, which the have-marker shows.
                if (Ingame_Panel<Ingame_Basic>.inst.HaveItemMaterialInInventory(ciTreeBot[0], true))
                    BottomItemSet[0].SetGray(false);
                else
                    BottomItemSet[0].SetGray(true);

                if (Ingame_Panel<Ingame_Basic>.inst.HaveItemMaterialInInventory(ciTreeBot[1], true))
                    BottomItemSet[1].SetGray(false);
                else
                    BottomItemSet[1].SetGray(true);


                BottomItemSet[0].SetActive(true);
                BottomItemSet[1].SetActive(true);
                LineLeft.SetActive(true);


                // 더있어요!
                if (ciTreeBot[0].IsHighRankItem(mapType))
                    BotMore[0].SetActive(true);
                else
                    BotMore[0].SetActive(false);

                if (ciTreeBot[1].IsHighRankItem(mapType))
                    BotMore[1].SetActive(true);
                else
                    BotMore[1].SetActive(false);
            }
            else
            {
                // A middle item that fails IsHighRankItem is always drawn dimmed, and its two
                // bottom cells, their markers and the left connector group are hidden.
                MiddleItemSet[0].SetGray(true);

                BottomItemSet[0].SetActive(false);
                BottomItemSet[1].SetActive(false);
                BotMore[0].SetActive(false);
                BotMore[1].SetActive(false);
                LineLeft.SetActive(false);
            }

            // 세번째 단----------------------------------------------------------------------------------------
            if (ciTreeMid[1].IsHighRankItem(mapType))
            {
                TreeBot[0] = ciTreeMid[1].GetMaterialData1(Ingame.inst.game.GetMapType);
                TreeBot[1] = ciTreeMid[1].GetMaterialData2(Ingame.inst.game.GetMapType);


                if (Ingame_Panel<Ingame_Basic>.inst.HaveItemMaterialInInventory(ciTreeMid[1], true))
                    MiddleItemSet[1].SetGray(false);
                else
                    MiddleItemSet[1].SetGray(true);

                ciTreeBot[2] = TreeBot[0];
                ciTreeBot[3] = TreeBot[1];

                BottomItemSet[2].SetupInfo(ciTreeBot[2]);
                BottomItemSet[3].SetupInfo(ciTreeBot[3]);
                // 오른쪽중간 왼쪽LowRank set
                if (Ingame_Panel<Ingame_Basic>.inst.HaveItemAll(TreeBot[0].code))
                {
                    LineR_LeftMid.color = GlobalConfig.color32_MakeLineOn;
                    LineR_LeftBot.color = GlobalConfig.color32_MakeLineOn;
                    BottomItemSet[2].SetActiveHave(true);
                }
                else
                {
                    LineR_LeftMid.color = GlobalConfig.color32_MakeLineOff;
                    LineR_LeftBot.color = GlobalConfig.color32_MakeLineOff;
                    BottomItemSet[2].SetActiveHave(false);
                }

                // 오른쪽중간 오른쪽LowRank set
                if (Ingame_Panel<Ingame_Basic>.inst.HaveItemAll(TreeBot[1].code))
                {
                    LineR_RightMid.color = GlobalConfig.color32_MakeLineOn;
                    LineR_RightBot.color = GlobalConfig.color32_MakeLineOn;
                    BottomItemSet[3].SetActiveHave(true);
                }
                else
                {
                    LineR_RightMid.color = GlobalConfig.color32_MakeLineOff;
                    LineR_RightBot.color = GlobalConfig.color32_MakeLineOff;
                    BottomItemSet[3].SetActiveHave(false);
                }

                if (BottomItemSet[2].GetActiveHave() && BottomItemSet[3].GetActiveHave())
                {
                    LineR_Top.color = GlobalConfig.color32_MakeLineOn;
                }
                else
                {
                    LineR_Top.color = GlobalConfig.color32_MakeLineOff;
                }

                if (Ingame_Panel<Ingame_Basic>.inst.HaveItemMaterialInInventory(ciTreeBot[2], true))
                    BottomItemSet[2].SetGray(false);
                else
                    BottomItemSet[2].SetGray(true);

                if (Ingame_Panel<Ingame_Basic>.inst.HaveItemMaterialInInventory(ciTreeBot[3], true))
                    BottomItemSet[3].SetGray(false);
                else
                    BottomItemSet[3].SetGray(true);

                BottomItemSet[2].SetActive(true);
                BottomItemSet[3].SetActive(true);
                LineRight.SetActive(true);

                // 더있어요!
                if (ciTreeBot[2].IsHighRankItem(mapType))
                    BotMore[2].SetActive(true);
                else
                    BotMore[2].SetActive(false);

                if (ciTreeBot[3].IsHighRankItem(mapType))
                    BotMore[3].SetActive(true);
                else
                    BotMore[3].SetActive(false);
            }
            else
            {
                MiddleItemSet[1].SetGray(true);
                BottomItemSet[2].SetActive(false);
                BottomItemSet[3].SetActive(false);
                BotMore[2].SetActive(false);
                BotMore[3].SetActive(false);
                LineRight.SetActive(false);
            }
        }
        else
        {
            /// Everything Diable ///////////////

            TopItemSet.SetGray(true);

            NoMakeLabel.SetActive(true);

            MiddleItemSet[0].SetActive(false);
            MiddleItemSet[1].SetActive(false);

            BottomItemSet[0].SetActive(false);
            BottomItemSet[1].SetActive(false);
            BottomItemSet[2].SetActive(false);
            BottomItemSet[3].SetActive(false);

            //////////////////////////////////////

            MiddleItemSet[0].SetActiveHave(false);
            MiddleItemSet[1].SetActiveHave(false);

            BottomItemSet[0].SetActiveHave(false);
            BottomItemSet[1].SetActiveHave(false);
            BottomItemSet[2].SetActiveHave(false);
            BottomItemSet[3].SetActiveHave(false);

            //////////////////////////////////////

            LineTop.SetActive(false);
            LineLeft.SetActive(false);
            LineRight.SetActive(false);

            BotMore[0].SetActive(false);
            BotMore[1].SetActive(false);
            BotMore[2].SetActive(false);
            BotMore[3].SetActive(false);
        }

        MakeParentObject.SetActive(true);

    }

    /// <summary>
    /// Fills the find-it section. The title names the item, the first two placement entries become
    /// place buttons, later entries and a random-location entry are joined into text, and a
    /// craft-only note is added for items that pass IsHighRankItem. itemData must not be null.
    /// </summary>
    public void SetupDropInfo(ItemData itemData)
    {
        ciTempItem = itemData;

        // Korean.ReplaceJosa fills in the particle marked by the parentheses in the localized
        // template to match the item name.
        DropTitleLabel.text = Korean.ReplaceJosa (LocalizationDB.StringFormat("탐색: {0}(을)를 찾으려면...", ciTempItem.GetItemName()));

        DropDetailLabel.text = "";

        FirstMap = 0;
        SecondMap = 0;

        // The placement lookup uses a map type derived from the play mode, where TEAM and
        // TEAM_PRIVATE map to MapType.TEAM and all others to MAIN. Elsewhere the class uses
        // Ingame.inst.game.GetMapType, and the craft-only check below also uses this derived
        // value.
        MapType mapType = Ingame.inst.game.PlayMode == PlayMode.TEAM || Ingame.inst.game.PlayMode == PlayMode.TEAM_PRIVATE ? MapType.TEAM : MapType.MAIN;
        var placedItemData = GameDB.fieldType.FindPlacedItemData(mapType, itemData.code);

        // Entries 0 and 1 are fetched through AtIndexExclude with the game's restricted field
        // types passed in. Either one can come back null, and both are null when there is no
        // placement data.
        var entry1 = placedItemData != null ? placedItemData.AtIndexExclude(0, Ingame.inst.game.GetRestrictedFieldTypes()) : null;
        var entry2 = placedItemData != null ? placedItemData.AtIndexExclude(1, Ingame.inst.game.GetRestrictedFieldTypes()) : null;

        if (placedItemData != null)
        {
            // With no usable entry, the detail text is centered and both buttons are hidden. With
            // only the first entry, the text moves left and one button is shown. Otherwise both
            // buttons are filled from entry1 and entry2.
            if (entry1 == null && entry2 == null)
            {
                DropDetailTransform.localPosition = GlobalConfig.posV3_DropDetail_Center;
                DropBtn[0].SetActive(false);
                DropBtn[1].SetActive(false);
                FirstMap = 0;
                SecondMap = 0;
            }
            else if (entry1 != null && entry2 == null)
            {
                DropDetailTransform.localPosition = GlobalConfig.posV3_DropDetail_Left;
                DropBtn[0].SetActive(true);
                DropBtn[1].SetActive(false);
                FirstMap = entry1.fieldTypeCode;
                SecondMap = 0;
                lbDropPlace[0].text = string.Format("{0}", entry1.GetFieldName());
                lbDropCount[0].text = LocalizationDB.StringFormat("{0}개", entry1.count);
            }
            else
            {
                DropDetailTransform.localPosition = GlobalConfig.posV3_DropDetail_Left;
                DropBtn[0].SetActive(true);
                DropBtn[1].SetActive(true);

                FirstMap = entry1.fieldTypeCode;
                SecondMap = entry2.fieldTypeCode;

                lbDropPlace[0].text = string.Format("{0}", entry1.GetFieldName());
                lbDropCount[0].text = LocalizationDB.StringFormat("{0}개", entry1.count);

                lbDropPlace[1].text = string.Format("{0}", entry2.GetFieldName());
                lbDropCount[1].text = LocalizationDB.StringFormat("{0}개", entry2.count);
            }
        }
        else
        {
            DropDetailTransform.localPosition = GlobalConfig.posV3_DropDetail_Center;
            DropBtn[0].SetActive(false);
            DropBtn[1].SetActive(false);
        }

        List<string> _DropFields = new List<string>();

        // Entries from index 2 onward are listed as text using plain AtIndex. For example, 4
        // entries add the names at indexes 2 and 3, and 2 or fewer add none.
        int count = placedItemData != null ? placedItemData.Count : 0;
        if (count > 2)
        {
            for (int i = 2; i < count; i++)
            {
                PlacedItemData.Entry entry = placedItemData.AtIndex(i);
                _DropFields.Add(entry.GetFieldName());
            }
        }

        // add special field places
        if (itemData.randomQuantity > 0)
        {
            _DropFields.Add(LocalizationDB.Dynamic("무작위위치"));
        }

        strDropInfoBuilder.Length = 0;
        System.Text.StringBuilder _PlusString = new System.Text.StringBuilder();
        int _FieldCount = _DropFields.Count;

        if (_FieldCount > 0)
        {
            for (int i = 0; i < _FieldCount; ++i)
            {
                _PlusString.Append(_DropFields[i]);
                // A separator goes between names but not after the last one. For example, names A,
                // B and C become A, B, C.
                if (_FieldCount > 1 && i != _FieldCount - 1)
                    _PlusString.Append(", ");
            }

            // One localized template is used for several places and another for a single place.
            // The joined names are passed as argument 0.
            if (_FieldCount > 1)
            {
                strDropInfoBuilder.Append(string.Format(LocalizationDB.Dynamic("에도 등장합니다."), _PlusString.ToString()));
            }
            else
            {
                strDropInfoBuilder.Append(string.Format(LocalizationDB.Dynamic("에 등장합니다."), _PlusString.ToString()));
            }
        }

        if (itemData.IsHighRankItem(mapType))
        {
            // The craft-only line starts on a new line only when place text was already written.
            // Otherwise it is the whole text.
            if (strDropInfoBuilder.Length > 0)
            {
                strDropInfoBuilder.Append(System.Environment.NewLine);
            }
            strDropInfoBuilder.Append(LocalizationDB.Dynamic("제작으로만 만들 수 있습니다"));
        }

        DropDetailLabel.text = strDropInfoBuilder.ToString();
    }


    /// <summary>
    /// A null item only resets the properties widget and leaves CurrentItem and every label as
    /// before. OnClickTreeItem can pass null when the clicked cell is empty.
    /// </summary>
    public void SetupMainItem(ItemData itemData)
    {
        properties.ResetProperty();

        if(itemData != null)
        {
            CurrentItem = itemData;

            CurrentItemName.text = itemData.GetItemName();
            CurrentItemPoint.text = itemData.GetItemTypeName();

            CurrentItemDescLabel.text = itemData.GetItemDesc().ToString();
            CurrentItemCompare.text = CompareEquipedItem(itemData);

            CurrentItemAbilityLabel.text = itemData.GetItemSpecialtyDesc().ToString();
            // Projectile weapons, quivers and magazines each get their own localized line with
            // loadingCapacity. All other items clear the label.
            if(itemData.IsProjectileWeapon())
            {
                loadingCapacity.text = LocalizationDB.StringFormat("최대장전수", itemData.loadingCapacity);
            }
            else if (itemData.IsQuiverItem())
            {
                loadingCapacity.text = LocalizationDB.StringFormat("추가화살장전수", itemData.loadingCapacity);
            }
            else if (itemData.IsMagazineItem())
            {
                loadingCapacity.text = LocalizationDB.StringFormat("추가탄환장전수", itemData.loadingCapacity);
            }
            else
            {
                loadingCapacity.text = "";
            }

            if(itemData != null)
                CurrentItemIcon.mainTexture = itemData.GetIconTexture();
            else
                CurrentItemIcon.mainTexture = null;

            // Both description popups are closed for every new item. ChangeActiveItemDesc and
            // ChangeActiveAbilityDesc open them again.
            SetActiveItemDesc(false);
            SetActiveAbilityDesc(false);

            // The ability icon is hidden when the item has no skill data, and in TEAM or
            // TEAM_PRIVATE mode for the one item with code 53009.
            if ((itemData.skillData == null) ||
                ((Ingame.inst.game.PlayMode == PlayMode.TEAM || Ingame.inst.game.PlayMode == PlayMode.TEAM_PRIVATE)
                 && itemData.code == 53009))
            {
                CurrentItemAbilityIcon.SetActive(false);
            }
            else
            {
                CurrentItemAbilityIcon.SetActive(true);
                // Replaces the specialty-only text set a few lines above with the skill name and
                // cooldown, then the specialty description, then the extra skill text on a second
                // line.
                CurrentItemAbilityLabel.text =
                    string.Format("{0} : {1}\n{2}", 
                        itemData.GetItemSkillName() + itemData.GetItemSpecialtyCooltime(), 
                        itemData.GetItemSpecialtyDesc(),
                        itemData.GetItemSkillDescAdd());
                CurrentItemAbilitySprite.spriteName = itemData.GetItemSkillIcon();
            }

            // Without an Ingame_Basic panel, the make button keeps whatever state the previous
            // item left it in.
            if (Ingame_Panel<Ingame_Basic>.inst != null)
            {
                bool canMade = Ingame_Panel<Ingame_Basic>.inst.HaveItemMaterialInInventory(itemData, true);
                makeButton.isEnable(canMade, true);
            }

            if (MonoBehaviourInstance<Ingame_TreeNavigator>.inst != null)
            {
                if (MonoBehaviourInstance<Ingame_TreeNavigator>.inst.IsTarget(itemData.code) == true)
                {
                    SetNavigatorTargetButton(true);
                }
                else
                {
                    SetNavigatorTargetButton(false);
                }
            }

            properties.UpdateProperty(itemData.properties);
        }
    }

    #region Navigator Target

    /// <summary>
    /// An item that is already the navigator target gets a grey button and a different localized
    /// label from one that can still be chosen.
    /// </summary>
    void SetNavigatorTargetButton(bool isTarget)
    {
        if (isTarget)
        {
            this.spriteBtnTarget.GrayScale(true);
            this.labelTarget.text = LocalizationDB.Dynamic("현재 목표");
        }
        else
        {
            this.spriteBtnTarget.GrayScale(false);
            this.labelTarget.text = LocalizationDB.Dynamic("목표 설정");
        }
    }

    /// <summary>
    /// Does nothing useful without a current item, or when the item is already the target, and logs
    /// in both cases. Otherwise it sets the navigator target, updates the button and closes the
    /// main collider. Nothing happens when no Ingame_TreeNavigator exists.
    /// </summary>
    public void OnClickSelectTarget()
    {
        if(this.CurrentItem == null)
        {
            AcLogger.LogError("[Ingame_MakeItem.OnClickSelectTarget] currentItem is null");
            return;
        }

        if (MonoBehaviourInstance<Ingame_TreeNavigator>.inst != null)
        {
            if (MonoBehaviourInstance<Ingame_TreeNavigator>.inst.IsTarget(this.CurrentItem.code))
            {
                AcLogger.LogWarning("[Ingame_MakeItem.OnClickSelectTarget] is same traget");
                return;
            }
            MonoBehaviourInstance<Ingame_TreeNavigator>.inst.OnClickTarget(this.CurrentItem.code);
            SetNavigatorTargetButton(true);

            MonoBehaviourInstance<Ingame_MainCollider>.inst.Close();
        }
    }

    public void OnClickRequestTeamItem()
    {
        AcLogger.DebugHighlight("[Ingame_MakeItem.OnClickRequestTeamItem]");

        if (this.CurrentItem == null)
        {
            AcLogger.LogError("[Ingame_MakeItem.OnClickRequestTeamItem] currentItem is null");
            return;
        }

        // Sends a RequestItem team alert with the current item's code and an empty text argument.
        Ingame_Socket.Instance.SendTeamAlert(TeamAlertType.RequestItem, this.CurrentItem.code, string.Empty);        
    }
    #endregion

    #region Item Description
    public bool ItemDescOpened()
    {
        return CurrentItemDesc.activeSelf;
    }

    public void SetActiveItemDesc(bool _Flag)
    {
        CurrentItemDesc.SetActive(_Flag);
    }
    /// <summary>
    /// Flips the popup's active state. SetupMainItem forces it closed for each new item.
    /// </summary>
    public void ChangeActiveItemDesc()
    {
        SetActiveItemDesc(!CurrentItemDesc.activeSelf);
    }
    #endregion
    #region Item Ability

    public bool AbilityDescOpened()
    {
        return CurrentItemAbility.activeSelf;
    }

    public void SetActiveAbilityDesc(bool _Flag)
    {
        CurrentItemAbility.SetActive(_Flag);
    }
    public void ChangeActiveAbilityDesc()
    {
        SetActiveAbilityDesc(!CurrentItemAbility.activeSelf);
    }
    #endregion

    /// <summary>
    /// Names the stat that CompareEquipedItem reports: one label for weapons, one for the four
    /// protector types and one for trinkets. Any other type gets an empty string.
    /// </summary>
    string GetItemActiveTypeString(ItemType itemType)
    {
        switch(itemType)
        {
            case ItemType.WEAPON:
                return LocalizationDB.Dynamic("공격력");
            case ItemType.ARM_PROTECTOR:
            case ItemType.CHEST_PROTECTOR:
            case ItemType.HEAD_PROTECTOR:
            case ItemType.LEG_PROTECTOR:
                return LocalizationDB.Dynamic("방어력");
            case ItemType.TRINKET:
                return LocalizationDB.Dynamic("공격/방어력");
            default:
                return "";
        }
    }

    /// <summary>
    /// Only for equippable items. Compares GetActivePoint with the item equipped in the same slot,
    /// treating an empty slot as no item. For example, equipped 30 and selected 25 gives the red
    /// template with 5, selected 40 gives the green template with 10, and an empty slot gives green
    /// with the selected item's full value. Equal values use the white template.
    /// </summary>
    string CompareEquipedItem(ItemData _SelectItem)
    {
        if (_SelectItem.IsEquipable())
        {
            string _Description = "";

            ItemData _Equiped = null;
            FieldItem _EquipedItem = Ingame.inst.player.GetEquipedFieldItem(_SelectItem.itemType);

            if (_EquipedItem != null)
                _Equiped = _EquipedItem.ItemData;

            string _TypeStr = GetItemActiveTypeString(_SelectItem.itemType);


            if (_Equiped == null)
                _Description = LocalizationDB.StringFormat("[00B700]{1} {0} 증가", _SelectItem.GetActivePoint(), _TypeStr);
            else if (_Equiped.GetActivePoint() > _SelectItem.GetActivePoint())
                _Description = LocalizationDB.StringFormat("[FF0000]{1} {0} 감소", _Equiped.GetActivePoint() - _SelectItem.GetActivePoint(), _TypeStr);
            else if (_Equiped.GetActivePoint() < _SelectItem.GetActivePoint())
                _Description = LocalizationDB.StringFormat("[00B700]{1} {0} 증가", _SelectItem.GetActivePoint() - _Equiped.GetActivePoint(), _TypeStr);
            else if (_Equiped.GetActivePoint() == _SelectItem.GetActivePoint())
                _Description = LocalizationDB.StringFormat("[FFFFFF]{1} 변화없음", _Equiped.GetActivePoint() - _SelectItem.GetActivePoint(), _TypeStr);

            return _Description;
        }
        return "";
    }
    #region High Rank Item

    /// <summary>
    /// Orders the combinable items so that those whose materials are all in the inventory come
    /// first and the rest follow, without duplicates. For example, results A, B, C with only C
    /// makeable become C, A, B. It also resets the scroll: minIndex goes to 0, any running
    /// SpringPanel is removed, and position and clip offset are set to the configured values.
    /// </summary>
    public void SetupHighRankList(ItemData itemData)
    {
        HighRankLabel.text = Korean.ReplaceJosa(LocalizationDB.StringFormat("제작 : {0}(으)로 만들기", itemData.GetItemName()));
        
        ItemData _TopHighRankItem = null;
        // ResultList is a field, so it keeps the last unordered query. sortedSynthesizableItems
        // keeps the ordered list the cells are built from.
        ResultList = itemData.GetSynthesizableItems();
        HighRankObject.SetActive(false);
        HighRankContent.minIndex = 0;
        if (HighRankPanel.GetComponent<SpringPanel>() != null)
            DestroyImmediate(HighRankPanel.GetComponent<SpringPanel>());

        HighRankPanel.transform.localPosition = GlobalConfig.posV3_HighRankItem;
        HighRankPanel.clipOffset = GlobalConfig.offset_HighRankItem;

        List<ItemData> _NewItem = new List<ItemData>();

        if (_TopHighRankItem != null)
            _NewItem.Add(_TopHighRankItem);

        for (int i = 0; i < ResultList.Count; ++i)
        {
           ItemData _Item = ResultList[i];
           if (Ingame_Panel<Ingame_Basic>.inst != null && Ingame_Panel<Ingame_Basic>.inst.HaveItemMaterialInInventory(_Item, true) && !_NewItem.Contains(ResultList[i]))
                _NewItem.Add(ResultList[i]);
        }

        for (int i = 0; i < ResultList.Count; ++i)
        {
            if (!_NewItem.Contains(ResultList[i]))
                _NewItem.Add(ResultList[i]);
        }


        ShowHighRankList(_NewItem);
    }

    List<ItemData> ResultList;
    List<ItemData> sortedSynthesizableItems;
    int nMaxCount = 0;

    /// <summary>
    /// The first six items fill the cells directly and the remaining cells are hidden. maxIndex =
    /// count - 1 lets the wrap content reuse those six cells for later items through
    /// HighRankContents. With an empty list, NoHighRankLabel is shown and every cell is hidden.
    /// </summary>
    public void ShowHighRankList(List<ItemData> items)
    {
        AcLogger.Debug("[Ingame_MakeItem]  ShowHighRankList [HIGH RANK LIST COUNT] {0}", items.Count);

        this.sortedSynthesizableItems = items;
        nMaxCount = this.sortedSynthesizableItems.Count;
        if (nMaxCount > 0)
        {
            NoHighRankLabel.SetActive(false);
            for (int i = 0; i < MAX_COUNT; ++i)
            {
                if (i < nMaxCount)
                {
                    HighRankItems[i].SetActive(true);
                    HighRankInfoList[i].SetupName(i);
                    HighRankInfoList[i].SetupInfo(this.sortedSynthesizableItems[i]);
                }
                else
                {
                    HighRankItems[i].SetActive(false);
                }

            }

            HighRankContent.maxIndex = nMaxCount - 1;
            HighRankContent.onInitializeItem = this.HighRankContents;
        }
        else
        {
            NoHighRankLabel.SetActive(true);
            HighRankContent.maxIndex = 1;
            for (int i = 0; i < MAX_COUNT; ++i)
            {
                HighRankItems[i].SetActive(false);
            }
        }

        HighRankObject.SetActive(true);
    }


    /// <summary>
    /// Wrap-content callback. wrapIndex picks one of the six cells and realIndex is the position in
    /// sortedSynthesizableItems. The cell's ButtonProperty gets realIndex, so a click passes the
    /// list position to UpdateHighRankItem. Negative indexes are ignored, and any exception is only
    /// logged at debug level.
    /// </summary>
    void HighRankContents (GameObject go, int wrapIndex, int realIndex)
    {
        if (realIndex < 0)
        {
            return;
        }
        try
        {
            HighRankInfoList[wrapIndex].SetupName(realIndex);

            ButtonProperty property = go.GetComponent<ButtonProperty>();
            if (property != null)
            {
                property.optionNumber = realIndex;
            }

            if (realIndex < sortedSynthesizableItems.Count)
                HighRankInfoList[wrapIndex].SetupInfo(sortedSynthesizableItems[realIndex]);
        }
        catch (Exception ex)
        {
            AcLogger.Debug("[HighRankContents] Exception :: " + ex.ToString());
        }
    }
	#endregion

    #region Item Tree

    /// <summary>
    /// Moves the focus highlight to exactly one tree cell: 1 is the top, 2 and 3 the middles, and 4
    /// to 7 the bottoms. Any other value changes nothing. For example, OnClickTreeItem maps Bottom
    /// 2 to 3 + 2 = 5, which focuses BottomItemSet[1].
    /// </summary>
    void TreeFocus(int _Select )
    {
        switch( _Select)
        {
            case 1:
                TopItemSet.SetActiveFocus(true);

                MiddleItemSet[0].SetActiveFocus(false);
                MiddleItemSet[1].SetActiveFocus(false);

                BottomItemSet[0].SetActiveFocus(false);
                BottomItemSet[1].SetActiveFocus(false);
                BottomItemSet[2].SetActiveFocus(false);
                BottomItemSet[3].SetActiveFocus(false);
                break;
            case 2:
                TopItemSet.SetActiveFocus(false);

                MiddleItemSet[0].SetActiveFocus(true);
                MiddleItemSet[1].SetActiveFocus(false);

                BottomItemSet[0].SetActiveFocus(false);
                BottomItemSet[1].SetActiveFocus(false);
                BottomItemSet[2].SetActiveFocus(false);
                BottomItemSet[3].SetActiveFocus(false);
                break;
            case 3:
                TopItemSet.SetActiveFocus(false);

                MiddleItemSet[0].SetActiveFocus(false);
                MiddleItemSet[1].SetActiveFocus(true);

                BottomItemSet[0].SetActiveFocus(false);
                BottomItemSet[1].SetActiveFocus(false);
                BottomItemSet[2].SetActiveFocus(false);
                BottomItemSet[3].SetActiveFocus(false);
                break;
            case 4:
                TopItemSet.SetActiveFocus(false);

                MiddleItemSet[0].SetActiveFocus(false);
                MiddleItemSet[1].SetActiveFocus(false);

                BottomItemSet[0].SetActiveFocus(true);
                BottomItemSet[1].SetActiveFocus(false);
                BottomItemSet[2].SetActiveFocus(false);
                BottomItemSet[3].SetActiveFocus(false);
                break;
            case 5:
                TopItemSet.SetActiveFocus(false);

                MiddleItemSet[0].SetActiveFocus(false);
                MiddleItemSet[1].SetActiveFocus(false);

                BottomItemSet[0].SetActiveFocus(false);
                BottomItemSet[1].SetActiveFocus(true);
                BottomItemSet[2].SetActiveFocus(false);
                BottomItemSet[3].SetActiveFocus(false);
                break;
            case 6:
                TopItemSet.SetActiveFocus(false);

                MiddleItemSet[0].SetActiveFocus(false);
                MiddleItemSet[1].SetActiveFocus(false);

                BottomItemSet[0].SetActiveFocus(false);
                BottomItemSet[1].SetActiveFocus(false);
                BottomItemSet[2].SetActiveFocus(true);
                BottomItemSet[3].SetActiveFocus(false);
                break;
            case 7:
                TopItemSet.SetActiveFocus(false);

                MiddleItemSet[0].SetActiveFocus(false);
                MiddleItemSet[1].SetActiveFocus(false);

                BottomItemSet[0].SetActiveFocus(false);
                BottomItemSet[1].SetActiveFocus(false);
                BottomItemSet[2].SetActiveFocus(false);
                BottomItemSet[3].SetActiveFocus(true);
                break;
            default:
            break;
        }
    }

    /// <summary>
    /// One tree cell. Instances live in fields and arrays, so calls such as TopItemSet.SetGray
    /// change the stored struct in place. Label_MakeCount is optional, and every use of it checks
    /// for null.
    /// </summary>
    public struct ItemSetObj
    {
        GameObject Parent;
        GameObject Focus;
        GameObject Have;
        UISprite IconBG;
        UILabel Name;
        UILabel Point;
        UILabel MakeCount;
        UITexture Icon;
        public ItemData currentItem;

        public ItemSetObj(Transform _Target)
        {
            currentItem = null;

            Parent = _Target.gameObject;
            Focus = _Target.Find("Spr_Focus").gameObject;
            Have = _Target.Find("Spr_Have").gameObject;

            Name = _Target.Find("Label_Name").GetComponent<UILabel>();
            Point = _Target.Find("Label_Point").GetComponent<UILabel>();
            IconBG = _Target.Find("Spr_BG").GetComponent<UISprite>();

			// A missing child makes Find return null, which Unity objects treat as false, so
			// MakeCount stays null instead of throwing.
			if(_Target.Find("Label_MakeCount"))
            	MakeCount = _Target.Find("Label_MakeCount").GetComponent<UILabel>();
            else
                MakeCount = null;

            Icon = _Target.Find("Tx_Icon").GetComponent<UITexture>();
        }

        public ItemSetObj(GameObject _Target)
        {
            currentItem = null;

            Parent = _Target;
            Focus = _Target.transform.Find("Spr_Focus").gameObject;
            Have = _Target.transform.Find("Spr_Have").gameObject;

            Name = _Target.transform.Find("Label_Name").GetComponent<UILabel>();
            Point = _Target.transform.Find("Label_Point").GetComponent<UILabel>();
            IconBG = _Target.transform.Find("Spr_BG").GetComponent<UISprite>();

            if (_Target.transform.Find("Label_MakeCount"))
                MakeCount = _Target.transform.Find("Label_MakeCount").GetComponent<UILabel>();
            else
                MakeCount = null;

            Icon = _Target.transform.Find("Tx_Icon").GetComponent<UITexture>();
        }

        public void SetActive(bool _flag)
        {
            Parent.SetActive(_flag);
        }
        public void SetActiveFocus(bool _flag)
        {
            Focus.SetActive(_flag);
        }
        public void SetActiveHave(bool _flag)
        {
            Have.SetActive(_flag);
        }
        public bool GetActiveHave()
        {
            return Have.activeSelf;
        }
        public void ClearItem()
        {
            currentItem = null;
            Name.text = "";
            Point.text = "";

            if (MakeCount != null)
            {
                MakeCount.text = "";
            }

            SetItemIcon(null);
        }
		
		void SetItemIcon(ItemData itemData)
		{
            if (itemData != null)
                Icon.mainTexture = itemData.GetIconTexture();
            else
                disposeRf();
		}

        /// <summary>
        /// A null item clears the cell. Otherwise it sets the name in the normal grade color, the
        /// point text, the bundle count when the cell has a count label, and the icon.
        /// </summary>
        public void SetupInfo(ItemData itemData)
        {
            if (itemData == null)
            {
                ClearItem();
                return;
            }

            currentItem = itemData;
            Name.text = string.Format("[{1}]{0}", currentItem.GetItemName(), currentItem.GetGradeColor(false));
            Point.text = currentItem.GetCompletePoint();

            if (MakeCount != null)
            {
                MakeCount.text = LocalizationDB.StringFormat("{0}개", currentItem.initialBundleQty);
            }

            SetItemIcon(currentItem);
        }
    
        /// <summary>
        /// Does nothing while the cell has no item. With true, icon, background and point are drawn
        /// at full strength. With false, icon and background are drawn at half strength, the point
        /// at quarter strength, and the name in the dimmed grade color.
        /// </summary>
        public void SetupGradeHaveColor(bool ColorHave = true)
        {
            if (currentItem != null)
            {
                Name.text = string.Format("[{1}]{0}", currentItem.GetItemName(), currentItem.GetGradeColor(!ColorHave));
                if (ColorHave == true)
                {
                    Icon.color = GlobalConfig.color_Full;
                    IconBG.color = GlobalConfig.color_Full;
                    Point.color = GlobalConfig.color_Full;
                }
                else
                {
                    Icon.color = GlobalConfig.color_Half;
                    IconBG.color = GlobalConfig.color_Half;
                    Point.color = GlobalConfig.color_Quater;
                }
            }
        }
        public ItemData GetItemData()
        {
            return currentItem;
        }
        /// <summary>
        /// Gray true means dimmed, so the inverted flag is passed on. Must run after SetupInfo,
        /// which rewrites the name in the normal color.
        /// </summary>
        public void SetGray(bool _flag)
        {
            Icon.GrayScale(_flag);
            SetupGradeHaveColor(!_flag);
        }

        public void disposeRf()
		{
            if (Icon.material != null)
                Icon.material.mainTexture = null;
            Icon.mainTexture = null;
		}
    }

    #endregion

    #region Button Click Events

    /// <summary>
    /// optionText picks the tree level and optionNumber is the 1-based cell within it. The tree
    /// itself is not rebuilt, so only the focus moves and the detail, high-rank and drop sections
    /// switch to the clicked item. EnqueueItem runs before SetupMainItem so the item being left is
    /// what gets pushed.
    /// </summary>
    public void OnClickTreeItem(ButtonProperty property)
    {
        ItemData _Selectitem = null;
        int _Number = property.optionNumber;

        switch (property.optionText)
        {
            case "Top":
                TopItemSet.SetActiveFocus(true);
                _Selectitem = TopItemSet.GetItemData();
                TreeFocus(1);
                break;
            case "Middle":
                _Selectitem = MiddleItemSet[_Number - 1].GetItemData();
                TreeFocus(1 + _Number);
                break;
            case "Bottom":
                _Selectitem = BottomItemSet[_Number - 1].GetItemData();
                TreeFocus(3 + _Number);
                break;
        }

        EnqueueItem();
        SetupMainItem(_Selectitem);
        SetupHighRankList(_Selectitem);
        SetupDropInfo(_Selectitem);
    }

    /// <summary>
    /// optionNumber is the 1-based bottom cell. That bottom item becomes the new top of a rebuilt
    /// tree.
    /// </summary>
    public void OnClickLowItem(ButtonProperty property)
    {
        UiSelectNum = property.optionNumber;
        UiSelectItem = BottomItemSet[UiSelectNum - 1].GetItemData();

        EnqueueItem();
        SetupTree(UiSelectItem);
        SetupMainItem(UiSelectItem);
        SetupHighRankList(UiSelectItem);
        SetupDropInfo(UiSelectItem);
    }

    /// <summary>
    /// optionNumber is the list position that HighRankContents stored on the clicked cell.
    /// </summary>
    public void OnClickHighRankItem(ButtonProperty property)
    {
        UiSelectItem = null;

        UpdateHighRankItem(property.optionNumber);
    }

    /// <summary>
    /// Negative positions and positions past the end of the ordered list are ignored. A valid one
    /// pushes the current item and rebuilds the whole make view for the chosen item.
    /// </summary>
    public void UpdateHighRankItem(int _Select)
    {
        if (_Select < 0)
            return;
        if (sortedSynthesizableItems.Count > _Select)
        {
            UiSelectItem = sortedSynthesizableItems[_Select];

            EnqueueItem();
            SetupTree(UiSelectItem);
            SetupMainItem(UiSelectItem);
            SetupHighRankList(UiSelectItem);
            SetupDropInfo(UiSelectItem);
        }
    }
    /// <summary>
    /// A material code of 0 on either side means the current item has no recipe here, and the click
    /// is ignored, as it is while the panel is fading. With a socket, a mix request carries both
    /// material codes and the result code. Without one, the combine runs locally, which needs
    /// Ingame.inst.player to be a ScenarioPlayerContext.
    /// </summary>
    public void OnClickMakeSelectItem()
    {
        if (this.CurrentItem.GetMaterial1(Ingame.inst.game.GetMapType) == 0 || this.CurrentItem.GetMaterial2(Ingame.inst.game.GetMapType) == 0)
        {
            AcLogger.Debug("[OnClickMakeSelectItem] There is no materials");
            return;
        }
        if (this.isFading == true)
        {
            AcLogger.Debug("[OnClickMakeSelectItem] isFading - return");
            return;
        }

        if (Ingame_Socket.Instance != null)
        {
            Ingame_Socket.Instance.MixMyItem(this.CurrentItem.GetMaterial1(Ingame.inst.game.GetMapType), this.CurrentItem.GetMaterial2(Ingame.inst.game.GetMapType), this.CurrentItem.code);
        }
        else
        {
            ItemData itemData = GameDB.item.Combine(this.CurrentItem.GetMaterial1(Ingame.inst.game.GetMapType), this.CurrentItem.GetMaterial2(Ingame.inst.game.GetMapType));

            // The two materials are removed before the result is added, and each material is
            // removed once.
            RemoveItem(this.CurrentItem.GetMaterial1(Ingame.inst.game.GetMapType));
            RemoveItem(this.CurrentItem.GetMaterial2(Ingame.inst.game.GetMapType));

            FieldItem resultedFieldItem = new FieldItem();
            resultedFieldItem.item = itemData.code;
            resultedFieldItem.quantity = itemData.initialBundleQty;
            (Ingame.inst.player as ScenarioPlayerContext).AddItem(resultedFieldItem);

            AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.ITEM_TAKEOFF);

            // The panel closes, and the inventory scrolls to the slot Ingame_Basic reports for the
            // new item's code.
            Ingame_Panel<Ingame_MakeItem>.inst.close();
            MonoBehaviourInstance<InventoryRotate>.Instance.SetInventoryPosition(Ingame_Panel<Ingame_Basic>.inst.GetSelectItemNumber(itemData.code));
        }
    }
    /// <summary>
    /// A material that is equipped is taken out of the equipment slot given by its itemType cast to
    /// int. Otherwise one is taken from the scenario player's inventory by code.
    /// </summary>
    private void RemoveItem(int code)
    {
        ItemData _Data = GameDB.item.Find(code);

        if (Ingame.inst.player.equipments.IsEquip(_Data.code))
        {
            Ingame.inst.player.equipments.RemoveEquipItem((int)_Data.itemType);
        }
        else
        {
            (Ingame.inst.player as ScenarioPlayerContext).SubItem(_Data.code);
        }
    }

    /// <summary>
    /// optionNumber is the 1-based grid cell. For example, 1 reads SearchObjects[0]. An empty cell
    /// only logs an error.
    /// </summary>
    public void OnClickSearchItem(ButtonProperty property)
    {
        int _Number = property.optionNumber - 1;

        if (SearchObjects != null && SearchObjects.Length > _Number)
        {
            if (SearchObjects[_Number].GetItemData() == null)
            {
                AcLogger.LogError("[Ingame_MakeItem.OnClickSearchItem] ItemData is null / index = {0}", _Number);
                return;
            }
            else
            {
                EnqueueItem();
                OnOpenItemTree(SearchObjects[_Number].GetItemData());
            }
        }
    }
	
    /// <summary>
    /// Entry point used by the search grid and callable from outside. It pushes the current item,
    /// builds the whole make view and switches away from the search view.
    /// </summary>
    public void OnOpenItemTree(ItemData selectedItemData)
    {
        EnqueueItem();
        SetupAllMakeInfo(selectedItemData);
        SetActiveMakeOrSearch(false);
    }

    public void OnClickSearchPanel()
    {
        SetActiveMakeOrSearch(true);
    }

    public void OnClickBack2MakePanel()
    {
        SetActiveMakeOrSearch(false);
    }

    /// <summary>
    /// SetupAllMakeInfo does not push, so stepping back does not add to the history. A null result,
    /// either from an empty stack or from a null CurrentItem pushed when nothing was shown yet,
    /// writes a localized action-log line instead.
    /// </summary>
    public void OnClickBeforeItem()
    {
        ItemData before = DequeueItem();

        if (before != null)
            SetupAllMakeInfo(before);
        else
            Ingame.inst.eventManager.MakeActionLog(AllLogType.LOG, LocalizationDB.Dynamic("이전에 선택한 아이템이 없어"), "");
    }

    /// <summary>
    /// Closes the main collider first, then moves the minimap to the field type with that code. A
    /// code of 0 is what an unused place button holds.
    /// </summary>
    public void OnClickMovePlace(int _FieldType)
    {
        MonoBehaviourInstance<Ingame_MainCollider>.Instance.Close();
        Ingame_Panel<Ingame_MiniMap>.inst.MoveMap(GameDB.fieldType.Find(_FieldType));
    }

    public void OnClickMoveFirstMap()
    {
        OnClickMovePlace(FirstMap);
    }

    public void OnClickMoveSecondMap()
    {
        OnClickMovePlace(SecondMap);
    }
    #endregion
    #region Make Select Stack

    /// <summary>
    /// The first push onto an empty stack makes the back button clickable and colored. The value
    /// pushed is CurrentItem, which is null until SetupMainItem has run once.
    /// </summary>
    private void EnqueueItem()
    {
        if (SelectedList.Count == 0)
        {
            returnBtnCol.enabled = true;
            ReturnBtn.GrayScale(false);

        }
        SelectedList.Push(CurrentItem);
    }

    /// <summary>
    /// Popping the last entry makes the back button grey and unclickable again. An empty stack
    /// returns null.
    /// </summary>
    private ItemData DequeueItem()
    {
        if (SelectedList.Count == 1)
        {
            returnBtnCol.enabled = false;
            ReturnBtn.GrayScale(true);
        }

        if (SelectedList.Count > 0)
            return SelectedList.Pop();
        return null;
    }

    /// <summary>
    /// Leaves the back button as it is. OnOpen resets the button on the next open.
    /// </summary>
    public void OnClearSelectedList()
    {
        SelectedList.Clear();
    }

    #endregion
 

    #region scroll 제어
    /// <summary>
    /// Turns the high-rank list's scroll view component on or off, which decides whether the list
    /// can be dragged.
    /// </summary>
    public void ScrollActive(bool isActiveOn)
    {
        scrollhighRank.enabled = isActiveOn;
    }
    #endregion
    #region ui play methods

    /// <summary>
    /// Only while getAlpha() is 1: shows the text in red as the title and shakes the panel for 0.5
    /// seconds with strength 5 through DOTween.
    /// </summary>
    public void Vibration(string _Text)
    {
        if (getAlpha() == 1)
        {
            SetTitleText(string.Format("[FF0000]{0}[-]", _Text));
            ThisTransform.DOShakePosition(0.5f, 5f);
        }

    }

    public void SetTitleText(string _Text)
    {
        TitleLabel.text = _Text;
    }
    #endregion
    #region Clear Texture..
    public void OnClearAllItemTexture()
    {
    }
    /// <summary>
    /// Clears each entry in SearchList and then empties the list. Nothing happens when it is empty.
    /// </summary>
    public void OnClearSearchItemListTexture()
    {
        if (SearchList.Count > 0)
        {
            for (int i = 0; i < SearchList.Count; ++i)
                SearchList[i].ClearItem();
            SearchList.Clear();
        }
    }

    /// <summary>
    /// Clears every high-rank, search, middle, bottom and top cell, and removes the main icon
    /// texture from the widget and from its material. The arrays come from _Awake, so this must run
    /// after _Awake.
    /// </summary>
    public void OnClearTextureRf()
    {
        if (HighRankInfoList.Length != 0)
        {
            for (int i = 0; i < HighRankInfoList.Length; ++i)
                HighRankInfoList[i].ClearItem();
        }
        if (SearchObjects.Length != 0)
        {
            for (int i = 0; i < SearchObjects.Length; ++i)
                SearchObjects[i].ClearItem();
        }
        if (MiddleItemSet.Length != 0)
        {
            for (int i = 0; i < MiddleItemSet.Length; ++i)
                MiddleItemSet[i].ClearItem();
        }
        if (BottomItemSet.Length != 0)
        {
            for (int i = 0; i < BottomItemSet.Length; ++i)
                BottomItemSet[i].ClearItem();
        }
        if (CurrentItemIcon.material != null)
            CurrentItemIcon.material.mainTexture = null;
        CurrentItemIcon.mainTexture = null;
        TopItemSet.ClearItem();
    }
    #endregion
}
