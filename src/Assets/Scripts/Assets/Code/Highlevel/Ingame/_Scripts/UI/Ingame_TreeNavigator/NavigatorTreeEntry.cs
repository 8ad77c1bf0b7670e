/*
 * Shows one row of the crafting tree: a NaviTreeItem with its icon and label, plus up to two child
 * rows for the materials that craft it. On each rebuild the list calls Clear, InitTreeItem,
 * AddMaterialEntries (which reparents both children under this row) and UpdateStatus, which sets
 * the text and icon and then places the children as local offsets. Children are stacked using each
 * subtree's total height, found recursively.
 */
using UnityEngine;

public class NavigatorTreeEntry : MonoBehaviour
{
    public UILabel desc;
    public UISprite icon;
    public GameObject iconBg;
    /// <summary>
    /// Both links are set together by AddMaterialEntries, and the row counts as crafted from
    /// materials only when both are non-null.
    /// </summary>
    public NavigatorTreeEntry materialEntry1;
    public NavigatorTreeEntry materialEntry2;

    private NaviTreeItem treeItem = null;

    /// <summary>
    /// Indent and row height from InitTreeItem, used as the offset for child rows.
    /// </summary>
    private float baseWidth;
    private float baseHeight;
    private bool isDirty;
    /// <summary>
    /// Set by NavigatorTreeEntries.GetMaterials so one entry is not claimed by two parents; Clear
    /// resets it.
    /// </summary>
    public bool IsUsedMateiral { get{ return isDirty; } set { isDirty = value; } }
    void Awake()
    {

    }

    public void Clear(GameObject originParent) {
        // Each entry moves only itself back; children nested under it go back to the root when
        // their own Clear runs in the same loop.
        InitChild(originParent);
        treeItem = null;
        materialEntry1 = null;
        materialEntry2 = null;
        isDirty = false;
    }

    public int GetDescWidth() {
        return desc.width;
    }

    public NaviTreeItem GetTreeItem() {
        return treeItem;
    }

    /// <summary>
    /// Example: baseHeight 20 with two leaf children of 20 each gives 60; used to push the second
    /// child below the first child's whole subtree.
    /// </summary>
    public float GetTotalHeight() {
        float totalHeight = baseHeight;

        if (materialEntry1 != null)
            totalHeight += materialEntry1.GetTotalHeight();

        if (materialEntry2 != null)
            totalHeight += materialEntry2.GetTotalHeight();

        return totalHeight;
    }

    public Transform GetTransform() {
        return transform;
    }

    /// <summary>
    /// Requires both linked materials to be owned; it does not look deeper than the direct
    /// children.
    /// </summary>
    private bool IsMakeable() {
        if (IsExistMaterial()) { 
            if (materialEntry1.treeItem.isHaveItem && materialEntry2.treeItem.isHaveItem) {
                return true;
            }
        }
        return false;
    }

    private bool IsExistMaterial() {
        if (materialEntry1 != null && materialEntry2 != null) {
            return true;
        }
        return false;
    }

    public void InitTreeItem(NaviTreeItem treeItem, int width, int height) {
        this.treeItem = treeItem;
        baseWidth = width;
        baseHeight = height;
    }

    /// <summary>
    /// Rows with two materials show the craftable state; owned leaves show field text only when the
    /// target is pickable; unowned leaves always show it.
    /// </summary>
    public void UpdateStatus(bool isPickableTarget, bool isTargetItem) {
        if (IsExistMaterial()) {
            SetMakeable(IsMakeable(), treeItem.item.GetItemName(), treeItem.GetFieldDesc());
        } else if (treeItem.isHaveItem) {
            if (isPickableTarget) {
                SetHave(treeItem.item.GetItemName(), treeItem.GetFieldDesc());
            } else {
                SetHave(treeItem.item.GetItemName(), null);
            }
        } else {
            SetNoneHave(treeItem.item.GetItemName(), treeItem.GetFieldDesc());
        }

        // When the target cannot be picked, its own row is hidden and only its materials remain
        // visible.
        if (!isPickableTarget & isTargetItem) {
			iconBg.gameObject.SetActive (false);
            icon.gameObject.SetActive(false);
            desc.gameObject.SetActive(false);
        } else {
			iconBg.gameObject.SetActive (true);
            desc.gameObject.SetActive(true);
        }
        
        UpdatePosition(isTargetItem);
    }

    public void AddMaterialEntries(NavigatorTreeEntry materialEntry1, NavigatorTreeEntry materialEntry2) {
        this.materialEntry1 = materialEntry1;
        this.materialEntry2 = materialEntry2;

        // Links are stored even if one is null, but reparenting happens only when both are
        // present.
        if (materialEntry1 == null || materialEntry2 == null) {
            return;
        }

        MoveChild(materialEntry1.gameObject);
        MoveChild(materialEntry2.gameObject);
    }

    private void InitChild(GameObject parent) {
        if (parent == null || gameObject == null) {
            return;
        }

        Transform tr = transform;
        tr.parent = parent.transform;
        tr.localPosition = Vector3.zero;
        tr.localRotation = Quaternion.identity;
        tr.localScale = Vector3.one;
        gameObject.layer = parent.layer;
    }

    /// <summary>
    /// Resets the child's local transform and copies this row's layer so it stays in this row's
    /// render layer.
    /// </summary>
    private void MoveChild(GameObject go) {
        if (go == null || gameObject == null) {
            return;
        }
        
        Transform tr = go.transform;
        tr.parent = transform;
        tr.localPosition = Vector3.zero;
        tr.localRotation = Quaternion.identity;
        tr.localScale = Vector3.one;
        go.layer = gameObject.layer;
    }
    
    private void SetMakeable(bool isMakeable, string itemName, string fields) {
        if (isMakeable) {
            icon.gameObject.SetActive(true);
            icon.color = new Color32(51, 255 , 0, 255);
            desc.text = string.Format("{0} {1}", itemName, LocalizationDB.Dynamic("제작 가능"));
        } else {
            icon.gameObject.SetActive(false);
            // A row that cannot be crafted yet uses the "name : fields" format unless there is no
            // field text.
            if (string.IsNullOrEmpty(fields)) {
                desc.text = itemName;
            } else {
                desc.text = string.Format("{0} : {1}", itemName, fields);
            }
        }
    }

    private void SetHave(string itemName, string fields) {
        icon.gameObject.SetActive(true);
        icon.color = new Color32(255, 255 , 255, 255);
        if (string.IsNullOrEmpty(fields)) {
            desc.text = itemName;
        } else {
            desc.text = string.Format("{0} : {1}", itemName, fields);
        }
    }

    private void SetNoneHave(string itemName, string fields) {
        icon.gameObject.SetActive(false);
        desc.text = string.Format("{0} : {1}", itemName, fields);
    }

    public void SetPosition(Vector2 position) {
        gameObject.transform.localPosition = position;
    }

    private void UpdatePosition(bool isTargetItem) {
        if (materialEntry1 == null || materialEntry2 == null) {
            return;
        }

        // The target row zeroes its offsets so its first material sits at the target's own origin.
        if (isTargetItem) {
            baseWidth = 0;
            baseHeight = 0;
        }
        // Example: offsets 15 and 20 with a first-child subtree of 60 put the children at (15,
        // -20) and (15, -80).
        materialEntry1.SetPosition(new Vector2(baseWidth, -baseHeight));
        materialEntry2.SetPosition(new Vector2(baseWidth, -baseHeight - materialEntry1.GetTotalHeight()));
    }
}
