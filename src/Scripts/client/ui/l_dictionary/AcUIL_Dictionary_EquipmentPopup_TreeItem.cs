/*
 * Draws one node of the crafting tree in the item detail popup. The popup adds seven of these to
 * fixed child objects and calls Init once on each. It hides them all before each redraw and then
 * calls SetData on the nodes it needs; SetData shows the node again. GetItemData lets the popup
 * read a node's item to decide whether to fill the next tree level. Clicking a node asks the popup
 * manager's item-detail view to show that item.
 */
using UnityEngine;


public class AcUIL_Dictionary_EquipmentPopup_TreeItem : MonoBehaviour
{
    private UITexture _texIcon;
    private UILabel _lblName;
    private UILabel _lblDesc;
    private UILabel _lblCount;
    private ItemData _data;
    private GameObject _goMore;

    public void Init()
    {
        AcGameObject.FindComponent(gameObject, "Label_MakeTreeName", ref _lblName);
        AcGameObject.FindComponent(gameObject, "Label_MakeTreePoint", ref _lblDesc);
        AcGameObject.FindComponent(gameObject, "Label_MakeCount", ref _lblCount);
        AcGameObject.FindComponent(gameObject, "Texture_MakeTreeIcon", ref _texIcon);
        // The count label, the "More" child and the button are optional, and each use below is
        // null-checked, so a node prefab may leave any of them out.
        _goMore = AcGameObject.FindChild(gameObject, "More");

        var btn = gameObject.GetComponent<AcUIButton>();
        if (btn != null) {
            btn.EventClick(OnClick_Btn_Info);
        }
    }

    public void SetData(ItemData data)
    {
        _data = data;

        // A null item returns before SetActive(true), so a node the popup has just hidden stays
        // hidden and GetItemData returns null.
        if (_data == null)
            return;

        // Argument {1}, the grade color, goes inside the brackets as the color code and the name
        // follows it; no closing color tag is appended.
        _lblName.text = string.Format("[{1}]{0}", _data.GetItemName(), _data.GetGradeColor());
        _lblDesc.text = _data.GetCompletePoint();
        _texIcon.mainTexture = _data.GetIconTexture();

        if (_lblCount != null) {
            _lblCount.text = LocalizationDB.StringFormat("{0}개", _data.initialBundleQty);
        }

        if (_goMore != null) {
            // The marker shows when this node's item is itself craftable on LUMIA, which means it
            // has materials of its own.
            _goMore.SetActive(_data.IsHighRankItem(MapType.LUMIA));
        }

        gameObject.SetActive(true);
    }

    public ItemData GetItemData() { return _data; }

    private void OnClick_Btn_Info()
    {
        if (_data == null)
            return;

        AcSingleton<AcUIPopupManager>.Instance.p_itemDetail.SetUI(_data);
    }
}
