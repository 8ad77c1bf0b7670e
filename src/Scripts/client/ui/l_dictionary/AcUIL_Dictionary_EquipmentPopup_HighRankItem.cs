/*
 * Displays one ItemData as a scroll-view row: its colored name, completion point text and icon.
 * _Init looks up the child widgets and hooks the button click. SetData fills them in, and a click
 * opens the popup manager's item-detail view for the stored item. The detail popup clones this
 * component's object as the row prefab for its craftable-items list.
 */
using UnityEngine;


public class AcUIL_Dictionary_EquipmentPopup_HighRankItem : AcUIScrollViewItem
{
    private UITexture _texIcon;
    private UILabel _lblName;
    private UILabel _lblDesc;
    private ItemData _data;

    protected override void _Init()
    {
        AcGameObject.FindComponent(gameObject, "Label_EquipmentItemName", ref _lblName);
        AcGameObject.FindComponent(gameObject, "Label_EquipmentItemDesc", ref _lblDesc);
        AcGameObject.FindComponent(gameObject, "Texture_EquipmentItemIcon", ref _texIcon);

        gameObject.GetComponent<AcUIButton>().EventClick(OnClick_Btn_Info);
    }

    public override void SetData(object data)
    {
        // If the data is not an ItemData, _data becomes null, the labels keep their old text and
        // clicks do nothing.
        _data = data as ItemData;

        if (_data == null)
            return;

        _lblName.text = _data.GetItemColorName();
        _lblDesc.text = _data.GetCompletePoint();
        _texIcon.mainTexture = _data.GetIconTexture();
    }

    private void OnClick_Btn_Info()
    {
        if (_data == null)
            return;

        AcSingleton<AcUIPopupManager>.Instance.p_itemDetail.SetUI(_data);
    }
}
