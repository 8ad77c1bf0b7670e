/*
 * Drop-down picker. Awake finds the scroll view, the selection label, the arrow and the list box
 * by fixed child names, registers the list item template as the scroll view prefab, and hides both
 * the template and the list. SetData gives the items to the scroll view, links each item back to
 * this box and shows the current choice. The select button toggles the list, and an item click
 * calls SelectItem, which fires the change callback and closes the list. Update closes the list
 * when a mouse press lands on anything other than the select button or a row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 드롭다운 목록을 표시하는 콤보박스 UI 컴포넌트
/// </summary>
public class AcUIComboBox : MonoBehaviour
{
    /// <summary>
    /// Returns the type last passed to SetData or SetSelectItem.
    /// </summary>
    public Enum p_selectType { get { return _selectType; } }

    GameObject     _goListBox;
    GameObject     _goArrow;
    GameObject     _goSelectButton;
    AcUIScrollView _scr;
    UILabel        _lblSelect;

    List< AcUIComboBoxInfo> _listItem = new List< AcUIComboBoxInfo >();
    List<AcDropDownData>  _listInfo = new List< AcDropDownData >();
    Callback_Type _callChange;
    Enum          _selectType;

    private void Awake()
    {
        AcGameObject.FindComponent< AcUIScrollView >( gameObject, "ScrollView", ref _scr, false );
        AcGameObject.FindComponent< UILabel >( gameObject, "Label_Select", ref _lblSelect, false );
        _goArrow  = AcGameObject.FindChild( gameObject, "Arrow" );
        _goListBox = AcGameObject.FindChild( gameObject, "ListBox" );
        _goSelectButton = AcUIButton.EventClick( gameObject, "Btn_SeletedBox", OnClick_Btn_Select );
        
        var goListItem = AcGameObject.FindChild( gameObject, "ListItem" );
        // The template gets AcUIComboBoxInfo before it is handed to SetPrefab, so the rows made
        // from it carry that component.
        goListItem.AddComponent< AcUIComboBoxInfo >();
        _scr.SetPrefab( goListItem );
        
        goListItem.SetActive( false );
        _goListBox.SetActive( false );

    }
    private void Update()
    {
        if ( TouchClose() )
            Close();
    }
    
    private bool TouchClose()
    {
        // The list closes only when it is open, a UI object is selected, and the left button went
        // down this frame.
        if( !gameObject.activeSelf || !_goListBox.activeSelf )
            return false;
        
        if ( UICamera.selectedObject == null )
            return false;

        if ( Input.GetMouseButtonDown( 0 ) == false )
            return false;
        
        // Presses on the select button are left to OnClick_Btn_Select, so the toggle does not
        // close and reopen the list in one frame.
        if ( UICamera.selectedObject == _goSelectButton )
            return false;
        
        for ( int i = 0; i < _listItem.Count; i++ )
        {
            if( UICamera.selectedObject ==  _listItem[i].gameObject )
                return false;
        }

        return true;
    }


    void OnEnable()
    {
    }
    void OnDisable()
    {
        // Closing on disable means the box always reappears with its list folded.
        Close();
    }



    #region Setting
    public void SetData( Enum selectType, List<AcDropDownData> list, Callback_Type callChange )
    {
        _listInfo = list;
        _selectType = selectType;
        // Each item gets a back-reference that rows use to read the current selection and to
        // report clicks.
        list.ForEach( item => item.SetRootComboBox( this ) );
        _scr.SetData( _listInfo, false );

        _callChange = callChange;
        
        SetSelectItem( selectType );
    }

    public void SelectItem( AcDropDownData data )
    {
        // SelectItem does not change _selectType or the label itself; it hands the chosen type to
        // the callback and closes.
        if ( _callChange != null )
            _callChange( data.p_type );
        
        Close();
    }
    
    public void SetSelectItem( Enum type )
    {
        _selectType = type;
        // Items are matched by enum name string, so the first item whose type prints the same name
        // is shown; when nothing matches, the label is left as it was.
        var findData = _listInfo.Find( item => item.p_type.ToString() == type.ToString() );
        
        if( findData != null && _lblSelect != null )
            _lblSelect.text = findData.p_text;
    }
    #endregion



    #region Button    
    
    void OnClick_Btn_Select()
    {
        if ( _goListBox.activeSelf )
        {
            Close();
        }
        else
        {
            Open();
        }
    }

    void Open()
    {
        _goListBox.SetActive( true );
        _scr.RePosition();
        
        // Rows are gathered from the scroll view once, on the first Open, and are then used by
        // TouchClose to exclude clicks on them.
        if( _listItem.Count <= 0 )
            AcGameObject.FindComponentsInchild( _scr.gameObject, ref _listItem );

        if( _goArrow != null )
            _goArrow.transform.rotation = Quaternion.Euler( new Vector3( 0, 0, 180 ) );
    }
    
    void Close()
    {
        _goListBox.SetActive( false );
        
        if( _goArrow != null )
            _goArrow.transform.rotation = Quaternion.identity;
    }
    #endregion

    
    
    #region Class
    public class AcDropDownData
    {
        public Enum    p_type { get; private set; }
        public string  p_text { get; private set; }
        public AcUIComboBox p_rootComboBox { get; private set; }
        public AcDropDownData( Enum type, string text )
        {
            p_type = type;
            p_text = text;
        }

        public void SetRootComboBox( AcUIComboBox root )
        {
            p_rootComboBox = root;
        }
    }
    #endregion
}
