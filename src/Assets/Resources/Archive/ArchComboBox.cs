/*
 * Builds a dropdown list out of ComboBoxItem prefab instances placed under a "Container" child.
 * Items live in comboBoxItemList and are identified by their label text. Removed items are
 * released into freeComboBoxItems, and AddItem reuses them. Clicking the "SeletedBox" button
 * toggles Show and Hide. UpdateComboList lays out a window of at most maxRow items starting at
 * currentIndex, then sizes the list background and scrollbar, and Scroll moves that window one row
 * at a time. Picking an item writes its text into selectedLabel and runs its callback only when
 * that text differs from the current selection.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArchComboBox : MonoBehaviour, ComboBoxInterface
{
    /// <summary>
    /// The accumulated Scroll delta must exceed this magnitude before the window moves one row.
    /// </summary>
    private const float scrollThreshold = 1f;

    class ComboBoxItem
    {
        /// <summary>
        /// Static, so the prefab is loaded once and shared by every combo box.
        /// </summary>
        static protected GameObject prefab = AcSingleton<AcResourceManager>.Instance.LoadPrefab("ComboBoxItem");

        public static ComboBoxItem Create(Transform parent)
        {
            var obj = GameObject.Instantiate(prefab);

            if (obj == null)
            {
                AcLogger.LogError("[ArchCombobox.ComboBoxItem.Create] Prefab can not found ({0})", prefab);
                return null;
            }

            // Assigning parent keeps the world transform, so the scale is reset to one afterwards
            // to fit the container's space.
            obj.transform.parent = parent;
            obj.transform.localScale = Vector3.one;

            return new ComboBoxItem(obj);
        }

        GameObject obj;
        UIWidget uiWidget;
        UILabel uiLabel;
        UIButton uiButton;
        UISprite uiSprite;

        private ComboBoxItem(GameObject obj)
        {
            this.obj = obj;
            this.uiWidget = obj.GetComponent<UIWidget>();
            this.uiLabel = AcGameObject.FindComponent<UILabel>(obj.transform, "Label");
            this.uiButton = AcGameObject.FindComponent<UIButton>(obj.transform, "Bg");
            this.uiSprite = AcGameObject.FindComponent<UISprite>(obj.transform, "Bg");
        }

        public void Bind(ArchComboBox owner)
        {
            uiSprite.GetComponent<UIDragComboBox>().Bind(owner);
        }

        public bool IsActive()
        {
            return obj.activeSelf;
        }

        public bool IsUsing()
        {
            // An item counts as in use while its label text is non-empty. Count, GetItemNames,
            // ClearAllItem and CreateComboBoxItem all rely on this test.
            return uiLabel.text != string.Empty;
        }

        public void Release()
        {
            obj.SetActive(false);
            obj.name = string.Empty;
        }

        public void SetActive(bool active)
        {
            // Alpha follows the active flag, so a reactivated item becomes visible again.
            uiWidget.alpha = active ? 1 : 0;
            obj.SetActive(active);
        }

        public void SetOnClickEvent(EventDelegate ed)
        {
            if (uiButton != null)
            {
                uiButton.onClick.Clear();

                if (ed != null)
                {
                    uiButton.onClick.Add(ed);
                }
            }
        }

        /// <summary>
        /// Runs the Bg button's click delegates directly, so SelectItem acts like a tap on the
        /// item.
        /// </summary>
        public void Excute()
        {
            uiButton.onClick.ForEach((x) =>
            {
                x.Execute();
            });
        }

        public string GetText()
        {
            if (uiLabel != null)
            {
                return uiLabel.text;
            }
            return string.Empty;
        }

        public void SetText(string text, NGUIText.Alignment alignment = NGUIText.Alignment.Automatic)
        {
            if (uiLabel != null)
            {
                uiLabel.alignment = alignment;
                uiLabel.text = text;
                obj.name = text;
            }
        }

        public void SetFontSize(int fontSize)
        {
            if (uiLabel != null)
            {
                uiLabel.fontSize = fontSize;
            }
        }

        public void SetFontColor(Color32 fontColor)
        {
            if (uiLabel != null)
            {
                uiLabel.color = fontColor;
            }
        }

        public void SetSize(Vector2 size)
        {
            uiWidget.width = (int)size.x;
            uiWidget.height = (int)size.y;

            // The collider is resized to the new widget size, so taps cover the whole row.
            NGUITools.UpdateWidgetCollider(uiButton.gameObject);
        }

        public void SetPosition(Vector3 pos)
        {
            obj.transform.localPosition = pos;
        }

        /// <summary>
        /// The sprite takes an even depth and the label the next odd one, so each row draws its
        /// label over its own background and under the next row. Example: i = 5 gives sprite depth
        /// 10 and label depth 11.
        /// </summary>
        public void SetDepthLevel(int i)
        {
            if (uiSprite != null)
            {
                uiSprite.depth = i * 2;
            }

            if (uiLabel != null)
            {
                uiLabel.depth = i * 2 + 1;
            }
        }

        public void SetHoverColor(Color32 color)
        {
            // Color.clear means no hover colour was set, which leaves the button's hover
            // untouched.
            if (uiButton != null && color != Color.clear)
            {
                uiButton.hover = color; //hover 색이 실제 클릭 색이 아니므로 hover를 터치 색으로 사용
            }
        }
    }

    private List<ComboBoxItem> comboBoxItemList = new();
    private Queue<ComboBoxItem> freeComboBoxItems = new();//메모리풀

    private UIPanel uiPanel;
    private UISprite comboxBg;
    private UISprite listBg;
    private UIButton listDownBtn;
    private UILabel selectedLabel;
    private UISprite scrollbar;
    private Transform container;
    private int leftAnchor = 10;
    private int fontSize;
    private Color32 fontColor;
    /// <summary>
    /// Color.clear marks the colour as unset.
    /// </summary>
    private Color32 hoverColor = Color.clear;
    private int rightAnchor;
    /// <summary>
    /// First list index shown; UpdateComboList clamps it to the range 0 to Count - maxRow.
    /// </summary>
    private int currentIndex;
    /// <summary>
    /// Maximum number of visible rows; SetMaxRow ignores values below 1.
    /// </summary>
    private int maxRow = 3;
    /// <summary>
    /// Colliders under this combo box. Update keeps the list open while one of them is UICamera's
    /// selected object.
    /// </summary>
    private BoxCollider2D[] childEventObject = new BoxCollider2D[0];
    /// <summary>
    /// Scroll input summed in one direction. It resets on a sign change and after each one-row
    /// step.
    /// </summary>
    private float scrollDelta;

    [SerializeField] int boxNumber;
    public int BoxNumber => this.boxNumber;

    /// <summary>
    /// 초기 세팅됐던 Position으로 갱신 금지
    /// </summary>
    private bool can_init_localPos = true;
    /// <summary>
    /// Container Width 갱신 금지
    /// </summary>
    private bool can_change_container_size_x = true;
    /// <summary>
    /// ComboBoxItem 크기 갱신 금지
    /// </summary>
    private bool can_change_comboBoxItem_size = true;
    /// <summary>
    /// Scorllbar 사용 안함
    /// </summary>
    private bool use_scrollbar = true;

    /// <summary>
    /// can_init_localPos and use_scrollbar are read only inside Init while container or scrollbar
    /// is still unset, so those two switches must be set before the first Init to have any effect.
    /// </summary>
    public void CanNotInitLocalPos() { this.can_init_localPos = false; }
    public void CanNotChangeContainerSizeX() { this.can_change_container_size_x = false; }
    public void CanNotChangeComboBoxItemSize() { this.can_change_comboBoxItem_size = false; }
    public void UnUseScrollbar() { this.use_scrollbar = false; }

    private System.Action subOpenEvent;
    private System.Action subCloseEvent;
    

    public ComboBoxInterface tool { get => this; }

    bool isShowing
    {
        // The list counts as open exactly when the container's own active flag is on.
        get { return container.gameObject.activeSelf; }
    }

    protected void Awake()
    {
        Init();
    }

    /// <summary>
    /// Each lookup runs only while its field is null. A repeated call redoes only SetFontSize,
    /// which also refreshes the layout.
    /// </summary>
    public void Init()
    {
        if (uiPanel == null)
        {
            uiPanel = GetComponent<UIPanel>();
        }

        if (container == null)
        {
            container = AcGameObject.FindComponent<Transform>(transform, "Container");
            if (can_init_localPos)
            {
                container.localPosition = Vector3.zero;
            }
            // ClearAllItem reads isShowing, which needs container, so container has to be found
            // first.
            ClearAllItem();
        }

        if (comboxBg == null)
        {
            // The "SeletedBox" object supplies both the background sprite and the toggle button.
            // Its size later becomes each row's size.
            comboxBg = AcGameObject.FindComponent<UISprite>(transform, "SeletedBox");
        }

        if (listDownBtn == null)
        {
            listDownBtn = AcGameObject.FindComponent<UIButton>(transform, "SeletedBox");

            // Existing onClick entries are removed, so only OnClickComboBox toggles the list.
            listDownBtn.onClick.Clear();
            listDownBtn.onClick.Add(new EventDelegate(OnClickComboBox));
        }

        if (listBg == null)
        {
            listBg = container.GetComponent<UISprite>();
        }

        if (selectedLabel == null)
        {
            selectedLabel = AcGameObject.FindComponent<UILabel>(transform, "SeletedBox/Label");
        }

        if (scrollbar == null && use_scrollbar)
        {
            scrollbar = AcGameObject.FindComponent<UISprite>(transform, "Container/Scrollbar");
        }

        // Row font size starts at the selected label's size.
        SetFontSize(selectedLabel.fontSize);
    }

    /// <summary>
    /// Changes only the shown text; no item callback runs.
    /// </summary>
    public void UpdateSelection(string name)
    {
        ComboBoxItem item = comboBoxItemList.Find((x) => { return x.GetText() == name; });

        if (item != null)
        {
            UpdateSelection(item);
        }
        else
        {
            selectedLabel.text = string.Empty;
        }
    }

    public void UpdateSelection(int index)
    {
        // -1 clears the shown text. Any other out-of-range index leaves the text as it is.
        if (index == -1)
        {
            selectedLabel.text = string.Empty;
        }

        if (index >= 0 && comboBoxItemList.Count > index)
        {
            UpdateSelection(comboBoxItemList[index]);
        }
    }

    /// <summary>
    /// Goes through the item's click delegate. Because of that, the callback fires only when the
    /// name differs from the current selection, and the list is hidden afterwards.
    /// </summary>
    public void SelectItem(string name)
    {
        ComboBoxItem item = comboBoxItemList.Find((x) => { return x.GetText() == name; });

        if (item != null)
        {
            item.Excute();
        }
        else
        {
            if (selectedLabel != null)
            {
                selectedLabel.text = string.Empty;
            }
        }
    }

    public void SelectItem(int index)
    {
        if (index == -1)
        {
            selectedLabel.text = string.Empty;
        }

        if (index >= 0 && comboBoxItemList.Count > index)
        {
            comboBoxItemList[index].Excute();
        }
    }

    /// <summary>
    /// An empty label is reported as null, so "nothing selected" reads as null.
    /// </summary>
    public string SelectedItem
    {
        get
        {
            if (selectedLabel == null || string.IsNullOrEmpty(selectedLabel.text))
            {
                return null;
            }

            return selectedLabel.text;
        }
    }

    /// <summary>
    /// Returns -1 when no item text matches the shown text.
    /// </summary>
    public int SelectedItemIndex => GetIndexOfItem(selectedLabel.text);

    public int GetIndexOfItem(string name)
    {
        return comboBoxItemList.FindIndex((x) => { return x.GetText() == name; });
    }

    public List<string> GetItemNames()
    {
        List<string> result = new List<string>();

        foreach (var item in comboBoxItemList)
        {
            if (item.IsUsing())
            {
                result.Add(item.GetText());
            }
        }

        return result;
    }

    public int Count
    {
        get
        {
            return comboBoxItemList.FindAll((x) =>
            {
                return x.IsUsing();
            }).Count;
        }
    }

    /// <summary>
    /// Names are unique keys. An item with the same text is reused and gets the new callback and
    /// alignment. Otherwise a pooled item is taken, or CreateComboBoxItem supplies one, and it is
    /// appended.
    /// </summary>
    public void AddItem(string name, System.Action callback, NGUIText.Alignment alignment = NGUIText.Alignment.Left)
    {
        if (comboBoxItemList.Exists((x) => { return x.GetText() == name; }))
        {
            ComboBoxItem item = comboBoxItemList.Find((x) => { return x.GetText() == name; });
            item.SetText(name, alignment);
            AttachEvent(item, callback);
            item.SetHoverColor(hoverColor);
            item.SetActive(true);
        }
        else if (freeComboBoxItems.Count > 0)
        {
            ComboBoxItem item = freeComboBoxItems.Dequeue();
            item.SetText(name, alignment);
            AttachEvent(item, callback);
            item.SetActive(true);
            item.SetHoverColor(hoverColor);
            comboBoxItemList.Add(item);
        }
        else
        {
            ComboBoxItem item = CreateComboBoxItem();
            item.SetText(name, alignment);
            item.SetHoverColor(hoverColor);
            AttachEvent(item, callback);
            comboBoxItemList.Add(item);
        }

        // The collider list is refreshed, with inactive objects included, so Update recognises the
        // new item's collider.
        UpdateChildEventObjectList();

        // Layout refreshes only while the list is open, because Show lays it out on opening
        // anyway.
        if (isShowing)
        {
            UpdateComboList();
        }
    }

    public void RemoveItem(string name)
    {
        if (comboBoxItemList.Exists((x) => { return x.GetText() == name; }))
        {
            ComboBoxItem item = comboBoxItemList.Find((x) => { return x.GetText() == name; });
            // The released item goes back to the pool for the next AddItem.
            item.Release();
            freeComboBoxItems.Enqueue(item);
            comboBoxItemList.Remove(item);
        }

        if (isShowing)
        {
            UpdateComboList();
        }
    }

    public void ClearAllItem()
    {
        // FindAll builds a separate list first, so removing items from comboBoxItemList inside
        // ForEach does not disturb the loop. Items with empty text stay in the list.
        comboBoxItemList.FindAll((x) =>
        {
            return x.IsUsing();
        }).ForEach((x) =>
        {
            x.Release();
            freeComboBoxItems.Enqueue(x);
            comboBoxItemList.Remove(x);
        });

        if (isShowing)
        {
            UpdateComboList();
        }
    }

    /// <summary>
    /// Unlike ClearAllItem, this releases every item whatever its text, and it does not refresh the
    /// layout.
    /// </summary>
    public void Clear()
    {
        comboBoxItemList.ForEach((i) =>
        {
            i.Release();
            freeComboBoxItems.Enqueue(i);
        });
        comboBoxItemList.RemoveAll(x => true);
    }

    /// <summary>
    /// A non-positive row count keeps the previous maxRow, but the layout still refreshes.
    /// </summary>
    public void SetMaxRow(int row)
    {
        if (row > 0)
        {
            maxRow = row;
        }

        UpdateComboList();
    }

    /// <summary>
    /// Keeps the panel's clip centre and replaces only the clip width and height.
    /// </summary>
    public void SetSize(Vector2 size)
    {
        var newClipRegion = new Vector4(uiPanel.baseClipRegion.x, uiPanel.baseClipRegion.y, size.x, size.y);

        uiPanel.baseClipRegion = newClipRegion;
    }

    public void SetFontSize(int fontSize)
    {
        this.fontSize = fontSize;

        UpdateComboList();
    }

    public void SetFontColor(Color32 fontColor)
    {
        this.fontColor = fontColor;

        UpdateComboList();
    }

    public void SetLabelAnchor(int right, int left)
    {
        this.rightAnchor = right;
        this.leftAnchor = left;
    }

    public void SetHoverColor(Color32 color)
    {
        hoverColor = color;
    }

    /// <summary>
    /// currentIndex resets so each opening starts at the top. subOpenEvent runs before the layout.
    /// </summary>
    public void Show()
    {
        if (subOpenEvent != null)
        {
            subOpenEvent();
        }

        currentIndex = 0;
        UpdateComboList();
        container.gameObject.SetActive(true);
    }

    public void Hide()
    {
        if (subCloseEvent != null)
        {
            subCloseEvent();
        }

        container.gameObject.SetActive(false);
    }

    private void OnClickComboBox()
    {
        if (isShowing)
        {
            Hide();
        }
        else
        {
            Show();
        }
    }

    /// <summary>
    /// While the list is open, any frame in which the pointer is not interacting with UI and no
    /// child collider is the selected object closes the list.
    /// </summary>
    private void Update()
    {
        if (container.gameObject.activeSelf && !UICamera.interactingWithUI)
        {
            for (int i = 0; i < childEventObject.Length; i++)
            {
                if (UICamera.selectedObject == childEventObject[i].gameObject)
                {
                    return;
                }
            }

            Hide();
        }
    }

    private void UpdateChildEventObjectList()
    {
        childEventObject = transform.GetComponentsInChildren<BoxCollider2D>(true);
    }

    private void UpdateComboList()
    {
        int depth = listBg.depth + 1;

        // Clamps the window. Example: with 5 items and maxRow 3, currentIndex 4 becomes 2. With 2
        // items it becomes 0.
        if (currentIndex + maxRow > comboBoxItemList.Count)
        {
            currentIndex = Mathf.Max(comboBoxItemList.Count - maxRow, 0);
        }
        else if (currentIndex < 0)
        {
            currentIndex = 0;
        }

        // Every item is hidden first, then only the rows inside the window are shown again.
        comboBoxItemList.ForEach((x) =>
        {
            x.SetActive(false);
        });

        int offset = 0;

        var size = new Vector2(comboxBg.width, comboxBg.height);

        for (int i = currentIndex; i < currentIndex + maxRow; i++)
        {
            if (i < comboBoxItemList.Count)
            {
                // Rows stack downward from the container origin, one box height apart. With a
                // height of 40, the third visible row sits at y = -80.
                comboBoxItemList[i].SetPosition(new Vector3(0, -offset * size.y, 0));
                if (can_change_comboBoxItem_size)
                {
                    comboBoxItemList[i].SetSize(size);
                }
                comboBoxItemList[i].SetFontSize(fontSize);
                comboBoxItemList[i].SetDepthLevel(depth + offset);
                comboBoxItemList[i].SetActive(true);

                // Color.clear means no font colour was set, so the prefab's colour is kept.
                if (fontColor != Color.clear)
                {
                    comboBoxItemList[i].SetFontColor(fontColor);
                }

                offset++;
            }
        }

        // 스크롤바 보이게 하기
        if (scrollbar != null)
        {
            if (maxRow < comboBoxItemList.Count)
            {
                scrollbar.alpha  = 1;

                // The thumb height is the track height (maxRow times row height) scaled by maxRow
                // over Count. With maxRow 3, height 40 and 6 items, that is 3*40*3/6 = 60.
                int scrollBarHeight = Mathf.RoundToInt(maxRow * size.y * maxRow / comboBoxItemList.Count);

                scrollbar.SetDimensions(5, scrollBarHeight);

                // The thumb moves from 0 toward -(maxRow*height) by currentIndex/Count. With
                // height 40 and 6 items, index 3 puts it at -60.
                scrollbar.transform.localPosition = new Vector3(scrollbar.transform.localPosition.x, Mathf.Lerp(0, -(maxRow * size.y), (float)currentIndex / comboBoxItemList.Count));
            }
            else
            {
                scrollbar.alpha = 0;
            }
        }

        // When can_change_container_size_x is off, the background keeps its own width.
        var boxSizeX= can_change_container_size_x ? (int)size.x : listBg.width;
        // 크기 맞추기
        offset = Mathf.Max(1, offset);
        // The height is at least one row, so the background never collapses even with no visible
        // items.
        listBg.SetDimensions(boxSizeX, (int)(offset * size.y));

        listBg.UpdateAnchors();
    }

    /// <summary>
    /// The closure reads the item's text at click time. Clicking the entry that is already shown
    /// only hides the list.
    /// </summary>
    private void AttachEvent(ComboBoxItem item, System.Action callBack)
    {
        item.SetOnClickEvent(new EventDelegate(() =>
        {
            if (item.GetText() != SelectedItem)
            {
                UpdateSelection(item);
                callBack();
            }

            Hide();
        }));
    }

    private void UpdateSelection(ComboBoxItem item)
    {
        selectedLabel.text = item.GetText();
    }

    /// <summary>
    /// An item already in the list with empty text is reused before a new prefab instance is made.
    /// A new instance is bound to this combo box.
    /// </summary>
    private ComboBoxItem CreateComboBoxItem()
    {
        var result = comboBoxItemList.Find((x) => { return x.IsUsing() == false; });

        if (result != null)
            return result;

        result = ComboBoxItem.Create(container);
        result.Bind(this);

        return result;
    }

    /// <summary>
    /// Deltas add up per direction, and the window moves one row once the absolute sum exceeds 1.
    /// Example: +0.6 then +0.6 gives 1.2 and advances one row. A following -0.3 first resets the
    /// sum to 0.
    /// </summary>
    public void Scroll(float delta)
    {
        if (Mathf.Sign(scrollDelta) != Mathf.Sign(delta))
        {
            scrollDelta = 0f;
        }

        scrollDelta += delta;

        if (Mathf.Abs(scrollDelta) > scrollThreshold)
        {
            if (Mathf.Sign(scrollDelta) == 1f)
            {
                // A positive delta moves toward later items, capped at Count - maxRow.
                currentIndex = Mathf.Min(currentIndex + 1, Mathf.Max(comboBoxItemList.Count - maxRow, 0));
            }
            else
            {
                currentIndex = Mathf.Max(currentIndex - 1, 0);
            }

            scrollDelta = 0f;

            UpdateComboList();
        }
    }

    /// <summary>
    /// Either action may be null; Show and Hide skip a null one.
    /// </summary>
    public void SetSubEvent(System.Action openEvent, System.Action closeEvent)
    {
        subOpenEvent = openEvent;
        subCloseEvent = closeEvent;
    }
}
