/*
 * Extends NGUI's UIScrollView to fill its first child container, a UIGrid, UITable or
 * AcUIWrapContent, with item objects built from one prefab and bound to entries of a data list.
 * Init finds those components once and places the container by pivot, and Awake also adopts item
 * objects already under the container. SetData creates only as many items as it needs. It then
 * either lets the wrap content rebind recycled items through OnInitializeItem or binds each item
 * directly. Items are keyed by their GameObject's hash code, so one object is never registered
 * twice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AcUIScrollView : UIScrollView
{
    /// <summary>
    /// 모든 ScrollViewItem들을 담고 있는 object의 컴포넌트
    /// </summary>
    private UIGrid _uiGrid;                             // table included
    private AcUIWrapContent _wrapContents;              // wrap contents included
    private UITable _uiTable;
    
    private AcUI_CenterOnChild _centerOnChild;          // UIGrid CenterOnChild 기능

    /// <summary>
    /// ScrollView에서 Contents로 보여질 Item의 prefab
    /// </summary>
    private AcUIScrollViewItem _itemPrefab;
    private IList _dataList = null;
    /// <summary>
    /// Every item object this view has created or adopted. ClearData destroys them and empties the
    /// dictionary.
    /// </summary>
    private Dictionary<int, AcUIScrollViewItem> _itemDic = new Dictionary<int, AcUIScrollViewItem>();
    /// <summary>
    /// Local position captured in Awake. MoveToItemPos and GetLastPos measure scroll offsets from
    /// it.
    /// </summary>
    private Vector3 _defaultLocalPos;

    #region Unity function
    private void Awake()
    {
        // mTrans and mPanel are set here because Init and UpdateContainerPos read the panel's view
        // size.
        mTrans = transform;
        mPanel = GetComponent<UIPanel>();

        Init();

        if (_uiGrid || _wrapContents || _uiTable)
        {
            List<AcUIScrollViewItem> itemChildList = new List<AcUIScrollViewItem>();
            // The first child is the item container, so item objects already under it are adopted
            // and initialised before any SetData call.
            AcGameObject.FindComponentsInchild(gameObject.transform.GetChild(0).gameObject, ref itemChildList);
            foreach (AcUIScrollViewItem item in itemChildList)
            {
                if (!_itemDic.ContainsKey(item.gameObject.GetHashCode()))
                {
                    item.Init();
                    _itemDic.Add(item.gameObject.GetHashCode(), item);
                }
            }
        }
        
        _defaultLocalPos = transform.localPosition;     // start 함수보단 awake가 더 빠르므로 awake에서 실행!
        scrollWheelFactor = 2.5f;                       // 스크롤 마우스 휠 값
    }
    #endregion

    #region Private void function
    bool _isInit = false;
    private void Init()
    {
        // start -> awake & init 분리
        if (_isInit)
        {
            return;
        }

        // The guard makes the lookups run once, whether Awake or an early SetData call gets here
        // first.
        _isInit = true;
        if (mPanel == null)
        {
            mPanel = GetComponent<UIPanel>();
        }

        if (_uiGrid == null)
        {
            _uiGrid = transform.GetChild(0).GetComponent<UIGrid>();
            if (_uiGrid)
            {
                // Inactive children are still laid out, so hiding unused items does not shift the
                // others.
                _uiGrid.hideInactive = false;
            }
        }
        if (_wrapContents == null)
        {
            _wrapContents = transform.GetChild(0).GetComponent<AcUIWrapContent>();
            if (_wrapContents)
            {
                _wrapContents.onInitializeItem = OnInitializeItem;
                _wrapContents.hideInactive = false;
                // Culling is off, so OnInitializeItem decides which wrapped items are visible.
                _wrapContents.cullContent = false;

                if (_uiGrid)
                {
                    // Wrap spacing follows the grid cell size along the scroll axis, truncated to
                    // an integer.
                    _wrapContents.itemSize = (int)((movement == Movement.Horizontal) ? _uiGrid.cellWidth : _uiGrid.cellHeight);
                }
            }
        }
        if (_uiTable == null)
        {
            _uiTable = transform.GetChild(0).GetComponent<UITable>();
        }

        if (_centerOnChild == null)
        {
            _centerOnChild = transform.GetChild(0).GetComponent<AcUI_CenterOnChild>();
        }

        UpdateContainerPos();
    }
    #endregion

    #region Public void function
    public void SetData<T>(List<T> data_list, bool isForceReposition = false)
    {
        Init();

        // A different list reference, a forced call or newly created items all trigger a full
        // relayout. Passing the same list again only rebinds.
        bool isRepositionUI = !(_dataList == data_list);
        if (isForceReposition)
        {
            isRepositionUI = true;
        }
        _dataList = data_list;

        // Items are created until there is one per entry or the view's maximum is reached,
        // whichever comes first.
        while (_dataList.Count > _itemDic.Count && _itemDic.Count < GetMaxCountOfScrollViewItem())
        {
            // 데이터가 더 많으면 UIPrefab 생성
            CreateScrollViewItem();
            isRepositionUI = true;
        }

        if (_wrapContents)
        {
            if (isRepositionUI)
            {
                _wrapContents.SortBasedOnScrollMovement();
            }

            // (_wrapContents.minIndex ~ _wrapContents.maxIndex) + 필요한 ItemPrefab = 실제 필요한 데이터의 갯수

            if (_dataList.Count <= 1 || (_uiGrid && _dataList.Count <= _uiGrid.maxPerLine))
            {
                // With minIndex -1 and maxIndex 0, wrapping accepts only real indices -1 and 0, so
                // a single entry or a single grid line does not wrap.
                _wrapContents.minIndex = -1;
                _wrapContents.maxIndex = 0;
            }
            else
            {
                _wrapContents.minIndex = 0;
                _wrapContents.maxIndex = _dataList.Count - 1;

                // UIGrid사용시 maxPerLine으로 나눠주어야 계산이 맞춰짐 ==> UIGrid의 Sort로직에 의해유추됨
                if (_uiGrid && _uiGrid.maxPerLine > 0)
                {
                    _wrapContents.maxIndex /= _uiGrid.maxPerLine;
                }
            }
            // First-time mode makes the following pass rebind every item where it is. It is
            // switched off afterwards so that scrolling wraps again.
            _wrapContents.SetFirstTime(true);

            if (isRepositionUI)
            {
                // 1. 새로 불러온 경우 (한번만 불러와서, SetData를 하는 데이터)
                RePosition();
            }
            else
            {
                // 2. 캐시데이터만 불러오는 경우 (_dataList가 기존의 _dataList 주소값과 같을때)
                _wrapContents.WrapContent();
            }
            
            _wrapContents.SetFirstTime(false);
        }
        else
        {
            // UIGrid, UITable은 WrapContent가 없음 (리스트로 config등의 데이터를 읽어오게되므로 무한스크롤과는 맞지 않음)
            int _num = 0;
            // Items are bound in the dictionary's enumeration order, and any item beyond the entry
            // count is hidden.
            foreach (AcUIScrollViewItem item in _itemDic.Values)
            {
                if (_num < _dataList.Count)
                {
                    item.gameObject.SetActive(true);
                    item.Init();
                    item.SetData(_dataList[_num++]);
                }
                else
                {
                    item.gameObject.SetActive(false);
                }
            }
            RePosition();
        }
    }
    /// <summary>
    /// 스크롤뷰에 필요한 최대의 item 갯수를 반환
    /// (스크롤 타입에 따른 item 갯수를 반환 ==> Grid : 1열에 maxPerLine갯수만큼 / wrapContent : 가로 gridsize만큼)
    /// </summary>
    /// <returns>item 갯수</returns>
    private int GetMaxCountOfScrollViewItem()
    {
        // 무한스크롤뷰에서 같은 데이터에 대해 여러번 Update될경우 아이템 갯수가 늘어나는 버그 수정
        float viewSize = (movement == Movement.Horizontal) ? mPanel.GetViewSize().x : mPanel.GetViewSize().y;

        if (_wrapContents)
        {
            // wrapContents는 item을 prefab별로 그대로 생성
            // 계산을 한번에 하고 하나만 리턴해야함
            // 사이즈에 따른 필요한 item의 갯수 더하기
            float perSize;

            // Grid라면
            if (_uiGrid)
            {
                perSize = (movement == Movement.Horizontal) ? _uiGrid.cellWidth : _uiGrid.cellHeight;

                // The count is one more line than fits in the view, multiplied by the items per
                // line when the grid fixes that count. A 500 view with 100 cells and maxPerLine 3
                // gives (5 + 1) * 3 = 18 items.
                if (_uiGrid.maxPerLine == 0)
                {
                    return Mathf.CeilToInt(viewSize / perSize) + 1;
                }
                else
                {
                    return (Mathf.CeilToInt(viewSize / perSize) + 1) * _uiGrid.maxPerLine;
                }
            }
            else
            {
                // A 500 view with itemSize 200 gives 2.5, so 5 items. A 600 view gives exactly 3,
                // so 4 items.
                float add = viewSize / _wrapContents.itemSize;
                if (add > Mathf.FloorToInt(add))
                {
                    return Mathf.CeilToInt(add) + 2;        // 소숫점이하 케이스요인 추가
                                                            // ex. panel 크기가 2800으로 1개의 아이템 size 1000 /
                                                            // => 아이템 3개가 필요함. SetData에서 WrapContent를 통해 index를 순서대로 세팅
                                                            // 중간에 수치가 안넘는 이유는, panel 크기가 2800이면 naturalbounds로 -2800인데, WrapContent의 RestrictWithinBounds에 의해 -2000줄이 된
                                                            //            ==> 무한스크롤 아이템의 쌓이는 현상과 위치 어긋남 현상 발생
                                                            // => 소숫점 이하의 갯수가 생길경우 2개를 추가해서 계산
                                                            // => '+1' : 한줄을 추가해주어서 WrapContent가 정상작동하도록 도와줌
                }
                else
                {
                    return Mathf.CeilToInt(add) + 1;        // 무한스크롤 아이템의 쌓이는 현상과 위치 어긋남 현상 발생으로 '+1'
                }
            }
        }
        else
        {
            // Without wrap content, every entry gets its own item.
            return _dataList.Count;
        }
    }
    public void SetPrefab(GameObject obj)
    {
        // The prefab must carry an AcUIScrollViewItem and must be set before SetData has to create
        // items.
        _itemPrefab = obj.GetComponent<AcUIScrollViewItem>();
    }
    private void CreateScrollViewItem()
    {
        AcUIScrollViewItem item = null;
        Vector2 pos = Vector2.zero;

        if (_wrapContents)
        {
            item = Instantiate(_itemPrefab, _wrapContents.transform);
        }
        else if (_uiTable)
        {
            item = Instantiate(_itemPrefab, _uiTable.transform);
        }
        else if (_uiGrid)
        {
            item = Instantiate(_itemPrefab, _uiGrid.transform);
        }

        // Suffixes the name with the number of items already held, for example 3 for the fourth
        // item.
        item.name += _itemDic.Count;
        item.transform.localScale = Vector3.one;
        // The item starts at the container origin; the next relayout or wrap pass places it.
        item.transform.localPosition = pos;

        item.Init();
        item.gameObject.SetActive(true);
        _itemDic.Add(item.gameObject.GetHashCode(), item);
    }
    public List<T> GetItemList<T>() where T : AcUIScrollViewItem
    {
        // Returns null, not an empty list, when no items exist. Otherwise only items of type T are
        // included.
        if (_itemDic == null || _itemDic.Count == 0)
        {
            return null;
        }

        List<T> list = new List<T>();
        foreach (AcUIScrollViewItem item in _itemDic.Values)
        {
            if (item is T)
            {
                list.Add(item as T);
            }
        }

        return list;
    }
    public void ClearData()
    {
        _dataList = null;
        foreach (AcUIScrollViewItem item in _itemDic.Values)
        {
            // Items are destroyed and dropped from the dictionary, so the next SetData creates
            // fresh ones from the prefab.
            Destroy(item.gameObject);
        }

        if (_wrapContents)
        {
            _wrapContents.SortBasedOnScrollMovement();
        }

        _itemDic.Clear();
    }
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Called back from AcUIWrapContent.UpdateItem. Negative indices are ignored and indices
        // past the data are hidden, so the pool can cover more slots than there are entries.
        if (_dataList == null || realIndex < 0)
        {
            return;
        }

        if (realIndex >= _dataList.Count)
        {
            go.SetActive(false);
            return;
        }

        go.SetActive(true);

        // Item objects created outside this class are registered on first use.
        if (!_itemDic.ContainsKey(go.GetHashCode()))
        {
            _itemDic.Add(go.GetHashCode(), go.GetComponent<AcUIScrollViewItem>());
        }
        _itemDic[go.GetHashCode()].SetData(_dataList[realIndex]);
    }
    /// <summary>
    /// Turns a positive half-size offset into the container position for a pivot. TopLeft and Left
    /// mirror x, edge pivots zero the other axis, and the Bottom pivots mirror y. Center gives
    /// zero, and any other pivot keeps the offset unchanged.
    /// </summary>
    private Vector2 GetPosForPivot(UIWidget.Pivot pivot, Vector2 pos)
    {
        switch (pivot)
        {
            case UIWidget.Pivot.TopLeft:
                pos.x *= -1;
                break;
            case UIWidget.Pivot.Top:
                pos.x = 0;
                break;
            case UIWidget.Pivot.Left:
                pos.x *= -1;
                pos.y = 0;
                break;
            case UIWidget.Pivot.Right:
                pos.y = 0;
                break;
            case UIWidget.Pivot.Bottom:
                pos.x = 0;
                pos.y *= -1;
                break;
            case UIWidget.Pivot.BottomLeft:
                pos *= -1;
                break;
            case UIWidget.Pivot.BottomRight:
                pos.y *= -1;
                break;
            case UIWidget.Pivot.Center:
                pos = Vector2.zero;
                break;
        }
        return pos;
    }
    private void UpdateContainerPos()
    {
        // NGUI : grid는 UIWidget.Pivot.TopLeft를  기반으로 만들어졌음
        //      (pivot이 다를 때 pivot이 topleft가 되게끔 해주어야함)
        if (_uiGrid)
        {
            Vector2 panelSize = mPanel.GetViewSize();
            // This is the centre of the first cell when that cell sits in a corner of the panel. A
            // 600x400 panel with 100x50 cells gives (250, 175), which the TopLeft pivot turns into
            // (-250, 175).
            Vector2 UIGridPos = (panelSize - new Vector2(_uiGrid.cellWidth, _uiGrid.cellHeight)) * 0.5f;
            UIGridPos = GetPosForPivot(_uiGrid.pivot, UIGridPos);

            _uiGrid.transform.localPosition = UIGridPos;
        }
        else if (_wrapContents)
        {
            Vector2 panelSize = mPanel.GetViewSize();
            Vector2 wrapContentPos = (panelSize - Vector2.one * _wrapContents.itemSize) * 0.5f;
            // Horizontal lists start at the left edge and vertical ones at the top, each half an
            // item in. An 800x600 panel with itemSize 100 scrolling vertically gives (0, 250).
            wrapContentPos.x = (movement == Movement.Horizontal) ? -wrapContentPos.x : 0;
            wrapContentPos.y = (movement == Movement.Horizontal) ? 0 : wrapContentPos.y;

            _wrapContents.transform.localPosition = wrapContentPos;
        }
        else if (_uiTable)
        {
            Vector2 panelSize = mPanel.GetViewSize();
            Vector2 tablePos = panelSize * 0.5f;
            tablePos = GetPosForPivot(_uiTable.pivot, tablePos);

            _uiTable.transform.localPosition = tablePos;
        }
    }
    public void RePosition()
    {
        if (_uiTable)
        {
            _uiTable.Reposition();
        }

        if (_uiGrid)
        {
            _uiGrid.Reposition();
        }

        if (_wrapContents)
        {
            _wrapContents.External_ResetChildPositions();
        }

        // Runs after the layout components, so the scroll position resets against the rearranged
        // children.
        ResetPosition();
    }
    /// <summary>
    /// 해당 인덱스의 아이템으로 스크롤뷰을 이동
    /// </summary>
    /// <param name="idx">데이터의 index (GetItemList의 index 기반)</param>
    /// <param name="isSpring">부드럽게 이동 여부</param>
    /// <param name="strength">spring 강도</param>
    public void MoveToItemPos(int idx, bool isSpring, float strength = 0f)
    {
        Vector3 targetPos = _defaultLocalPos;
        // Clamped into the data range, so an index past the end targets the last entry.
        idx = Mathf.Clamp(idx, 0, _dataList.Count - 1);

        if (_wrapContents)
        {
            // wrapContents는 index에 size만큼 곱하면 됨
            if (movement == Movement.Horizontal)
            {
                // Example: itemSize 100, 20 entries, view width 800 and default x 0 put the last
                // position at -1200. Index 15 would give -1500, so it is clamped to -1200.
                targetPos.x -= _wrapContents.itemSize * idx;
                
                // 더 아래로 내려가지 않게 수치 보정
                if (targetPos.x < GetLastPos().x)
                {
                    targetPos.x = GetLastPos().x;
                }
            }
            else
            {
                targetPos.y += _wrapContents.itemSize * idx;
                if (targetPos.y > GetLastPos().y)
                {
                    targetPos.y = GetLastPos().y;
                }
            }
        }
        else if (_uiGrid)
        {
            if (_centerOnChild)
            {
                // A grid with centre-on-child lets that component do the scrolling and returns
                // without moving here.
                _centerOnChild.ShowItemIdxForCenterOnClick(idx);
                return;
            }

            // Grid는 idx 갯수 * 1줄의 길이로 이동
            if (movement == Movement.Horizontal)
            {
                targetPos.x -= _uiGrid.cellWidth * idx;
            }
            else
            {
                targetPos.y += _uiGrid.cellHeight * idx;
            }
        }
        else if (_uiTable)
        {
            // 위치 계산 어려움(사이즈가 바뀌고 커스텀하니까)
            // 이동하지 말고 리턴
            return;
        }

        if (isSpring)
        {
            // Any spring that is already running is stopped before a new one starts.
            SpringPanel panel = GetComponent<SpringPanel>();
            if (panel != null)
            {
                panel.enabled = false;
            }

            if (strength == 0)
            {
                strength = 10f;
            }

            // 순서대로 드드득드득 움직이는 효과
            float newStrength = Mathf.Clamp(strength - (strength * 0.05f * idx), strength * 0.5f, strength);
            SpringPanel.Begin(gameObject, targetPos, newStrength);            
        }
        else
        {
            // Without a spring, the content jumps by the difference from its current local
            // position.
            MoveRelative(targetPos - transform.localPosition);
        }
    }
    /// <summary>
    /// Reads the wrap content's itemSize, so it serves wrap content only. It returns the offset at
    /// which the last entry reaches the panel's far edge, with the view size truncated to an
    /// integer.
    /// </summary>
    private Vector3 GetLastPos()
    {
        if (movement == Movement.Horizontal)
        {
            return _defaultLocalPos + new Vector3(-_wrapContents.itemSize * _dataList.Count + (int)mPanel.GetViewSize().x, 0, 0);
        }
        else
        {
            return _defaultLocalPos + new Vector3(0f, _wrapContents.itemSize * _dataList.Count - (int)mPanel.GetViewSize().y, 0f);
        }
    }
#endregion
}
