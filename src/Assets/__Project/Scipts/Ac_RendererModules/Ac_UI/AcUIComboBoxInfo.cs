/*
 * One row of the combo box list. _Init finds the row's background, label and button and hooks the
 * click. SetData shows the item text and shows the highlight only when the item's type name equals
 * the box's current selection. A click hands the item back to its owning combo box.
 */
using UnityEngine;

/// <summary>
/// ComboBox의 각각의 ListItem 정보 표출
/// </summary>
public class AcUIComboBoxInfo : AcUIScrollViewItem
{
    private AcUIComboBox.AcDropDownData _data;
    private UISprite _sprSelectBG;
    private AcUIButton _btn;
    private UILabel _lblType;
    
    protected override void _Init()
    {
        AcGameObject.FindComponent( gameObject, "Sprite_SelectBG", ref _sprSelectBG, false );
        AcGameObject.FindComponent( gameObject, "Label_Type", ref _lblType, false );
        AcGameObject.FindComponent( gameObject, ref _btn, false );
        
        _btn.EventClick( Onclick_Btn_Select, AcE_SOUND_FX_TYPE.UI_BTN );
    }
    public override void SetData( object data )
    {
        // Data that is not a drop-down item leaves the row unchanged.
        _data = data as AcUIComboBox.AcDropDownData;
        
        if ( _data == null )
            return;
        
        _lblType.text = _data.p_text;
        // p_rootComboBox is set by AcUIComboBox.SetData before the scroll view receives the list.
        _sprSelectBG.gameObject.SetActive( _data.p_rootComboBox.p_selectType.ToString() == _data.p_type.ToString() );
    }

    public void Onclick_Btn_Select()
    {
        _data.p_rootComboBox.SelectItem(_data);
    }
}
