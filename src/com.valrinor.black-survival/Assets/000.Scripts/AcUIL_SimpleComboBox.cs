/*
 * Drop-down selector. Init binds the toggle button, the optional selected-text label and the
 * drop-down panel. SetData loads the options and routes each pick through Select, which updates
 * the label and calls the caller's callback.
 */
using System;
using System.Collections.Generic;

public class AcUIL_SimpleComboBox : UnityEngine.MonoBehaviour
{
    private UILabel _selectedLabel;
    private AcUIL_DropDown_Panel _dropDownPanel;

    /// <summary>
    /// Copy of the options, used to look up an option's text for the label.
    /// </summary>
    private List<AcUIL_DropDown_Panel.DropDownData> _cacheDataList = new List<AcUIL_DropDown_Panel.DropDownData>();

    /// <summary>
    /// When false, no label is looked up and Select never sets label text.
    /// </summary>
    private bool _isButtonLabel;

    private Action<System.Enum, bool> _bindCallback;

    public void Init(bool isButtonLabel = true)
    {
        AcUIButton.EventClick(gameObject, "Button_DropDown", OnClickComboBox, AcE_SOUND_FX_TYPE.UI_BTN);

        if (isButtonLabel)
        {
            AcGameObject.FindComponent(gameObject, "Label_DropDown", ref _selectedLabel);
        }

        AcGameObject.FindComponent(gameObject, "UIL_DropDown_View", ref _dropDownPanel);

        _isButtonLabel = isButtonLabel;
    }

    public void SetData(List<AcUIL_DropDown_Panel.DropDownData> dataList, Action<System.Enum, bool> callback,
        bool isInitSelect = true, NGUIText.Alignment alignment = NGUIText.Alignment.Left, int updateIndex = 0)
    {
        if (_dropDownPanel != null)
        {
            _cacheDataList.Clear();
            _cacheDataList.AddRange(dataList);

            _dropDownPanel.SetData(dataList, alignment);
            _dropDownPanel.SetItemClickCallback((type, isForceSelect) => { Select(type, isForceSelect, callback); });
            // The initial pick is forced so the callback runs even when it matches the caller's
            // current choice; an index past the end selects nothing.
            if (isInitSelect && updateIndex < _cacheDataList.Count)
            {
                Select(_cacheDataList[updateIndex].type, true, callback);
            }

            // The panel starts closed; OnClickComboBox toggles it.
            _dropDownPanel.gameObject.SetActive(false);
            gameObject.SetActive(true);
            _bindCallback = callback;
        }
    }

    private void Select(System.Enum type, bool isForceSelect, Action<System.Enum, bool> callback)
    {
        if (_isButtonLabel)
        {
            SetSelectedLabel(type);
        }

        callback?.Invoke(type, isForceSelect);
    }

    public void SetSelectedLabel(System.Enum type)
    {
        // Uses the text of the first cached option whose type equals the given value.
        string text = _cacheDataList.Find(x => Equals(x.type, type)).text;
        _selectedLabel.text = text;
    }

    private void OnClickComboBox()
    {
        _dropDownPanel.gameObject.SetActive(!_dropDownPanel.gameObject.activeInHierarchy);
    }
}
